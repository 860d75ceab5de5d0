using Newtonsoft.Json;
using RestSharp;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using EvviTo.API.Properties;
using EvviTo.JsonModels;



namespace EvviTo.API
{
    /// <summary>
    /// Client calls for the GSTR1A amendment return. Each call starts a session transaction, sends
    /// an encrypted or query-based request, decrypts the response with the session key, and logs
    /// one outcome through ApiSession.LogAPITxn before returning.
    /// </summary>
    public class GSTR1AAPI
    {
        /// <summary>
        /// This value is used as-is for logging and for the userrole and rtn_typ headers. It is
        /// lower-cased to "gstr1a" for the URL path segment and for the not-found message that is
        /// matched during version fallback.
        /// </summary>
        private static String FormNo = "GSTR1A";
        /// <summary>
        /// This field is not readonly. The fallback in GetGstr1ADataScheduleAsync and
        /// ResetGstr1AAsync sets it to "1.0" for the rest of the process, so every later production
        /// call in this class uses it, including the declaration methods that have no fallback of
        /// their own.
        /// </summary>
        private static string GSTR1AProductionCurrentApiVersion = "1.1";
        /// <summary>
        /// The sandbox version is never changed, and sandbox calls never retry.
        /// </summary>
        private static string GSTR1ASandboxApiVersion = "1.1";

        //SaveGSTR1
        /// <summary>
        /// It will save your GSTR1A returns in your logged in account. Use GSTR1A Json object and set all mendatory fields to submit your returns.
        /// You can logg the request response payload in json file by setting LogJsonFile = true in this function.
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="returnPeriod">Return Period. Its mendatory field. MonthYear e.g. 012018</param>
        /// <param name="jGSTR1A">The JGSTR1A.</param>
        /// <param name="LogJsonFile">If set to <c>true</c> [log json file]. It is required only to debug the issue with who contact us.</param>
        /// <returns></returns>
        async public static Task<TxnRespWithTransAndRefID> SaveGstr1AAsync(APISession ApiSession, string returnPeriod, Gstr1AJson jGSTR1A, bool LogJsonFile = false)
        => await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR1A, LogJsonFile);

        //SaveGstr1A
        /// <summary>
        /// It will save your GSTR1A returns
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="returnPeriod">Return Period. Its mendatory field. MonthYear e.g. 012018</param>
        /// <param name="jGSTR1A">Gstr1A Json object</param>
        /// <returns></returns>
        async public static Task<TxnRespWithTransAndRefID> SaveGstr1AAsync(APISession ApiSession, string returnPeriod, Gstr1AJson jGSTR1A)
        => await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR1A, false);

        //SaveGstr1A
        /// <summary>
        /// It will save your GSTR1A returns
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="returnPeriod">Return Period. Its mendatory field. MonthYear e.g. 012018</param>
        /// <param name="jsonPayload">jsonPayload in string</param>
        /// <returns></returns>
        async public static Task<TxnRespWithTransAndRefID> SaveGstr1AAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        => await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);

        //GetGstr1ASummary
        /// <summary>
        /// It will download your GSTR1A Summary in Gstr1AReturnJson object
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="Gstin">Gstin for operation</param>
        /// <param name="Period">Return Period MonthYear e.g. 012018</param>
        /// <param name="LogResponseJson">If set true, then response json will be logged in folder named DownloadData_Json</param>
        /// <returns></returns>
        public async static Task<TxnRespWithObj<GSTR1AReturnJson>> GetGstr1ASummaryAsync(APISession ApiSession, String Gstin, String Period, Boolean LogResponseJson = false, string SummaryType = "S")
        => await SharedAPI.GetReturnSummaryAsync<GSTR1AReturnJson>(ApiSession, FormNo, Gstin, Period, LogResponseJson, "", SummaryType);
        
        //WithoutLog
        /// <summary>
        /// It will download your GSTR1A Summary in Gstr1AReturnJson object
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="Gstin">Gstin for operation</param>
        /// <param name="Period">Return Period MonthYear e.g. 012018</param>
        /// <returns></returns>
        public async static Task<TxnRespWithObj<GSTR1AReturnJson>> GetGstr1ASummaryAsync(APISession ApiSession, String Gstin, String Period, string SummaryType = "S")
        => await SharedAPI.GetReturnSummaryAsync<GSTR1AReturnJson>(ApiSession, FormNo, Gstin, Period, false, "", SummaryType);

        //GetGstr1ASummary
        /// <summary>
        /// It will download your GSTR1A Summary in payload string
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="Gstin">Gstin for operation</param>
        /// <param name="Period">Return Period MonthYear e.g. 012018</param>
        /// <param name="LogResponseJson">If set true, then response json will be logged in folder named DownloadData_Json</param>
        /// <returns></returns>
        public async static Task<TxnRespWithPayload> GetGstr1ASummaryPayloadAsync(APISession ApiSession, String Gstin, String Period, Boolean LogResponseJson = false, string SummaryType = "S")
        => await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson, SummaryType);

        //WithoutLog
        /// <summary>
        /// It will download your GSTR1A Summary in payload string
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="Gstin">Gstin for operation</param>
        /// <param name="Period">Return Period MonthYear e.g. 012018</param>
        /// <returns></returns>
        public async static Task<TxnRespWithPayload> GetGstr1ASummaryPayloadAsync(APISession ApiSession, String Gstin, String Period)
        => await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, false, "S");

        //FileGstr1WithPayload
        /// <summary>
        /// It will file your GSTR1 Summary with EVC or DSC
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="RetPeriod">Return Period MonthYear e.g. 012018</param>
        /// <param name="gstr1ASummaryPayload">GSTR1A Summary Payload</param>
        /// <param name="SignType">EVC or DSC</param>
        /// <param name="SignID">EVC OTP or DSC Serial Number in HEX string</param>
        /// <param name="LogJsonFile">If set true, then request json will be logged in folder named SaveData_Json</param>
        /// <param name="EvcOTP">EVC OTP</param>
        /// <returns></returns>
        async public static Task<TxnRespWithRefAck> FileGstr1AWithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr1ASummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        => await SharedAPI.FileReturnAsync<GSTR1AReturnJson>(ApiSession, FormNo, RetPeriod, gstr1ASummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);

        //WithoutLog
        /// <summary>
        /// It will file your GSTR1 Summary with EVC or DSC
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="RetPeriod">Return Period MonthYear e.g. 012018</param>
        /// <param name="gstr1ASummaryPayload">GSTR1A Summary Payload</param>
        /// <param name="SignType">EVC or DSC</param>
        /// <param name="SignID">EVC OTP or DSC Serial Number in HEX string</param>
        /// <returns></returns>
        async public static Task<TxnRespWithRefAck> FileGstr1AWithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr1ASummaryPayload, string SignType, string SignID)
        => await SharedAPI.FileReturnAsync<GSTR1AReturnJson>(ApiSession, FormNo, RetPeriod, gstr1ASummaryPayload, SignType, SignID, false, "");

        //GET GSTR1ADataSchedule
        /// <summary>
        /// It will download your GSTR1A DataSchedule(HSNSUP, DOCISS, B2BA, B2CLA, B2CSA, CDNRA, CDNURA, EXPA) in payload string class
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="APIAction">API Action HSNSUM, DOCISS, B2BA, B2CLA, B2CSA, CDNRA, CDNURA, EXPA</param>
        /// <param name="APITitle">API Title</param>
        /// <param name="Gstin">Taxpayers GSTIN</param>
        /// <param name="Period">Return Period MonthYear e.g. 012018</param>
        /// <param name="Action_Req"></param>
        /// <param name="CGstin"></param>
        /// <param name="statecode"></param>
        /// <param name="LogResponseJson">If set true, then response json will be logged in folder named DownloadData_Json</param>
        /// <returns></returns>
        public async static Task<TxnRespWithObj<Gstr1AJson>> GetGstr1ADataScheduleAsync(APISession ApiSession, String APIAction, String APITitle, String Gstin, String Period,
            String Action_Req, String CGstin, String statecode, Boolean LogResponseJson = false, string SubSection = "")
        {
            Boolean isSuccess = false;
            String TokenNo = "";
            String EstTime = "";
            string APIActionWithFlag;
            APITxnLogArgs apiTxnLog;
            TxnResp txRes;
            HttpStatusCode statusCode;
            IRestResponse restResponse = null;

            // ASPName is upper-cased before "SANDBOX" is searched for, so the match ignores case.
            // If ApiSetting or ASPName is null, the result is false and the production version is
            // used.
            Boolean IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
            int RepeatAttempt = 0;
            Gstr1AJson gstr1AJSonobj = null;

            // The flag is appended only for logging. The query string sends APIAction alone. Only
            // an empty Action_Req skips the suffix, so "B2BA" with "X" logs as "B2BA_X".
            APIActionWithFlag = Action_Req != "" ? APIAction + '_' + Action_Req : APIAction;
            // The period is stored on the session before the transaction starts.
            ApiSession.ReturnPeriod = Period;
            // This loop runs at most twice: the first try, plus one retry after the production
            // version drops to "1.0". Each pass calls StartAPITxn again, so the retry is logged
            // under its own transaction.
            while (true)
            {
                txRes = await ApiSession.StartAPITxn();
                statusCode = txRes.RestResponseStatusCode;
                // If the transaction cannot start, no HTTP call is made. The loop exits through
                // the final break with isSuccess false.
                if (!(isSuccess = txRes.IsSuccess))
                    apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, isSuccess, FormNo, Period, APITitle, txRes.TxnOutcome, "", "");
                else
                {

                    //Ginving providing support for Sandbox version
                    RestClient rsRestClient;
                    // Replace swaps every "0.3" in UrlReturn for the version. With "1.1", a
                    // segment "v0.3" becomes "v1.1", and then "/gstr1a" is appended. A URL with no
                    // "0.3" is left unchanged apart from the suffix.
                    if (IsSandbox)
                        rsRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1ASandboxApiVersion) + "/" + FormNo.ToLower());
                    else
                        rsRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1AProductionCurrentApiVersion) + "/" + FormNo.ToLower());

                    var request = new RestRequest(Method.GET);
                    ApiSession.AddApiHeaders(request);

                    // The values are added without encoding. Action, period and GSTIN must already
                    // be safe for a query string, for example a period like "012018".
                    request.AddParameter("action", APIAction, ParameterType.QueryStringWithoutEncode);
                    request.AddParameter("ret_period", Period, ParameterType.QueryStringWithoutEncode);
                    request.AddParameter("gstin", Gstin, ParameterType.QueryStringWithoutEncode);
                    // sub_section is sent only when it is non-empty, so null and "" behave the
                    // same.
                    if (!string.IsNullOrEmpty(SubSection))
                        request.AddParameter("sub_section", SubSection, ParameterType.QueryStringWithoutEncode);
                    restResponse = await rsRestClient.ExecuteTaskAsync(request);
                    statusCode = restResponse.StatusCode;
                    apiTxnLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIActionWithFlag, restResponse);

                    /* Live uat is not providing sandbox live point. It is now providing on live point.
                     * if condition is for backward compatibility*/
                    if (IsSandbox || RepeatAttempt != 0)
                        break;
                    // This matches the exact server message for the current version. If it
                    // matches, the class-wide production version is lowered to "1.0" and the
                    // request is repeated once. Any other outcome, or a second pass, ends the
                    // loop.
                    if (apiTxnLog?.OutcomeMsg?.Contains($"Resource /taxpayerapi/v{GSTR1AProductionCurrentApiVersion}/returns/{FormNo.ToLower()} not Found") == true)
                    {
                        GSTR1AProductionCurrentApiVersion = "1.0";
                        RepeatAttempt++;
                        continue;
                    }
                    else
                        break;
                }
                // This is reached only when the transaction failed to start, because every branch
                // of the else block breaks or continues.
                break;
            }
            // The assignment happens only when the transaction started, because && short-circuits.
            // Otherwise isSuccess keeps the false it got at the start of the loop.
            if (txRes.IsSuccess && (isSuccess = apiTxnLog.IsSuccess))
            {

                try
                {
                    // The response envelope carries rek, a data key encrypted with the session
                    // key, and data, which is encrypted with that key. Both steps must succeed
                    // before anything is parsed.
                    RespPlWoSign respPayload = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sDek = TPCrypto.AesDecryptBase64(respPayload.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string respPayloadData = TPCrypto.AesDecryptData(respPayload.data, sDek);
                    // Logging happens before parsing, so the decrypted text is written even if it
                    // later fails to deserialize.
                    if (LogResponseJson)
                    {
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                        // The file name joins TxnID, form, GSTIN, action, period and a timestamp,
                        // so successive calls get separate files.
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json",
                            respPayloadData);
                    }
                    // Large sections come back as a token rather than data. In that case RespObj
                    // stays null, and the caller must use TokenNumber and EstimatedTime to fetch
                    // the file later.
                    if (respPayloadData.Contains("\"token\":"))
                    {
                        TxnTokenResp txRespWithToken;
                        txRespWithToken = JsonConvert.DeserializeObject<TxnTokenResp>(respPayloadData, APITools.jsonSettings);

                        TokenNo = txRespWithToken.token;
                        EstTime = txRespWithToken.est;

                        apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, isSuccess, FormNo, Period, APITitle, "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.", TokenNo, EstTime);
                    }
                    else
                    {
                        // A success message names the period even for section downloads.
                        gstr1AJSonobj = JsonConvert.DeserializeObject<Gstr1AJson>(respPayloadData, APITools.jsonSettings);
                        apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, isSuccess, FormNo, Period, APITitle, "Downloaded Summary for " + Period + " Successful.", TokenNo, EstTime);
                    }
                }
                catch
                {
                    // Every failure in this block is reported as a decryption error, including a
                    // bad envelope, a JSON parse error or a failed file write.
                    isSuccess = false;
                    apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, isSuccess,
                        FormNo, Period, APITitle, Resources.DecryptionError, TokenNo, EstTime);
                }
            }
            // Exactly one log entry is written per call, whatever path was taken.
            ApiSession.LogAPITxn(apiTxnLog);
            return new TxnRespWithObj<Gstr1AJson>()
            {
                IsSuccess = isSuccess,
                TxnOutcome = $"{apiTxnLog.ErrCode} {apiTxnLog.OutcomeMsg}",
                RespObj = gstr1AJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = apiTxnLog.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }

        //ResetGSTR1
        /// <summary>
        /// It will reset your previously submitted returns. Once its done all operaion will be available again.
        /// </summary>
        /// <param name="ApiSession">ApiSession object</param>
        /// <param name="GSTIN">Gstin for operation</param>
        /// <param name="ReturnPeriod">Retrun period MonthYear. Eg. 012018</param>
        /// <returns></returns>
        async public static Task<TxnRespWithRefID> ResetGstr1AAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // The reset is sent as a PUT with action R1ARESET, in the same encrypted envelope as
            // the declaration call.
            bool isSuccess = false;
            ResetGSTR resetGstrReq = new ResetGSTR()
            {
                gstin = GSTIN,
                ret_period = ReturnPeriod
            };
            // The request body is only gstin and ret_period, serialized once and reused if the
            // call retries.
            string jsonPayload = JsonConvert.SerializeObject(resetGstrReq, Formatting.Indented, APITools.jsonSettings);
            string APIOutcome = @"Errors in Reset GSTR-1A";
            string APITitle = "Reset GSTR1A";
            string APIAction = "R1ARESET";
            string GstRefId = "";

            int RepeatAttempt = 0;
            ReqPlWoSign resetGstr1 = new ReqPlWoSign();
            TxnResp txRespAPI;
            APITxnLogArgs apiTxnLog;
            Boolean IsSandbox;
            HttpStatusCode statusCode;
            IRestResponse restResponse = null;
            // This loop runs at most twice, on the same terms as the schedule download: one retry
            // with "1.0" after a not-found message on production.
            while (true)
            {
                // The envelope, sandbox flag and reference are rebuilt on each pass, so a retry
                // carries no values from the first attempt.
                resetGstr1 = new ReqPlWoSign();
                IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
                GstRefId = "";
                ApiSession.ReturnPeriod = ReturnPeriod;

                txRespAPI = await ApiSession.StartAPITxn();
                statusCode = txRespAPI.RestResponseStatusCode;
                var url = "";
                // The URL is built before the transaction check because it does not depend on the
                // transaction.
                if (IsSandbox)
                    url = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1ASandboxApiVersion) + "/" + FormNo.ToLower();
                else
                    url = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1AProductionCurrentApiVersion) + "/" + FormNo.ToLower();

                if (!(isSuccess = txRespAPI.IsSuccess))
                {
                    apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess,
                        FormNo, ReturnPeriod, APITitle, txRespAPI.TxnOutcome, "", "");
                    break;
                }
                RestClient rsRestClient = new RestClient(url);

                // The JSON is Base64-encoded twice. The HMAC and the encryption below must both
                // use this same double-encoded text.
                string encodedPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));

                var restRequest = new RestRequest(Method.PUT);
                resetGstr1.action = APIAction;
                ApiSession.AddApiHeaders(restRequest);
                // The api_version header must match the version placed in the URL, or the path and
                // header would disagree.
                if (IsSandbox)
                    restRequest.AddHeader("api_version", GSTR1ASandboxApiVersion);
                else
                    restRequest.AddHeader("api_version", GSTR1AProductionCurrentApiVersion);
                restRequest.AddHeader("userrole", FormNo);
                restRequest.AddHeader("rtn_typ", FormNo);
                // The HMAC is computed over the encoded payload, not the raw JSON.
                resetGstr1.hmac = TPCrypto.GetHMAC(encodedPayload, ApiSession.ApiLoginDetails.SessionEK);
                resetGstr1.data = TPCrypto.AesEncryptBase64(encodedPayload, ApiSession.ApiLoginDetails.SessionEK);
                restRequest.AddBody(resetGstr1);

                restResponse = await rsRestClient.ExecuteTaskAsync(restRequest);
                statusCode = restResponse.StatusCode;
                apiTxnLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, resetGstr1.action, restResponse);
                /* Live uat is not providing sandbox live point. It is now providing on live point.
                 * if condition is for backward compatibility*/
                if (IsSandbox || RepeatAttempt != 0)
                    break;
                if (apiTxnLog?.OutcomeMsg?.Contains($"Resource /taxpayerapi/v{GSTR1AProductionCurrentApiVersion}/returns/{FormNo.ToLower()} not Found") == true)
                {
                    GSTR1AProductionCurrentApiVersion = "1.0";
                    RepeatAttempt++;
                    continue;
                }
                else
                    break;
            }
            // The isSuccess assignment runs only when the transaction started. Otherwise isSuccess
            // keeps the false set on the failed-start path.
            if (txRespAPI.IsSuccess && (isSuccess = apiTxnLog.IsSuccess))
            {
                try
                {
                    RespPlWoSign respPayload = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sDek = TPCrypto.AesDecryptBase64(respPayload.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string respPayloadData = TPCrypto.AesDecryptData(respPayload.data, sDek);
                    // The response names its reference either ref_id or reference_id, and each
                    // shape is read with its own model. Both set the same success text.
                    if (respPayloadData.Contains("ref_id"))
                    {
                        RespSavePlDataOther respSavePl = JsonConvert.DeserializeObject<RespSavePlDataOther>(respPayloadData);
                        GstRefId = respSavePl.ref_id;
                        APIOutcome = $"{"Reset Gstr-1A for " + ReturnPeriod + " Successful."}";
                    }
                    else
                    {
                        RespSavePlData respSavePl = JsonConvert.DeserializeObject<RespSavePlData>(respPayloadData);
                        GstRefId = respSavePl.reference_id;
                        APIOutcome = $"{"Reset Gstr-1A for " + ReturnPeriod + " Successful."}";
                    }
                }
                catch
                {
                    isSuccess = false;
                    APIOutcome = Resources.DecryptionError;
                }
                apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, resetGstr1.action, isSuccess, FormNo, ReturnPeriod, APITitle, APIOutcome, "", GstRefId);
            }
            ApiSession.LogAPITxn(apiTxnLog);
            return new TxnRespWithRefID()
            {
                IsSuccess = isSuccess,
                TxnOutcome = $"{apiTxnLog.ErrCode} {apiTxnLog.OutcomeMsg}",
                ReferenceID = GstRefId,
                ErrorCode = apiTxnLog.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }

        //GetDeclaraionDetails
        /// <summary>
        /// Get Details of declaration before submitting gstr-1a submit declaration
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="Gstin">Gstin for operation</param>
        /// <param name="Period">Return Period MonthYear e.g. 012018</param>
        /// <returns></returns>
        public async static Task<TxnRespWithObj<Gstr1ADeclarationJson>> GetDeclarationDetailAsync(APISession ApiSession, String Gstin, String Period, Boolean LogResponseJson = false, string LogFileName = "")
        {
            // This is the typed variant. If LogFileName is given, that path is used as-is.
            Boolean isSuccess = false;
            String TokenNo = "";
            String EstTime = "";
            string APIAction = "GETCNFDTL";
            string APITitle = "Get Declaration Details";
            APITxnLogArgs apiTxnLog;
            TxnResp txRes;
            HttpStatusCode statusCode;
            Boolean IsSandbox;
            Gstr1ADeclarationJson gstr1AJSonobj = null;
            // The sandbox check ignores case and is false when any part of ApiSetting is missing.
            IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
            ApiSession.ReturnPeriod = Period;

            // This method makes a single attempt with no version fallback, but it uses the
            // production version as possibly lowered by earlier calls.
            txRes = await ApiSession.StartAPITxn();
            statusCode = txRes.RestResponseStatusCode;
            if (!(isSuccess = txRes.IsSuccess))
                apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, txRes.TxnOutcome, "", "");
            else
            {

                //Ginving providing support for Sandbox version
                RestClient rsRestClient;
                if (IsSandbox)
                    rsRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1ASandboxApiVersion) + "/" + FormNo.ToLower());
                else
                    rsRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1AProductionCurrentApiVersion) + "/" + FormNo.ToLower());

                var request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryStringWithoutEncode);
                request.AddParameter("ret_period", Period, ParameterType.QueryStringWithoutEncode);
                request.AddParameter("gstin", Gstin, ParameterType.QueryStringWithoutEncode);
                var restResponse = await rsRestClient.ExecuteTaskAsync(request);
                statusCode = restResponse.StatusCode;
                apiTxnLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                // isSuccess is taken from the scanned HTTP result. It is cleared again only if
                // decryption or parsing fails.
                if (isSuccess = apiTxnLog.IsSuccess)
                {

                    try
                    {
                        RespPlWoSign respPayload = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string sDek = TPCrypto.AesDecryptBase64(respPayload.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string respPayloadData = TPCrypto.AesDecryptData(respPayload.data, sDek);
                        if (LogResponseJson)
                        {
                            // With no LogFileName, the default folder is created when missing. A
                            // given LogFileName is written directly, and its folder must already
                            // exist.
                            if (string.IsNullOrEmpty(LogFileName))
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + Gstin + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json",
                               respPayloadData);
                            }
                            else
                                try { File.WriteAllText(LogFileName, respPayloadData); } catch { }
                        }
                        gstr1AJSonobj = JsonConvert.DeserializeObject<Gstr1ADeclarationJson>(respPayloadData, APITools.jsonSettings);
                        // No token handling is done here; TokenNo and EstTime stay empty.
                        apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, "Downloaded Summary for " + Period + " Successful.", TokenNo, EstTime);
                    }
                    catch
                    {
                        isSuccess = false;
                        apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess,
                        FormNo, Period, APITitle, Resources.DecryptionError, TokenNo, EstTime);
                    }
                }
            }
            ApiSession.LogAPITxn(apiTxnLog);
            return new TxnRespWithObj<Gstr1ADeclarationJson>()
            {
                IsSuccess = isSuccess,
                TxnOutcome = $"{apiTxnLog.ErrCode} {apiTxnLog.OutcomeMsg}",
                RespObj = gstr1AJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = apiTxnLog.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }

        //GetDeclarationDetailAsync - Payload
        /// <summary>
        /// It will download your declaration details in json string class
        /// </summary>
        /// <param name="ApiSession">APISession object to invoke APIs</param>
        /// <param name="Gstin">Gstin for operation</param>
        /// <param name="Period">Return Period MonthYear e.g. 012018</param>
        /// <returns></returns>
        public async static Task<TxnRespWithPayload> GetDeclarationDetailAsync(APISession ApiSession, String Gstin, String Period, Boolean LogResponseJson = false)
        {
            // The payload variant returns the decrypted JSON text unparsed, so a body that would
            // not deserialize still counts as success.
            Boolean isSuccess = false;
            String TokenNo = "";
            String EstTime = "";
            string APIAction = "GETCNFDTL";
            string APITitle = "Get Declaration Details";
            APITxnLogArgs apiTxnLog;
            TxnResp txRes;
            HttpStatusCode statusCode;
            Boolean IsSandbox;
            String strResponsePayload = "";

            IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
            ApiSession.ReturnPeriod = Period;

            txRes = await ApiSession.StartAPITxn();
            statusCode = txRes.RestResponseStatusCode;
            if (!(isSuccess = txRes.IsSuccess))
                apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, txRes.TxnOutcome, "", "");
            else
            {

                //Ginving providing support for Sandbox version
                RestClient rsRestClient; if (IsSandbox)
                    rsRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1ASandboxApiVersion) + "/" + FormNo.ToLower());
                else
                    rsRestClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", GSTR1AProductionCurrentApiVersion) + "/" + FormNo.ToLower());

                var request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryStringWithoutEncode);
                request.AddParameter("ret_period", Period, ParameterType.QueryStringWithoutEncode);
                request.AddParameter("gstin", Gstin, ParameterType.QueryStringWithoutEncode);
                var restResponse = await rsRestClient.ExecuteTaskAsync(request);
                statusCode = restResponse.StatusCode;
                apiTxnLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (isSuccess = apiTxnLog.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign respPayload = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string sDek = TPCrypto.AesDecryptBase64(respPayload.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string respPayloadData = TPCrypto.AesDecryptData(respPayload.data, sDek);
                        if (LogResponseJson)
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + Gstin + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json",
                            respPayloadData);
                        }
                        // The payload is kept only after decryption and the optional file write
                        // both succeed. Otherwise ResponsePayload stays "".
                        strResponsePayload = respPayloadData;

                        apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, "Downloaded Summary for " + Period + " Successful.", TokenNo, EstTime);
                    }
                    catch
                    {
                        isSuccess = false;
                        apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess,
                        FormNo, Period, APITitle, Resources.DecryptionError, TokenNo, EstTime);
                    }
                }
            }
            ApiSession.LogAPITxn(apiTxnLog);
            return new TxnRespWithPayload()
            {
                IsSuccess = isSuccess,
                TxnOutcome = $"{apiTxnLog.ErrCode} {apiTxnLog.OutcomeMsg}",
                ResponsePayload = strResponsePayload,
                ErrorCode = apiTxnLog.ErrCode,
                RestResponseStatusCode = statusCode

            };
        }

        //ConfirmDeclarationDetailsAsync
        /// <summary>
        /// Submit Declaration of Gstr-1A. It is required to file the GSTR-1A
        /// </summary>
        /// <param name="ApiSession">Represents live operation session with login credentials and auths_token</param>
        /// <param name="returnPeriod">Return Period for which submiting Declaration MMYYYY e.g. 042017</param>
        /// <param name="jGstr1ADecl">Declaration in JSON GSTR1Declaration objet</param>
        /// <returns></returns>
        async public static Task<TxnRespWithTransAndRefID> ConfirmDeclarationDetailsAsync(APISession ApiSession, string returnPeriod, Gstr1ADeclarationJson jGstr1ADecl)
        {

            // The object is serialized with the shared settings and passed to the string overload,
            // so both overloads build the same request.
            string savePayload = JsonConvert.SerializeObject(jGstr1ADecl, Formatting.Indented, APITools.jsonSettings);
            return await ConfirmDeclarationDetailsAsync(ApiSession, returnPeriod, savePayload);
        }

        //ConfirmDeclarationDetailsAsync
        /// <summary>
        /// Submit Declaration of Gstr-1A. It is required to file the GSTR-1A. Json schema must conform ret/liab_confirm_enc_req
        /// </summary>
        /// <param name="ApiSession">Represents live operation session with login credentials and auths_token</param>
        /// <param name="returnPeriod">Return Period for which submiting Declaration MMYYYY e.g. 042017</param>
        /// <param name="jsonPayload">GSTR-1A declaration request in json string as per ret/liab_confirm_enc_req.json schema</param>
        /// <returns></returns>
        async public static Task<TxnRespWithTransAndRefID> ConfirmDeclarationDetailsAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            // A single attempt is made at the class's current version, with no version fallback.
            bool isSuccess = false;
            Boolean IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;
            string APIOutcome = @"Errors in " + FormNo + " Upload.";
            string APITitle = "GSTR-1A Confirm Declaration Details";
            string APIAction = "RETLIABCNF";
            ReqPlWoSign saveGstr = new ReqPlWoSign();
            string GstTxnId = "";
            string GstRefId = "";

            // A null or empty period leaves whatever period the session already holds, but the log
            // still records the value passed in.
            if (!string.IsNullOrEmpty(returnPeriod))
            { ApiSession.ReturnPeriod = returnPeriod; }
            TxnResp txRespAPI = await ApiSession.StartAPITxn();
            APITxnLogArgs apiTxnLog;
            string url = "";
            // Unlike the other methods, "/gstr1a" is appended later, when the client is built.
            if (IsSandbox)
                url = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1ASandboxApiVersion);
            else
                url = ApiSession.ApiSetting.UrlReturn.Replace("0.3", GSTR1AProductionCurrentApiVersion);
            if (!(isSuccess = txRespAPI.IsSuccess))
            {
                apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess,
                    FormNo, returnPeriod, APITitle, txRespAPI.TxnOutcome, "", "");
            }
            else
            {

                RestClient rsRestClient = new RestClient(url + "/" + FormNo.ToLower());

                var request = new RestRequest(Method.PUT);
                saveGstr.action = APIAction;

                ApiSession.AddApiHeaders(request);
                if (IsSandbox)
                    request.AddHeader("api_version", GSTR1ASandboxApiVersion);
                else
                    request.AddHeader("api_version", GSTR1AProductionCurrentApiVersion);
                request.AddHeader("userrole", FormNo);
                request.AddHeader("rtn_typ", FormNo);

                // The caller's JSON is overwritten by its double-Base64 form. The HMAC and the
                // encrypted data are both computed from this value.
                jsonPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));

                saveGstr.hmac = TPCrypto.GetHMAC(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
                saveGstr.data = TPCrypto.AesEncryptBase64(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);

                request.AddBody(saveGstr);

                var restResponse = await rsRestClient.ExecuteTaskAsync(request);
                apiTxnLog = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, returnPeriod, APITitle, saveGstr.action, restResponse);


                if (isSuccess = apiTxnLog.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign respPayload = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string sDek = TPCrypto.AesDecryptBase64(respPayload.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string respPayloadData = TPCrypto.AesDecryptData(respPayload.data, sDek);
                        // Either ref_id or reference_id may come back; each shape supplies
                        // trans_id and its own reference field.
                        if (respPayloadData.Contains("ref_id"))
                        {
                            RespSavePlDataOther respSavePl = JsonConvert.DeserializeObject<RespSavePlDataOther>(respPayloadData);
                            GstTxnId = respSavePl.trans_id;
                            GstRefId = respSavePl.ref_id;
                        }
                        else
                        {
                            RespSavePlData respSavePl = JsonConvert.DeserializeObject<RespSavePlData>(respPayloadData);
                            GstTxnId = respSavePl.trans_id;
                            GstRefId = respSavePl.reference_id;
                        }
                        APIOutcome = $"{"GSTR-1A - Confirm Declaration Details for " + returnPeriod + " Successful."}";
                    }
                    catch
                    {
                        isSuccess = false;
                        APIOutcome = Resources.DecryptionError;
                    }
                    apiTxnLog = APITools.SetAPITxnLogArgs(ApiSession.TxnID, saveGstr.action, isSuccess, FormNo, returnPeriod, APITitle, APIOutcome, GstTxnId, GstRefId);
                }
            }
            ApiSession.LogAPITxn(apiTxnLog);
            // This result does not set RestResponseStatusCode.
            return new TxnRespWithTransAndRefID() { IsSuccess = isSuccess, TxnOutcome = $"{apiTxnLog.ErrCode} {apiTxnLog.OutcomeMsg}", TransactionID = GstTxnId, ReferenceID = GstRefId };
        }
    }
}
