// Stand-in for the bulk-SMS web gateway that 015_LorlaBex's BulkSMS talks to (its SmsHostName setting),
// which can't be had here. It listens on 127.0.0.1 and serves the two calls the control makes:
//   GET /SMSaspx?Id&Pwd&PhNo&Text&ScheduleAt[&SenderID][&TemplateID]  submit one batch of numbers
//   GET /smsaspx?ID&Pwd                                               the account's SMS balance
// It keeps every accepted submission, counts the SMS sent and takes one credit per number from the
// account's balance. There is no phone network behind it: nothing is delivered.

namespace SmsGateway
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;

    public class Gateway : IDisposable
    {
        /// <summary>One accepted submission, as the gateway received it.</summary>
        public class Submission
        {
            public string UserID;
            public string[] PhoneNos;
            public string Text;
            public string ScheduleAt;
            public string SenderID;
            public string TemplateID;
        }

        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly List<Submission> received = new List<Submission>();
        readonly string userID;
        readonly string password;
        int balance;

        public int Port { get; }

        public Gateway(int port, string userID, string password, int balance)
        {
            Port = port;
            this.userID = userID;
            this.password = password;
            this.balance = balance;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        /// <summary>Submissions accepted so far, oldest first.</summary>
        public List<Submission> Received { get { lock (sync) return received.ToList(); } }

        public int Balance { get { lock (sync) return balance; } }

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
            int status = 200;
            string body;
            var query = ParseQuery(context.Request.Url.Query);
            if (!context.Request.Url.AbsolutePath.TrimEnd('/').Equals("/smsaspx", StringComparison.OrdinalIgnoreCase))
            {
                status = 404;
                body = "Not Found";
            }
            else if (Get(query, "Id") != userID || Get(query, "Pwd") != password)
                body = "Invalid Login";
            else if (query.ContainsKey("PhNo"))
                body = Submit(query);
            else
                lock (sync) body = balance.ToString(CultureInfo.InvariantCulture);

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        string Submit(Dictionary<string, string> query)
        {
            var numbers = Get(query, "PhNo").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => n.Trim()).Where(n => n.Length > 0).ToArray();
            string text = Get(query, "Text");
            string scheduleAt = Get(query, "ScheduleAt");

            if (numbers.Length == 0)
                return "Error: No mobile numbers";
            if (text.Length == 0)
                return "Error: Empty message text";
            if (numbers.Any(n => n.Length < 10 || !n.All(char.IsDigit)))
                return "Error: Invalid mobile number";
            // The control writes the time as "dd/MM/yyyy hh:mm tt" in the PC's culture, whose date
            // separator may be '-' or '.'.
            if (scheduleAt.Length > 0 && !DateTime.TryParseExact(scheduleAt.Replace('-', '/').Replace('.', '/'), "dd/MM/yyyy hh:mm tt",
                    CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out _))
                return "Error: Invalid schedule time";

            lock (sync)
            {
                if (balance < numbers.Length)
                    return "Error: Insufficient balance";
                balance -= numbers.Length;
                received.Add(new Submission
                {
                    UserID = Get(query, "Id"),
                    PhoneNos = numbers,
                    Text = text,
                    ScheduleAt = scheduleAt,
                    SenderID = Get(query, "SenderID"),
                    TemplateID = Get(query, "TemplateID"),
                });
                return scheduleAt.Length > 0
                    ? "Scheduled Successfully for " + numbers.Length + " Mobile Nos."
                    : "Message Submitted for " + numbers.Length + " Mobile Nos.";
            }
        }

        static string Get(Dictionary<string, string> query, string name)
        {
            return query.TryGetValue(name, out var value) ? value : "";
        }

        // Parameter names are matched without regard to case (the control sends both "Id" and "ID").
        static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                result[name] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return result;
        }
    }
}
