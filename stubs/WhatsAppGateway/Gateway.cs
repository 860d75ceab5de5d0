// Stand-in for the local WhatsApp gateway (the "WAPro-API" service, wapro-api-win.exe) that
// 004_WAProAPI's APIMethods calls over HTTP. It serves the paths APIMethods uses, keeps chats and
// messages in memory and answers in the JSON shapes APIMethods reads. There is no phone behind it:
// Link stands for a phone scanning the QR code and Receive for a message arriving from a contact.

namespace WhatsAppGateway
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using QRCoder;

    public class Gateway : IDisposable
    {
        class Message
        {
            public string id;
            public string body;
            public string base64data;
            public string fileName;
            public bool fromMe;
            public long timestamp;
        }

        class Chat
        {
            public string contactName;
            public int unread;
            public readonly List<Message> messages = new List<Message>();
        }

        class GatewayError : Exception
        {
            public readonly int StatusCode;
            public GatewayError(int statusCode, string message) : base(message) { StatusCode = statusCode; }
        }

        // A WhatsApp number is given with its country code: 10 to 15 digits, not starting with 0,
        // optionally led by '+'.
        static readonly Regex PhoneForm = new Regex(@"^\+?[1-9][0-9]{9,14}$");

        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly Dictionary<string, Chat> chats = new Dictionary<string, Chat>();
        string linkedNumber;
        long lastId;

        public int Port { get; }
        /// <summary>Token the query-string form of /sendText/ must carry.</summary>
        public string Token { get; }

        public Gateway(int port, string token = null)
        {
            Port = port;
            Token = string.IsNullOrEmpty(token) ? Guid.NewGuid().ToString("N") : token;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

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

        /// <summary>A phone scans the QR code: the gateway is connected as that number.</summary>
        public void Link(string phoneNumber)
        {
            lock (sync)
                linkedNumber = Normalize(CheckForm(phoneNumber));
        }

        /// <summary>A message from a contact reaches the linked number.</summary>
        public void Receive(string fromNumber, string body)
        {
            lock (sync)
            {
                RequireConnected();
                var chat = ChatOf(Normalize(CheckForm(fromNumber)));
                chat.messages.Add(NewMessage(body, null, null, false));
                chat.unread++;
            }
        }

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var _ = Task.Run(() => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                int status = 200;
                object result;
                try
                {
                    result = Route(context.Request);
                }
                catch (GatewayError ex)
                {
                    status = ex.StatusCode;
                    var error = new JObject
                    {
                        ["statusCode"] = ex.StatusCode,
                        ["error"] = ((HttpStatusCode)ex.StatusCode).ToString(),
                        ["message"] = ex.Message
                    };
                    // APIMethods reads a /qrcode/ error as a bare error object and every other
                    // error as { success, data }.
                    result = IsQrPath(context.Request) ? (object)error : new JObject { ["success"] = false, ["data"] = error };
                }
                catch (JsonException ex)
                {
                    status = 400;
                    result = new JObject { ["success"] = false, ["data"] = new JObject { ["statusCode"] = 400, ["error"] = "BadRequest", ["message"] = ex.Message } };
                }
                byte[] bytes;
                if (result is byte[] png)
                {
                    response.ContentType = "image/png";
                    bytes = png;
                }
                else
                {
                    response.ContentType = "application/json; charset=utf-8";
                    bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                }
                response.StatusCode = status;
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception) { }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        static bool IsQrPath(HttpListenerRequest request) => request.Url.AbsolutePath.Trim('/') == "qrcode";

        object Route(HttpListenerRequest request)
        {
            string[] parts = request.Url.AbsolutePath.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string method = request.HttpMethod;
            NameValueCollection query = request.QueryString;

            lock (sync)
            {
                if (parts.Length == 1)
                {
                    switch (method + " " + parts[0])
                    {
                        case "GET qrcode": return QrCode();
                        case "GET chats": return Chats();
                        case "GET state": return State();
                        case "DELETE disconnect": return Disconnect();
                        case "GET checkPhoneNumber": return CheckPhoneNumber(query["phoneNumber"]);
                        case "GET sendText":
                            if (query["token"] != Token)
                                throw new GatewayError(401, "Invalid token");
                            return Send(query["phone"], query["message"], null, null);
                    }
                }
                else if (parts.Length == 2)
                {
                    string phone = Uri.UnescapeDataString(parts[0]);
                    switch (method + " " + parts[1])
                    {
                        case "GET messages": return Messages(phone, query["includeSentMsg"], query["limit"]);
                        case "POST sendText":
                            {
                                var body = ReadBody(request);
                                return Send(phone, (string)body["text"], null, null);
                            }
                        case "POST sendMedia":
                            {
                                var body = ReadBody(request);
                                string data = (string)body["base64data"], fileName = (string)body["fileName"];
                                if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(data))
                                    throw new GatewayError(400, "base64data and fileName should not be empty");
                                try { Convert.FromBase64String(data); }
                                catch (FormatException) { throw new GatewayError(400, "base64data is not valid base64"); }
                                return Send(phone, fileName, data, fileName);
                            }
                        case "POST sendContact":
                            {
                                var body = ReadBody(request);
                                string contactNumber = (string)body["contactNumber"], contactName = (string)body["contactName"];
                                RequireConnected();
                                contactNumber = Normalize(CheckForm(contactNumber));
                                var result = Send(phone, $"{contactName} {contactNumber}".Trim(), null, null);
                                // The card makes the contact's name known for its own chat.
                                if (!string.IsNullOrEmpty(contactName))
                                    ChatOf(contactNumber).contactName = contactName;
                                return result;
                            }
                    }
                }
            }
            throw new GatewayError(404, $"Cannot {method} {request.Url.AbsolutePath}");
        }

        static JObject ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                var body = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text) as JObject;
                if (body == null)
                    throw new GatewayError(400, "Request body must be a JSON object");
                return body;
            }
        }

        object QrCode()
        {
            if (linkedNumber != null)
                throw new GatewayError(400, $"Already connected as {linkedNumber}");
            // Each request shows a new pairing reference, as a real login screen does.
            string pairing = $"wapro-standin,127.0.0.1:{Port},{Guid.NewGuid():N}";
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(pairing, QRCodeGenerator.ECCLevel.Q))
                return new PngByteQRCode(data).GetGraphic(8);
        }

        object State()
        {
            bool connected = linkedNumber != null;
            return new JObject
            {
                ["success"] = true,
                ["connected"] = connected,
                ["state"] = connected ? "connected" : "disconnected",
                ["user"] = linkedNumber,
                ["server"] = connected ? "c.us" : null,
                ["updateAvailable"] = false
            };
        }

        object Disconnect()
        {
            RequireConnected();
            // Logging out ends the session; its chats go with it.
            linkedNumber = null;
            chats.Clear();
            return new JObject { ["success"] = true };
        }

        object CheckPhoneNumber(string phoneNumber)
        {
            RequireConnected();
            // This stub tests only the number's form, so any number of 10 to 15 digits passes,
            // whereas WhatsApp itself can tell a number with an account from one without, which
            // the form alone cannot show.
            bool valid = phoneNumber != null && PhoneForm.IsMatch(phoneNumber);
            var result = new JObject { ["success"] = valid };
            if (!valid)
                result["data"] = new JObject { ["statusCode"] = 404, ["error"] = "NotFound", ["message"] = $"{phoneNumber} is not a WhatsApp number" };
            return result;
        }

        object Chats()
        {
            RequireConnected();
            return new JObject
            {
                ["success"] = true,
                ["data"] = new JArray(chats.Select(c => new JObject
                {
                    ["contactName"] = c.Value.contactName ?? c.Key,
                    ["phoneNumber"] = c.Key,
                    ["unreadMessages"] = c.Value.unread.ToString(),
                    ["isGroup"] = false
                }))
            };
        }

        object Messages(string phone, string includeSentMsg, string limit)
        {
            RequireConnected();
            phone = Normalize(CheckForm(phone));
            bool withSent = string.Equals(includeSentMsg, "true", StringComparison.OrdinalIgnoreCase);
            int count = int.MaxValue;
            if (limit != null && (!int.TryParse(limit, out count) || count < 1))
                throw new GatewayError(400, "limit must be a positive number");
            chats.TryGetValue(phone, out Chat chat);
            var selected = (chat?.messages ?? new List<Message>()).Where(m => withSent || !m.fromMe).ToList();
            // The latest messages, oldest first.
            selected = selected.Skip(Math.Max(0, selected.Count - count)).ToList();
            if (chat != null)
                chat.unread = 0;
            return new JObject
            {
                ["success"] = true,
                ["data"] = new JObject
                {
                    ["phoneNumber"] = phone,
                    ["messageCount"] = selected.Count,
                    ["messages"] = new JArray(selected.Select(ToJson))
                }
            };
        }

        object Send(string phone, string body, string base64data, string fileName)
        {
            RequireConnected();
            phone = Normalize(CheckForm(phone));
            if (string.IsNullOrEmpty(body))
                throw new GatewayError(400, "text should not be empty");
            var message = NewMessage(body, base64data, fileName, true);
            // This stub stores the message in the chat and answers success for any well-formed
            // number, even though WhatsApp can deliver only to numbers that have an account.
            ChatOf(phone).messages.Add(message);
            return new JObject { ["success"] = true, ["data"] = ToJson(message) };
        }

        Message NewMessage(string body, string base64data, string fileName, bool fromMe) => new Message
        {
            id = (++lastId).ToString(),
            body = body,
            base64data = base64data,
            fileName = fileName,
            fromMe = fromMe,
            timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds()
        };

        static JObject ToJson(Message m) => new JObject
        {
            ["id"] = m.id,
            ["body"] = m.body,
            ["base64data"] = m.base64data,
            ["fileName"] = m.fileName,
            ["fromMe"] = m.fromMe,
            ["timestamp"] = m.timestamp
        };

        Chat ChatOf(string phone)
        {
            if (!chats.TryGetValue(phone, out Chat chat))
                chats[phone] = chat = new Chat();
            return chat;
        }

        void RequireConnected()
        {
            if (linkedNumber == null)
                throw new GatewayError(409, "WhatsApp is not connected: scan the QR code first");
        }

        static string CheckForm(string phone)
        {
            if (phone == null || !PhoneForm.IsMatch(phone))
                throw new GatewayError(400, $"{phone} is not a valid phone number");
            return phone;
        }

        static string Normalize(string phone) => phone.TrimStart('+');
    }
}
