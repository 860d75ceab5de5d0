/*
 * Wraps the ANX-2 return endpoints. The save, generate-summary and get-summary calls pass the form
 * code to SharedAPI. Schedule fetching builds its own GET request instead: it starts a transaction
 * on the session, calls the server and decrypts the reply. It then either parses ANX-2 data or
 * reads a token telling the caller to come back later. Each path that returns passes through a
 * single LogAPITxn call, whose record comes from the last stage reached, and the result is built
 * from that same record.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// This class has Save and other API's for ANX-2.
    /// </summary>
    public class ANX2API
    {
        /// <summary>
        /// Form code passed to every SharedAPI call in this class; its lowercase form, anx2, is
        /// also the last path segment of the schedule URL.
        /// </summary>
        static string FormNo = "ANX2";

        #region Save API

        /// <summary>
        /// Saves ANX-2 data from a JsonModel object.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="ReturnPeriod"></param>
        /// <param name="jAnx2"></param>
        /// <param name="LogJsonFile"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithTransAndRefID> SaveAnx2Async(APISession ApiSession, string ReturnPeriod, ANX2Json jAnx2, bool LogJsonFile = false)
        {
            // Hands the typed model to the generic saver with the form code; LogJsonFile is passed
            // through unchanged.
            return await SharedAPI.RetSaveAsync<ANX2Json>(ApiSession, FormNo, ReturnPeriod, jAnx2, LogJsonFile);
        }

        /// <summary>
        /// Saves ANX-2 data from a JsonModel object.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="ReturnPeriod"></param>
        /// <param name="jAnx2"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithTransAndRefID> SaveAnx2Async(APISession ApiSession, string ReturnPeriod, ANX2Json jAnx2)
        {
            // A three-argument call binds here rather than to the overload above, because C#
            // prefers a candidate that needs no default arguments; logging is fixed off.
            return await SharedAPI.RetSaveAsync<ANX2Json>(ApiSession, FormNo, ReturnPeriod, jAnx2, false);
        }

        public static async Task<TxnRespWithTransAndRefID> SaveAnx2Async(APISession ApiSession, string ReturnPeriod, string jsonPayload)
        {
            // Caller-built JSON text goes to the non-generic RetSaveAsync, which takes no log
            // flag.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, ReturnPeriod, jsonPayload);
        }
        #endregion

        #region GenerateSummary API
        /// <summary>
        /// Used to Calculate the Summary part of ANX-2 from Saved Data, This Summary is then downloaded using GetAnx2SummaryAsync.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="ReturnPeriod"></param>
        /// <param name="jGenerateSummary"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithRefID> GenerateAnx2SummaryAsync(APISession ApiSession, string ReturnPeriod, GenerateSummaryJson jGenerateSummary)
        {
            // Only a reference ID comes back here; the summary itself is fetched later with
            // GetAnx2SummaryAsync.
            return await SharedAPI.GenerateSummaryAsync<GenerateSummaryJson>(ApiSession, FormNo, ReturnPeriod, jGenerateSummary);
        }

        public static async Task<TxnRespWithRefID> GenerateAnx2SummaryAsync(APISession ApiSession, string ReturnPeriod, string jsonPayload)
        {
            return await SharedAPI.GenerateSummaryAsync(ApiSession, FormNo, ReturnPeriod, jsonPayload);
        }
        #endregion

        #region GetReturnSummary API for ANX2
        /// <summary>
        /// Get ANX2 Generated Summary
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="Gstin"></param>
        /// <param name="ReturnPeriod"></param>
        /// <param name="LogResponseJson"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<ANX2SummaryJson>> GetAnx2SummaryAsync(APISession ApiSession, string Gstin, string ReturnPeriod, bool LogResponseJson = false)
        {
            // The empty string and "S" are fixed positional arguments; all four summary calls in
            // this class pass the same "S".
            return await SharedAPI.GetReturnSummaryAsync<ANX2SummaryJson>(ApiSession, FormNo, Gstin, ReturnPeriod, LogResponseJson, "", "S");
        }

        /// <summary>
        /// Get ANX2 Generated Summary
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="Gstin"></param>
        /// <param name="ReturnPeriod"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<ANX2SummaryJson>> GetAnx2SummaryAsync(APISession ApiSession, string Gstin, string ReturnPeriod)
        {
            // Three-argument calls bind here, with response logging off.
            return await SharedAPI.GetReturnSummaryAsync<ANX2SummaryJson>(ApiSession, FormNo, Gstin, ReturnPeriod, false, "", "S");
        }

        public static async Task<TxnRespWithPayload> GetAnx2SummaryPayloadAsync(APISession ApiSession, string Gstin, string ReturnPeriod, bool LogResponseJson = false)
        {
            // Payload variant: returns a TxnRespWithPayload instead of a parsed ANX2SummaryJson,
            // and this SharedAPI overload takes no empty-string argument before "S".
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, ReturnPeriod, LogResponseJson, "S");
        }

        public static async Task<TxnRespWithPayload> GetAnx2SummaryPayloadAsync(APISession ApiSession, string Gstin, string ReturnPeriod)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, ReturnPeriod, false, "S");
        }
        #endregion

        #region GetSchedule  for ANX2

        /// <summary>
        /// Fetches one ANX-2 schedule. Returns either the parsed data, or, when the server replies
        /// with a token, a null RespObj and the token and wait time in TokenNumber, EstimatedTime
        /// and the outcome. Empty optional strings mean "do not send that query parameter".
        /// </summary>
        public static async Task<TxnRespWithObj<ANX2Json>> GetAnx2DataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string ReturnPeriod,
            string DocumentAction = "", string CGstin = "", bool LogResponseJson = false, string FromTime="", string LogFileName = "")
        {
            // IsSuccess is overwritten at each stage (start, scan, decrypt), so its final value
            // reflects the last stage reached.
            bool IsSuccess = false;
            // TokenNo and EstTime stay empty unless the server replies with a token; they go into
            // both the log record and the result.
            string TokenNo = "";
            string EstTime = "";
            // Name used only in the log. With APIAction "ACT" and DocumentAction "DOC" it becomes
            // "ACT_DOC"; with no DocumentAction it is just "ACT". The query string still sends the
            // two values as separate parameters.
            string APIActionWithFlag = DocumentAction != "" ? APIAction + "_" + DocumentAction : APIAction;
            ANX2Json anx2JSonobj = null;

            // The period is stored on the shared session before the transaction starts, and it
            // stays there after this call returns.
            ApiSession.ReturnPeriod = ReturnPeriod;
            TxnResp StartAPITxn = await ApiSession.StartAPITxn();
            APITxnLogArgs tl;
            // The assignment inside the test copies the start result. On failure no request is
            // sent, and the logged outcome is the one from StartAPITxn.
            if (!(IsSuccess = StartAPITxn.IsSuccess))
            {
                #region Prepare Txn Log
                tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, IsSuccess, ANX2API.FormNo, ReturnPeriod, APITitle, StartAPITxn.TxnOutcome, "", "");
                #endregion
            }
            else
            {
                // Replace changes each "0.3" to "1.0", then "/anx2" is appended; a base ending
                // "v0.3/returns" becomes "v1.0/returns/anx2".
                var URL = ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0") + "/" + FormNo.ToLower();
                var client = new RestClient(URL);
                var request = new RestRequest(Method.GET);
                // The session's headers are attached before the query parameters are added.
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);
                request.AddParameter("rtnprd", ReturnPeriod, ParameterType.QueryString);
                if (DocumentAction != "")
                {
                    request.AddParameter("doc_action", DocumentAction, ParameterType.QueryString);
                }
                if(FromTime != "")
                {
                    request.AddParameter("from_time", FromTime, ParameterType.QueryString);
                }
                if (CGstin != "")
                {
                    request.AddParameter("ctin", CGstin, ParameterType.QueryString);
                }
                // The response, whatever its status, goes to ScanAPIResponse, which sets success
                // and builds the first log record.
                IRestResponse restResponse = await client.ExecuteTaskAsync(request);

                #region get Response
                tl = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIActionWithFlag, restResponse);
                // Decryption is attempted only after a successful scan; otherwise the scan's
                // record is the one logged and returned.
                if (IsSuccess = tl.IsSuccess)
                {
                    string Outcome;
                    string strResponse;
                    try
                    {
                        // The rek field is decrypted with ApiLoginDetails.SessionEK to give SEK,
                        // and SEK then decrypts the data field into response JSON. Any error from
                        // here on, including a failed file write, lands in the catch below.
                        var stcObj = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        var SEK = TPCrypto.AesDecryptBase64(stcObj.rek, ApiSession.ApiLoginDetails.SessionEK);
                        strResponse = TPCrypto.AesDecryptData(stcObj.data, SEK);
                        // With no LogFileName, the file goes under DownloadData_Json as
                        // TxnID_ANX2_Gstin_Action_Period_ddMMyyyy_hhmmss.json. A write error there
                        // fails the whole call, whereas an error writing a given LogFileName is
                        // ignored.
                        if (LogResponseJson)
                        {
                            if (string.IsNullOrEmpty(LogFileName))
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strResponse);
                            }
                            else
                            {
                                try { File.WriteAllText(LogFileName, strResponse); } catch { }
                            }
                        }
                        // A token reply is detected by finding the text "token": in the decrypted
                        // JSON. It means the data is not returned now; it is downloaded later with
                        // the token after est minutes.
                        if (strResponse.Contains("\"token\":"))
                        {
                            var objToken = JsonConvert.DeserializeObject<TxnTokenResp>(strResponse, APITools.jsonSettings);
                            TokenNo = objToken.token;
                            EstTime = objToken.est;
                            Outcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // Only this branch fills RespObj; on a token reply it stays null.
                            anx2JSonobj = JsonConvert.DeserializeObject<ANX2Json>(strResponse, APITools.jsonSettings);
                            Outcome = "Downloaded Summary for " + ReturnPeriod + " Successful.";
                        }
                    }
                    catch
                    {
                        // The bare catch maps every failure in the block, whether JSON, crypto or
                        // file related, to the decryption-error message.
                        IsSuccess = false;
                        Outcome = Properties.Resources.DecryptionError;
                    }
                    // Rebuilt from the decrypt outcome, this record replaces the scan record and
                    // now carries the token and wait time.
                    tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, IsSuccess, ANX2API.FormNo, ReturnPeriod, APITitle, Outcome, TokenNo, EstTime);
                }
                #endregion get Response
            }
            ApiSession.LogAPITxn(tl);
            // TxnOutcome joins ErrCode and OutcomeMsg with a space, so an empty ErrCode leaves a
            // leading space.
            return new TxnRespWithObj<ANX2Json>() { IsSuccess = IsSuccess, TxnOutcome = tl.ErrCode + " " + tl.OutcomeMsg, RespObj = anx2JSonobj, TokenNumber = TokenNo, EstimatedTime = EstTime };
        }
        #endregion GetScheduleData
    }
}
