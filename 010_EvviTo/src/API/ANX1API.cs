/*
 * Static wrappers for the ANX1 form that save return data, generate and fetch a summary, and
 * download data. Each save and summary call passes the fixed FormNo to a SharedAPI method and
 * returns that method's result unchanged, so those requests are built in SharedAPI. Only
 * GetAnx1DataScheduleAsync builds its own request. It starts a transaction on the APISession,
 * sends a GET with query parameters, decrypts the response with the session key, and then either
 * parses ANX1 data or reads a download token. That method always ends by logging one transaction
 * record on the session.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using System.IO;
using EvviTo.JsonModels;
using EvviTo.API.Properties;

namespace EvviTo.API
{
    /// <summary>
    /// Holds no instance state; every member is static.
    /// </summary>
    public class ANX1API
    {
        /// <summary>
        /// Form code passed to SharedAPI in every call; the data download lowercases it and appends
        /// it to the URL path as "/anx1".
        /// </summary>
        private static string FormNo = "ANX1";
        #region GSTR-Supply

        /// <summary>
        /// Passes the typed ANX1Json to SharedAPI.RetSaveAsync and forwards LogJsonFile as given.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveAnx1Async(APISession ApiSession, string ReturnPeriod, ANX1Json jAnx1, bool LogJsonFile = false)
        {
            return await SharedAPI.RetSaveAsync<ANX1Json>(ApiSession, FormNo, ReturnPeriod,jAnx1, LogJsonFile);
        }
        /// <summary>
        /// Same save as above, with JSON logging set to off.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveAnx1Async(APISession ApiSession, string ReturnPeriod,ANX1Json jAnx1)
        {
            return await SharedAPI.RetSaveAsync<ANX1Json>(ApiSession, FormNo, ReturnPeriod, jAnx1,false);
        }
        /// <summary>
        /// Sends a payload string that is already serialized; its content is passed on as it is.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveAnx1Async(APISession ApiSession, string ReturnPeriod, string jsonPayload)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, ReturnPeriod, jsonPayload);
        }
        /// <summary>
        /// Both summary-generation overloads forward to SharedAPI.GenerateSummaryAsync: this one
        /// takes a typed model and the next takes a raw JSON string.
        /// </summary>
        public static async Task<TxnRespWithRefID> GenerateAnx1SummaryAsync(APISession ApiSession, string ReturnPeriod, GenerateSummaryJson jGenerateSummary)
        {
            return await SharedAPI.GenerateSummaryAsync<GenerateSummaryJson>(ApiSession, FormNo, ReturnPeriod, jGenerateSummary);
        }

        public static async Task<TxnRespWithRefID> GenerateAnx1SummaryAsync(APISession ApiSession, string ReturnPeriod, string jsonPayload)
        {
            return await SharedAPI.GenerateSummaryAsync(ApiSession, FormNo, ReturnPeriod, jsonPayload);
        }

        #endregion

        #region Summary

        /// <summary>
        /// Returns the summary deserialized into ANX1SummaryJson; the next overload makes the same
        /// call with response logging off.
        /// </summary>
        public static async Task<TxnRespWithObj<ANX1SummaryJson>> GetAnx1SummaryAsync(APISession ApiSession, string Gstin, string ReturnPeriod, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnSummaryAsync<ANX1SummaryJson>(ApiSession, FormNo, Gstin, ReturnPeriod, LogResponseJson,"","S");
        }

        public static async Task<TxnRespWithObj<ANX1SummaryJson>> GetAnx1SummaryAsync(APISession ApiSession, string Gstin, string ReturnPeriod)
        {
            return await SharedAPI.GetReturnSummaryAsync<ANX1SummaryJson>(ApiSession, FormNo, Gstin, ReturnPeriod, false,"","S");
        }

        /// <summary>
        /// Payload variant: returns a TxnRespWithPayload instead of a typed ANX1SummaryJson object,
        /// and passes the same "S" argument as the typed calls.
        /// </summary>
        public static async Task<TxnRespWithPayload> GetAnx1SummaryPayloadAsync(APISession ApiSession, string Gstin, string ReturnPeriod, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, ReturnPeriod, LogResponseJson,"S");
        }

        public static async Task<TxnRespWithPayload> GetAnx1SummaryPayloadAsync(APISession ApiSession, string Gstin, string ReturnPeriod)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, ReturnPeriod, false,"S");
        }

        #endregion

        #region Data

        /// <summary>
        /// Downloads one section of ANX1 data. An empty string means "not given" for
        /// DocumentAction, CGstin, FromTime, EcomTin and LogFileName. On success the result holds
        /// either the parsed ANX1Json in RespObj, or TokenNumber and EstimatedTime with RespObj
        /// left null when the server answers with a token. On any failure IsSuccess is false.
        /// </summary>
        public static async Task<TxnRespWithObj<ANX1Json>> GetAnx1DataScheduleAsync(APISession ApiSession,
            string APIAction, string APITitle, string Gstin, string ReturnPeriod, string DocumentAction = "",
            string CGstin="", bool LogResponseJson = false, string FromTime = "", string EcomTin="", string LogFileName="")
        {
            bool retbool = false;
            string TokenNo = "";
            string EstTime = "";
            // Action name used in logs: APIAction "A1" with DocumentAction "B" gives "A1_B", and
            // with no DocumentAction it stays "A1".
            string APIActionWithFlag = DocumentAction != "" ? APIAction + "_" + DocumentAction : APIAction;
            APITxnLogArgs tLogArgs;
            ANX1Json anx1JSonobj = null;
            // The period is written to the shared session before the transaction starts, and it
            // stays on the session after this call returns.
            ApiSession.ReturnPeriod = ReturnPeriod;
            var txnResp = await ApiSession.StartAPITxn(false, false);
            // If the transaction cannot start, no request is sent: the start outcome goes straight
            // into the log record and the method returns failure.
            if (!(retbool = txnResp.IsSuccess))
            {
                tLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, retbool, FormNo, ReturnPeriod, APITitle, txnResp.TxnOutcome, "", "");
            }
            else
            {

                // The base URL is UrlReturn with every "0.3" replaced by "1.0", followed by
                // "/anx1". If ApiSetting or UrlReturn is null, the null-conditional chain yields
                // null and the URL is only "/anx1".
                var apiClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3","1.0") + "/" + FormNo.ToLower());
                var apiRequest = new RestRequest(Method.GET);
                // Session headers are added first; action, gstin and rtnprd are sent on every
                // request.
                ApiSession.AddApiHeaders(apiRequest);
                apiRequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apiRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
                apiRequest.AddParameter("rtnprd", ReturnPeriod, ParameterType.QueryString);
                // Each optional parameter is added only when it is not the empty string, so a
                // caller leaves one out by keeping the default.
                if (DocumentAction != "")
                {
                    apiRequest.AddParameter("doc_action", DocumentAction, ParameterType.QueryString);
                }
                if (FromTime != "")
                {
                    apiRequest.AddParameter("from_time", FromTime, ParameterType.QueryString);
                }
                if (CGstin != "")
                {
                    apiRequest.AddParameter("ctin", CGstin, ParameterType.QueryString);
                }
                if (EcomTin != "")
                {
                    apiRequest.AddParameter("etin", EcomTin, ParameterType.QueryString);
                }
                var response = await apiClient.ExecuteTaskAsync(apiRequest);
                // ScanAPIResponse decides success at the HTTP level. Its result is the logged
                // record unless the decryption branch below runs and replaces it.
                tLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIActionWithFlag, response);
                if (retbool = tLogArgs.IsSuccess)
                {
                    string TxnOutcome;
                    try
                    {
                        // Reads the response body as a RespPlWoSign envelope that carries the rek
                        // and data fields.
                        RespPlWoSign respJSON = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        // Two-step decryption: rek goes through AesDecryptBase64 with the
                        // session's SessionEK, and that result is the key AesDecryptData uses on
                        // data, giving the JSON text rJson.
                        string hEK = TPCrypto.AesDecryptBase64(respJSON.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var rJson = TPCrypto.AesDecryptData(respJSON.data, hEK);

                        try
                        {
                        // Writes rJson to LogFileName when one is given. Otherwise it writes to a
                        // timestamped file under BaseDirectory\DownloadData_Json, creating the
                        // folder if it is missing, named like
                        // TxnID_ANX1_Gstin_APIAction_ReturnPeriod_ddMMyyyy_hhmmss.json.
                        if (LogResponseJson)
                        {
                            if (string.IsNullOrEmpty(LogFileName))
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\"
                                                  + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", rJson);
                            }
                            else
                            {
                                File.WriteAllText(LogFileName, rJson);
                            }
                        }
                        }
                        catch
                        {
                            // Writing the log file is optional; the downloaded data is still used.
                        }

                        // A body containing the "token": key is treated as a deferred-download
                        // reply: its token and est are kept and reported in the outcome text, and
                        // no data is parsed.
                        if (rJson.Contains("\"token\":"))
                        {
                            TxnTokenResp tTokRespObj = JsonConvert.DeserializeObject<TxnTokenResp>(rJson, APITools.jsonSettings);
                            TokenNo = tTokRespObj.token;
                            EstTime = tTokRespObj.est;
                            TxnOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // Any other body is parsed as ANX1 data.
                            anx1JSonobj = JsonConvert.DeserializeObject<ANX1Json>(rJson, APITools.jsonSettings);
                            TxnOutcome = "Downloaded Summary for " + ReturnPeriod + " Successful.";
                        }
                    }
                    catch
                    {
                        // Any exception from envelope parsing, decryption or deserialization ends
                        // up here, so every such failure returns false with
                        // Resources.DecryptionError.
                        retbool = false;
                        TxnOutcome = Resources.DecryptionError;
                    }
                    // Rebuilds the log record with the decrypted outcome and any token, replacing
                    // the record from ScanAPIResponse.
                    tLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, retbool, FormNo, ReturnPeriod, APITitle, TxnOutcome, TokenNo, EstTime);
                }
            }
            // Both branches end here, so a start failure, an HTTP failure and a decrypted outcome
            // are all logged through this same call.
            ApiSession.LogAPITxn(tLogArgs);
            // TxnOutcome joins ErrCode and OutcomeMsg with a space. TokenNo and EstTime stay empty
            // and anx1JSonobj stays null unless set above.
            var TxnResponseObj = new TxnRespWithObj<ANX1Json>() { IsSuccess = retbool, TxnOutcome = tLogArgs.ErrCode + " " + tLogArgs.OutcomeMsg, RespObj = anx1JSonobj, TokenNumber = TokenNo, EstimatedTime = EstTime };
            return TxnResponseObj;
        }

        #endregion
    }
}
