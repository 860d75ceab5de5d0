/*
 * Wraps the GSTR-9 annual return endpoints: saving and filing the return, downloading its summary,
 * section 8A details and R1/R1A HSN data, and asking for regenerated 8A data. Save and file calls
 * pass straight through to SharedAPI. The other methods, directly or through another overload,
 * store the period on the shared APISession, start a transaction with StartAPITxn, send a
 * RestSharp request to the return URL with "0.3" replaced by "4.0" and "/gstr9" appended, and add
 * the session headers. Encrypted replies are opened in two steps: the session key decrypts the
 * reply key, and that key decrypts the data. Each of these methods logs one APITxnLogArgs through
 * the session and returns a typed response object.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using EvviTo.API.Properties;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Stateless group of static async calls. Every call takes an APISession that carries the login
    /// keys, the transaction id and the current return period, and writes to that session.
    /// </summary>
    public class GSTR9API
    {
        /// <summary>
        /// Form number used as the lowercased URL segment ("gstr9"), as the form field in every log
        /// entry, as the userrole and rtn_typ headers, and in the names of JSON dump folders and
        /// files.
        /// </summary>
        private static string FormNo = "GSTR9";

        /// <summary>
        /// Saves a GSTR-9 object. Serialization, encryption and logging all happen in
        /// SharedAPI.RetSaveAsync under this form number.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr9Async(APISession ApiSession, string returnPeriod, GSTR9Json jGSTR9, bool LogResponseJson = false)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR9, LogResponseJson);
        }

        /// <summary>
        /// When a call passes no logging flag, the compiler picks this overload over the previous
        /// one because it has no optional parameter to fill. Logging of the response is then off.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr9Async(APISession ApiSession, string returnPeriod, GSTR9Json jGSTR9)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR9, LogResponseJson: false);
        }

        /// <summary>
        /// Takes a JSON string the caller has already built and passes it on unchanged, so no
        /// GSTR9Json serialization happens here.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr9Async(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }

        /// <summary>
        /// Downloads GSTR-9 data for one period, with the kind of data set by APIAction, and
        /// returns it as a GSTR9Json object. The server may answer with the data itself or with a
        /// token and an estimated wait. The result shows which one through RespObj or TokenNumber
        /// and EstimatedTime.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR9Json>> GetGstr9DataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            bool IsSuccess = false;
            string TokenNo = "";
            string EstTime = "";
            // Unused is only a placeholder. It is replaced by the transaction start status and
            // then by the HTTP status of the GET, so the caller sees the status of the last step
            // that ran.
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            GSTR9Json GstrSummaryJSonobj = null;
            // Stored on the shared session before the transaction starts. Any other call that uses
            // the same session overwrites it.
            ApiSession.ReturnPeriod = Period;
            var txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs logArgs;
            statusCode = txnResp.RestResponseStatusCode;
            // A null ASPName gives false here, because the null-conditional yields null and null
            // == true is false.
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;
            // The assignment records the session start result in IsSuccess and branches on it in
            // one step. If the start fails, no HTTP request is sent and the start outcome is
            // logged.
            if (IsSuccess = txnResp.IsSuccess)
            {
                RestClient client;
                // URL choice by action and by sandbox. Every branch builds the same form of URL:
                // UrlReturn with "0.3" replaced by "4.0", then "/gstr9". For example,
                // ".../returns/v0.3" becomes ".../returns/v4.0/gstr9".
                if (APIAction == "RECORDS")
                {
                    if (IsSandbox)
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                    else
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                }
                else
                {
                    if (IsSandbox)
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                    else
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                }
                // action, ret_period and gstin go in the query string. The session headers are
                // added first, so they are on the request before it runs.
                RestRequest rqst = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rqst);
                rqst.AddParameter("action", APIAction, ParameterType.QueryString);
                rqst.AddParameter("ret_period", Period, ParameterType.QueryString);
                rqst.AddParameter("gstin", Gstin, ParameterType.QueryString);
                var restResponse = await client.ExecuteTaskAsync(rqst);
                statusCode = restResponse.StatusCode;
                // ScanAPIResponse decides from the raw HTTP response whether the call succeeded,
                // before any decryption. It builds the log entry that the failure path keeps.
                logArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (IsSuccess = logArgs.IsSuccess)
                {
                    string OutcomeMsg = "";
                    try
                    {
                        // The reply body holds rek, the reply key encrypted with SessionEK, and
                        // data, encrypted with that decrypted key. Both steps must succeed before
                        // any JSON can be read.
                        var rwws = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string DecryptKey = TPCrypto.AesDecryptBase64(rwws.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strResponseJson = TPCrypto.AesDecryptData(rwws.data, DecryptKey);
                        if (LogResponseJson)
                        {
                            // The dump folder is created on first use under the application base
                            // directory. Each file name joins transaction id, form, GSTIN, action,
                            // period and a timestamp.
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");

                            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strResponseJson);
                        }
                        // A plain text check for a "token" property separates the deferred token
                        // reply from an inline data reply. No JSON parse is done for this check.
                        if (strResponseJson.Contains("\"token\":"))
                        {
                            var resp = JsonConvert.DeserializeObject<TxnTokenResp>(strResponseJson, EvviTo.API.APITools.jsonSettings);
                            TokenNo = resp.token;
                            EstTime = resp.est;
                            OutcomeMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // Only filled when the data came back directly. On a token reply
                            // RespObj stays null, and the token is in TokenNumber and TxnOutcome.
                            GstrSummaryJSonobj = JsonConvert.DeserializeObject<GSTR9Json>(strResponseJson, EvviTo.API.APITools.jsonSettings);
                            OutcomeMsg = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        OutcomeMsg = Resources.DecryptionError;
                    }
                    // Replaces the scanned log entry with one that carries the final outcome. The
                    // token and estimated time go into the last two fields, and both are empty
                    // when data came back inline.
                    logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, OutcomeMsg, TokenNo, EstTime);
                }
            }
            else
                logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, txnResp.TxnOutcome, "", "");

            // Logging happens exactly once per call, on every path, including when the session
            // start failed.
            ApiSession.LogAPITxn(logArgs);
            // TxnOutcome joins the error code and the message with a space. RespObj is null on
            // failure and on a token reply.
            return new TxnRespWithObj<GSTR9Json> { IsSuccess = IsSuccess, TxnOutcome = logArgs.ErrCode + " " + logArgs.OutcomeMsg, RespObj = GstrSummaryJSonobj, TokenNumber = TokenNo, EstimatedTime = EstTime, ErrorCode = logArgs.ErrCode, RestResponseStatusCode = statusCode };
        }

        /// <summary>
        /// Same request and decryption flow as GetGstr9DataScheduleAsync. The decrypted JSON is
        /// returned as a string instead of being deserialized into GSTR9Json.
        /// </summary>
        public static async Task<TxnRespWithPayload> GetGstr9DataSchedulePayloadAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            bool IsSuccess = false;
            string TokenNo = "";
            string EstTime = "";
            // Stays empty unless inline data arrives. A token reply or a failure therefore returns
            // an empty ResponsePayload, not null.
            string strResponseJson = "";
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            ApiSession.ReturnPeriod = Period;
            var txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs logArgs;
            statusCode = txnResp.RestResponseStatusCode;
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;


            if (IsSuccess = txnResp.IsSuccess)
            {
                RestClient client;
                if (APIAction == "RECORDS")
                {
                    if (IsSandbox)
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                    else
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                }
                else
                {
                    if (IsSandbox)
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                    else
                        client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                }
                RestRequest rqst = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rqst);
                rqst.AddParameter("action", APIAction, ParameterType.QueryString);
                rqst.AddParameter("ret_period", Period, ParameterType.QueryString);
                rqst.AddParameter("gstin", Gstin, ParameterType.QueryString);
                var restResponse = await client.ExecuteTaskAsync(rqst);
                statusCode = restResponse.StatusCode;
                logArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (IsSuccess = logArgs.IsSuccess)
                {
                    string OutcomeMsg = "";
                    try
                    {
                        var rwws = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string DecryptKey = TPCrypto.AesDecryptBase64(rwws.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strDecryptedJson = TPCrypto.AesDecryptData(rwws.data, DecryptKey);
                        if (LogResponseJson)
                        {
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");

                            // The file name ends in " ResponseSummary.json", with a space before
                            // it, so these dumps differ from those of the object-returning
                            // variant.
                            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + " ResponseSummary.json", strDecryptedJson);
                        }
                        // A token reply fills TokenNo and EstTime for the log only. The returned
                        // TxnRespWithPayload has no token fields, so the caller sees the token
                        // only inside TxnOutcome.
                        if (strDecryptedJson.Contains("\"token\":"))
                        {
                            var resp = JsonConvert.DeserializeObject<TxnTokenResp>(strDecryptedJson, EvviTo.API.APITools.jsonSettings);
                            TokenNo = resp.token;
                            EstTime = resp.est;
                            OutcomeMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // Copied only on the inline data path. Keeping it apart from
                            // strDecryptedJson keeps token replies out of ResponsePayload.
                            strResponseJson = strDecryptedJson;
                            OutcomeMsg = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        OutcomeMsg = Resources.DecryptionError;
                    }
                    logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, OutcomeMsg, TokenNo, EstTime);
                }
            }
            else
                logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, txnResp.TxnOutcome, "", "");

            ApiSession.LogAPITxn(logArgs);
            return new TxnRespWithPayload { IsSuccess = IsSuccess, TxnOutcome = logArgs.ErrCode + " " + logArgs.OutcomeMsg, ResponsePayload = strResponseJson, ErrorCode = logArgs.ErrCode, RestResponseStatusCode = statusCode };
        }

        /// <summary>
        /// Files GSTR-9 from a payload string that is already built. Signing, the EVC OTP and
        /// optional JSON logging are all handled by SharedAPI.FileReturnAsync, with GSTR9Json as
        /// its type argument.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileGstr9WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr9SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            return await SharedAPI.FileReturnAsync<GSTR9Json>(ApiSession, FormNo, RetPeriod, gstr9SummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        /// <summary>
        /// Downloads section 8A details for a financial year. The first reply may report only how
        /// many JSON files and records exist. A later call with DocumentID set to 1, 2 and so on
        /// fetches each file's contents.
        /// </summary>
        public static async Task<TxnRespWithObjAndMultipleFileDetail<GSTR9Get8ADetailsJson>> Gstr9Get8ADetailsAsync(APISession ApiSession, string APITitle, string Gstin, string FY, string DocumentID = "", bool LogResponseJson = false, string LogFileName = "", string TokenNo = "")
        {
            bool IsSuccess = false;
            int TotalNoOfJsonFiles = 0;
            int TotalInvoiceOrNoteCount = 0;
            string APIAction = "FILEDETL8A";
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            GSTR9Get8ADetailsJson Gstr9DetailsJSonobj = null;
            // The return period is "0320" followed by the characters of FY after index 5. For FY
            // "2023-24" this gives "032024". FY must therefore be at least six characters long, or
            // Substring throws before any request is made.
            ApiSession.ReturnPeriod = "0320" + FY.Substring(5);
            var txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs logArgs;
            statusCode = txnResp.RestResponseStatusCode;
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;
            if (IsSuccess = txnResp.IsSuccess)
            {
                RestClient client;
                if (IsSandbox)
                    client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                else
                    client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");

                RestRequest rqst = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rqst);
                rqst.AddParameter("action", APIAction, ParameterType.QueryString);
                // Sends the same derived period as ret_period, alongside the full FY string.
                rqst.AddParameter("ret_period", "0320" + FY.Substring(5), ParameterType.QueryString);
                rqst.AddParameter("gstin", Gstin, ParameterType.QueryString);
                rqst.AddParameter("fy", FY, ParameterType.QueryString);
                // docid is sent only when DocumentID is not empty, so a call without it asks for
                // the file count reply.
                if (!string.IsNullOrEmpty(DocumentID))
                    rqst.AddParameter("docid", DocumentID, ParameterType.QueryString);
                // The token is added only when FY is not empty, its first four characters parse to
                // 2024 or later, and a token was given. For example, FY "2023-24" gives 2023 and
                // sends no token. A non-numeric prefix makes Convert.ToInt32 throw.
                if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024 && !string.IsNullOrEmpty(TokenNo))
                    rqst.AddParameter("token", TokenNo, ParameterType.QueryString);

                var restResponse = await client.ExecuteTaskAsync(rqst);
                statusCode = restResponse.StatusCode;
                logArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ApiSession.ReturnPeriod, APITitle, APIAction, restResponse);
                if (IsSuccess = logArgs.IsSuccess)
                {
                    string OutcomeMsg = "";
                    try
                    {
                        var rwws = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string DecryptKey = TPCrypto.AesDecryptBase64(rwws.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strResponseJson = TPCrypto.AesDecryptData(rwws.data, DecryptKey);
                        if (LogResponseJson)
                        {
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");

                            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + ApiSession.ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strResponseJson);
                        }
                        // A reply with an "fc" property is the file count reply. fc holds the
                        // number of files and rc the number of invoices and notes across them. Any
                        // other reply is read as 8A detail data.
                        if (strResponseJson.Contains("\"fc\":"))
                        {
                            var resp = JsonConvert.DeserializeObject<TxnFileDetailResp>(strResponseJson, APITools.jsonSettings);
                            TotalNoOfJsonFiles = resp.fc;
                            TotalInvoiceOrNoteCount = resp.rc;
                            OutcomeMsg = "Total Number of Json File " + TotalNoOfJsonFiles + " and Total invoice/note count across all the files are  " + TotalInvoiceOrNoteCount + ". You can pass 1, 2, 3 in DocumentID parameter to get Each Json File Details.";
                        }
                        else
                        {
                            Gstr9DetailsJSonobj = JsonConvert.DeserializeObject<GSTR9Get8ADetailsJson>(strResponseJson, APITools.jsonSettings);
                            OutcomeMsg = "Downloaded GSTR-9 Section 8A Details for  " + ApiSession.ReturnPeriod + " Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        OutcomeMsg = Resources.DecryptionError;
                    }
                    // The two counts are logged as strings in the fields the token methods use for
                    // token and estimated time. After an inline data reply both are "0".
                    logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ApiSession.ReturnPeriod, APITitle, OutcomeMsg, TotalNoOfJsonFiles.ToString(), TotalInvoiceOrNoteCount.ToString());
                }
            }
            else
                logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ApiSession.ReturnPeriod, APITitle, txnResp.TxnOutcome, "", "");

            ApiSession.LogAPITxn(logArgs);
            // RespObj is null when only counts came back. The caller should then read
            // TotalNoOfJsonFiles and request each file by DocumentID.
            return new TxnRespWithObjAndMultipleFileDetail<GSTR9Get8ADetailsJson> { IsSuccess = IsSuccess, TxnOutcome = logArgs.ErrCode + " " + logArgs.OutcomeMsg, RespObj = Gstr9DetailsJSonobj, TotalNoOfJsonFiles = TotalNoOfJsonFiles, TotalInvoiceOrNoteCount = TotalInvoiceOrNoteCount, ErrorCode = logArgs.ErrCode, RestResponseStatusCode = statusCode };
        }

        /// <summary>
        /// Serializes the 8A request object as indented JSON with the shared settings. It can write
        /// that JSON under the "GSTR9_Json" folder, named by the session GSTIN, the period and a
        /// timestamp, and then hands the text to the string overload. The file keeps the JSON as it
        /// was before encoding.
        /// </summary>
        public static async Task<TxnRespWithToken> GenerateUpdated8ADataAsync(APISession ApiSession, string ReturnPeriod, GSTR9Create8ADataRequestJson jGen8A, bool LogJsonFile = false)
        {
            string jsonPayload = JsonConvert.SerializeObject(jGen8A, Formatting.Indented, APITools.jsonSettings);
            if (LogJsonFile)
            {
                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json"))
                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json");

                System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.ApiLoginDetails.GSTIN + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonPayload);
            }
            return await GenerateUpdated8ADataAsync(ApiSession, ReturnPeriod, jsonPayload);
        }

        /// <summary>
        /// Sends a PUT that asks the server to build updated 8A data. It returns the token and
        /// estimated wait from the reply, not the data itself.
        /// </summary>
        public static async Task<TxnRespWithToken> GenerateUpdated8ADataAsync(APISession ApiSession, string ReturnPeriod, string jsonPayload)
        {
            bool IsSuccess = false;
            string OutcomeMsg = "Errors in Create 8A Data";
            string APITitle = "Generate Updated 8A Data";
            string APIAction = "GEN8AJSN";

            ApiSession.ReturnPeriod = ReturnPeriod;
            ReqPlWoSign reqGen8A = new ReqPlWoSign();
            // Starts with empty token and estimate so the return statement can read them on the
            // failure paths, where no reply is parsed.
            TxnTokenResp Gen8AResp = new TxnTokenResp { token = "", est = "" };
            string GstRefId = "";

            string BaseUrl;
            var txnResp = await ApiSession.StartAPITxn();
            var statusCode = txnResp.RestResponseStatusCode;
            APITxnLogArgs logArgs;
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;
            // The base URL is built before the session check, in the same "4.0" and "/gstr9" form
            // as the GET calls.
            if (IsSandbox)
                BaseUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0") + "/" + FormNo.ToLower();
            else
                BaseUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0") + "/" + FormNo.ToLower();

            if (IsSuccess = txnResp.IsSuccess)
            {
                var client = new RestClient(BaseUrl);
                // The payload is Base64 encoded twice as UTF-8. For example, "{}" becomes "e30=",
                // then "ZTMwPQ==". This must happen before the HMAC and encryption lines, because
                // both read the reassigned variable.
                jsonPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));
                RestRequest rqst = new RestRequest(Method.PUT);
                reqGen8A.action = APIAction;
                ApiSession.AddApiHeaders(rqst);
                // api_version is set to "4.0" explicitly on this PUT, after the session headers.
                if (IsSandbox)
                    rqst.AddHeader("api_version", "4.0");
                else
                    rqst.AddHeader("api_version", "4.0");

                rqst.AddHeader("userrole", FormNo);
                rqst.AddHeader("rtn_typ", FormNo);
                // The HMAC and the AES encryption both cover the double-encoded text and both use
                // the session key. The body therefore carries action, hmac and data.
                reqGen8A.hmac = TPCrypto.GetHMAC(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
                reqGen8A.data = TPCrypto.AesEncryptBase64(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
                // AddBody serializes the whole ReqPlWoSign object as the request body, so action,
                // hmac and data must be set before this line.
                rqst.AddBody(reqGen8A);
                var restResponse = await client.ExecuteTaskAsync(rqst);
                statusCode = restResponse.StatusCode;
                logArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, reqGen8A.action, restResponse);
                if (IsSuccess = logArgs.IsSuccess)
                {
                    try
                    {
                        var rwws = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string DecryptKey = TPCrypto.AesDecryptBase64(rwws.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strResponseJson = TPCrypto.AesDecryptData(rwws.data, DecryptKey);
                        // The decrypted reply is read as a token and estimated time. The full
                        // decrypted text also becomes the outcome message after "Successful : ".
                        Gen8AResp = JsonConvert.DeserializeObject<TxnTokenResp>(strResponseJson);
                        OutcomeMsg = string.Format("Successful : {0}", strResponseJson);
                    }
                    catch
                    {
                        IsSuccess = false;
                        OutcomeMsg = Resources.DecryptionError;
                    }
                    // On this path the log entry has an empty return period and an empty reference
                    // id in the last field. The failure path below passes the real period.
                    logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, reqGen8A.action, IsSuccess, FormNo, "", APITitle, OutcomeMsg, "", GstRefId);
                }
            }
            else
                logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, txnResp.TxnOutcome, "", "");

            ApiSession.LogAPITxn(logArgs);
            // TokenNumber and EstimatedTime come from Gen8AResp. They are empty strings unless a
            // reply was decrypted and parsed.
            return new TxnRespWithToken { IsSuccess = IsSuccess, TxnOutcome = logArgs.ErrCode + " " + logArgs.OutcomeMsg, TokenNumber = Gen8AResp.token, EstimatedTime = Gen8AResp.est, ErrorCode = logArgs.ErrCode, RestResponseStatusCode = statusCode };
        }

        /// <summary>
        /// Downloads the HSN data from R1 and R1A for GSTR-9 by return period and FY. Like the
        /// summary download, it may return a token instead of the data.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR9R1R1AHsnDataJson>> GetR1R1AHsnDataAsync(APISession ApiSession, string Gstin, string ReturnPeriod, string FY, bool LogResponseJson = false, string LogFileName = "")
        {
            bool IsSuccess = false;
            string TokenNo = "";
            string EstTime = "";
            string APIAction = "GETHSN";
            string APITitle = "Get R1R1A HSN Data";

            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            GSTR9R1R1AHsnDataJson HsnDataJSonobj = null;
            // Stored on the shared session before StartAPITxn runs, as in the other calls.
            ApiSession.ReturnPeriod = ReturnPeriod;

            var txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs logArgs;

            statusCode = txnResp.RestResponseStatusCode;
            if (IsSuccess = txnResp.IsSuccess)
            {
                RestClient client;
                if (IsSandbox)
                    client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");
                else
                    client = new RestClient($"{ApiSession.ApiSetting.UrlReturn.Replace("0.3", "4.0")}/{FormNo.ToLower()}");

                RestRequest rqst = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rqst);
                // Unlike the summary download, this request also sends fy next to ret_period.
                rqst.AddParameter("action", APIAction, ParameterType.QueryString);
                rqst.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);
                rqst.AddParameter("fy", FY, ParameterType.QueryString);
                rqst.AddParameter("gstin", Gstin, ParameterType.QueryString);
                var restResponse = await client.ExecuteTaskAsync(rqst);

                statusCode = restResponse.StatusCode;
                logArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, restResponse);
                if (IsSuccess = logArgs.IsSuccess)
                {
                    string OutcomeMsg = "";
                    try
                    {
                        var rwws = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string DecryptKey = TPCrypto.AesDecryptBase64(rwws.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strResponseJson = TPCrypto.AesDecryptData(rwws.data, DecryptKey);
                        if (LogResponseJson)
                        {
                            // A caller-given LogFileName is used as the full dump path. A write
                            // failure there is ignored silently and does not fail the download,
                            // unlike a failure on the default path below.
                            if (!string.IsNullOrEmpty(LogFileName))
                                try { System.IO.File.WriteAllText(LogFileName, strResponseJson); } catch { }
                            else
                            {
                                if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                    System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");

                                System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strResponseJson);
                            }
                        }
                        // The same text check for a "token" property as in the summary download
                        // decides between a deferred reply and inline HSN data.
                        if (strResponseJson.Contains("\"token\":"))
                        {
                            var resp = JsonConvert.DeserializeObject<TxnTokenResp>(strResponseJson, APITools.jsonSettings);
                            TokenNo = resp.token;
                            EstTime = resp.est;
                            OutcomeMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // RespObj is left null when a token is returned, so callers must check
                            // TokenNumber for the token.
                            HsnDataJSonobj = JsonConvert.DeserializeObject<GSTR9R1R1AHsnDataJson>(strResponseJson, APITools.jsonSettings);
                            OutcomeMsg = "Downloaded R1R1A HSN Data Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        OutcomeMsg = Resources.DecryptionError;
                    }
                    // Logs the final outcome with the token and estimate, which are both empty on
                    // inline data. This replaces the entry from ScanAPIResponse.
                    logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, OutcomeMsg, TokenNo, EstTime);
                }
            }
            else
                logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, txnResp.TxnOutcome, "", "");

            ApiSession.LogAPITxn(logArgs);
            // TokenNumber and EstimatedTime are filled only on a token reply. RespObj is filled
            // only on inline data. On a failure all three stay at their starting values.
            return new TxnRespWithObj<GSTR9R1R1AHsnDataJson> { IsSuccess = IsSuccess, TxnOutcome = logArgs.ErrCode + " " + logArgs.OutcomeMsg, RespObj = HsnDataJSonobj, TokenNumber = TokenNo, EstimatedTime = EstTime, ErrorCode = logArgs.ErrCode, RestResponseStatusCode = statusCode };
        }
    }
}
