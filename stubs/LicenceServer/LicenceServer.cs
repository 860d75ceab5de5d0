// Stand-in for the licence services that PrideTor.RegistrationApi calls (its ApiBaseUrl and AuthApiBaseUrl),
// which can't be had here. It listens on 127.0.0.1 and ALWAYS refuses: it issues no auth token, no licence,
// no TPCRN details and registers no site key, whatever is asked. Refusals come in the TxnResp JSON the client reads.
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    public class Server
    {
        public const string AuthRefused = "Invalid CRM login name or password.";
        public const string TokenRefused = "Auth token is not valid.";
        public const string TpcrnRefused = "No licence is granted for this TPCRN.";
        public const string SiteKeyRefused = "SITEKEY_NOT_REGISTERED";

        private readonly HttpListener listener = new HttpListener();
        private Thread worker;

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            worker = new Thread(Serve) { IsBackground = true };
            worker.Start();
        }

        public void Stop()
        {
            listener.Close();
            worker?.Join(2000);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { return; }
                try { Refuse(context); }
                catch { }
            }
        }

        private static void Refuse(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimEnd('/');
            int status;
            string message, code;
            if (path.EndsWith("/AuthTokenV1/AuthToken", StringComparison.OrdinalIgnoreCase))
            {
                status = 401; message = AuthRefused; code = "AUTH_REFUSED";
            }
            else if (path.EndsWith("/LicenseV2/GetLicense", StringComparison.OrdinalIgnoreCase)
                  || path.EndsWith("/LicenseV2/SurrenderLicense", StringComparison.OrdinalIgnoreCase))
            {
                // Only tokens this server issued would be valid, and it issues none.
                status = 401; message = TokenRefused; code = "TOKEN_INVALID";
            }
            else if (path.EndsWith("/LicenseV2/GetTPCRNDetails", StringComparison.OrdinalIgnoreCase))
            {
                status = 403; message = TpcrnRefused; code = "TPCRN_REFUSED";
            }
            else if (path.EndsWith("/LicenseV2/CheckSiteKey", StringComparison.OrdinalIgnoreCase))
            {
                status = 403; message = "Site key is not registered."; code = SiteKeyRefused;
            }
            else
            {
                status = 404; message = "Not found."; code = "NOT_FOUND";
            }

            var body = Encoding.UTF8.GetBytes("{\"isSuccess\":false,\"txnOutCome\":\"" + message + "\",\"ErrorCode\":\"" + code + "\"}");
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var server = new Server(port);
            server.Start();
            Console.WriteLine("Licence server stand-in (always refuses) on http://127.0.0.1:" + port + "/ - press Enter to stop.");
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite); // no console (started in the background): run until killed
            server.Stop();
        }
    }
}
