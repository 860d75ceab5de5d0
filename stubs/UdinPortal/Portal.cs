// Stand-in for the UDIN portal (the auditors' UDIN generation site), which can't be had here. It listens on
// 127.0.0.1 and serves the steps 005's clsUdinGeraration.Generate goes through in the browser:
//   GET  /          sign-in form: txtMembershipNo, txtPassword
//   POST /login     signs the member in (any non-empty membership number and password) and shows the document form
//   GET  /document  document form: txtDocumentType, txtParticular, txtOtherParticular, txtDateOfSigning,
//                   txtFigureLabel1..10 / txtFigureValue1..10 (financial figures), txtDescription, txtRemark
//   POST /document  keeps the request and shows the OTP step (txtOTP), where the member takes over
//   POST /otp       keeps the OTP typed
// There is no membership register, mobile or mail behind it: no OTP is sent and no UDIN is issued.

namespace UdinPortal
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;

    public class Portal : IDisposable
    {
        /// <summary>One document request, as the portal received it.</summary>
        public class DocumentRequest
        {
            public string MembershipNo;
            public string Password;
            public Dictionary<string, string> Fields;
            public string Otp;
        }

        public const int FigureRows = 10;

        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly List<DocumentRequest> received = new List<DocumentRequest>();
        readonly Dictionary<string, DocumentRequest> sessions = new Dictionary<string, DocumentRequest>();

        public int Port { get; }

        /// <summary>Raised for each document request kept.</summary>
        public event Action<DocumentRequest> Received;

        public Portal(int port)
        {
            Port = port;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        /// <summary>Document requests kept so far, oldest first.</summary>
        public List<DocumentRequest> Documents { get { lock (sync) return received.ToList(); } }

        public void Start()
        {
            listener.Start();
            Task.Run(Listen);
        }

        public void Dispose()
        {
            if (listener.IsListening)
                listener.Stop();
            listener.Close();
        }

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch { return; }
                try { Answer(context); }
                catch { }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            var form = request.HttpMethod == "POST" ? ReadForm(request) : new Dictionary<string, string>();
            DocumentRequest session;
            lock (sync) sessions.TryGetValue(request.Cookies["udinsession"]?.Value ?? "", out session);

            if (path == "/login" && request.HttpMethod == "POST")
            {
                string member = Value(form, "txtMembershipNo"), password = Value(form, "txtPassword");
                if (member == "" || password == "")
                {
                    Page(context, SignInPage("Enter the membership number and the password."));
                    return;
                }
                string id = Guid.NewGuid().ToString("N");
                lock (sync) sessions[id] = new DocumentRequest { MembershipNo = member, Password = password };
                context.Response.Cookies.Add(new Cookie("udinsession", id, "/"));
                Page(context, DocumentPage(member));
            }
            else if (path == "/document" && session != null)
            {
                if (request.HttpMethod != "POST")
                {
                    Page(context, DocumentPage(session.MembershipNo));
                    return;
                }
                var kept = new DocumentRequest { MembershipNo = session.MembershipNo, Password = session.Password, Fields = form };
                lock (sync)
                {
                    received.Add(kept);
                    sessions[request.Cookies["udinsession"].Value] = kept;
                }
                Received?.Invoke(kept);
                Page(context, OtpPage(kept.MembershipNo));
            }
            else if (path == "/otp" && session != null && request.HttpMethod == "POST")
            {
                // Any OTP, even an empty one, is stored here without being compared with anything,
                // whereas the real portal accepts only the OTP it sent to the member before it
                // issues a UDIN.
                lock (sync) session.Otp = Value(form, "txtOTP");
                Page(context, Html("UDIN", "<p>OTP received. No UDIN is issued by this stand-in.</p>"));
            }
            else
            {
                Page(context, SignInPage(""));
            }
        }

        static string SignInPage(string error) => Html("UDIN - Sign in",
            $"<p>{WebUtility.HtmlEncode(error)}</p><form method='post' action='/login'>" +
            Input("Membership No.", "txtMembershipNo") + Input("Password", "txtPassword", "password") +
            "<button type='submit' id='btnLogin'>Login</button></form>");

        static string DocumentPage(string member)
        {
            var body = new StringBuilder($"<p>Member {WebUtility.HtmlEncode(member)}</p><form method='post' action='/document'>");
            body.Append(Input("Document Type", "txtDocumentType") + Input("Particulars of Document", "txtParticular") +
                        Input("Other Particulars", "txtOtherParticular") + Input("Date of Signing Doc", "txtDateOfSigning"));
            for (int i = 1; i <= FigureRows; i++)
                body.Append(Input($"Financial Figure {i}", $"txtFigureLabel{i}") + Input("Value", $"txtFigureValue{i}"));
            body.Append(Input("Document Description", "txtDescription") + Input("Internal Remarks", "txtRemark"));
            body.Append("<button type='submit' id='btnGenerate'>Send OTP</button></form>");
            return Html("UDIN - Generate UDIN", body.ToString());
        }

        static string OtpPage(string member) => Html("UDIN - OTP",
            $"<p>An OTP has been sent to the mobile and e-mail registered for membership no. {WebUtility.HtmlEncode(member)}.</p>" +
            "<form method='post' action='/otp'>" + Input("OTP", "txtOTP") + "<button type='submit' id='btnSubmitOtp'>Submit</button></form>");

        static string Input(string label, string id, string type = "text") =>
            $"<div><label for='{id}'>{label}</label> <input type='{type}' id='{id}' name='{id}'></div>";

        static string Html(string title, string body) =>
            $"<!DOCTYPE html><html><head><meta charset='utf-8'><title>{title}</title></head><body><h1>{title}</h1>{body}</body></html>";

        static string Value(Dictionary<string, string> form, string name) =>
            form.TryGetValue(name, out string value) ? value : "";

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            var form = new Dictionary<string, string>();
            foreach (var pair in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[name] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static void Page(HttpListenerContext context, string html)
        {
            byte[] body = Encoding.UTF8.GetBytes(html);
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
