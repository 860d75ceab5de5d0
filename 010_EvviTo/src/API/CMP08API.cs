/*
 * Handles CMP-08 returns. Save and file calls pass the form code to SharedAPI, while two fetch
 * methods build their own GET for the RECORDS action. Both fetch methods run in the same order:
 * store the period on the session, start a transaction, send the request, scan the reply, decrypt
 * it with the session key, then read it as either a token or data. They differ in returning a
 * parsed CMP08Json or the decrypted JSON text. Each path that returns logs one record through the
 * session and builds its result from that record, together with the HTTP status.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    public class CMP08API
    {
        /// <summary>
        /// Form code used in log records and passed to SharedAPI; unlike ANX-2, it does not appear
        /// in the fetch URL.
        /// </summary>
        static string FormNo = "CMP08";

        #region Save API
        public static async Task<TxnRespWithTransAndRefID> SaveCMP08Async(APISession ApiSession, string returnPeriod, CMP08Json jCMP08, bool LogResponseJson = false)
        {
            // LogResponseJson fills the same log-file argument of RetSaveAsync that ANX-2 passes
            // as LogJsonFile.
            return await SharedAPI.RetSaveAsync<CMP08Json>(ApiSession, FormNo, returnPeriod, jCMP08, LogResponseJson);
        }

        public static async Task<TxnRespWithTransAndRefID> SaveCMP08Async(APISession ApiSession, string returnPeriod, CMP08Json jCMP08)
        {
            // Three-argument calls resolve here, since C# prefers an overload needing no default
            // values; logging is fixed off.
            return await SharedAPI.RetSaveAsync<CMP08Json>(ApiSession, FormNo, returnPeriod, jCMP08, false);
        }

        public static async Task<TxnRespWithTransAndRefID> SaveCMP08Async(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            // Caller-built JSON text is passed to the non-generic RetSaveAsync unchanged.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }
        #endregion

        #region GetScheduleData  for CMP08

        /// <summary>
        /// Fetches CMP-08 records and parses them into CMP08Json. On a token reply RespObj stays
        /// null and the token and wait appear in TokenNumber, EstimatedTime and the outcome.
        /// </summary>
        public static async Task<TxnRespWithObj<CMP08Json>> GetCMP08DataScheduleAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            // IsSuccess is overwritten at the start, scan and decrypt stages; its final value
            // reflects the last stage reached.
            bool IsSuccess = false;
            string TokenNo = "";
            string EstTime = "";
            CMP08Json cmp08JSonobj = null;

            // The period is set on the shared session before StartAPITxn and stays there after
            // this call returns.
            ApiSession.ReturnPeriod = Period;
            // Both fetch methods send this fixed action, and it also names the log entries and the
            // log file.
            string APIAction = "RECORDS";
            TxnResp StartAPITxn = await ApiSession.StartAPITxn();
            APITxnLogArgs tl;

            // Initialised from the start result so a failed start still returns a status; replaced
            // once the request runs.
            HttpStatusCode RestResponseStatusCode = StartAPITxn.RestResponseStatusCode; 

            if (!(IsSuccess = StartAPITxn.IsSuccess))
            {
                #region Prepare Txn Log
                tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, StartAPITxn.TxnOutcome, "", "");
                #endregion
            }
            else
            {
                string Url = "";
                // True when ASPName contains "SANDBOX" in any letter case; a null ASPName gives
                // false through ?. and the == true test.
                bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;
                if(IsSandbox)
                {
                    // "0.3" becomes "1.2" and "returns" becomes "returns/cmp", so
                    // ".../v0.3/returns" turns into ".../v1.2/returns/cmp".
                    Url = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.2").Replace("returns", "returns/cmp");
                }
                else
                {
                    Url = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.2").Replace("returns", "returns/cmp");
                }

                var client = new RestClient(Url);
                var request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                // The period goes out as ret_period, not rtnprd as in the ANX-2 fetch; no optional
                // parameters are sent.
                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);

                request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                IRestResponse restResponse = await client.ExecuteTaskAsync(request);
                // The HTTP status is captured before scanning, so it is returned even when the
                // scan fails.
                RestResponseStatusCode = restResponse.StatusCode;

                #region get Response
                // If the scan fails, this record is the one logged and returned.
                tl = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (IsSuccess = tl.IsSuccess)
                {
                    string Outcome;
                    string strResponse;
                    try
                    {
                        // The rek field is decrypted with SessionEK to give SEK, which then
                        // decrypts the data field. Any error from here on, including a failed
                        // log-file write, lands in the catch and reports the decryption-error
                        // message.
                        var stcObj = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        var SEK = TPCrypto.AesDecryptBase64(stcObj.rek, ApiSession.ApiLoginDetails.SessionEK);
                        strResponse = TPCrypto.AesDecryptData(stcObj.data, SEK);

                        if (LogResponseJson)
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strResponse);
                        }
                        // A token reply is detected by finding the text "token": in the decrypted
                        // JSON; it is then read as TxnTokenResp and no CMP08Json is built.
                        if (strResponse.Contains("\"token\":"))
                        {
                            var objToken = JsonConvert.DeserializeObject<TxnTokenResp>(strResponse, APITools.jsonSettings);
                            TokenNo = objToken.token;
                            EstTime = objToken.est;
                            Outcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // Only this branch fills RespObj.
                            cmp08JSonobj = JsonConvert.DeserializeObject<CMP08Json>(strResponse, APITools.jsonSettings);
                            Outcome = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        Outcome = Properties.Resources.DecryptionError;
                    }
                    // This record replaces the scan record and carries the token and wait time.
                    tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, Outcome, TokenNo, EstTime);
                }
                #endregion get Response
            }
            ApiSession.LogAPITxn(tl);
            // TxnOutcome is ErrCode, a space and OutcomeMsg; ErrorCode and the HTTP status are
            // also returned as separate fields.
            return new TxnRespWithObj<CMP08Json>() { IsSuccess = IsSuccess, TxnOutcome = tl.ErrCode + " " + tl.OutcomeMsg, RespObj = cmp08JSonobj, TokenNumber = TokenNo, EstimatedTime = EstTime, ErrorCode = tl.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        public static async Task<TxnRespWithPayload> GetCMP08DataSchedulePayloadAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            bool IsSuccess = false;
            string TokenNo = "";
            string EstTime = "";
            // Stays empty on a token reply and on any failure, so an empty ResponsePayload alone
            // does not say which case occurred.
            string strResponseJson = "";
            string APIAction = "RECORDS";

            ApiSession.ReturnPeriod = Period;

            TxnResp StartAPITxn = await ApiSession.StartAPITxn();
            APITxnLogArgs tl;
            HttpStatusCode RestResponseStatusCode = StartAPITxn.RestResponseStatusCode; 
            if (!(IsSuccess = StartAPITxn.IsSuccess))
            {
                #region Prepare Txn Log
                tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, StartAPITxn.TxnOutcome, "", "");
                #endregion
            }
            else
            {
                bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;
                string URL = "";

                // Same URL derivation as in GetCMP08DataScheduleAsync.
                if (IsSandbox)
                {
                    URL = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.2").Replace("returns", "returns/cmp");
                }
                else
                {
                    URL = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.2").Replace("returns", "returns/cmp");
                }

                var client = new RestClient(URL);
                var request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);

                request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                IRestResponse restResponse = await client.ExecuteTaskAsync(request);

                RestResponseStatusCode = restResponse.StatusCode;

                #region get Response
                tl = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (IsSuccess = tl.IsSuccess)
                {
                    string Outcome;
                    try
                    {
                        var stcObj = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                        var SEK = TPCrypto.AesDecryptBase64(stcObj.rek, ApiSession.ApiLoginDetails.SessionEK);
                        // Kept in a temporary string and copied to strResponseJson only when it is
                        // not a token reply, so token JSON is never returned as the payload.
                        string strResponseTemp = TPCrypto.AesDecryptData(stcObj.data, SEK);

                        if (LogResponseJson)
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strResponseTemp);
                        }
                        if (strResponseTemp.Contains("\"token\":"))
                        {
                            var objToken = JsonConvert.DeserializeObject<TxnTokenResp>(strResponseTemp, APITools.jsonSettings);
                            TokenNo = objToken.token;
                            EstTime = objToken.est;
                            Outcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            strResponseJson = strResponseTemp;
                            Outcome = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        Outcome = Properties.Resources.DecryptionError;
                    }
                    tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, Outcome, TokenNo, EstTime);
                }
                #endregion get Response
            }
            ApiSession.LogAPITxn(tl);
            // TokenNo and EstTime go into the log record but are not set on this result, unlike
            // the parsed variant.
            return new TxnRespWithPayload() { IsSuccess = IsSuccess, TxnOutcome = tl.ErrCode + " " + tl.OutcomeMsg, ResponsePayload = strResponseJson, ErrorCode = tl.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }
        
        #endregion GetScheduleData

        #region Submit/ File Return CMP08
        public static async Task<TxnRespWithRefAck> FileCMP08WithPayloadAsync(APISession ApiSession, string RetPeriod, string cmp08SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // Passes the summary payload string with CMP08Json as the type argument; SignType,
            // SignID, LogJsonFile and EvcOTP are forwarded unchanged.
            return await SharedAPI.FileReturnAsync<CMP08Json>(ApiSession, FormNo, RetPeriod, cmp08SummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }
        #endregion

    }
}
