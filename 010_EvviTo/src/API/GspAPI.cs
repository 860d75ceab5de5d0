/*
 * Wraps calls to an ASP utility web service. Each public method builds a RestSharp client from the
 * base URL in the shared ApiSession.ApiSetting, adds the session's GSP headers and sends the
 * request. APITools.ScanAPIResponse then turns the raw response into an APITxnLogArgs. On success
 * the body is usually parsed, and the log entry is rebuilt with SetAPITxnLogArgs to carry a more
 * specific message; ApiSession.LogAPITxn records whichever entry is final. RefreshGSPSessionAsync
 * and DownLoadAPISettingsAsync write into ApiSession.ApiSetting, so later calls read the session
 * values and URLs they store. Most methods fall back to a URL derived from AspWebsite when
 * UrlAspUtil is empty.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace EvviTo.API
{
    public static class GspAPI
    {
        /// <summary>
        /// Signs the ASP user id joined to a timestamp with the DSC certificate and posts it to
        /// getKey. On a reply whose txn matches, it stores the session id, expiry and decrypted
        /// encryption key on ApiSession.ApiSetting, and it returns the same ApiSession as RespObj.
        /// This method has no fallback URL, so UrlAspUtil must already be set.
        /// </summary>
        public static async Task<TxnRespWithObj<APISession>> RefreshGSPSessionAsync(APISession ApiSession)
        {
            bool IsSuccess = false;
            string strGspAuth = "GSPAuth", ActionOutcomeMsg = "";
            string ApiAction = "getKey", ApiTitle = "Refresh GSP Session";

            ReqGSPSession strReq = new ReqGSPSession(); RespGSPSession objResponse;
            APITxnLogArgs ApiLog; System.Net.HttpStatusCode RestResponseStatusCode;

            RestClient client = new RestClient(ApiSession.ApiSetting.UrlAspUtil + "/" + ApiAction);
            RestRequest request = new RestRequest(Method.POST);
            ApiSession.AddGspApiHeaders(request);

            // The FFFFFF fraction drops trailing zeros, so the string length varies: a fraction of
            // .1234500 second yields "12345" after the seconds, and an exact second yields no
            // fraction at all.
            strReq.timestamp = DateTime.Now.ToString("ddMMyyyyHHmmssFFFFFF");
            // The timestamp is concatenated straight after AspUserId, so the server must rebuild
            // the same string from the user id and the timestamp field to check the signature.
            strReq.signed_content = TPCrypto.DSCSignForSession(ApiSession.ApiSetting.AspUserId + strReq.timestamp, ApiSession.ApiSetting.AspDscPfx, ApiSession.ApiSetting.AspDscPassword);

            // Signing failures are recognised by text inside the returned string rather than by an
            // exception. In that case nothing is sent and BadRequest is set locally, so callers
            // see a status even though no HTTP call happened.
            if (strReq.signed_content.Contains("Certificate not found"))
            {
                IsSuccess = false;
                RestResponseStatusCode = System.Net.HttpStatusCode.BadRequest;
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, strGspAuth, "", ApiTitle, "Error Signing GSP Session Request.", "", "");
            }
            else if (strReq.signed_content.Contains("password is not correct"))
            {
                IsSuccess = false;
                RestResponseStatusCode = System.Net.HttpStatusCode.BadRequest;
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, strGspAuth, "", ApiTitle, "Invalid DSC Password.", "", "");
            }
            else
            {
                request.AddBody(strReq);

                // The body added above is sent only on this path; both failure branches skip the
                // network entirely.
                IRestResponse response = await client.ExecuteTaskAsync(request);
                RestResponseStatusCode = response.StatusCode;
                ApiLog = APITools.ScanAPIResponse(ApiSession.TxnID, strGspAuth, "", ApiTitle, ApiAction, response);

                // The assignment inside the condition copies the scanned success flag into
                // IsSuccess, and the branch runs only when it is true. The same idiom recurs in
                // every method below.
                if (IsSuccess = ApiLog.IsSuccess)
                {
                    try
                    {
                        objResponse = JsonConvert.DeserializeObject<RespGSPSession>(response.Content);
                        // The reply must echo the request's TxnID. On a mismatch ApiSetting is
                        // left untouched and the call is reported as failed.
                        if (objResponse.txn == ApiSession.TxnID)
                        {
                            ApiSession.ApiSetting.AspSessionID = objResponse.session_id;
                            // Expiry is set five minutes before the server's validity so the
                            // session is renewed early. For example, validity_min 360 received at
                            // 10:00 gives an expiry of 15:55. When no validity string is produced,
                            // the previously stored AspSessionValidityMins is reused the same way.
                            if (!String.IsNullOrEmpty(objResponse.validity_min.ToString()))
                            {
                                ApiSession.ApiSetting.AspSessionExp = DateTime.Now.AddMinutes(objResponse.validity_min - 5);
                                ApiSession.ApiSetting.AspSessionValidityMins = objResponse.validity_min;
                            }
                            else
                            {
                                ApiSession.ApiSetting.AspSessionExp = DateTime.Now.AddMinutes(ApiSession.ApiSetting.AspSessionValidityMins - 5);
                            }
                            // Both a failed JSON parse and a failed decryption fall into the catch
                            // below, and both are reported with the DecryptionError resource text.
                            ApiSession.ApiSetting.AspEK = TPCrypto.AesDecryptBase64(objResponse.enc_key, ApiSession.ApiSetting.AspPassword);
                            ActionOutcomeMsg = "GSP Session Request Successful.";
                        }
                        else
                        {
                            IsSuccess = false;
                            ActionOutcomeMsg = "Request TxnID and Response TxnID not matching.";
                        }
                    }
                    catch { IsSuccess = false; ActionOutcomeMsg = Properties.Resources.DecryptionError; };
                    // Replaces the scanned entry, so the logged and returned message describes the
                    // parse step rather than the HTTP result.
                    ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, strGspAuth, "", ApiTitle, ActionOutcomeMsg, "", "");
                }
            }
            ApiSession.LogAPITxn(ApiLog);
            // TxnOutcome is the error code and message joined by one space; when ErrCode is empty
            // it starts with a space.
            return new TxnRespWithObj<APISession> { IsSuccess = IsSuccess, TxnOutcome = ApiLog.ErrCode + " " + ApiLog.OutcomeMsg, RespObj = ApiSession, ErrorCode = ApiLog.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        /// <summary>
        /// Fetches the ASP's endpoint URLs and versions and copies them onto ApiSession.ApiSetting,
        /// which becomes the configuration later calls build their URLs from.
        /// </summary>
        public static async Task<TxnResp> DownLoadAPISettingsAsync(APISession ApiSession)
        {
            bool IsSuccess = false; string ActionOutcomeMsg = "";
            string ApiAction = "GetApiSetting", ApiTitle = "Get API Setting";

            TxnResp txnresp = new TxnResp(); APITxnLogArgs ApiLog;
            RestClient client = new RestClient( (String.IsNullOrEmpty(ApiSession.ApiSetting.UrlAspUtil) ? "https://api." + GetHostName(ApiSession.ApiSetting.AspWebsite) + "/aspapi/v1.0" : ApiSession.ApiSetting.UrlAspUtil) + "/getapisetting");
            RestRequest request = new RestRequest();
            // The id must be at least 10 characters long. The early return logs nothing and leaves
            // ErrorCode and RestResponseStatusCode at their defaults.
            if (String.IsNullOrEmpty(ApiSession.ApiSetting.AspUserId) || ApiSession.ApiSetting.AspUserId.Length < 10)
            {
                txnresp.IsSuccess = IsSuccess;
                txnresp.TxnOutcome = "ASP Id not provided or is invalid";
                return txnresp;
            }
            ApiSession.AddGspApiHeaders(request);

            IRestResponse response = await client.ExecuteTaskAsync(request);
            System.Net.HttpStatusCode RestResponseStatusCode = response.StatusCode;
            ApiLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", ApiTitle, ApiAction, response);

            if (IsSuccess = ApiLog.IsSuccess)
            {
                try
                {
                    APISetting aspSetting = new APISetting();
                    aspSetting = JsonConvert.DeserializeObject<APISetting>(response.Content);

                    // Only the listed fields are copied; any other ApiSetting values keep what
                    // they held. UrlAspUtil is overwritten too, so from here on every method in
                    // this class uses the downloaded base URL instead of the website fallback.
                    ApiSession.ApiSetting.ASPName = aspSetting.ASPName;
                    ApiSession.ApiSetting.IsActive = aspSetting.IsActive;
                    ApiSession.ApiSetting.IsDefault = aspSetting.IsDefault;
                    ApiSession.ApiSetting.AspWebsite = aspSetting.AspWebsite;
                    ApiSession.ApiSetting.UrlAuth = aspSetting.UrlAuth;
                    ApiSession.ApiSetting.AuthVer = aspSetting.AuthVer;

                    ApiSession.ApiSetting.UrlReturn = aspSetting.UrlReturn;
                    ApiSession.ApiSetting.ReturnVer = aspSetting.ReturnVer;

                    ApiSession.ApiSetting.UrlLedger = aspSetting.UrlLedger;
                    ApiSession.ApiSetting.LedgerVer = aspSetting.LedgerVer;

                    ApiSession.ApiSetting.UrlAspUtil = aspSetting.UrlAspUtil;
                    ActionOutcomeMsg = "API Setting Downloaded";
                }
                catch { IsSuccess = false; ActionOutcomeMsg = Properties.Resources.DecodingError; };
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, FormNo, "", ApiTitle, ActionOutcomeMsg, "", "");
            }
            ApiSession.LogAPITxn(ApiLog);
            return new TxnResp { IsSuccess = IsSuccess, TxnOutcome = ApiLog.ErrCode + " " + ApiLog.OutcomeMsg, ErrorCode = ApiLog.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        /// <summary>
        /// Reads a certificate file and posts its raw encoded bytes as Base64 to register the ASP
        /// public certificate. The X509Certificate2 constructor sits outside any try block, so an
        /// unreadable or invalid file throws to the caller after both credential checks have
        /// passed.
        /// </summary>
        public static async Task<TxnResp> SetAspPublicCertAsync(APISession ApiSession, string CerFile)
        {
            bool IsSuccess = false;
            string ApiAction = "SetAspPubKey", ApiTitle = "Set ASP Public Key";

            TxnResp txnresp = new TxnResp(); APITxnLogArgs ApiLog;
            RestClient client = new RestClient((String.IsNullOrEmpty(ApiSession.ApiSetting.UrlAspUtil) ? "https://api." + GetHostName(ApiSession.ApiSetting.AspWebsite) + "/aspapi/v1.0" : ApiSession.ApiSetting.UrlAspUtil) + "/setasppubcer");

            RestRequest request = new RestRequest(Method.POST);

            if (String.IsNullOrEmpty(ApiSession.ApiSetting.AspUserId) || ApiSession.ApiSetting.AspUserId.Length < 10)
            {
                txnresp.IsSuccess = IsSuccess;
                txnresp.TxnOutcome = "ASP Id not provided or is invalid";
                return txnresp;
            }

            // Unlike DownLoadAPISettingsAsync, this call also requires a non-empty account
            // password before anything is sent.
            if (String.IsNullOrEmpty(ApiSession.ApiSetting.AspAccountPassword))
            {
                txnresp.IsSuccess = IsSuccess;
                txnresp.TxnOutcome = "ASP Password not provided or is invalid";
                return txnresp;
            }
            ApiSession.AddGspApiHeaders(request);

            X509Certificate2 Crt = new X509Certificate2(CerFile);
            request.AddBody(Convert.ToBase64String(Crt.RawData));

            IRestResponse response = await client.ExecuteTaskAsync(request);
            ApiLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", ApiTitle, ApiAction, response);

            if (IsSuccess = ApiLog.IsSuccess)
            {
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, FormNo, "", ApiTitle, "New Certificate Registered on GSP Server.", "", "");
            }
            ApiSession.LogAPITxn(ApiLog);
            // The returned TxnResp carries only the success flag and outcome text; ErrorCode and
            // the HTTP status are not filled in.
            return new TxnResp { IsSuccess = IsSuccess, TxnOutcome = ApiLog.ErrCode + " " + ApiLog.OutcomeMsg };
        }

        /// <summary>
        /// Queries the remaining API balance and its expiry date and returns the parsed
        /// AspApiBalance. RespObj stays null on any failure, including the early credential checks.
        /// </summary>
        public static async Task<TxnRespWithObj<AspApiBalance>> GetAspApiBalanceAsync(APISession ApiSession)
        {
            bool IsSuccess = false; string ActionOutcomeMsg = "";
            string ApiAction = "GetAspApiBal", ApiTitle = "Get ASP API Balance";

            APITxnLogArgs ApiLog; TxnRespWithObj<AspApiBalance> txnresp = new TxnRespWithObj<AspApiBalance>();
            RestClient client = new RestClient((String.IsNullOrEmpty(ApiSession.ApiSetting.UrlAspUtil) ? "https://api." + GetHostName(ApiSession.ApiSetting.AspWebsite) + "/aspapi/v1.0" : ApiSession.ApiSetting.UrlAspUtil) + "/getapibalance");
            
            RestRequest request = new RestRequest();

            AspApiBalance RespObj = null;
            if (String.IsNullOrEmpty(ApiSession.ApiSetting.AspUserId) || ApiSession.ApiSetting.AspUserId.Length < 10)
            {
                txnresp.IsSuccess = IsSuccess;
                txnresp.TxnOutcome = "ASP Id not provided or is invalid";
                return txnresp;
            }

            if (String.IsNullOrEmpty(ApiSession.ApiSetting.AspAccountPassword))
            {
                txnresp.IsSuccess = IsSuccess;
                txnresp.TxnOutcome = "ASP Password not provided or is invalid";
                return txnresp;
            }
            ApiSession.AddGspApiHeaders(request);

            IRestResponse response = await client.ExecuteTaskAsync(request);
            ApiLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", ApiTitle, ApiAction, response);

            if (IsSuccess = ApiLog.IsSuccess)
            {
                // Deserialization here is not wrapped in try/catch, so a malformed body on a
                // successful response throws out of the method before anything is logged.
                RespObj = JsonConvert.DeserializeObject<AspApiBalance>(response.Content);
                // "N" formats with group separators and two decimals under the current culture;
                // the expiry date is written as day/month/year.
                ActionOutcomeMsg = "Asp API Balance: " + RespObj.ApiBal.ToString("N") + " Expires on: " + RespObj.ApiBalExpDt.ToString("dd/MM/yyyy");
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, FormNo, "", ApiTitle, ActionOutcomeMsg, "", "");
            }
            ApiSession.LogAPITxn(ApiLog);
            return new TxnRespWithObj<AspApiBalance> { IsSuccess = IsSuccess, TxnOutcome = ApiLog.ErrCode + " " + ApiLog.OutcomeMsg, RespObj = RespObj };
        }

        /// <summary>
        /// Returns the raw response body whatever the outcome, so callers must inspect the content
        /// themselves. The success check only affects the logged message.
        /// </summary>
        public static async Task<String> GetEmailFwdOTPAsync(APISession ApiSession, String EvcOtpTxnID = "")
        {
            bool IsSuccess = false;
            String ApiAction = "GetEmailFwdOTP";
            string ApiTitle = "Get Email Forwarded OTP";

            RestClient client = new RestClient((String.IsNullOrEmpty(ApiSession.ApiSetting.UrlAspUtil) ? "https://api." + GetHostName(ApiSession.ApiSetting.AspWebsite) + "/aspapi/v1.0" : ApiSession.ApiSetting.UrlAspUtil) + "/GETEMAILFWDOTP");
            APITxnLogArgs ApiLog;
            RestRequest request = new RestRequest(Method.GET);
            // A supplied EvcOtpTxnID is sent in the gstin header in place of the login GSTIN.
            // Without either, the header is sent empty.
            if (!String.IsNullOrEmpty(EvcOtpTxnID)) { request.AddHeader("gstin", EvcOtpTxnID); }
            else { request.AddHeader("gstin", ApiSession.ApiLoginDetails?.GSTIN ?? ""); }

            ApiSession.AddGspApiHeaders(request);
            IRestResponse response = await client.ExecuteTaskAsync(request);
            ApiLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", ApiTitle, ApiAction, response);
            if (IsSuccess = ApiLog.IsSuccess)
            {
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, FormNo, "", ApiTitle, "Email Forwarded OTP Received.", "", "");
            }
            ApiSession.LogAPITxn(ApiLog);
            return response.Content;
        }

        /// <summary>
        /// Downloads the transaction log for one day and returns the parsed GSPApiTxnLog, or null
        /// when the call or the parse fails.
        /// </summary>
        public static async Task<TxnRespWithObj<GSPApiTxnLog>> DownLoadDailyAPITxnLogAsync(APISession ApiSession, DateTime TxnDt)
        {
            bool IsSuccess = false; string ActionOutcomeMsg = "";
            string ApiAction = "DailyApiTxn", APITitle = "Get API Txn Log";

            GSPApiTxnLog dTxnLog = null; APITxnLogArgs ApiLog;
            RestClient client = new RestClient((String.IsNullOrEmpty(ApiSession.ApiSetting.UrlAspUtil) ? "https://api." + GetHostName(ApiSession.ApiSetting.AspWebsite) + "/aspapi/v1.0" : ApiSession.ApiSetting.UrlAspUtil) + "/apitxn/dailytxn");

            RestRequest request = new RestRequest();
            ApiSession.AddGspApiHeaders(request);
            // The request method is GET, so RestSharp sends this GetOrPost parameter in the query
            // string, for example TxnDate=05-03-2024.
            request.AddParameter("TxnDate", TxnDt.ToString("dd-MM-yyyy"), ParameterType.GetOrPost);

            IRestResponse response = await client.ExecuteTaskAsync(request);
            // The scan receives null instead of the session TxnID, with the date as its reference.
            // The rebuilt entry on success does use TxnID, so failed and successful entries are
            // keyed differently.
            ApiLog = APITools.ScanAPIResponse(null, FormNo, TxnDt.ToString("dd-MM-yyyy"), APITitle, ApiAction, response);
            if (IsSuccess = ApiLog.IsSuccess)
            {
                try
                {
                    dTxnLog = JsonConvert.DeserializeObject<GSPApiTxnLog>(response.Content);
                    ActionOutcomeMsg = "Downloaded API Txn Log.";
                }
                catch { IsSuccess = false; ActionOutcomeMsg = Properties.Resources.DecodingError; };
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, FormNo, TxnDt.ToString("dd-MM-yyyy"), APITitle, ActionOutcomeMsg, "", "");
            }
            ApiSession.LogAPITxn(ApiLog);
            return new TxnRespWithObj<GSPApiTxnLog> { IsSuccess = IsSuccess, TxnOutcome = ApiLog.ErrCode + " " + ApiLog.OutcomeMsg, RespObj = dTxnLog };
        }

        /// <summary>
        /// Fetches a day-wise or month-wise summary over a date range, choosing the endpoint from
        /// SummaryType. The result is parsed into the same GSPApiTxnLog type as the daily log.
        /// </summary>
        public static async Task<TxnRespWithObj<GSPApiTxnLog>> DownLoadDailySummaryAPITxnLogAsync(APISession ApiSession, DateTime FromDate, DateTime ToDate, string SummaryType)
        {
            bool IsSuccess = false; string ActionOutcomeMsg = "";
            string ApiAction = "Monthlyummary", APITitle = "Get API Txn Log";

            GSPApiTxnLog dTxnLog = null; APITxnLogArgs ApiLog;

            string url = String.IsNullOrEmpty(ApiSession.ApiSetting.UrlAspUtil) ? "https://api." + GetHostName(ApiSession.ApiSetting.AspWebsite) + "/aspapi/v1.0" : ApiSession.ApiSetting.UrlAspUtil;
            RestClient client = new RestClient();
            // Matching is exact and case-sensitive. Any SummaryType other than "Daily" or
            // "Monthly" keeps the parameterless client with no base URL, and the request is still
            // sent.
            if (SummaryType == "Daily") { client = new RestClient(url + "/apitxn/dailysummary"); }
            else if (SummaryType == "Monthly") { client = new RestClient(url + "/apitxn/monthlysummary"); }

            RestRequest request = new RestRequest();
            ApiSession.AddGspApiHeaders(request);
            request.AddParameter("FromDate", FromDate.ToString("dd-MM-yyyy"), ParameterType.GetOrPost);
            request.AddParameter("ToDate", ToDate.ToString("dd-MM-yyyy"), ParameterType.GetOrPost);

            IRestResponse response = await client.ExecuteTaskAsync(request);
            // Only FromDate is recorded as the log reference, so entries for ranges that share a
            // start date carry the same reference.
            ApiLog = APITools.ScanAPIResponse(null, FormNo, FromDate.ToString("dd-MM-yyyy"), APITitle, ApiAction, response);
            if (IsSuccess = ApiLog.IsSuccess)
            {
                try
                {
                    dTxnLog = JsonConvert.DeserializeObject<GSPApiTxnLog>(response.Content);
                    ActionOutcomeMsg = "Downloaded API Txn Log.";
                }
                catch { IsSuccess = false; ActionOutcomeMsg = Properties.Resources.DecodingError; };
                ApiLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, IsSuccess, FormNo, FromDate.ToString("dd-MM-yyyy"), APITitle, ActionOutcomeMsg, "", "");
            }
            ApiSession.LogAPITxn(ApiLog);
            return new TxnRespWithObj<GSPApiTxnLog> { IsSuccess = IsSuccess, TxnOutcome = ApiLog.ErrCode + " " + ApiLog.OutcomeMsg, RespObj = dTxnLog };
        }

        private static string GetHostName(string Website)
        {
            string fWebsite = Website.ToLower();
            if (fWebsite.StartsWith("www."))
            {
                fWebsite = fWebsite.Replace("www.", "");
            }
            return fWebsite;
        }

        /// <summary>
        /// Category label passed to the logging helpers by every method except
        /// RefreshGSPSessionAsync, which uses "GSPAuth" instead.
        /// </summary>
        private static string FormNo = "GSPAPI";
    }

}
