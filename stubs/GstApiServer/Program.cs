// Stand-in for the GST portal and the GSP (ASP) API that EvviTo.API calls: starts the server on
// 127.0.0.1 with the portal users, ASPs, ledgers, public-search taxpayers and the records of the
// portal's other systems (notices, documents, bills of entry, e-invoices) given as arguments,
// and prints the addresses and the public key to put in the API setting.
using System;
using System.IO;

namespace GstApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Arguments: [port] then any of
            //   USERNAME=GSTIN                          a portal user named USERNAME of the GSTIN (any name but those below)
            //   asp=ASPID,password,AesKeyBase64,balance an ASP registered with the GSP
            //   ledger=GSTIN,ACTION,file.json           a ledger reply (ACTION e.g. CASH, ITC, TAX)
            //   taxpayer=file.json                      a public-search reply of a taxpayer
            //   records=GSTIN,file.json                 notices, documents, bills of entry, e-invoices of the GSTIN
            int port = args.Length > 0 && !args[0].Contains("=") ? int.Parse(args[0]) : 0;
            using (var server = new GstPortalServer(port))
            {
                foreach (var arg in args)
                {
                    int eq = arg.IndexOf('=');
                    if (eq < 0) continue;
                    string name = arg.Substring(0, eq), value = arg.Substring(eq + 1);
                    var parts = value.Split(',');
                    if (name == "asp" && parts.Length == 4) server.AddAsp(parts[0], parts[1], parts[2], decimal.Parse(parts[3]));
                    else if (name == "ledger" && parts.Length == 3) server.SetLedger(parts[0], parts[1], File.ReadAllText(parts[2]));
                    else if (name == "taxpayer") server.AddTaxpayer(File.ReadAllText(value));
                    else if (name == "records" && parts.Length == 2) server.AddRecords(parts[0], File.ReadAllText(parts[1]));
                    else server.AddUser(name, value);
                }
                server.Start();
                Console.WriteLine("GST API stand-in on " + server.BaseUrl);
                Console.WriteLine("UrlAuth   = " + server.UrlAuth);
                Console.WriteLine("UrlReturn = " + server.UrlReturn);
                Console.WriteLine("UrlLedger = " + server.UrlLedger);
                Console.WriteLine("UrlAspUtil= " + server.UrlAspUtil);
                Console.WriteLine("Public search (PublicAPIUrl) = " + server.UrlPublicSearch);
                Console.WriteLine("Public returns (PublicReturnAPIUrl) = " + server.UrlPublicReturns);
                Console.WriteLine("HSN/SAC search (HsnSacSearchURL) = " + server.UrlHsnSacSearch);
                Console.WriteLine("GSTN public key (TPCrypto.GstnPublicKeyXml): " + server.PublicKeyXml);
                Console.WriteLine("OTPs are printed here as they are issued. Press Enter to stop.");
                server.OtpIssued += (user, otp) => Console.WriteLine("OTP for " + user + ": " + otp);
                Console.ReadLine();
            }
        }
    }
}
