/*
 * Calls the GSTR1 return endpoints through a session that supplies the transaction, headers, base
 * URL and keys. The save, summary and filing overloads only forward to SharedAPI with the form
 * number "GSTR1". The section download, reset, e-invoice download and HSN validation each run the
 * same loop: start a transaction on the session, build a RestSharp request against a versioned
 * URL, send it, scan the reply, and in production retry once on an older version. The reply is
 * then decrypted with keys taken from the session, logged once through LogAPITxn and returned. The
 * static version fields are shared by all callers and change when a retry happens.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using EvviTo.JsonModels;
using System.Net;

namespace EvviTo.API
{
    /// <summary>
    /// Every method is static, so the class keeps no per-call state apart from the static version
    /// strings, which all calls in the process share.
    /// </summary>
    public class GSTR1API
    {
        /// <summary>
        /// Used as the form name in logs, as the lower-cased path segment "gstr1", and as the
        /// userrole and rtn_typ header values in the reset call.
        /// </summary>
        private static string FormNo = "GSTR1";
        /// <summary>
        /// Not readonly: the fallback branches set it to "4.0", and from then on every GSTR1
        /// section download, reset and HSN validation in the process builds its URL with "4.0".
        /// </summary>
        private static string GSTR1ProductionCurrentApiVersion = "4.1";
        /// <summary>
        /// Sandbox calls never retry, so this value is never changed.
        /// </summary>
        private static string GSTR1SandboxApiVersion = "4.1";
        /// <summary>
        /// Used only by the e-invoice download, which has its own fallback and sets this to "1.0"
        /// when the current version's resource is not found.
        /// </summary>
        private static string GSTR1ProductionCurrentEinvApiVersion = "1.1";
        private static string GSTR1SandboxEinvApiVersion = "1.1";

        /// <summary>
        /// With LogJsonFile set, the flag is passed on to SharedAPI.RetSaveAsync, which decides
        /// what gets logged.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr1Async(APISession ApiSession, string returnPeriod, Gstr1Json jGSTR1, bool LogJsonFile = false)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR1, LogJsonFile);
        }

        /// <summary>
        /// A call with exactly three arguments binds here rather than to the overload above,
        /// because C# prefers the candidate that needs no default values.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr1Async(APISession ApiSession, string returnPeriod, Gstr1Json jGSTR1)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR1, false);
        }

        /// <summary>
        /// Sends an already-serialized JSON string instead of a Gstr1Json object, and passes no
        /// logging flag.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr1Async(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }

        /// <summary>
        /// SummaryType defaults to "S" and is passed through unchanged, with an empty string in the
        /// argument before it. The reply is parsed as GSTR1ReturnJson.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR1ReturnJson>> GetGstr1SummaryAsync(APISession ApiSession, String Gstin, String Period, Boolean LogResponseJson = false, string SummaryType = "S")
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR1ReturnJson>(ApiSession, FormNo, Gstin, Period, LogResponseJson, "", SummaryType);
        }

        /// <summary>
        /// Same as the overload above, but never asks SharedAPI to log the response.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR1ReturnJson>> GetGstr1SummaryAsync(APISession ApiSession, String Gstin, String Period, string SummaryType = "S")
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR1ReturnJson>(ApiSession, FormNo, Gstin, Period, false, "", SummaryType);
        }

        /// <summary>
        /// The non-generic SharedAPI overload returns the reply as a payload result rather than a
        /// parsed GSTR1ReturnJson.
        /// </summary>
        public static async Task<TxnRespWithPayload> GetGstr1SummaryPayloadAsync(APISession ApiSession, String Gstin, String Period, Boolean LogResponseJson = false, string SummaryType = "S")
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson, SummaryType);
        }

        /// <summary>
        /// Fixes logging to off and the summary type to "S".
        /// </summary>
        public static async Task<TxnRespWithPayload> GetGstr1SummaryPayloadAsync(APISession ApiSession, String Gstin, String Period)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, false, "S");
        }

        /// <summary>
        /// Forwards the summary payload string, the signing type and ID, and the optional EVC OTP
        /// to SharedAPI.FileReturnAsync, with GSTR1ReturnJson as the type argument.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileGstr1WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr1SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            return await SharedAPI.FileReturnAsync<GSTR1ReturnJson>(ApiSession, FormNo, RetPeriod, gstr1SummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        /// <summary>
        /// The same as above with logging off and an empty OTP.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileGstr1WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr1SummaryPayload, string SignType, string SignID)
        {
            return await SharedAPI.FileReturnAsync<GSTR1ReturnJson>(ApiSession, FormNo, RetPeriod, gstr1SummaryPayload, SignType, SignID, false, "");
        }

        /// <summary>
        /// Downloads one section of a GSTIN's GSTR1 for a period. The reply holds either the parsed
        /// data or a token for a later file download, and the token and estimated time are copied
        /// into the result.
        /// </summary>
        public static async Task<TxnRespWithObj<Gstr1Json>> GetGstr1DataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, string CGstin, string statecode, Boolean LogResponseJson = false, string SubSection = "")
        {

            // Set before the first transaction starts and left set on the session after the call
            // returns.
            ApiSession.ReturnPeriod = Period;

            bool IsSuccess = false;
            String TokenNo = "";
            String EstTime = "";
            // The action name used for logging. For example, APIAction "B2B" with Action_Req "Y"
            // gives "B2B_Y", and with an empty Action_Req it stays "B2B".
            string APIActionWithFlag = (Action_Req != "") ? APIAction + "_" + Action_Req : APIAction;
            int RepeatAttempt = 0;
            Gstr1Json gstr1JSonobj = null;
            HttpStatusCode RestResponseStatusCode;
            APITxnLogArgs ApiLogArgs;
            IRestResponse ApiResp = null;

            // Runs at most twice. The second pass happens only after a production not-found reply
            // that matches the current version.
            while (true)
            {
                // Each pass starts a new transaction, so a retry gets its own TxnID in the
                // session.
                TxnResp TxnResp = await ApiSession.StartAPITxn();
                RestResponseStatusCode = TxnResp.RestResponseStatusCode;

                // Assigns and tests in one step. On failure no HTTP request is sent, and the
                // status code from the transaction start is the one returned.
                if (!(IsSuccess = TxnResp.IsSuccess))
                {
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, IsSuccess, FormNo, Period, APITitle, TxnResp.TxnOutcome, "", "");
                    break;
                }

                // A missing ASP name counts as not sandbox. Any ASP name containing "sandbox" in
                // any case selects the sandbox version.
                bool IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
                RestClient ApiRestClient;
                if (IsSandbox == true)
                {
                    // Every "0.3" in UrlReturn is replaced by the version string and "/gstr1" is
                    // appended. For example, a base ending "/v0.3/returns" becomes
                    // "/v4.1/returns/gstr1".
                    ApiRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1SandboxApiVersion) + "/" + FormNo.ToLower());
                }
                else
                {
                    ApiRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1ProductionCurrentApiVersion) + "/" + FormNo.ToLower());
                }
                // No api_version header is added here, so the version travels only in the URL
                // path.
                var ApiRestRequest = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ApiRestRequest);
                ApiRestRequest.AddParameter("action", APIAction, ParameterType.QueryString);
                // action_required, state_cd, ctin and sub_section are sent only when given.
                // action, ret_period and gstin are always sent.
                if (Action_Req != "")
                {
                    ApiRestRequest.AddParameter("action_required", Action_Req, ParameterType.QueryString);
                }
                if (statecode != "")
                {
                    ApiRestRequest.AddParameter("state_cd", statecode, ParameterType.QueryString);
                }
                if (!string.IsNullOrEmpty(CGstin))
                {
                    ApiRestRequest.AddParameter("ctin", CGstin, ParameterType.QueryString);
                }
                // Sent on every request, including the retry, so the second pass repeats the same
                // query under the older version.
                ApiRestRequest.AddParameter("ret_period", Period, ParameterType.QueryString);
                ApiRestRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
                if (!string.IsNullOrEmpty(SubSection))
                {
                    ApiRestRequest.AddParameter("sub_section", SubSection, ParameterType.QueryString);
                }

                // RestSharp reports HTTP and transport errors in the response object instead of
                // throwing, so success is decided by ScanAPIResponse on the next lines.
                ApiResp = await ApiRestClient.ExecuteTaskAsync(ApiRestRequest);
                RestResponseStatusCode = ApiResp.StatusCode;
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIActionWithFlag, ApiResp);

                // A sandbox reply, or any reply on the second pass, ends the loop whatever its
                // outcome.
                if (IsSandbox == true || RepeatAttempt != 0)
                {
                    break;
                }
                else
                {
                    // Repeat once, only in production, with the older API version
                    // when the resource of the current version is not found
                    if (ApiLogArgs?.OutcomeMsg?.Contains($"Resource /taxpayerapi/v{GSTR1ProductionCurrentApiVersion}/returns/{FormNo.ToLower()} not Found") == true)
                    {
                        // Trace: a production call on "4.1" gets "Resource
                        // /taxpayerapi/v4.1/returns/gstr1 not Found". The static field becomes
                        // "4.0" and the loop repeats. Later calls in the process start on "4.0",
                        // so they match only a "v4.0" not-found message.
                        GSTR1ProductionCurrentApiVersion = "4.0";
                        RepeatAttempt = 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Assigns and tests. ApiLogArgs is set on every path out of the loop, from either the
            // transaction-start failure or the scanned response.
            if (IsSuccess = ApiLogArgs.IsSuccess)
            {
                string LogOutcomeMsg;
                try
                {
                    // The reply carries rek and data. rek is decrypted with the session's
                    // SessionEK to get a second key, which then decrypts data into the JSON text.
                    RespPlWoSign respPay = JsonConvert.DeserializeObject<RespPlWoSign>(ApiResp.Content);
                    string AuthSEK = TPCrypto.AesDecryptBase64(respPay.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string DecData = TPCrypto.AesDecryptData(respPay.data, AuthSEK);
                    if (LogResponseJson == true)
                    {
                        // When asked, the decrypted text is written under the application's base
                        // directory. This is inside the try, so a failure to write the file also
                        // marks the download as failed.
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                        {
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                        }
                        // File name example: TxnID_GSTR1_gstin_B2B_period_ddMMyyyy_hhmmss.json,
                        // with a backslash as the path separator.
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", DecData);
                    }
                    // A reply that contains a token key is treated as a token reply: RespObj stays
                    // null and the token and estimated time are returned instead.
                    if (DecData.Contains("\"token\":"))
                    {
                        var TokenResp = JsonConvert.DeserializeObject<TxnTokenResp>(DecData, APITools.jsonSettings);
                        TokenNo = TokenResp.token;
                        EstTime = TokenResp.est;
                        LogOutcomeMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                    }
                    else
                    {
                        // Parsed with the shared APITools.jsonSettings, as the token reply is.
                        gstr1JSonobj = JsonConvert.DeserializeObject<Gstr1Json>(DecData, APITools.jsonSettings);
                        LogOutcomeMsg = "Downloaded Summary for " + Period + " Successful.";
                    }
                }
                catch
                {
                    // Bad JSON, a decryption failure or a null reply all end up here and are
                    // reported with the DecryptionError resource text.
                    IsSuccess = false;
                    LogOutcomeMsg = Properties.Resources.DecryptionError;
                }
                // Replaces the scanned log arguments, so the logged and returned outcome is the
                // decrypted result or the decryption error.
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, IsSuccess, FormNo, Period, APITitle, LogOutcomeMsg, TokenNo, EstTime);
            }
            // Logged once per call, so a first pass that was retried is not logged on its own.
            ApiSession.LogAPITxn(ApiLogArgs);

            // TxnOutcome is the error code and the message joined by a space.
            return new TxnRespWithObj<Gstr1Json>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg,
                RespObj = gstr1JSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = ApiLogArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Sends an encrypted RESET request for a GSTIN and period, and returns the reference ID
        /// from the decrypted reply.
        /// </summary>
        public static async Task<TxnRespWithRefID> ResetGstr1Async(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            bool IsSuccess = false;
            ResetGSTR resetWithOTP = new ResetGSTR
            {
                gstin = GSTIN,
                ret_period = ReturnPeriod
            };

            // The request body before encoding is the indented JSON of gstin and ret_period.
            string jsonPayload = JsonConvert.SerializeObject(resetWithOTP, Formatting.Indented, APITools.jsonSettings);
            string LogOutcomeMsg = "Errors in Reset GSTR-1";
            string APITitle = "Reset GSTR1";
            string APIAction = "RESET";
            int RepeatAttempt = 0;
            ReqPlWoSign resetGstr1;
            string GstRefId;
            HttpStatusCode RestResponseStatusCode;
            APITxnLogArgs ApiLogArgs;
            IRestResponse ApiResp = null;

            // Uses the same retry rule as the section download, but on a POST with the version
            // also sent as a header.
            while (true)
            {
                // Rebuilt on each pass so the retry carries no hmac, data or reference ID from the
                // first attempt.
                resetGstr1 = new ReqPlWoSign();
                GstRefId = "";
                ApiSession.ReturnPeriod = ReturnPeriod;
                // ReturnPeriod is set on the session just above, before each transaction starts.
                TxnResp TxnResp = await ApiSession.StartAPITxn();
                RestResponseStatusCode = TxnResp.RestResponseStatusCode;

                // The URL below dereferences UrlReturn without null checks.
                bool IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
                string ApiRestClientUrl = "";
                if (IsSandbox == true)
                {
                    ApiRestClientUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1SandboxApiVersion) + "/" + FormNo.ToLower();
                }
                else
                {
                    ApiRestClientUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1ProductionCurrentApiVersion) + "/" + FormNo.ToLower();
                }

                if (!(IsSuccess = TxnResp.IsSuccess))
                {
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, TxnResp.TxnOutcome, "", "");
                    break;
                }

                RestClient ApiRestClient = new RestClient(ApiRestClientUrl);

                // The JSON is Base64-encoded twice. The HMAC and the AES encryption below both run
                // over this double-encoded text with SessionEK.
                string EncodedPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));
                var ApiRestRequest = new RestRequest(Method.POST);
                resetGstr1.action = APIAction;
                ApiSession.AddApiHeaders(ApiRestRequest);

                // Besides the URL path, this call also sends the chosen version as the api_version
                // header.
                if (IsSandbox == true)
                {
                    ApiRestRequest.AddHeader("api_version", GSTR1SandboxApiVersion);
                }
                else
                {
                    ApiRestRequest.AddHeader("api_version", GSTR1ProductionCurrentApiVersion);
                }

                // Both headers carry FormNo, that is "GSTR1".
                ApiRestRequest.AddHeader("userrole", FormNo);
                ApiRestRequest.AddHeader("rtn_typ", FormNo);
                resetGstr1.hmac = TPCrypto.GetHMAC(EncodedPayload, ApiSession.ApiLoginDetails.SessionEK);
                resetGstr1.data = TPCrypto.AesEncryptBase64(EncodedPayload, ApiSession.ApiLoginDetails.SessionEK);
                // The body holds action, hmac and data. The plain JSON is never sent.
                ApiRestRequest.AddBody(resetGstr1);

                ApiResp = await ApiRestClient.ExecuteTaskAsync(ApiRestRequest);
                RestResponseStatusCode = ApiResp.StatusCode;
                // Logged under the "RESET" action and scanned in the same way as the GET calls.
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, resetGstr1.action, ApiResp);

                if (IsSandbox == true || RepeatAttempt != 0)
                {
                    break;
                }
                else
                {
                    // Repeat once, only in production, with the older API version
                    // when the resource of the current version is not found
                    if (ApiLogArgs?.OutcomeMsg?.Contains($"Resource /taxpayerapi/v{GSTR1ProductionCurrentApiVersion}/returns/{FormNo.ToLower()} not Found") == true)
                    {
                        // Shares the static field with the other GSTR1 calls, so after this runs
                        // the section downloads also use "4.0".
                        GSTR1ProductionCurrentApiVersion = "4.0";
                        RepeatAttempt = 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Decrypts the reply in the same rek-then-data order as the downloads.
            if (IsSuccess = ApiLogArgs.IsSuccess)
            {
                try
                {
                    RespPlWoSign respPay = JsonConvert.DeserializeObject<RespPlWoSign>(ApiResp.Content);
                    string AuthSEK = TPCrypto.AesDecryptBase64(respPay.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string DecData = TPCrypto.AesDecryptData(respPay.data, AuthSEK);
                    // Any decrypted text containing "ref_id" is read as RespSavePlDataOther.
                    // Otherwise its reference_id field is used, and the success message is the
                    // same either way.
                    if (DecData.Contains("ref_id"))
                    {
                        var respSavePlDataOther = JsonConvert.DeserializeObject<RespSavePlDataOther>(DecData);
                        GstRefId = respSavePlDataOther.ref_id;
                        LogOutcomeMsg = "Reset Gstr-1 for " + ReturnPeriod + " Successful.";
                    }
                    else
                    {
                        RespSavePlData respSavePlData = JsonConvert.DeserializeObject<RespSavePlData>(DecData);
                        GstRefId = respSavePlData.reference_id;
                        LogOutcomeMsg = "Reset Gstr-1 for " + ReturnPeriod + " Successful.";
                    }
                }
                catch
                {
                    IsSuccess = false;
                    LogOutcomeMsg = Properties.Resources.DecryptionError;
                }
                // The log arguments take an empty token, and the reference ID goes in the last
                // argument.
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, resetGstr1.action, IsSuccess, FormNo, ReturnPeriod, APITitle, LogOutcomeMsg, "", GstRefId);
            }

            // If decryption failed, GstRefId may still be empty here, and the returned ReferenceID
            // is empty too.
            ApiSession.LogAPITxn(ApiLogArgs);

            return new TxnRespWithRefID
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg,
                ReferenceID = GstRefId,
                ErrorCode = ApiLogArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Downloads the e-invoices for a period, optionally for one section and from a given time.
        /// It uses the e-invoice version fields and the "/einvoice" path instead of the form path.
        /// </summary>
        public static async Task<TxnRespWithObj<Gstr1EInvoiceJson>> GetEInvoicesAsync(APISession ApiSession, string APITitle, String Gstin, string ReturnPeriod,
            string SectionName, string FromDate = "", Boolean LogResponseJson = false, string LogFileName = "")
        {

            bool IsSuccess = false;
            String TokenNo = "";
            String EstTime = "";
            string APIAction = "EINV";
            int RepeatAttempt = 0;
            Gstr1EInvoiceJson gstr1JSonobj = null;
            HttpStatusCode RestResponseStatusCode;
            APITxnLogArgs ApiLogArgs;
            IRestResponse ApiResp = null;

            // Set once before the loop. The reset call, by contrast, sets it again on every pass.
            ApiSession.ReturnPeriod = ReturnPeriod;

            while (true)
            {
                TxnResp TxnResp = await ApiSession.StartAPITxn();
                RestResponseStatusCode = TxnResp.RestResponseStatusCode;
                // Sandbox selection follows the same ASP name test as the section download.
                bool IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;

                if (!(IsSuccess = TxnResp.IsSuccess))
                {
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, TxnResp.TxnOutcome, "", "");
                    break;
                }

                RestClient ApiRestClient;

                if (IsSandbox == true)
                {
                    // Same "0.3" replacement as the other calls, using the e-invoice versions. For
                    // example, "/v0.3/returns" becomes "/v1.1/returns/einvoice".
                    ApiRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1SandboxEinvApiVersion) + "/einvoice");
                }
                else
                {
                    ApiRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1ProductionCurrentEinvApiVersion) + "/einvoice");
                }

                var ApiRestRequest = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ApiRestRequest);
                ApiRestRequest.AddParameter("action", APIAction, ParameterType.QueryString);
                ApiRestRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
                ApiRestRequest.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);
                // sec and from_time are sent only when non-empty.
                if (SectionName != "")
                {
                    ApiRestRequest.AddParameter("sec", SectionName, ParameterType.QueryString);
                }
                if (FromDate != "")
                {
                    ApiRestRequest.AddParameter("from_time", FromDate, ParameterType.QueryString);
                }
                ApiResp = await ApiRestClient.ExecuteTaskAsync(ApiRestRequest);
                RestResponseStatusCode = ApiResp.StatusCode;
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, ApiResp);

                if (IsSandbox == true || RepeatAttempt != 0)
                {
                    break;
                }
                else
                {
                    // Repeat once, only in production, with the older API version
                    // when the resource of the current version is not found
                    if (ApiLogArgs?.OutcomeMsg?.Contains($"Resource /taxpayerapi/v{GSTR1ProductionCurrentEinvApiVersion}/returns/einvoice not Found") == true)
                    {
                        // The fallback for the e-invoice path drops to "1.0" and leaves the GSTR1
                        // version field untouched.
                        GSTR1ProductionCurrentEinvApiVersion = "1.0";
                        RepeatAttempt = 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (IsSuccess = ApiLogArgs.IsSuccess)
            {
                string LogOutcomeMsg;
                try
                {
                    RespPlWoSign respPay = JsonConvert.DeserializeObject<RespPlWoSign>(ApiResp.Content);
                    string AuthSEK = TPCrypto.AesDecryptBase64(respPay.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string DecData = TPCrypto.AesDecryptData(respPay.data, AuthSEK);
                    if (LogResponseJson)
                    {
                        // A caller-given file name takes precedence, and write errors to it are
                        // swallowed so they cannot fail the download. The default-directory branch
                        // is not guarded in this way.
                        if (!String.IsNullOrEmpty(LogFileName))
                        {
                            // An empty catch: a bad path or locked file loses only the log copy.
                            try { File.WriteAllText(LogFileName, DecData); } catch { }
                        }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", DecData);
                        }
                    }
                    // A token reply leaves RespObj null, and the token and estimated time appear
                    // in the log message as well as the result.
                    if (DecData.Contains("\"token\":"))
                    {
                        TxnTokenResp TokenResp = JsonConvert.DeserializeObject<TxnTokenResp>(DecData, APITools.jsonSettings);
                        TokenNo = TokenResp.token;
                        EstTime = TokenResp.est;
                        LogOutcomeMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                    }
                    else
                    {
                        // Parsed as Gstr1EInvoiceJson with the shared JSON settings.
                        gstr1JSonobj = JsonConvert.DeserializeObject<Gstr1EInvoiceJson>(DecData, APITools.jsonSettings);
                        LogOutcomeMsg = "Get E-Invoices for " + ReturnPeriod + " Successful.";
                    }
                }
                catch
                {
                    IsSuccess = false;
                    LogOutcomeMsg = Properties.Resources.DecryptionError;
                }
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, LogOutcomeMsg, TokenNo, EstTime);
            }
            ApiSession.LogAPITxn(ApiLogArgs);

            // As in the section download, the token and the estimated time are copied into the
            // result, so a token reply carries a null RespObj with a TokenNumber set.
            return new TxnRespWithObj<Gstr1EInvoiceJson>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg,
                RespObj = gstr1JSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = ApiLogArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

        /// <summary>
        /// Asks the service to validate the HSN summary for a period. The decrypted reply is only
        /// written to a log file when requested, and the result carries no data beyond the outcome.
        /// </summary>
        public static async Task<TxnResp> ValidateHsnSummaryAsync(APISession ApiSession, string APITitle, String Gstin, string ReturnPeriod, Boolean LogResponseJson = false, String LogFileName = "")
        {
            bool IsSuccess = false;
            string APIAction = "VALIDATEHSNSUM";

            ApiSession.ReturnPeriod = ReturnPeriod;
            int RepeatAttempt = 0;
            HttpStatusCode RestResponseStatusCode;
            APITxnLogArgs ApiLogArgs;
            IRestResponse ApiResp = null;

            while (true)
            {
                // Computed before the transaction starts, unlike the other methods. The test
                // itself is the same.
                bool IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
                TxnResp TxnResp = await ApiSession.StartAPITxn();
                RestResponseStatusCode = TxnResp.RestResponseStatusCode;

                if (!(IsSuccess = TxnResp.IsSuccess))
                {
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, TxnResp.TxnOutcome, "", "");
                    break;
                }

                string ApiRestClientUrl = "";
                if (IsSandbox == true)
                {
                    ApiRestClientUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1SandboxApiVersion) + "/" + FormNo.ToLower();
                }
                else
                {
                    ApiRestClientUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1ProductionCurrentApiVersion) + "/" + FormNo.ToLower();
                }

                RestClient ApiRestClient = new RestClient(ApiRestClientUrl);

                var ApiRestRequest = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ApiRestRequest);
                ApiRestRequest.AddParameter("action", APIAction, ParameterType.QueryString);
                ApiRestRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
                ApiRestRequest.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);
                // GET with only action, gstin and ret_period, on the GSTR1 form URL.
                ApiResp = await ApiRestClient.ExecuteTaskAsync(ApiRestRequest);
                RestResponseStatusCode = ApiResp.StatusCode;
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, ApiResp);

                if (IsSandbox == true || RepeatAttempt != 0)
                {
                    break;
                }
                else
                {
                    // Repeat once, only in production, with the older API version
                    // when the resource of the current version is not found
                    if (ApiLogArgs?.OutcomeMsg?.Contains($"Resource /taxpayerapi/v{GSTR1ProductionCurrentApiVersion}/returns/{FormNo.ToLower()} not Found") == true)
                    {
                        // Moves every later GSTR1 call in the process to "4.0" in the same way as
                        // the other GSTR1 methods.
                        GSTR1ProductionCurrentApiVersion = "4.0";
                        RepeatAttempt = 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (IsSuccess = ApiLogArgs.IsSuccess)
            {
                string LogOutcomeMsg;
                try
                {
                    RespPlWoSign respPay = JsonConvert.DeserializeObject<RespPlWoSign>(ApiResp.Content);
                    string AuthSEK = TPCrypto.AesDecryptBase64(respPay.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string DecData = TPCrypto.AesDecryptData(respPay.data, AuthSEK);
                    // The log-file handling matches the e-invoice download: a named file has write
                    // errors swallowed, while the default directory does not.
                    if (LogResponseJson)
                    {
                        if (!String.IsNullOrEmpty(LogFileName))
                        {
                            try { File.WriteAllText(LogFileName, DecData); } catch { }
                        }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", DecData);
                        }
                    }
                    // Reached only if both decryption steps, and any default-directory write,
                    // succeed. The decrypted content is not inspected.
                    LogOutcomeMsg = "Validate HSN Summary Successful.";
                }
                catch
                {
                    IsSuccess = false;
                    LogOutcomeMsg = Properties.Resources.DecryptionError;
                }
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, LogOutcomeMsg, "", "");
            }
            ApiSession.LogAPITxn(ApiLogArgs);

            // Returns a plain TxnResp with the outcome, error code and last HTTP status.
            return new TxnResp
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg,
                ErrorCode = ApiLogArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };
        }

    }

    /// <summary>
    /// Property names match the JSON keys directly, so they are lower-case with underscores.
    /// </summary>
    class ReqGSPSession
    {
        public string timestamp { get; set; }
        public string signed_content { get; set; }
        /// <summary>
        /// The fillers start as empty strings rather than null.
        /// </summary>
        public string filler1 { get; set; } = "";
        public string filler2 { get; set; } = "";
    }

    /// <summary>
    /// The reply to the session request: an enc_key, a session_id and a validity in minutes, along
    /// with status fields.
    /// </summary>
    class RespGSPSession
    {
        public string enc_key { get; set; }
        public string session_id { get; set; }
        /// <summary>
        /// An int, so a non-numeric value in the JSON would fail deserialization.
        /// </summary>
        public int validity_min { get; set; }
        public string txn { get; set; }
        public string message { get; set; }
        public string status_cd { get; set; }
        public string filler1 { get; set; }
        public string filler2 { get; set; }
    }

    /// <summary>
    /// An OTP request carrying the action, app_key and username.
    /// </summary>
    class ReqGetOTP
    {
        public string action { get; set; }
        public string app_key { get; set; }
        public string username { get; set; }
    }

    /// <summary>
    /// Only the status code is read from the OTP reply.
    /// </summary>
    class RespGetOTP
    {
        public string status_cd { get; set; }
    }

    /// <summary>
    /// Carries the OTP that was received together with the action, username and app_key.
    /// </summary>
    class ReqAuthToken
    {
        public string action { get; set; }
        public string username { get; set; }
        public string app_key { get; set; }
        public string otp { get; set; }
    }

    /// <summary>
    /// Has the same shape as ReqAuthToken, with an existing auth_token in place of an OTP.
    /// </summary>
    class RefAuthToken
    {
        public string action { get; set; }
        public string username { get; set; }
        public string app_key { get; set; }
        public string auth_token { get; set; }
    }

    /// <summary>
    /// Holds the returned token, its expiry and sek as plain strings, without parsing.
    /// </summary>
    class RespAuthToken
    {
        public string status_cd { get; set; }
        public string auth_token { get; set; }
        public string expiry { get; set; }
        public string sek { get; set; }
    }

}
