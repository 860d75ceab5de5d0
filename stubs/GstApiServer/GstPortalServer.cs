// Stand-in for the GST portal (taxpayer API: authenticate, returns, ledgers), the GSP's utility
// services and the public search API, as the 010 client (EvviTo.API) speaks them. It listens on
// 127.0.0.1 only and keeps everything in memory:
//  - auth: OTPREQUEST (app key under the GSTN public key, whose private half only this server
//    holds), AUTHTOKEN (OTP encrypted with the app key; answers an auth token and the session key
//    SEK encrypted with the app key), REFRESHTOKEN, EVCOTP. OTPs are random and handed to
//    whoever listens to OtpIssued / asks OtpFor (they stand for the SMS / mail to the taxpayer); the
//    mail forwarded to the GSP is kept under the GSTIN (login) or the EVC request's txn from its
//    11th character, as the client asks for it (getemailfwdotp).
//  - returns: every request carries username / auth-token / gstin headers of a live session.
//    Bodies are {action, data = AES(SEK), hmac}; replies {status_cd, rek = AES(SEK, key),
//    data = AES(key, Base64(json))}. Saves are stored per GSTIN / return / period and section;
//    a save's status is P, or PE with the rows left out for an invalid GSTIN or a document
//    without number / date / value, or ER for a payload not of the GSTIN or without its period;
//    section downloads and summaries are computed from what was saved, proceed-to-file / submit
//    give references whose status can be asked, filing (EVC, or DSC verified against the DSC the
//    GSTIN registered) answers an acknowledgement number.
//  - GSTR-2B (GET2B) is built for the recipient from the GSTR-1s its suppliers filed for the
//    period: their B2B invoices and credit / debit notes naming it, with supplier totals, the
//    trade names of the taxpayers the server holds and the ITC summary.
//  - GSP utility: an ASP's session key, certificate, transactions and API setting (from
//    the ASPs registered with AddAsp and the server's own URLs).
//  - ledgers and public search answer from the data the server holds (SetLedger / AddTaxpayer);
//    what only the portal's other systems hold (notices, documents, bills of entry, e-invoices)
//    comes from AddRecords (GstPortalServer.Records.cs). DRC-01B and the annual returns' computed
//    figures: GstPortalServer.Annual.cs; ISD, ECOM, GSTR-6 ITC, GSTR-2X credits, tracking and the
//    ledger debits of an offset: GstPortalServer.Inward.cs.
//  - errors are answered as {"status_cd":"0","error":{"error_cd":..,"message":..}}.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer : IDisposable
    {
        /// <summary>
        /// Loop takes one request at a time on a background thread and hands each to the thread
        /// pool. There Handle reads the body, Route picks a handler by path segment and action, and
        /// the reply is written back, with any PortalError turned into its status and error code.
        /// Nothing is served until Start is called, because the constructor only registers the
        /// prefix. Logins run in order: OTPREQUEST stores a PendingOtp, and AUTHTOKEN consumes it
        /// and creates the Session whose SEK later returns and ledger calls are decrypted and
        /// answered with. Saved data moves from RETSAVE into Returns, is paid through RETOFFSET,
        /// and goes through RETFILE into Filed, which GSTR-2B is built from. The dictionaries
        /// shared by the pool threads are changed under the Sync lock.
        /// </summary>
        private readonly HttpListener Listener = new HttpListener();
        private readonly RSACryptoServiceProvider Rsa = new RSACryptoServiceProvider(2048);
        private readonly object Sync = new object();
        private readonly Random Rnd = new Random();
        private Thread Worker;
        private int RefCounter;

        /// <summary>Sessions by auth token.</summary>
        private readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
        /// <summary>OTP requests waiting for their token request, by user name.</summary>
        private readonly Dictionary<string, PendingOtp> PendingOtps = new Dictionary<string, PendingOtp>();
        /// <summary>OTP mails forwarded to the GSP, by what the client asks with: the GSTIN (login), the EVC request's txn from its 11th character.</summary>
        private readonly Dictionary<string, string> OtpMails = new Dictionary<string, string>();
        /// <summary>EVC OTPs issued, by GSTIN.</summary>
        private readonly Dictionary<string, string> EvcOtps = new Dictionary<string, string>();
        /// <summary>Saved return data by GSTIN|FORM|period: section name -> JSON.</summary>
        private readonly Dictionary<string, JObject> Returns = new Dictionary<string, JObject>();
        /// <summary>Filed returns by GSTIN|FORM|period.</summary>
        private readonly Dictionary<string, FiledReturn> Filed = new Dictionary<string, FiledReturn>();
        /// <summary>Processing status by reference id.</summary>
        private readonly Dictionary<string, JObject> RefStatus = new Dictionary<string, JObject>();
        /// <summary>Ledger data by GSTIN|ACTION.</summary>
        private readonly Dictionary<string, JToken> Ledgers = new Dictionary<string, JToken>();
        /// <summary>Registered taxpayers for the public search, by GSTIN.</summary>
        private readonly Dictionary<string, JObject> Taxpayers = new Dictionary<string, JObject>();
        /// <summary>Large downloads waiting by token: the section JSON.</summary>
        private readonly Dictionary<string, LargeDownload> Tokens = new Dictionary<string, LargeDownload>();
        /// <summary>Prepared download files by path (/files/token/name.tar.gz).</summary>
        private readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        /// <summary>Registered ASPs (GSP clients) by ASP id.</summary>
        private readonly Dictionary<string, Asp> Asps = new Dictionary<string, Asp>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Taxpayer API calls made through an ASP: (ASP id, txn, GSTIN, action, time).</summary>
        private readonly List<JObject> AspTxns = new List<JObject>();
        /// <summary>Filing preferences by GSTIN|FY: quarter -> preference.</summary>
        private readonly Dictionary<string, SortedDictionary<string, string>> Prefs = new Dictionary<string, SortedDictionary<string, string>>();
        /// <summary>Portal users: user name -> GSTIN.</summary>
        private readonly Dictionary<string, string> Users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int Port { get; private set; }
        public string BaseUrl => "http://127.0.0.1:" + Port;
        public string UrlAuth => BaseUrl + "/taxpayerapi/v0.2/authenticate";
        public string UrlReturn => BaseUrl + "/taxpayerapi/v0.3/returns";
        public string UrlLedger => BaseUrl + "/taxpayerapi/v0.3/ledgers";
        public string UrlAspUtil => BaseUrl + "/aspapi/v1.0";
        public string UrlPublicSearch => BaseUrl + "/commonapi/v1.1/search";
        public string UrlPublicReturns => BaseUrl + "/commonapi/v1.0/returns";

        /// <summary>The GSTN public key (RSA key XML) the client encrypts its app key with.</summary>
        public string PublicKeyXml => Rsa.ToXmlString(false);

        /// <summary>Minutes an auth token lives.</summary>
        private const int TokenValidityMins = 360;

        /// <summary>
        /// A section download with more documents than this is answered with a token; its data
        /// then comes as an encrypted .tar.gz file (FILEDET, downloadgstrfile).
        /// </summary>
        public int LargeDownloadThreshold { get; set; } = 500;

        /// <summary>Number of requests received (any path).</summary>
        public int RequestCount;

        /// <summary>Raised when an OTP is sent to a user (user name or GSTIN, OTP).</summary>
        public event Action<string, string> OtpIssued;

        public GstPortalServer(int port = 0)
        {
            Port = port == 0 ? FreePort() : port;
            Listener.Prefixes.Add(BaseUrl + "/");
        }

        public void Start()
        {
            Listener.Start();
            Worker = new Thread(Loop) { IsBackground = true, Name = "GstApiServer" };
            Worker.Start();
        }

        public void Dispose()
        {
            try { Listener.Stop(); Listener.Close(); } catch { }
        }

        #region Data the server holds
        /// <summary>A portal user of the GSTIN.</summary>
        public void AddUser(string userName, string gstin)
        {
            lock (Sync) Users[userName] = gstin;
        }

        /// <summary>
        /// An ASP registered with the GSP: its id, account password, the AES key (Base64) the
        /// session key is sent under (AspPassword in the client setting) and its API balance.
        /// </summary>
        public void AddAsp(string aspId, string accountPassword, string passwordKeyB64, decimal apiBalance)
        {
            lock (Sync) Asps[aspId] = new Asp { Id = aspId, AccountPassword = accountPassword, PasswordKey = passwordKeyB64, Balance = apiBalance, BalanceExp = DateTime.Today.AddYears(1), IsDefault = Asps.Count == 0 };
        }

        /// <summary>The last OTP sent to the user name (auth) or to the GSTIN (EVC).</summary>
        public string OtpFor(string userOrGstin)
        {
            lock (Sync)
            {
                if (PendingOtps.TryGetValue(userOrGstin, out var p)) return p.Otp;
                if (EvcOtps.TryGetValue(userOrGstin, out var e)) return e;
                return null;
            }
        }

        public void SetLedger(string gstin, string action, string json)
        {
            lock (Sync) Ledgers[gstin + "|" + action.ToUpper()] = JToken.Parse(json);
        }

        /// <summary>A taxpayer the public search finds (the search reply JSON).</summary>
        public void AddTaxpayer(string json)
        {
            var j = JObject.Parse(json);
            lock (Sync) Taxpayers[(string)j["gstin"]] = j;
        }
        #endregion

        private void Loop()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = Listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            Interlocked.Increment(ref RequestCount);
            Reply reply;
            try
            {
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                reply = Route(ctx.Request, body);
            }
            catch (PortalError pe)
            {
                reply = Error(pe.Status, pe.Code, pe.Message);
            }
            catch (Exception ex)
            {
                reply = Error(500, "SYS500", "Internal error: " + ex.Message);
            }
            try
            {
                var bytes = reply.Bytes ?? Encoding.UTF8.GetBytes(reply.Body);
                ctx.Response.StatusCode = reply.Status;
                ctx.Response.ContentType = reply.Bytes != null ? "application/octet-stream" : "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.OutputStream.Close();
            }
            catch { }
        }

        private Reply Route(HttpListenerRequest req, string body)
        {
            string path = req.Url.AbsolutePath.TrimEnd('/').ToLower();
            var q = req.QueryString;
            string action = (q["action"] ?? "").ToUpper();
            JObject jBody = null;
            if (!String.IsNullOrWhiteSpace(body) && body.TrimStart().StartsWith("{")) jBody = JObject.Parse(body);
            if (action == "" && jBody?["action"] != null) action = ((string)jBody["action"]).ToUpper();

            var segs = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length >= 1 && segs[0] == "taxpayerapi") CountAspTxn(req, action);
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "authenticate")
                return Authenticate(req, action, jBody);
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "returns")
            {
                string form = segs.Length >= 4 ? segs[3].ToUpper() : "";
                return ReturnCall(req, form, action, jBody);
            }
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "dsc")
                return ReturnCall(req, "DSC", action, jBody);
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "notices")
                return NoticeCall(req, SessionOf(req.Headers["username"], req.Headers["auth-token"]), action);
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "einvoice" && action == "EINVHSN")
            {
                var s = SessionOf(req.Headers["username"], req.Headers["auth-token"]);
                return EncryptedOk(s, EInvoiceHsn(s.Gstin, q["ret_period"]));
            }
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "document")
                return DocumentCall(req, action, jBody);
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "ledgers" && action == "RCLMOPNBAL")
                return SaveReclaimOpeningBalance(req, jBody);
            if (segs.Length >= 3 && segs[0] == "taxpayerapi" && segs[2] == "ledgers")
                return LedgerCall(req, action);
            if (segs.Length >= 3 && segs[0] == "aspapi" && segs[2] != "downloadgstrfile")
                return AspUtil(req, String.Join("/", segs.Skip(2)), jBody, body);
            if (segs.Length >= 3 && segs[0] == "aspapi" && segs[2] == "downloadgstrfile")
            {
                SessionOf(req.Headers["username"], req.Headers["auth-token"]);
                return FileBytes(new Uri((string)jBody?["ul"] ?? "http://x/").AbsolutePath);
            }
            if (segs.Length >= 1 && segs[0] == "files")
                return FileBytes(req.Url.AbsolutePath);
            if (segs.Length >= 3 && segs[0] == "commonapi" && segs[2] == "search")
                return PublicSearch(q);
            if (segs.Length >= 3 && segs[0] == "commonapi" && segs[2] == "returns")
                return PublicReturns(q, action);
            if (segs.Length >= 3 && segs[0] == "commonapi" && segs[2] == "hsnsac")
                return HsnSacSearch(q, action);
            throw new PortalError(404, "RES404", "Resource " + req.Url.AbsolutePath + " not Found");
        }

        #region Authentication
        private Reply Authenticate(HttpListenerRequest req, string action, JObject jBody)
        {
            switch (action)
            {
                case "OTPREQUEST":
                    {
                        string user = (string)jBody?["username"] ?? "";
                        string gstin = RequireUser(user);
                        string appKey = RsaDecryptKey((string)jBody["app_key"]);
                        string otp = Rnd.Next(100000, 999999).ToString();
                        lock (Sync) PendingOtps[user] = new PendingOtp { AppKey = appKey, Otp = otp, Gstin = gstin };
                        lock (Sync) OtpMails[gstin] = otp;
                        OtpIssued?.Invoke(user, otp);
                        return Ok(new JObject { ["status_cd"] = "1" });
                    }
                case "AUTHTOKEN":
                    {
                        string user = (string)jBody?["username"] ?? "";
                        RequireUser(user);
                        PendingOtp p;
                        lock (Sync) PendingOtps.TryGetValue(user, out p);
                        if (p == null) throw new PortalError(400, "AUTH4033", "Invalid Session");
                        string appKey = RsaDecryptKey((string)jBody["app_key"]);
                        if (appKey != p.AppKey) throw new PortalError(400, "AUTH4033", "Invalid Session");
                        string otp;
                        try { otp = Encoding.UTF8.GetString(Aes(Convert.FromBase64String((string)jBody["otp"]), Convert.FromBase64String(appKey), false)); }
                        catch { throw new PortalError(400, "AUTH4033", "Invalid Session"); }
                        if (otp != p.Otp) throw new PortalError(400, "AUTH4038", "Invalid OTP");
                        var s = NewSession(user, p.Gstin);
                        lock (Sync) PendingOtps.Remove(user);
                        return Ok(new JObject
                        {
                            ["status_cd"] = "1",
                            ["auth_token"] = s.AuthToken,
                            ["expiry"] = TokenValidityMins.ToString(),
                            ["sek"] = Convert.ToBase64String(Aes(s.Sek, Convert.FromBase64String(appKey), true))
                        });
                    }
                case "REFRESHTOKEN":
                    {
                        var s = SessionOf((string)jBody?["username"], (string)jBody?["auth_token"]);
                        byte[] newAppKey = Aes(Convert.FromBase64String((string)jBody["app_key"]), s.Sek, false);
                        var ns = NewSession(s.User, s.Gstin);
                        lock (Sync) Sessions.Remove(s.AuthToken);
                        return Ok(new JObject
                        {
                            ["status_cd"] = "1",
                            ["auth_token"] = ns.AuthToken,
                            ["expiry"] = TokenValidityMins.ToString(),
                            ["sek"] = Convert.ToBase64String(Aes(ns.Sek, newAppKey, true))
                        });
                    }
                case "EVCOTP":
                    {
                        var s = SessionOf(req.Headers["username"], req.Headers["auth-token"]);
                        string gstin = req.QueryString["gstin"] ?? s.Gstin;
                        if (gstin != s.Gstin) throw new PortalError(400, "AUTH4039", "GSTIN does not belong to the user");
                        string otp = Rnd.Next(100000, 999999).ToString();
                        lock (Sync) EvcOtps[gstin] = otp;
                        string txn = req.Headers["txn"] ?? "";
                        if (txn.Length > 10) lock (Sync) OtpMails[txn.Substring(10)] = otp;
                        OtpIssued?.Invoke(gstin, otp);
                        return Ok(new JObject { ["status_cd"] = "1" });
                    }
            }
            throw new PortalError(400, "AUTH4000", "Invalid action " + action);
        }

        private string RequireUser(string user)
        {
            lock (Sync)
            {
                if (!String.IsNullOrEmpty(user) && Users.TryGetValue(user, out var gstin)) return gstin;
            }
            throw new PortalError(400, "AUTH4037", "Invalid user name");
        }

        private string RsaDecryptKey(string b64)
        {
            try { return Convert.ToBase64String(Rsa.Decrypt(Convert.FromBase64String(b64), false)); }
            catch { throw new PortalError(400, "AUTH4034", "Invalid app key"); }
        }

        private Session NewSession(string user, string gstin)
        {
            var s = new Session
            {
                User = user,
                Gstin = gstin,
                AuthToken = Guid.NewGuid().ToString("N"),
                Sek = RandomKey(),
                Expiry = DateTime.Now.AddMinutes(TokenValidityMins)
            };
            lock (Sync) Sessions[s.AuthToken] = s;
            return s;
        }

        private Session SessionOf(string user, string token)
        {
            Session s = null;
            lock (Sync) if (!String.IsNullOrEmpty(token)) Sessions.TryGetValue(token, out s);
            if (s == null || !String.Equals(s.User, user, StringComparison.OrdinalIgnoreCase) || s.Expiry < DateTime.Now)
                throw new PortalError(401, "AUTH4037", "Invalid Session or Auth Token expired");
            return s;
        }
        #endregion

        #region Returns
        private Reply ReturnCall(HttpListenerRequest req, string form, string action, JObject jBody)
        {
            var s = SessionOf(req.Headers["username"], req.Headers["auth-token"]);
            string gstin = req.QueryString["gstin"] ?? (string)jBody?["gstin"] ?? req.Headers["gstin"];
            string period = req.QueryString["ret_period"] ?? req.Headers["ret_period"];
            if (String.IsNullOrEmpty(gstin)) gstin = s.Gstin;
            if (gstin != s.Gstin) throw new PortalError(403, "RET11402", "GSTIN does not belong to the user");

            string method = req.HttpMethod.ToUpper();
            if (method == "GET")
            {
                switch (action)
                {
                    case "RETSUM": return EncryptedOk(s, form == "GSTR9C" ? AllSections(gstin, form, period) : Summary(gstin, form, period));
                    case "RETSTATUS": return EncryptedOk(s, Status(req.QueryString["ref_id"]));
                    case "FILEDET": return EncryptedOk(s, FileDetails(gstin, req.QueryString["token"]));
                    case "GET2B": return EncryptedOk(s, Gstr2BStatement(gstin, req.QueryString["rtnprd"]));
                    case "AUTOLIAB": return EncryptedOk(s, AutoLiability(gstin, period));
                    case "SYSINTR": return EncryptedOk(s, SystemInterest(gstin, period));
                    case "AUTOPOP": return EncryptedOk(s, Gstr4AutoPop(gstin, period));
                    case "CMPTDS": return EncryptedOk(s, Gstr4CmpTds(gstin, period));
                    case "RECORDS": return EncryptedOk(s, AllSections(gstin, form == "CMP" ? "CMP08" : form, period));
                    case "HSNSUM" when form == "GSTR1": case "DOCISS": case "TXP": case "TXPA": return EncryptedOk(s, Section(gstin, form, period, Gstr1ASection(action)));
                    case "IMPS" when form == "GSTR2" || form == "GSTR4": case "IMPSA" when form == "GSTR4": case "NIL" when form == "GSTR2": case "TXLI": case "ITCRVSL": return EncryptedOk(s, Section(gstin, form, period, Gstr2Section(action)));
                    case "GETCNFDTL": return EncryptedOk(s, Gstr1ADeclaration(gstin, period));
                    case "VALIDATEHSNSUM": return EncryptedOk(s, Section(gstin, form, period, "HSN"));
                    case "GETHSN": return EncryptedOk(s, R1R1AHsn(gstin, period));
                    case "ARNTRACK": return EncryptedOk(s, TrackArn(gstin, req.QueryString["ackNo"]));
                    case "B2B" when form == "GSTR6A": return EncryptedOk(s, CounterpartyRows(gstin, period, "b2b", "inv", "b2b"));
                    case "CDN" when form == "GSTR2A" || form == "GSTR6A": case "CDNR" when form == "GSTR4A": return EncryptedOk(s, CounterpartyRows(gstin, period, "cdnr", "nt", action.ToLower()));
                    case "B2BA" when form == "GSTR2A" || form == "GSTR4A" || form == "GSTR6A": return EncryptedOk(s, CounterpartyRows(gstin, period, "b2ba", "inv", "b2ba"));
                    case "CDNA" when form == "GSTR2A" || form == "GSTR6A": case "CDNRA" when form == "GSTR4A": return EncryptedOk(s, CounterpartyRows(gstin, period, "cdnra", "nt", action.ToLower()));
                    case "TDS" when form == "GSTR4A": return EncryptedOk(s, Gstr4ATds(gstin, period));
                    case "RETSUMPDF": return EncryptedOk(s, new JValue(Convert.ToBase64String(SummaryPdf(gstin, form, period))));
                    case "GET":
                    case "TXIOS": return EncryptedOk(s, AllSections(gstin, form, period));
                    case "TDSTCS": return EncryptedOk(s, Gstr2XCredits(gstin, period));
                    case "RTNCOMPLIST": return EncryptedOk(s, ComplianceList(gstin, req.QueryString));
                    case "RTNCOMP": return EncryptedOk(s, ComplianceSummary(gstin, req.QueryString["refid"]));
                    case "CALRCDS" when form == "GSTR9": return EncryptedOk(s, Gstr9AutoCalculated(gstin, period));
                    case "CALRCDS" when form == "GSTR9A": return EncryptedOk(s, Gstr9AAutoCalculated(gstin, period));
                    case "FILEDETL8A": return EncryptedOk(s, Gstr9Table8AOf(gstin, req.QueryString));
                    case "RECDS": return EncryptedOk(s, Gstr9ForGstr9C(gstin, period));
                    case "IMPG" when form == "GSTR2A": case "IMPGSEZ" when form == "GSTR2A": return EncryptedOk(s, Gstr2AImports(gstin, period, action == "IMPGSEZ"));
                    case "ISD" when form == "GSTR2A": return EncryptedOk(s, Gstr2AIsd(gstin, period));
                    case "ECOM" when form == "GSTR2A": return EncryptedOk(s, EcomRows(gstin, period));
                    case "ITC" when form == "GSTR6": return EncryptedOk(s, Gstr6ItcDetails(gstin, period));
                    case "LATEFEE" when form == "GSTR6": return EncryptedOk(s, Gstr6LateFee(gstin, period));
                    case "TDSTRACK": return EncryptedOk(s, TdsTrack(gstin, period));
                    case "PITCTRACK": return EncryptedOk(s, PartialItcTrack(gstin, period));
                    case "RETTRACK": return EncryptedOk(s, FiledList(gstin, req.QueryString["ret_period"]));
                    case "SUPADDBK" when form == "IMS": return EncryptedOk(s, AddedBackLiability(gstin, period));
                    case "ECOM" when form == "IMS": case "IMPG" when form == "IMS": case "IMPGSEZ" when form == "IMS": return EncryptedOk(s, ImsInvoices(gstin, action, req.QueryString["stin"]));
                    case "B2B" when form == "GSTR2A" || form == "GSTR4A": return EncryptedOk(s, CounterpartyRows(gstin, period, "b2b", "inv", "b2b"));
                    case "SUPB2B" when form == "IMS": case "SUPB2BA" when form == "IMS": case "SUPCDNR" when form == "IMS": case "SUPCDNRA" when form == "IMS": return EncryptedOk(s, ImsSupplierView(gstin, period, action.Substring(3), req.QueryString["rtnfrm"]));
                    case "GETCNT" when form == "IMS": return EncryptedOk(s, ImsCounts(gstin, req.QueryString["sectyp"]));
                    case "B2B" when form == "IMS": case "B2BA" when form == "IMS": case "CN" when form == "IMS": case "DN" when form == "IMS": case "CNA" when form == "IMS": case "DNA" when form == "IMS": return EncryptedOk(s, ImsInvoices(gstin, action, req.QueryString["stin"]));
                    default:
                        return EncryptedOk(s, Section(gstin, form, period, form == "GSTR1A" ? Gstr1ASection(action) : action));
                }
            }

            string payload = DecryptPayload(s, jBody);
            JObject jPayload = JObject.Parse(payload);
            if (String.IsNullOrEmpty(period)) period = (string)jPayload["fp"] ?? (string)jPayload["ret_period"];
            string key = Key(gstin, form, period);
            switch (action)
            {
                case "RETSAVE":
                    {
                        RequireNotFiled(key);
                        // A payload not of this GSTIN or without its period is refused whole (ER);
                        // rows with an invalid GSTIN or a document without its number, date or
                        // value are left out and reported (PE), the others are saved.
                        // (GSTR-9C carries them inside its statement: gstr9cdata.audited_data.)
                        JToken head = jPayload["gstin"] != null ? jPayload : jPayload.SelectToken("$..audited_data") ?? jPayload;
                        if ((string)head["gstin"] != gstin || String.IsNullOrEmpty((string)head["fp"] ?? (string)head["ret_period"] ?? (string)head["rtnprd"]))
                            return EncryptedOk(s, NewReference(gstin, form, period, action, "ER", new JObject { ["error_cd"] = "RET191101", ["error_msg"] = "GSTIN or return period of the payload is missing or invalid" }));
                        var errors = new JObject();
                        lock (Sync)
                        {
                            if (!Returns.TryGetValue(key, out var saved)) Returns[key] = saved = new JObject();
                            foreach (var prop in jPayload.Properties())
                            {
                                if (prop.Name == "gstin" || prop.Name == "fp" || prop.Name == "ret_period" || prop.Name == "rtnprd") continue;
                                if (!(prop.Value is JArray rows))
                                {
                                    saved[prop.Name] = prop.Value;
                                    continue;
                                }
                                var bad = new JArray();
                                foreach (var row in rows.OfType<JObject>().Select(r => new { Row = r, Error = RowError(r) }).Where(r => r.Error != null))
                                {
                                    var e = (JObject)row.Row.DeepClone();
                                    e["error_cd"] = row.Error[0];
                                    e["error_msg"] = row.Error[1];
                                    bad.Add(e);
                                }
                                if (bad.Count > 0) errors[prop.Name] = bad;
                                if (bad.Count < rows.Count) saved[prop.Name] = new JArray(rows.Where(r => !(r is JObject o) || RowError(o) == null));
                            }
                        }
                        return EncryptedOk(s, NewReference(gstin, form, period, action, errors.Count == 0 ? "P" : "PE", errors.Count == 0 ? null : errors));
                    }
                case "SAVE" when form == "IMS": case "RESET" when form == "IMS": return EncryptedOk(s, ImsSaveOrReset(gstin, action, jPayload));
                case "RESET":
                case "R1ARESET":
                    RequireNotFiled(key);
                    lock (Sync) Returns.Remove(key);
                    return EncryptedOk(s, NewReference(gstin, form, period, action, "P"));
                case "RETNEWPTF":
                case "RETSUBMIT":
                    {
                        RequireNotFiled(key);
                        lock (Sync)
                        {
                            if (!Returns.ContainsKey(key)) return EncryptedOk(s, NewReference(gstin, form, period, action, "ER", new JObject { ["error_cd"] = "RET13509", ["error_msg"] = "No data saved for the return period" }));
                            Returns[key]["__state"] = action;
                        }
                        return EncryptedOk(s, NewReference(gstin, form, period, action, "P"));
                    }
                case "SAVEPREF":
                    {
                        string fy = (string)jPayload["fy"] ?? "";
                        lock (Sync)
                        {
                            if (!Prefs.TryGetValue(gstin + "|" + fy, out var pref)) Prefs[gstin + "|" + fy] = pref = new SortedDictionary<string, string>();
                            pref[(string)jPayload["quarter"] ?? ""] = (string)jPayload["preference"] ?? "";
                        }
                        return EncryptedOk(s, NewReference(gstin, "PREFERENCE", fy, action, "P"));
                    }
                case "RETFILE":
                    return EncryptedOk(s, FileReturn(s, gstin, form, period, key, jBody));
                case "RETOFFSET":
                    return EncryptedOk(s, OffsetLiability(gstin, form, period, key, jPayload));
                case "RETGENCERT":
                    return EncryptedOk(s, Certificate(jPayload));
                case "RETGENHASH":
                    return EncryptedOk(s, new JObject { ["hash"] = Hash(payload) });
                case "RETLIABBRKUP": return EncryptedOk(s, SaveLiabilityBreakup(gstin, form, period, key, jPayload));
                case "RECOMPINTR": return EncryptedOk(s, RecomputeInterest(gstin, form, period));
                case "GEN2B": return EncryptedOk(s, Generate2B(gstin, form, jPayload));
                case "RETLIABCNF": return EncryptedOk(s, DeclareGstr1ALiability(gstin, form, period, key));
                case "GENITC": case "CROSSITC": return EncryptedOk(s, Gstr6Itc(gstin, period, key, action));
                case "SAVERTNCOMP": return EncryptedOk(s, SaveComplianceReply(gstin, jPayload));
                case "GEN8AJSN": return EncryptedOk(s, Generate8A(gstin, jPayload));
                case "REGDSC": return EncryptedOk(s, RegisterDsc(gstin, jPayload));
            }
            throw new PortalError(400, "RET11400", "Invalid action " + action);
        }

        private void RequireNotFiled(string key)
        {
            lock (Sync) if (Filed.ContainsKey(key)) throw new PortalError(400, "RET191106", "Return is already filed for the period");
        }

        /// <summary>The saved rows of one section, e.g. action B2B -> {"b2b":[...]}.</summary>
        private JObject Section(string gstin, string form, string period, string action)
        {
            string sec = action.ToLower();
            lock (Sync)
            {
                if (Returns.TryGetValue(Key(gstin, form, period), out var saved) && saved[sec] != null)
                {
                    var result = new JObject { [sec] = saved[sec].DeepClone() };
                    int count = Documents(saved[sec]).Count();
                    if (count > LargeDownloadThreshold)
                    {
                        string token = Guid.NewGuid().ToString("N").Substring(0, 20);
                        Tokens[token] = new LargeDownload { Gstin = gstin, Data = result, Count = count };
                        return new JObject { ["token"] = token, ["est"] = "1" };
                    }
                    return result;
                }
            }
            throw new PortalError(200, "RET13509", "No data found for " + action + " for the return period " + period);
        }

        /// <summary>
        /// The summary of the saved data: per section the record count, the totals of value,
        /// taxable value and taxes, and per counterparty the same.
        /// </summary>
        private JObject Summary(string gstin, string form, string period)
        {
            JObject saved;
            lock (Sync)
            {
                Returns.TryGetValue(Key(gstin, form, period), out saved);
                saved = (JObject)saved?.DeepClone();
            }
            var secSum = new JArray();
            if (saved != null)
            {
                foreach (var prop in saved.Properties().Where(p => !p.Name.StartsWith("__") && p.Value is JContainer))
                {
                    var sec = Totals(prop.Value);
                    sec.AddFirst(new JProperty("sec_nm", prop.Name.ToUpper()));
                    sec["chksum"] = Hash(prop.Value.ToString(Formatting.None));
                    if (prop.Value is JArray rows && rows.Any(r => r["ctin"] != null))
                    {
                        var cpty = new JArray();
                        foreach (var row in rows.Where(r => r["ctin"] != null))
                        {
                            var c = Totals(row);
                            c.AddFirst(new JProperty("ctin", (string)row["ctin"]));
                            c["chksum"] = Hash(row.ToString(Formatting.None));
                            cpty.Add(c);
                        }
                        sec["cpty_sum"] = cpty;
                    }
                    secSum.Add(sec);
                }
            }
            var summary = new JObject
            {
                ["gstin"] = gstin,
                ["ret_period"] = period,
                ["chksum"] = Hash(saved?.ToString(Formatting.None) ?? ""),
                ["summ_typ"] = "L",
                ["sec_sum"] = secSum
            };
            // The GSTR-3B summary is the return itself: its saved tables come with it.
            if (form == "GSTR3B" && saved != null)
                foreach (var prop in saved.Properties().Where(p => !p.Name.StartsWith("__")))
                    summary[prop.Name] = prop.Value;
            return summary;
        }

        /// <summary>
        /// GSTR-2B of the recipient for the period, from the GSTR-1s filed for that period by other
        /// GSTINs: their B2B invoices and credit / debit notes whose ctin is the recipient, grouped
        /// by supplier, with the supplier-wise totals and the ITC summary. All ITC is taken as
        /// available: invoices and debit notes under reverse charge go to revsup, the others to
        /// nonrevsup, credit notes to othersup (Part B).
        /// </summary>
        private JObject Gstr2BStatement(string gstin, string period)
        {
            var b2b = new JArray();
            var cdnr = new JArray();
            var cpB2b = new JArray();
            var cpCdnr = new JArray();
            var nonrevsup = TaxTotal(); var nonrevB2b = TaxTotal(); var nonrevCdnr = TaxTotal();
            var revsup = TaxTotal(); var revB2b = TaxTotal(); var revCdnr = TaxTotal();
            var othersup = TaxTotal(); var otherCdnr = TaxTotal();
            lock (Sync)
            {
                foreach (var f in Filed.Values.Where(x => x.Form == "GSTR1" && x.Period == period && x.Gstin != gstin).OrderBy(x => x.Gstin))
                {
                    Returns.TryGetValue(Key(f.Gstin, "GSTR1", period), out var saved);
                    string filedOn = f.FiledOn.ToString("dd-MM-yyyy");
                    var invs = (saved?["b2b"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => r["inv"] as JArray ?? new JArray()).ToList();
                    if (invs.Count > 0)
                    {
                        var cp = Supplier(f.Gstin, TradeName(f.Gstin), filedOn, period);
                        var docs = new JArray();
                        foreach (var inv in invs)
                        {
                            bool rc = (string)inv["rchrg"] == "Y";
                            var items = Items2B(inv, rc ? new[] { revsup, revB2b, cp } : new[] { nonrevsup, nonrevB2b, cp });
                            docs.Add(new JObject { ["inum"] = inv["inum"], ["typ"] = inv["inv_typ"], ["dt"] = inv["idt"], ["val"] = Num(inv["val"]), ["pos"] = inv["pos"], ["rev"] = rc ? "Y" : "N", ["itcavl"] = "Y", ["diffprcnt"] = inv["diff_percent"] ?? 1, ["items"] = items });
                        }
                        b2b.Add(new JObject { ["ctin"] = f.Gstin, ["trdnm"] = TradeName(f.Gstin), ["supfildt"] = filedOn, ["supprd"] = period, ["inv"] = docs });
                        cp["ttldocs"] = invs.Count;
                        cpB2b.Add(cp);
                    }
                    var nts = (saved?["cdnr"] as JArray ?? new JArray()).Where(r => (string)r["ctin"] == gstin).SelectMany(r => r["nt"] as JArray ?? new JArray()).ToList();
                    foreach (var byType in nts.GroupBy(n => (string)n["ntty"]))
                    {
                        var cp = Supplier(f.Gstin, TradeName(f.Gstin), filedOn, period);
                        cp["typ"] = byType.Key;
                        var docs = new JArray();
                        foreach (var nt in byType)
                        {
                            bool rc = (string)nt["rchrg"] == "Y";
                            var totals = byType.Key == "C" ? new[] { othersup, otherCdnr, cp } : rc ? new[] { revsup, revCdnr, cp } : new[] { nonrevsup, nonrevCdnr, cp };
                            docs.Add(new JObject { ["ntnum"] = nt["nt_num"], ["typ"] = byType.Key, ["suptyp"] = "R", ["dt"] = nt["nt_dt"], ["val"] = Num(nt["val"]), ["pos"] = nt["pos"], ["rev"] = rc ? "Y" : "N", ["itcavl"] = "Y", ["diffprcnt"] = nt["diff_percent"] ?? 1, ["items"] = Items2B(nt, totals) });
                        }
                        cdnr.Add(new JObject { ["ctin"] = f.Gstin, ["trdnm"] = TradeName(f.Gstin), ["supfildt"] = filedOn, ["supprd"] = period, ["nt"] = docs });
                        cp["ttldocs"] = byType.Count();
                        cpCdnr.Add(cp);
                    }
                }
            }
            if (b2b.Count == 0 && cdnr.Count == 0)
                throw new PortalError(200, "RET2B1016", "No document found for the return period " + period);
            nonrevsup["b2b"] = nonrevB2b; nonrevsup["cdnr"] = nonrevCdnr;
            revsup["b2b"] = revB2b; revsup["cdnr"] = revCdnr;
            othersup["cdnr"] = otherCdnr;
            var data = new JObject
            {
                ["gstin"] = gstin,
                ["rtnprd"] = period,
                ["version"] = "1.0",
                ["gendt"] = DateTime.Today.ToString("dd-MM-yyyy"),
                ["fc"] = 0,
                ["itcsumm"] = new JObject { ["itcavl"] = new JObject { ["nonrevsup"] = nonrevsup, ["revsup"] = revsup, ["othersup"] = othersup } },
                ["cpsumm"] = new JObject { ["b2b"] = cpB2b, ["cdnr"] = cpCdnr },
                ["docdata"] = new JObject { ["b2b"] = b2b, ["cdnr"] = cdnr }
            };
            return new JObject { ["chksum"] = Hash(data.ToString(Formatting.None)), ["data"] = data };
        }

        private static JObject TaxTotal() => new JObject { ["igst"] = 0.0, ["cgst"] = 0.0, ["sgst"] = 0.0, ["cess"] = 0.0 };

        /// <summary>The trade name (else the legal name) of a taxpayer the server holds; "" for others. Called under Sync.</summary>
        private string TradeName(string gstin)
        {
            return Taxpayers.TryGetValue(gstin, out var tp) ? (string)tp["tradeNam"] ?? (string)tp["lgnm"] ?? "" : "";
        }

        private static JObject Supplier(string ctin, string tradeName, string filedOn, string period)
        {
            var cp = new JObject { ["ctin"] = ctin, ["trdnm"] = tradeName, ["supfildt"] = filedOn, ["supprd"] = period, ["ttldocs"] = 0, ["txval"] = 0.0 };
            cp.Merge(TaxTotal());
            return cp;
        }

        /// <summary>The items of a GSTR-1 invoice / note in GSTR-2B form; their amounts are added to each total.</summary>
        private static JArray Items2B(JToken doc, JObject[] totals)
        {
            var items = new JArray();
            foreach (var itm in doc["itms"] as JArray ?? new JArray())
            {
                var d = itm["itm_det"] ?? itm;
                var item = new JObject { ["num"] = itm["num"] ?? 1, ["rt"] = Num(d["rt"]), ["txval"] = Num(d["txval"]), ["igst"] = Num(d["iamt"]), ["cgst"] = Num(d["camt"]), ["sgst"] = Num(d["samt"]), ["cess"] = Num(d["csamt"]) };
                items.Add(item);
                foreach (var t in totals)
                {
                    foreach (var head in new[] { "igst", "cgst", "sgst", "cess" }) t[head] = Math.Round((double)t[head] + (double)item[head], 2);
                    if (t["txval"] != null) t["txval"] = Math.Round((double)t["txval"] + (double)item["txval"], 2);
                }
            }
            return items;
        }

        private static JObject Totals(JToken section)
        {
            int rec = 0;
            double val = 0, tax = 0, igst = 0, cgst = 0, sgst = 0, cess = 0;
            foreach (var doc in Documents(section))
            {
                rec++;
                val += Num(doc["val"]);
                foreach (var amt in (doc as JContainer)?.Descendants().OfType<JProperty>() ?? Enumerable.Empty<JProperty>())
                {
                    switch (amt.Name)
                    {
                        case "txval": tax += Num(amt.Value); break;
                        case "iamt": igst += Num(amt.Value); break;
                        case "camt": cgst += Num(amt.Value); break;
                        case "samt": sgst += Num(amt.Value); break;
                        case "csamt": cess += Num(amt.Value); break;
                    }
                }
            }
            return new JObject
            {
                ["ttl_rec"] = rec,
                ["ttl_val"] = Math.Round(val, 2),
                ["ttl_tax"] = Math.Round(tax, 2),
                ["ttl_igst"] = Math.Round(igst, 2),
                ["ttl_cgst"] = Math.Round(cgst, 2),
                ["ttl_sgst"] = Math.Round(sgst, 2),
                ["ttl_cess"] = Math.Round(cess, 2)
            };
        }

        /// <summary>The documents of a section: invoices (inv) / notes (nt) where rows hold them, else the rows.</summary>
        private static IEnumerable<JToken> Documents(JToken section)
        {
            var rows = section is JArray a ? (IEnumerable<JToken>)a : new[] { section };
            foreach (var row in rows.OfType<JObject>())
            {
                var docs = row["inv"] as JArray ?? row["nt"] as JArray;
                if (docs != null) foreach (var d in docs) yield return d;
                else yield return row;
            }
        }

        private static double Num(JToken t)
        {
            if (t == null || t.Type == JTokenType.Null) return 0;
            return t.Type == JTokenType.Float || t.Type == JTokenType.Integer ? (double)t : Double.TryParse((string)t, out var d) ? d : 0;
        }

        /// <summary>
        /// A row's error (code, message): a GSTIN field (ctin, etin, gstin_ded) given with wrong form
        /// or check digit, or an invoice / note without its number, date or value; null when valid.
        /// </summary>
        private static string[] RowError(JObject row)
        {
            foreach (var f in new[] { "ctin", "etin", "gstin_ded" })
            {
                if (!String.IsNullOrEmpty((string)row[f]) && !ValidGstin((string)row[f])) return new[] { "RET191125", "Invalid GSTIN " + (string)row[f] };
            }
            foreach (var doc in (row["inv"] as JArray ?? new JArray()).Select(d => new { Doc = d, Fields = new[] { "inum", "idt", "val" } })
                .Concat((row["nt"] as JArray ?? new JArray()).Select(d => new { Doc = d, Fields = new[] { "nt_num", "nt_dt", "val" } })))
            {
                // A deletion (flag D) names the document by number and date only.
                string missing = doc.Fields.Take((string)doc.Doc["flag"] == "D" ? 2 : 3).FirstOrDefault(f => doc.Doc[f] == null || doc.Doc[f].Type == JTokenType.Null || (string)doc.Doc[f] == "");
                if (missing != null) return new[] { "RET191102", missing + " is missing in a document" };
            }
            return null;
        }

        /// <summary>A GSTIN: state, PAN, entity, Z and its check character (weights 1, 2 over base 36).</summary>
        private static bool ValidGstin(string gstin)
        {
            const string cs = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            if (gstin == null || !System.Text.RegularExpressions.Regex.IsMatch(gstin, "^[0-9]{2}[A-Z]{5}[0-9]{4}[A-Z][1-9A-Z]Z[0-9A-Z]$")) return false;
            int sum = 0;
            for (int i = 0; i < 14; i++)
            {
                int v = cs.IndexOf(gstin[i]) * (i % 2 == 0 ? 1 : 2);
                sum += v / 36 + v % 36;
            }
            return gstin[14] == cs[(36 - sum % 36) % 36];
        }

        private JObject NewReference(string gstin, string form, string period, string action, string status, JObject errorReport = null)
        {
            string refId;
            lock (Sync)
            {
                refId = "LAPN" + DateTime.Now.ToString("ddMMyy") + (++RefCounter).ToString("D6");
                var st = new JObject { ["status_cd"] = status, ["form_typ"] = form, ["action"] = action, ["gstin"] = gstin, ["fp"] = period };
                if (errorReport != null) st["error_report"] = errorReport;
                RefStatus[refId] = st;
            }
            return new JObject { ["reference_id"] = refId, ["trans_id"] = Guid.NewGuid().ToString("N").Substring(0, 16) };
        }

        private JObject Status(string refId)
        {
            lock (Sync)
            {
                if (refId != null && RefStatus.TryGetValue(refId, out var st)) return (JObject)st.DeepClone();
            }
            throw new PortalError(200, "RET11417", "No record found for the reference id " + refId);
        }

        /// <summary>
        /// Files the return. EVC: sid is "PAN|OTP" with the OTP last sent to the GSTIN, sign the
        /// HMAC-SHA256 of the payload under the OTP. DSC: sign is the SHA-256 RSA signature of the
        /// payload (Base64-decoded) by a DSC the GSTIN registered (REGDSC).
        /// </summary>
        private JObject FileReturn(Session s, string gstin, string form, string period, string key, JObject jBody)
        {
            RequireNotFiled(key);
            string st = ((string)jBody["st"] ?? "").ToUpper();
            string sid = (string)jBody["sid"] ?? "";
            string sign = (string)jBody["sign"] ?? "";
            string plainData = Encoding.UTF8.GetString(Aes(Convert.FromBase64String((string)jBody["data"]), s.Sek, false));
            if (st == "EVC")
            {
                string otp;
                lock (Sync) EvcOtps.TryGetValue(gstin, out otp);
                var parts = sid.Split('|');
                if (otp == null || parts.Length != 2 || parts[1] != otp)
                    throw new PortalError(400, "RET11451", "Invalid EVC OTP");
                using (var h = new HMACSHA256(Encoding.UTF8.GetBytes(otp)))
                {
                    if (Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(plainData))) != sign)
                        throw new PortalError(400, "RET11452", "Signature does not match the payload");
                }
                lock (Sync) EvcOtps.Remove(gstin);
            }
            else if (!DscSignatureValid(gstin, Convert.FromBase64String(plainData), sign))
                throw new PortalError(400, "RET11452", "Signature does not match the payload");
            lock (Sync)
            {
                if (!Returns.ContainsKey(key)) throw new PortalError(400, "RET13509", "No data saved for the return period");
                string ack = "AA" + gstin.Substring(0, 2) + period + (++RefCounter).ToString("D7");
                Filed[key] = new FiledReturn { Ack = ack, Form = form, Gstin = gstin, Period = period, FiledOn = DateTime.Now };
                return new JObject { ["ack_num"] = ack };
            }
        }

        /// <summary>
        /// Offsets the GSTR-3B liability: the credit used (pditc) and the cash paid (pdcash) come out
        /// of the GSTIN's cash / ITC balance (ledger BAL); more than the balance is refused. The
        /// payment is kept with the return (tx_pmt) and shows in its summary.
        /// </summary>
        private JObject OffsetLiability(string gstin, string form, string period, string key, JObject jPayload)
        {
            RequireNotFiled(key);
            lock (Sync)
            {
                if (!Returns.ContainsKey(key)) throw new PortalError(400, "RET13509", "No data saved for the return period");
                if (!Ledgers.TryGetValue(gstin + "|BAL", out var bal)) throw new PortalError(400, "RET191170", "No cash and ITC balance for the GSTIN");
                var itc = jPayload["pditc"] as JObject ?? new JObject();
                var cash = jPayload["pdcash"] as JArray ?? new JArray();
                var itcUsed = new Dictionary<string, double>
                {
                    ["igst_bal"] = Num(itc["i_pdi"]) + Num(itc["c_pdi"]) + Num(itc["s_pdi"]),
                    ["cgst_bal"] = Num(itc["i_pdc"]) + Num(itc["c_pdc"]),
                    ["sgst_bal"] = Num(itc["i_pds"]) + Num(itc["s_pds"]),
                    ["cess_bal"] = Num(itc["cs_pdcs"])
                };
                var cashUsed = new Dictionary<string, double[]>
                {
                    ["igst"] = new[] { cash.Sum(c => Num(c["ipd"])), cash.Sum(c => Num(c["i_intrpd"])), 0 },
                    ["cgst"] = new[] { cash.Sum(c => Num(c["cpd"])), cash.Sum(c => Num(c["c_intrpd"])), cash.Sum(c => Num(c["c_lfeepd"])) },
                    ["sgst"] = new[] { cash.Sum(c => Num(c["spd"])), cash.Sum(c => Num(c["s_intrpd"])), cash.Sum(c => Num(c["s_lfeepd"])) },
                    ["cess"] = new[] { cash.Sum(c => Num(c["cspd"])), cash.Sum(c => Num(c["cs_intrpd"])), 0 }
                };
                var itcBal = bal["itc_bal"] as JObject ?? new JObject();
                var cashBal = bal["cash_bal"] as JObject ?? new JObject();
                foreach (var u in itcUsed)
                    if (u.Value > Num(itcBal[u.Key]) + 0.005) throw new PortalError(400, "RET191171", "Insufficient ITC balance in " + u.Key);
                foreach (var u in cashUsed)
                {
                    var head = cashBal[u.Key] as JObject ?? new JObject();
                    if (u.Value[0] > Num(head["tx"]) + 0.005 || u.Value[1] > Num(head["intr"]) + 0.005 || u.Value[2] > Num(head["fee"]) + 0.005)
                        throw new PortalError(400, "RET191172", "Insufficient cash balance in " + u.Key);
                }
                foreach (var u in itcUsed) itcBal[u.Key] = Num(itcBal[u.Key]) - u.Value;
                foreach (var u in cashUsed)
                {
                    var head = cashBal[u.Key] as JObject ?? (JObject)(cashBal[u.Key] = new JObject());
                    head["tx"] = Num(head["tx"]) - u.Value[0];
                    head["intr"] = Num(head["intr"]) - u.Value[1];
                    head["fee"] = Num(head["fee"]) - u.Value[2];
                    cashBal[u.Key + "_tot_bal"] = Num(cashBal[u.Key + "_tot_bal"]) - u.Value.Sum();
                }
                Returns[key]["tx_pmt"] = new JObject { ["pdcash"] = cash, ["pditc"] = itc };
                var reference = NewReference(gstin, form, period, "RETOFFSET", "P");
                DebitLedgers(gstin, period, (string)reference["reference_id"], cashUsed, itcUsed);
                return reference;
            }
        }

        private string DecryptPayload(Session s, JObject jBody)
        {
            if (jBody?["data"] == null) throw new PortalError(400, "RET11401", "Request data missing");
            byte[] plain;
            try { plain = Aes(Convert.FromBase64String((string)jBody["data"]), s.Sek, false); }
            catch { throw new PortalError(400, "RET11403", "Unable to decrypt the request data"); }
            if (jBody["hmac"] != null)
            {
                using (var h = new HMACSHA256(s.Sek))
                {
                    if (Convert.ToBase64String(h.ComputeHash(plain)) != (string)jBody["hmac"])
                        throw new PortalError(400, "RET11404", "HMAC does not match the request data");
                }
            }
            string text = Encoding.UTF8.GetString(plain);
            try { return Encoding.UTF8.GetString(Convert.FromBase64String(text)); }
            catch { throw new PortalError(400, "RET11403", "Request data is not Base64"); }
        }
        #endregion

        /// <summary>
        /// The files of a token: one .tar.gz holding the data, encrypted with the key ek given here.
        /// </summary>
        private JObject FileDetails(string gstin, string token)
        {
            LargeDownload dl;
            lock (Sync) Tokens.TryGetValue(token ?? "", out dl);
            if (dl == null || dl.Gstin != gstin) throw new PortalError(200, "RET11430", "Invalid token " + token);
            byte[] ek = RandomKey();
            string name = token + "_1";
            string b64Json = Convert.ToBase64String(Encoding.UTF8.GetBytes(dl.Data.ToString(Formatting.None)));
            string content = Convert.ToBase64String(Aes(Encoding.UTF8.GetBytes(b64Json), ek, true));
            byte[] tarGz = TarGz(name + ".json", Encoding.UTF8.GetBytes(content));
            string path = "/files/" + token + "/" + name + ".tar.gz";
            lock (Sync) Files[path] = tarGz;
            return new JObject
            {
                ["fc"] = 1,
                ["ek"] = Convert.ToBase64String(ek),
                ["urls"] = new JArray { new JObject { ["ul"] = BaseUrl + path, ["hash"] = Hash(Convert.ToBase64String(tarGz)), ["ic"] = dl.Count } }
            };
        }

        private Reply FileBytes(string path)
        {
            lock (Sync)
            {
                if (Files.TryGetValue(path, out var bytes)) return new Reply { Status = 200, Bytes = bytes };
            }
            throw new PortalError(404, "RES404", "Resource " + path + " not Found");
        }

        /// <summary>A .tar.gz archive (ustar) holding one file.</summary>
        private static byte[] TarGz(string name, byte[] content)
        {
            var tar = new MemoryStream();
            var header = new byte[512];
            Encoding.ASCII.GetBytes(name).CopyTo(header, 0);
            Encoding.ASCII.GetBytes("0000644\0").CopyTo(header, 100);
            Encoding.ASCII.GetBytes("0000000\0").CopyTo(header, 108);
            Encoding.ASCII.GetBytes("0000000\0").CopyTo(header, 116);
            Encoding.ASCII.GetBytes(Convert.ToString(content.Length, 8).PadLeft(11, '0') + "\0").CopyTo(header, 124);
            Encoding.ASCII.GetBytes(Convert.ToString((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds, 8).PadLeft(11, '0') + "\0").CopyTo(header, 136);
            header[156] = (byte)'0';
            Encoding.ASCII.GetBytes("ustar\0" + "00").CopyTo(header, 257);
            for (int i = 148; i < 156; i++) header[i] = (byte)' ';
            int sum = header.Sum(b => (int)b);
            Encoding.ASCII.GetBytes(Convert.ToString(sum, 8).PadLeft(6, '0') + "\0 ").CopyTo(header, 148);
            tar.Write(header, 0, 512);
            tar.Write(content, 0, content.Length);
            tar.Write(new byte[(512 - content.Length % 512) % 512 + 1024], 0, (512 - content.Length % 512) % 512 + 1024);
            var gz = new MemoryStream();
            using (var z = new System.IO.Compression.GZipStream(gz, System.IO.Compression.CompressionMode.Compress, true))
            {
                var t = tar.ToArray();
                z.Write(t, 0, t.Length);
            }
            return gz.ToArray();
        }

        #region GSP utility services
        private void CountAspTxn(HttpListenerRequest req, string action)
        {
            string aspId = req.Headers["aspid"];
            lock (Sync)
            {
                if (String.IsNullOrEmpty(aspId) || !Asps.TryGetValue(aspId, out var asp)) return;
                asp.Balance -= 1;
                AspTxns.Add(new JObject { ["AspId"] = asp.Id, ["TxnID"] = req.Headers["txn"], ["Gstin"] = req.Headers["gstin"] ?? req.QueryString["gstin"], ["ApiAction"] = action, ["TxnDateTime"] = DateTime.Now, ["TxnCount"] = 1 });
            }
        }

        private Reply AspUtil(HttpListenerRequest req, string service, JObject jBody, string body)
        {
            Asp asp;
            lock (Sync) Asps.TryGetValue(req.Headers["aspid"] ?? "", out asp);
            if (asp == null) throw new PortalError(401, "ASP401", "ASP id not registered");
            switch (service)
            {
                case "getkey":
                    {
                        if (asp.Cert == null) throw new PortalError(400, "ASP402", "ASP certificate not registered");
                        string ts = (string)jBody?["timestamp"] ?? "";
                        byte[] sig;
                        try { sig = Convert.FromBase64String((string)jBody?["signed_content"] ?? ""); }
                        catch { throw new PortalError(400, "ASP403", "Invalid signature"); }
                        var rsa = (RSA)asp.Cert.PublicKey.Key;
                        if (!rsa.VerifyData(Encoding.UTF8.GetBytes(asp.Id + ts), sig, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                            throw new PortalError(400, "ASP403", "Invalid signature");
                        byte[] ek = RandomKey();
                        lock (Sync)
                        {
                            asp.SessionId = Guid.NewGuid().ToString("N");
                            asp.Ek = ek;
                            asp.SessionExp = DateTime.Now.AddMinutes(360);
                        }
                        return Ok(new JObject
                        {
                            ["status_cd"] = "1",
                            ["enc_key"] = Convert.ToBase64String(Aes(ek, Convert.FromBase64String(asp.PasswordKey), true)),
                            ["session_id"] = asp.SessionId,
                            ["validity_min"] = 360,
                            ["txn"] = req.Headers["txn"]
                        });
                    }
                case "setasppubcer":
                    {
                        RequireAspSecret(req, asp);
                        var der = Convert.FromBase64String(JToken.Parse(body).ToString());
                        lock (Sync) asp.Cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(der);
                        return Ok(new JObject { ["status_cd"] = "1" });
                    }
                case "getapisetting":
                    // The asking ASP's setting: active while it has balance before its expiry,
                    // default when it was the first registered; the versions are those of the URLs.
                    RequireAspSecret(req, asp);
                    lock (Sync)
                        return Ok(new JObject
                        {
                            ["ASPName"] = asp.Id,
                            ["IsActive"] = asp.Balance > 0 && asp.BalanceExp >= DateTime.Today,
                            ["IsDefault"] = asp.IsDefault,
                            ["AspWebsite"] = new Uri(BaseUrl).Host,
                            ["UrlAuth"] = UrlAuth,
                            ["AuthVer"] = Version(UrlAuth),
                            ["UrlReturn"] = UrlReturn,
                            ["ReturnVer"] = Version(UrlReturn),
                            ["UrlLedger"] = UrlLedger,
                            ["LedgerVer"] = Version(UrlLedger),
                            ["UrlAspUtil"] = UrlAspUtil
                        });
                case "getemailfwdotp":
                    {
                        string key = req.Headers["gstin"] ?? "";
                        string otp;
                        lock (Sync) OtpMails.TryGetValue(key, out otp);
                        if (otp == null) throw new PortalError(200, "ASP404", "No forwarded OTP mail for " + key);
                        return new Reply { Status = 200, Body = otp };
                    }
                case "apitxn/dailytxn":
                    {
                        DateTime day = ParseDate(req.QueryString["TxnDate"] ?? "");
                        lock (Sync)
                            return Ok(new JObject { ["TxnList"] = new JArray(AspTxns.Where(t => (string)t["AspId"] == asp.Id && ((DateTime)t["TxnDateTime"]).Date == day)) });
                    }
                case "apitxn/dailysummary":
                case "apitxn/monthlysummary":
                    {
                        DateTime from = ParseDate(req.QueryString["FromDate"] ?? ""), to = ParseDate(req.QueryString["ToDate"] ?? "");
                        bool monthly = service.EndsWith("monthlysummary");
                        lock (Sync)
                        {
                            var groups = AspTxns.Where(t => (string)t["AspId"] == asp.Id && ((DateTime)t["TxnDateTime"]).Date >= from && ((DateTime)t["TxnDateTime"]).Date <= to)
                                .GroupBy(t => new { Gstin = (string)t["Gstin"], Day = monthly ? new DateTime(((DateTime)t["TxnDateTime"]).Year, ((DateTime)t["TxnDateTime"]).Month, 1) : ((DateTime)t["TxnDateTime"]).Date });
                            return Ok(new JObject { ["TxnList"] = new JArray(groups.Select(g => new JObject { ["Gstin"] = g.Key.Gstin, ["TxnDateTime"] = g.Key.Day, ["TxnCount"] = g.Count() })) });
                        }
                    }
            }
            throw new PortalError(404, "RES404", "Resource /aspapi/v1.0/" + service + " not Found");
        }

        /// <summary>The API version a URL names (".../v0.3/..." -> "0.3").</summary>
        private static string Version(string url) => url.Split('/').First(p => p.StartsWith("v") && p.Length > 1 && Char.IsDigit(p[1])).Substring(1);

        private static void RequireAspSecret(HttpListenerRequest req, Asp asp)
        {
            if (req.Headers["asp-secret"] != asp.AccountPassword) throw new PortalError(401, "ASP401", "Invalid ASP password");
        }
        #endregion

        #region Ledgers and public
        private Reply LedgerCall(HttpListenerRequest req, string action)
        {
            var s = SessionOf(req.Headers["username"], req.Headers["auth-token"]);
            string gstin = req.QueryString["gstin"] ?? s.Gstin;
            if (gstin != s.Gstin) throw new PortalError(403, "LG9001", "GSTIN does not belong to the user");
            JToken data;
            lock (Sync) Ledgers.TryGetValue(gstin + "|" + action, out data);
            if (data == null) throw new PortalError(200, "LG9002", "No ledger data found for " + action);
            data = data.DeepClone();
            string fr = req.QueryString["fr_dt"], to = req.QueryString["to_dt"];
            if (fr != null && to != null && data is JObject jl && jl["tr"] is JArray tr)
            {
                DateTime from = ParseDate(fr), upto = ParseDate(to);
                foreach (var t in tr.ToList())
                {
                    DateTime d = ParseDate((string)t["dpt_dt"] ?? (string)t["dt"]);
                    if (d < from || d > upto) t.Remove();
                }
                jl["fr_dt"] = fr;
                jl["to_dt"] = to;
            }
            return EncryptedOk(s, data);
        }

        private Reply PublicSearch(System.Collections.Specialized.NameValueCollection q)
        {
            string search = q["searchgstin"] ?? q["gstin"];
            lock (Sync)
            {
                if (search != null && Taxpayers.TryGetValue(search.Trim(), out var tp)) return Ok(tp);
            }
            throw new PortalError(200, "SWEB_9035", "Invalid GSTIN / UID");
        }

        private Reply PublicReturns(System.Collections.Specialized.NameValueCollection q, string action)
        {
            string gstin = q["searchgstin"] ?? q["gstin"];
            if (action == "GETPREF")
            {
                var resp = new JArray();
                lock (Sync)
                {
                    if (Prefs.TryGetValue(gstin + "|" + q["fy"], out var pref))
                        foreach (var kv in pref) resp.Add(new JObject { ["quarter"] = kv.Key, ["preference"] = kv.Value });
                }
                if (resp.Count == 0) throw new PortalError(200, "RT9002", "No preference found for " + gstin + " and " + q["fy"]);
                return Ok(new JObject { ["response"] = resp });
            }
            if (action != "RETTRACK") throw new PortalError(400, "RT9000", "Invalid action " + action);
            string fy = q["fy"]; // "2024-25"
            return Ok(FiledList(gstin, null, String.IsNullOrEmpty(fy) ? null : "04" + fy.Substring(0, 4)));
        }
        #endregion

        #region Replies and crypto
        private Reply EncryptedOk(Session s, JToken data)
        {
            byte[] rek = RandomKey();
            string b64Json = Convert.ToBase64String(Encoding.UTF8.GetBytes(data.ToString(Formatting.None)));
            byte[] plain = Encoding.UTF8.GetBytes(b64Json);
            return Ok(new JObject
            {
                ["status_cd"] = "1",
                ["rek"] = Convert.ToBase64String(Aes(rek, s.Sek, true)),
                ["data"] = Convert.ToBase64String(Aes(plain, rek, true)),
                ["hmac"] = Convert.ToBase64String(new HMACSHA256(rek).ComputeHash(plain))
            });
        }

        private static Reply Ok(JToken body) => new Reply { Status = 200, Body = body.ToString(Formatting.None) };

        private static Reply Error(int status, string code, string message)
        {
            return new Reply
            {
                Status = status,
                Body = new JObject { ["status_cd"] = "0", ["error"] = new JObject { ["error_cd"] = code, ["message"] = message } }.ToString(Formatting.None)
            };
        }

        private static byte[] Aes(byte[] data, byte[] key, bool encrypt)
        {
            using (var aes = new AesManaged { Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7, Key = key })
            using (var t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                return t.TransformFinalBlock(data, 0, data.Length);
        }

        private static byte[] RandomKey()
        {
            var k = new byte[32];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(k);
            return k;
        }

        private static string Hash(string s)
        {
            using (var sha = SHA256.Create()) return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(s)));
        }

        private static DateTime ParseDate(string ddMMyyyy)
        {
            try { return DateTime.ParseExact(ddMMyyyy, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture); }
            catch { throw new PortalError(400, "LG9003", "Invalid date " + ddMMyyyy + ", expected dd-MM-yyyy"); }
        }

        private static string Key(string gstin, string form, string period) => gstin + "|" + form + "|" + period;

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
        #endregion

        private class Session
        {
            public string User, Gstin, AuthToken;
            public byte[] Sek;
            public DateTime Expiry;
        }

        private class PendingOtp
        {
            public string AppKey, Otp, Gstin;
        }

        private class FiledReturn
        {
            public string Ack, Form, Gstin, Period;
            public DateTime FiledOn;
        }

        private class Reply
        {
            public int Status;
            public string Body;
            public byte[] Bytes;
        }

        private class Asp
        {
            public string Id, AccountPassword, PasswordKey, SessionId;
            public decimal Balance;
            public bool IsDefault;
            public DateTime BalanceExp, SessionExp;
            public byte[] Ek;
            public System.Security.Cryptography.X509Certificates.X509Certificate2 Cert;
        }

        private class LargeDownload
        {
            public string Gstin;
            public JObject Data;
            public int Count;
        }

        private class PortalError : Exception
        {
            public int Status { get; }
            public string Code { get; }
            public PortalError(int status, string code, string message) : base(message) { Status = status; Code = code; }
        }
    }
}
