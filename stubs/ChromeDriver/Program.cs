// Stands for chromedriver.exe, which 005's DriverforAutomation starts from the program's folder.
// It hands its arguments on to this machine's chromedriver (Debian's chromium-driver, driving chromium)
// and returns its exit code; the driver's own /shutdown ends it.
using System.Diagnostics;
using System.Linq;

namespace ChromeDriver
{
    static class Program
    {
        static int Main(string[] args)
        {
            var p = Process.Start(new ProcessStartInfo
            {
                FileName = "/usr/bin/chromedriver",
                Arguments = string.Join(" ", args.Select(Quote)),
                UseShellExecute = false
            });
            p.WaitForExit();
            return p.ExitCode;
        }

        static string Quote(string value)
        {
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
