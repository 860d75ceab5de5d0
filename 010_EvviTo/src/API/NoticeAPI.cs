/*
 * Fetches notices over a REST endpoint for the current API session, either as a list filtered
 * optionally by date or as the details of one notice by reference ID. Both methods follow the same
 * path: start a transaction on the session, and only if that succeeds send a GET request with the
 * session's headers and an action query parameter. A successful response is decrypted in two steps
 * with the session key and deserialized into the typed model, and the decrypted JSON can also be
 * saved to disk. Each call logs one transaction record on the session and returns a result object
 * with success, outcome text, error code, HTTP status and the parsed object.
 */
using RestSharp;
using EvviTo.JsonModels;
using System.Net;
using EvviTo.API.Properties;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace EvviTo.API
{
    public class NoticeAPI
    {
        /// <summary>
        /// Used as the path segment that replaces "returns" in the return URL, as the form
        /// identifier in log records, and inside saved file names.
        /// </summary>
        readonly static string FormNo = "notices";

        #region Get Notices

        /// <summary>
        /// An empty DateOfNotice sends no date parameter, so the server decides which notices are
        /// listed.
        /// </summary>
        public async static Task<TxnRespWithObj<NoticeJson>> GetListOfNoticesAsync(APISession ApiSession, string DateOfNotice = "", bool LogResponseJson = false, string LogFileName = "")
        {
            bool success = false;
            string APIAction = "NOTCELIST";
            string APITitle = "Get List Of Notices";
            NoticeJson list_object = null;
            // The start result gates the HTTP call; both checks are turned off for this request.
            TxnResp startResp = await ApiSession.StartAPITxn(checkForInvalidRetStatus: false, checkForAlreadyFiled: false);
            APITxnLogArgs lgs = null;
            TxnResp txnResp = startResp;
            HttpStatusCode status = txnResp.RestResponseStatusCode;
            // On a failed start no request is sent, the log record carries the start outcome, and
            // the returned status is the one from the start result.
            if ((success = txnResp.IsSuccess) == false)
            {
                lgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, success, FormNo, "", APITitle, txnResp.TxnOutcome);
            }
            else
            {
                // Derives the endpoint from the return URL, e.g. a URL containing "/0.3/returns"
                // becomes "/1.0/notices"; every occurrence of each substring is replaced, not just
                // the first.
                RestClient rest_client = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0").Replace("returns", FormNo));
                RestRequest rest_request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rest_request);
                rest_request.AddParameter("action", APIAction, ParameterType.QueryString);
                if (!string.IsNullOrEmpty(DateOfNotice))
                {
                    rest_request.AddParameter("date", DateOfNotice, ParameterType.QueryString);
                }
                IRestResponse restResponse = await rest_client.ExecuteTaskAsync(rest_request);
                // Success from here on depends on the scanned HTTP response, and status is updated
                // to the real response code.
                lgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, restResponse);
                status = restResponse.StatusCode;
                if ((success = lgs.IsSuccess))
                {
                    string outcomeMsg;
                    try
                    {
                        // The payload key field is decrypted with the session key, and the result
                        // is then the key for the data field; both steps must succeed before
                        // anything is logged or parsed.
                        RespPlWoSign payload = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string session_ek_left = TPCrypto.AesDecryptBase64(payload.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string raw_data = TPCrypto.AesDecryptData(payload.data, session_ek_left);
                        // With logging on, an explicit LogFileName takes priority; otherwise the
                        // file goes into a DownloadData_Json folder under the application base
                        // directory.
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                // A failed write to the caller's file is ignored and does not
                                // affect the result.
                                try { System.IO.File.WriteAllText(LogFileName, raw_data); } catch { }
                            }
                            else
                            {
                                if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                // The name joins transaction ID, form, GSTIN, action and
                                // timestamp, e.g.
                                // "<TxnID>_notices_<GSTIN>_NOTCELIST_<timestamp>.json"; unlike the
                                // caller's file, an exception here reaches the outer catch and
                                // marks the call as failed.
                                System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession?.ApiLoginDetails?.GSTIN + "_" + APIAction + "_" + System.DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", raw_data);
                            }
                        }
                        // Any exception in this try block, whether from parsing, decrypting,
                        // writing or deserializing, ends in the catch below, which reports the
                        // decryption error message.
                        list_object = JsonConvert.DeserializeObject<NoticeJson>(raw_data, APITools.jsonSettings);
                        outcomeMsg = "Get List Of Notices for GSTIN " + ApiSession?.ApiLoginDetails?.GSTIN + " Successful.";
                    }
                    catch
                    {
                        success = false;
                        outcomeMsg = Resources.DecryptionError;
                    }
                    // Replaces the scan result so the logged and returned outcome reflects
                    // decryption and parsing, not just the HTTP scan.
                    lgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, success, FormNo, "", APITitle, outcomeMsg);
                }
            }
            // Each path reaches this single log call, so every invocation records exactly one
            // transaction.
            ApiSession.LogAPITxn(lgs);
            // TxnOutcome is the error code and outcome message joined by a space; RespObj stays
            // null whenever success is false.
            TxnRespWithObj<NoticeJson> result = new TxnRespWithObj<NoticeJson>
            {
                IsSuccess = success,
                TxnOutcome = lgs.ErrCode + " " + lgs.OutcomeMsg,
                RespObj = list_object,
                ErrorCode = lgs.ErrCode,
                RestResponseStatusCode = status
            };
            return result;
        }
        /// <summary>
        /// Same flow as the list call, with action NOTCEDETAILS and the reference ID as the only
        /// filter.
        /// </summary>
        public async static Task<TxnRespWithObj<NoticeDetailJson>> GetNoticeDetailsAsync(APISession ApiSession, string ReferenceID, bool LogResponseJson = false, string LogFileName = "")
        {
            bool success = false;
            string APIAction = "NOTCEDETAILS";
            string APITitle = "Get Notice Details";
            NoticeDetailJson list_object = null;
            TxnResp startResp = await ApiSession.StartAPITxn(checkForInvalidRetStatus: false, checkForAlreadyFiled: false);
            APITxnLogArgs lgs = null;
            TxnResp txnResp = startResp;
            HttpStatusCode status = txnResp.RestResponseStatusCode;
            if ((success = txnResp.IsSuccess) == false)
            {
                lgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, success, FormNo, "", APITitle, txnResp.TxnOutcome);
            }
            else
            {
                RestClient rest_client = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0").Replace("returns", FormNo));
                RestRequest rest_request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rest_request);
                rest_request.AddParameter("action", APIAction, ParameterType.QueryString);
                // refId is always sent, even when ReferenceID is null or empty.
                rest_request.AddParameter("refId", ReferenceID, ParameterType.QueryString);
                IRestResponse restResponse = await rest_client.ExecuteTaskAsync(rest_request);
                lgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, restResponse);
                status = restResponse.StatusCode;
                if ((success = lgs.IsSuccess))
                {
                    string outcomeMsg;
                    try
                    {
                        RespPlWoSign payload = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        string session_ek_left = TPCrypto.AesDecryptBase64(payload.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string raw_data = TPCrypto.AesDecryptData(payload.data, session_ek_left);
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                try { System.IO.File.WriteAllText(LogFileName, raw_data); } catch { }
                            }
                            else
                            {
                                if (!System.IO.Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    System.IO.Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession?.ApiLoginDetails?.GSTIN + "_" + APIAction + "_" + System.DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", raw_data);
                            }
                        }
                        list_object = JsonConvert.DeserializeObject<NoticeDetailJson>(raw_data, APITools.jsonSettings);
                        // The reference ID is placed into the success message so the log shows
                        // which notice was fetched.
                        outcomeMsg = string.Format("Get Notice Details for Reference ID {0} Successful.", ReferenceID);
                    }
                    catch (System.Exception)
                    {
                        success = false;
                        outcomeMsg = Resources.DecryptionError;
                    }
                    lgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, success, FormNo, "", APITitle, outcomeMsg);
                }
            }
            // Logged once here on every path, as in the list call, before the result is built.
            ApiSession.LogAPITxn(lgs);
            TxnRespWithObj<NoticeDetailJson> result = new TxnRespWithObj<NoticeDetailJson>
            {
                IsSuccess = success,
                TxnOutcome = lgs.ErrCode + " " + lgs.OutcomeMsg,
                RespObj = list_object,
                ErrorCode = lgs.ErrCode,
                RestResponseStatusCode = status
            };
            return result;
        }
        #endregion
    }
}
