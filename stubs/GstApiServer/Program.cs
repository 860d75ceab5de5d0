// Stand-in for the GST portal and the GSP (ASP) API that EvviTo.API calls: starts the server on
// 127.0.0.1 with the portal users given as user=GSTIN, and prints the addresses and the public
// key to put in the API setting.
using System;

namespace GstApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Arguments: [port] [portaluser=GSTIN ...]
            int port = args.Length > 0 && !args[0].Contains("=") ? int.Parse(args[0]) : 0;
            using (var server = new GstPortalServer(port))
            {
                foreach (var arg in args)
                {
                    var kv = arg.Split('=');
                    if (kv.Length == 2) server.AddUser(kv[0], kv[1]);
                }
                server.Start();
                Console.WriteLine("GST API stand-in on " + server.BaseUrl);
                Console.WriteLine("UrlAuth   = " + server.UrlAuth);
                Console.WriteLine("UrlReturn = " + server.UrlReturn);
                Console.WriteLine("UrlLedger = " + server.UrlLedger);
                Console.WriteLine("UrlAspUtil= " + server.UrlAspUtil);
                Console.WriteLine("Public search = " + server.UrlPublicSearch);
                Console.WriteLine("HSN/SAC search (HsnSacSearchURL) = " + server.UrlHsnSacSearch);
                Console.WriteLine("GSTN public key (TPCrypto.GstnPublicKeyXml): " + server.PublicKeyXml);
                Console.WriteLine("OTPs are printed here as they are issued. Press Enter to stop.");
                server.OtpIssued += (user, otp) => Console.WriteLine("OTP for " + user + ": " + otp);
                Console.ReadLine();
            }
        }
    }
}
