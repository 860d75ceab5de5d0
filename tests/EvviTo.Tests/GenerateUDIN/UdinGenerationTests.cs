/*
 * Tests that run the UDIN generator in a real headless Chromium against a local Portal stub and
 * check what the stub records. A second test checks that a browser that fails to start surfaces
 * its error to the caller. Both tests set the CHROME_EXTRA_FLAGS environment variable, and the
 * first also sets the static PortalUrl, so their settings carry over into later tests. Each test
 * ends by finding any chromedriver this process started, through /proc, and asking it to shut
 * down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using GenerateUDIN;
using UdinPortal;
using Xunit;

namespace EvviTo.Tests.GenerateUDIN
{
    public class UdinGenerationTests
    {
        [Fact]
        public void Generate_SignsInAndFillsTheDocumentAndItsFigures_LeavingTheOtpToTheMember()
        {
            // Chromium runs here headless and, as root, without its sandbox: DriverforAutomation's options have
            // neither, so Debian's chromium takes them from the environment.
            Environment.SetEnvironmentVariable("CHROME_EXTRA_FLAGS", "--headless --no-sandbox");
            // Port 0 makes the OS pick a free loopback port. The listener is stopped right after
            // reading it, so the Portal can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var portal = new Portal(port))
            {
                portal.Start();
                // PortalUrl is static, so it must point at the stub before Generate runs.
                clsUdinGeraration.PortalUrl = $"http://127.0.0.1:{port}/";
                // Entries alternate label then value. Two pairs fill figures 1 and 2, so figure
                // label 3 should stay empty.
                var pairs = new List<string> { "Turnover as declared in Annual Return (GSTR9)", "1250000.5", "FRN", "123456W" };
                try
                {
                    new clsUdinGeraration().Generate("112233", "Pa$$ word", "GST and Tax Audit", "Section 35(5) of CGST, 2017 - Form GST 9C", "",
                        "15/12/2020", "UdinDocDescription", "UdinDocRemark", ref pairs);

                    // Single fails unless the stub recorded exactly one document.
                    var d = portal.Documents.Single();
                    // A null Otp shows that Generate stopped before an OTP was entered.
                    Assert.Equal(("112233", "Pa$$ word", null), (d.MembershipNo, d.Password, d.Otp));
                    Assert.Equal(new[] { "GST and Tax Audit", "Section 35(5) of CGST, 2017 - Form GST 9C", "", "15/12/2020", "UdinDocDescription", "UdinDocRemark" },
                        new[] { "txtDocumentType", "txtParticular", "txtOtherParticular", "txtDateOfSigning", "txtDescription", "txtRemark" }.Select(id => d.Fields[id]));
                    Assert.Equal(new[] { pairs[0], pairs[1], pairs[2], pairs[3], "" },
                        new[] { "txtFigureLabel1", "txtFigureValue1", "txtFigureLabel2", "txtFigureValue2", "txtFigureLabel3" }.Select(id => d.Fields[id]));
                }
                finally
                {
                    ShutDownDriverStartedHere();
                }
            }
        }

        [Fact]
        public void BrowserThatFailsToStart_ReachesTheCallerWithItsCause()
        {
            // Chromium takes the flag from the environment and exits at once after printing its version.
            Environment.SetEnvironmentVariable("CHROME_EXTRA_FLAGS", "--version");
            try
            {
                // If the constructor does not throw, ex is null and the StartsWith assertion
                // fails.
                var ex = Record.Exception(() => new DriverforAutomation());
                Assert.StartsWith("session not created", ex?.Message);
            }
            finally
            {
                ShutDownDriverStartedHere();
            }
        }

        // Generate leaves the browser open for the member: the chromedriver this process started is asked
        // to shut down, which closes its browser.
        static void ShutDownDriverStartedHere()
        {
            int self = Process.GetCurrentProcess().Id;
            foreach (var dir in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
            {
                string stat, cmdline;
                // A process can exit between listing and reading, so its unreadable files are
                // skipped.
                try { stat = File.ReadAllText(dir + "/stat"); cmdline = File.ReadAllText(dir + "/cmdline"); }
                catch (IOException) { continue; }
                var driverPort = Regex.Match(cmdline, @"chromedriver\.exe.*--port=(\d+)");
                // The stat fields after the last ')' are state then parent pid. For "42
                // (chromedriver) S 999 …" this yields "999", so only direct children of this
                // process match.
                if (stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1] == self.ToString() && driverPort.Success)
                    new WebClient().DownloadString($"http://127.0.0.1:{driverPort.Groups[1].Value}/shutdown");
            }
        }
    }
}
