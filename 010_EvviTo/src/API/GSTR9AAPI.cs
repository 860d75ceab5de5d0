/*
 * Wraps the GSTR9A return endpoints. Save and file calls hand straight off to SharedAPI with the
 * fixed form number. The two download methods share one flow on the caller's APISession: they
 * store the period on it, call StartAPITxn, send a GET request, check the reply with
 * ScanAPIResponse, decrypt the payload, and always finish with LogAPITxn. A decrypted reply holds
 * either a token for a later download or the schedule data itself. The two methods differ only in
 * whether that data comes back as a deserialized GSTR9AJson or as the raw JSON string.
 */
using System;
using Newtonsoft.Json;
using System.Threading.Tasks;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    public class GSTR9AAPI
    {
        /// <summary>
        /// Passed to SharedAPI as the form identifier, lower-cased as the last URL path segment,
        /// and used in log arguments and in saved-file names.
        /// </summary>
        static string FormNo = "GSTR9A";

        #region GSTR9A Save

        /// <summary>
        /// Saves a typed GSTR9A payload through SharedAPI.RetSaveAsync. LogResponseJson is passed
        /// through unchanged.
        /// </summary>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr9AAsync(APISession ApiSession, string returnPeriod, GSTR9AJson jGSTR9A, bool LogResponseJson = false)
        {
            return await SharedAPI.RetSaveAsync<EvviTo.JsonModels.GSTR9AJson>(ApiSession, FormNo, returnPeriod, jGSTR9A, LogResponseJson);
        }

        /// <summary>
        /// A call with exactly three arguments binds here rather than to the overload above,
        /// because C# prefers a candidate that needs no omitted optional parameters. Both overloads
        /// end with logging off in that case.
        /// </summary>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr9AAsync(APISession ApiSession, string returnPeriod, GSTR9AJson jGSTR9A)
        {
            return await SharedAPI.RetSaveAsync<EvviTo.JsonModels.GSTR9AJson>(ApiSession, FormNo, returnPeriod, jGSTR9A, false);
        }

        /// <summary>
        /// Sends a payload that is already serialized, so no model type or logging flag is
        /// involved.
        /// </summary>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr9AAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }

        #endregion

        #region GSTR9A Schedule Data APIs


        /// <summary>
        /// Downloads one GSTR9A schedule chosen by APIAction. RespObj is null whenever the call
        /// fails or the server answers with a token instead of data.
        /// </summary>
        public async static Task<TxnRespWithObj<GSTR9AJson>> GetGstr9ADataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            bool IsSuccess = false;
            string TokenNo = "", EstTime = "";
            GSTR9AJson gstr9AJSonobj = null;
            // The shared session is changed here, before the transaction starts, so the period
            // stays on the session after this call returns.
            ApiSession.ReturnPeriod = Period;
            // The status code is first taken from the start step so that a failure before any
            // request is sent still reports a code.
            TxnResp TR = await ApiSession.StartAPITxn(false, false);
            System.Net.HttpStatusCode StatusCode = TR.RestResponseStatusCode;
            APITxnLogArgs AU;
            // The assignment inside the condition records the start step's result in IsSuccess,
            // which is reused for the final result.
            if (!(IsSuccess = TR.IsSuccess))
            {
                AU = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, TR.TxnOutcome, "", "");
            }
            else
            {
                // String.Replace changes every "0.3" in the configured return URL to "1.1", then
                // appends "/gstr9a".
                var client = new RestSharp.RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.1") + "/" + FormNo.ToLower());

                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                // Session headers are added before the query parameters. The query is action,
                // gstin and ret_period.
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, RestSharp.ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, RestSharp.ParameterType.QueryString);
                request.AddParameter("ret_period", Period, RestSharp.ParameterType.QueryString);
                // From here on, the HTTP status of the actual response replaces the one from the
                // start step.
                RestSharp.IRestResponse response = await client.ExecuteTaskAsync(request);
                StatusCode = response.StatusCode;

                // If the scan reports failure, this AU is logged and returned as is, and no
                // decryption is tried.
                AU = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, response);
                if (IsSuccess = AU.IsSuccess)
                {
                    string TxnOutcome;
                    try
                    {
                        // The reply envelope is decrypted in two steps: rek is decrypted with the
                        // session key to get a per-response key, and that key then decrypts data.
                        // The order cannot be swapped.
                        RespPlWoSign jResp = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        string DecryptedEK = TPCrypto.AesDecryptBase64(jResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string ResponseJson = TPCrypto.AesDecryptData(jResp.data, DecryptedEK);
                        if (LogResponseJson)
                        {

                            // Optional dump of the decrypted JSON to a folder under the
                            // application base directory. The file name combines transaction id,
                            // form, GSTIN, action, period and a 12-hour timestamp.
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", ResponseJson);
                        }

                        // A reply containing a "token" key means the data is not included inline;
                        // the token and its estimate in minutes are returned instead.
                        if (ResponseJson.Contains("\"token\":"))
                        {
                            TxnTokenResp TokenRespJson = Newtonsoft.Json.JsonConvert.DeserializeObject<TxnTokenResp>(ResponseJson, APITools.jsonSettings);
                            TokenNo = TokenRespJson.token;
                            EstTime = TokenRespJson.est;
                            TxnOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // Only this branch fills RespObj.
                            gstr9AJSonobj = Newtonsoft.Json.JsonConvert.DeserializeObject<GSTR9AJson>(ResponseJson, APITools.jsonSettings);
                            TxnOutcome = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        TxnOutcome = Properties.Resources.DecryptionError;
                    }
                    // AU is rebuilt so that the log entry carries the final outcome, along with
                    // the token and estimate when present.
                    AU = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, TxnOutcome, TokenNo, EstTime);
                }
            }
            // Reached on every path, so each call writes exactly one transaction log entry.
            ApiSession.LogAPITxn(AU);
            // TxnOutcome joins the error code and the message with a space. For example, code
            // "RET191106" and message "Invalid" give "RET191106 Invalid".
            TxnRespWithObj<GSTR9AJson> ResultJSON = new TxnRespWithObj<GSTR9AJson>()
            {
                IsSuccess = IsSuccess,
                TxnOutcome = AU.ErrCode + " " + AU.OutcomeMsg,
                RespObj = gstr9AJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = AU.ErrCode,
                RestResponseStatusCode = StatusCode
            };
            return ResultJSON;
        }

        /// <summary>
        /// Same flow as the method above, but returns the decrypted JSON as text without
        /// deserializing it.
        /// </summary>
        public async static Task<TxnRespWithPayload> GetGstr9ADataSchedulePayloadAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            bool IsSuccess = false;
            string TokenNo = "", EstTime = "";
            // Stays empty on failure and when a token is returned.
            string strResponseJson = "";
            ApiSession.ReturnPeriod = Period;
            TxnResp TR = await ApiSession.StartAPITxn(false, false);
            System.Net.HttpStatusCode StatusCode = TR.RestResponseStatusCode;
            APITxnLogArgs AU;
            if (!(IsSuccess = TR.IsSuccess))
            {
                AU = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, TR.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestSharp.RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.1") + "/" + FormNo.ToLower());

                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, RestSharp.ParameterType.QueryString);
                request.AddParameter("ret_period", Period, RestSharp.ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, RestSharp.ParameterType.QueryString);
                RestSharp.IRestResponse response = await client.ExecuteTaskAsync(request);
                StatusCode = response.StatusCode;

                AU = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, response);
                if (IsSuccess = AU.IsSuccess)
                {
                    string TxnOutcome;
                    try
                    {
                        RespPlWoSign jResp = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        string DecryptedEK = TPCrypto.AesDecryptBase64(jResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string ResponseJson = TPCrypto.AesDecryptData(jResp.data, DecryptedEK);
                        if (LogResponseJson)
                        {

                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", ResponseJson);
                        }

                        if (ResponseJson.Contains("\"token\":"))
                        {
                            // The token and estimate reach only the log entry built below; the
                            // returned TxnRespWithPayload has no fields for them.
                            TxnTokenResp TokenRespJson = JsonConvert.DeserializeObject<TxnTokenResp>(ResponseJson, APITools.jsonSettings);
                            TokenNo = TokenRespJson.token;
                            EstTime = TokenRespJson.est;
                            TxnOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // The raw text is kept exactly as decrypted, so the caller must parse
                            // it.
                            strResponseJson = ResponseJson;
                            TxnOutcome = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        TxnOutcome = Properties.Resources.DecryptionError;
                    }
                    AU = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, TxnOutcome, TokenNo, EstTime);
                }
            }
            ApiSession.LogAPITxn(AU);
            // Unlike the typed variant, this result carries no token number or estimated time.
            TxnRespWithPayload ResultJSON = new TxnRespWithPayload()
            {
                IsSuccess = IsSuccess,
                TxnOutcome = AU.ErrCode + " " + AU.OutcomeMsg,
                ResponsePayload = strResponseJson,
                ErrorCode = AU.ErrCode,
                RestResponseStatusCode = StatusCode
            };
            return ResultJSON;
        }

        #endregion

        #region GSTR9A File

        /// <summary>
        /// Call this Method to Files the Return with save data payload, SignTypes: None, EVC, ESP
        /// </summary>
        public async static Task<TxnRespWithRefAck> FileGstr9AWithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr9ASummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // Files the return through SharedAPI.FileReturnAsync, typed as GSTR9AJson. SignType,
            // SignID and EvcOTP are passed along unchanged.
            return await SharedAPI.FileReturnAsync<EvviTo.JsonModels.GSTR9AJson>(ApiSession, FormNo, RetPeriod, gstr9ASummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        #endregion
    }
}
