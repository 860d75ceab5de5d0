using RestSharp;
using System;
using System.Net;
using System.Threading.Tasks;
using System.IO;
using Newtonsoft.Json;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for the GSTR4 return; every call goes through the shared return helpers
    /// with the same form number, so the endpoint path and log entries name GSTR4.
    /// </summary>
    public class GSTR4API
    {
        /// <summary>
        /// Used both as the form code sent to the shared helpers and, lower-cased, as the last
        /// segment of the download URL.
        /// </summary>
        static string FormNo = "GSTR4";

        /// <summary>
        /// Save GSTR4 as draft
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="returnPeriod">Return period in "mmyyyy" format.</param>
        /// <param name="jGSTR4">GSTR-4 Data for return period in Gstr4Json class object</param>
        /// <param name="LogJsonFile">Flag to indicate to log GSTR4 Json</param>
        /// <returns>TxnRespWithTransAndRefID object with IsSuccess set to True if GSR4 Draft Save is successful and ReferenceID stored in TimeStamp property.</returns>

        public static async Task<TxnRespWithTransAndRefID> SaveGstr4Async(APISession ApiSession, string returnPeriod, Gstr4Json jGSTR4, bool LogJsonFile = false)
        {
            TxnRespWithTransAndRefID tm = await SharedAPI.RetSaveAsync<Gstr4Json>(ApiSession, FormNo, returnPeriod, jGSTR4, LogJsonFile);

            return tm;
        }
        /// <summary>
        /// Save GSTR4 as draft
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="returnPeriod">Return period in "mmyyyy" format.</param>
        /// <param name="jGSTR4">GSTR-4 Data for return period in Gstr4Json class object</param>
        /// <returns>TxnRespWithTransAndRefID object with IsSuccess set to True if GSR4 Draft Save is successful and ReferenceID stored in TimeStamp property.</returns>

        public static async Task<TxnRespWithTransAndRefID> SaveGstr4Async(APISession ApiSession, string returnPeriod, Gstr4Json jGSTR4)
        {
            // Same as the overload with the logging flag, but never writes the JSON to a file.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR4, false);
        }
        /// <summary>
        /// Save GSTR4 as draft
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="returnPeriod">Return period in "mmyyyy" format.</param>
        /// <param name="jsonPayload">json Payload in JSON Format</param>
        /// <returns>TxnRespWithTransAndRefID object with IsSuccess set to True if GSR4 Draft Save is successful and ReferenceID stored in TimeStamp property.</returns>

        public static async Task<TxnRespWithTransAndRefID> SaveGstr4Async(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            // Takes JSON text as it is, so the caller must supply a payload already in the shape
            // the server expects.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }
        /// <summary>
        /// Get Summary of GSTR4 based on Return Period.
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="Gstin">Gstin supplied by taxpayer.</param>
        /// <param name="Period">Period in "mmyyyy" format.</param>
        /// <param name="LogResponseJson">Flag to indicate API to write Response Json File to current exe folder\DownloadData_Json\SessionID.json</param>
        /// <returns>TxnRespWithObj&lt;GSTR4ReturnJson> object with IsSuccess set to True if GSTR4Summary is successful.</returns>
        public static async Task<TxnRespWithObj<GSTR4ReturnJson>> GetGstr4SummaryAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // The empty string and "S" are passed on unchanged to the shared summary call; every
            // summary overload here sends "S".
            return await SharedAPI.GetReturnSummaryAsync<GSTR4ReturnJson>(ApiSession, FormNo, Gstin, Period, LogResponseJson, "", "S");
        }
        /// <summary>
        /// Get Summary of GSTR4 based on Return Period.
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="Gstin">Gstin supplied by taxpayer.</param>
        /// <param name="Period">Period in "mmyyyy" format.</param>
        /// <returns>TxnRespWithObj&lt;GSTR4ReturnJson> object with IsSuccess set to True if GSTR4Summary is successful.</returns>
        public static async Task<TxnRespWithObj<GSTR4ReturnJson>> GetGstr4SummaryAsync(APISession ApiSession, string Gstin, string Period)
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR4ReturnJson>(ApiSession, FormNo, Gstin, Period, false, "", "S");
        }
        /// <summary>
        /// Get Summary of GSTR4 based on Return Period.
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="Gstin">Gstin supplied by taxpayer.</param>
        /// <param name="Period">Period in "mmyyyy" format.</param>
        /// <param name="LogResponseJson">Flag to indicate API to write Response Json File to current exe folder\DownloadData_Json\SessionID.json</param>
        /// <returns>TxnRespWithPayload object with IsSuccess set to True if GSTR4Summary is successful.</returns>
        public static async Task<TxnRespWithPayload> GetGstr4SummaryPayloadAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // Returns the summary as a raw payload rather than a typed object, for callers that
            // file with the payload overloads below.
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson, "S");
        }
        /// <summary>
        /// Get Summary of GSTR4 based on Return Period.
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="Gstin">Gstin supplied by taxpayer.</param>
        /// <param name="Period">Period in "mmyyyy" format.</param>
        /// <returns>TxnRespWithPayload object with IsSuccess set to True if GSTR4Summary is successful.</returns>
        public static async Task<TxnRespWithPayload> GetGstr4SummaryPayloadAsync(APISession ApiSession, string Gstin, string Period)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, false, "S");
        }
        /// <summary>
        /// File GSTR-4 for a Return Period using its summary payload.
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="RetPeriod">Period in "mmyyyy" format.</param>
        /// <param name="gstr4SummaryPayload">GSTR-4 summary payload in JSON Format.</param>
        /// <param name="SignType">Type of signature used for filing.</param>
        /// <param name="SignID">Id of the signatory.</param>
        /// <param name="LogJsonFile">Flag to indicate to log the Json.</param>
        /// <param name="EvcOTP">OTP when filing with EVC.</param>
        /// <returns>TxnRespWithRefAck with IsSuccess set to True if filing is successful.</returns>
        public static async Task<TxnRespWithRefAck> FileGstr4WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr4SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // The OTP defaults to empty; it is only needed when filing with EVC, while signature
            // filing leaves it empty.
            return await SharedAPI.FileReturnAsync<GSTR4ReturnJson>(ApiSession, FormNo, RetPeriod, gstr4SummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        /// <summary>
        /// File GSTR-4 for a Return Period using its summary payload.
        /// </summary>
        /// <param name="ApiSession">ApiSession object of type APISession</param>
        /// <param name="RetPeriod">Period in "mmyyyy" format.</param>
        /// <param name="gstr4SummaryPayload">GSTR-4 summary payload in JSON Format.</param>
        /// <param name="SignType">Type of signature used for filing.</param>
        /// <param name="SignID">Id of the signatory.</param>
        /// <returns>TxnRespWithRefAck with IsSuccess set to True if filing is successful.</returns>
        public static async Task<TxnRespWithRefAck> FileGstr4WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr4SummaryPayload, string SignType, string SignID)
        {
            // Files with the logging flag off and an empty OTP.
            return await SharedAPI.FileReturnAsync<GSTR4ReturnJson>(ApiSession, FormNo, RetPeriod, gstr4SummaryPayload, SignType, SignID, false, "");
        }
        /// <summary>
        /// Downloads one section of GSTR4 data. The result is either the parsed data or, for large
        /// results, a token with an estimated wait time that is reported in the outcome message
        /// while the returned object stays null.
        /// </summary>
        public static async Task<TxnRespWithObj<Gstr4Json>> GetGstr4DataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, string CGstin, string statecode, bool LogResponseJson = false)
        {
            bool HasError = false;
            string TokenNo = "";
            string EstTime = "";
            // With a required action of "X", the log action becomes APIAction + "_X", so logs keep
            // apart the two kinds of call under the same action.
            string APIActionWithFlag = Action_Req != "" ? APIAction + "_" + Action_Req : APIAction;

            // Swaps "0.3" for "1.1" in the configured return URL, so this download goes to a
            // different API version than the base setting. If the configured URL has no "0.3", it
            // is used unchanged.
            string strurl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.1");
            Gstr4Json gstr4JSonobj = null;
            ApiSession.ReturnPeriod = Period;
            TxnResp resp = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs logMsg;
            HttpStatusCode httpCode = resp.RestResponseStatusCode;
            // HasError actually holds the success flag: true means the call worked. It is returned
            // as IsSuccess, so the two must keep the same sense.
            if (!(HasError = resp.IsSuccess))
            {
                // The session transaction could not start, so no request is sent and the start
                // failure is logged and returned.
                logMsg = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, HasError, FormNo, Period, APITitle, resp.TxnOutcome);
            }
            else
            {
                RestClient rClient = new RestClient(strurl + "/" + FormNo.ToLower());

                RestRequest rReq = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rReq);
                rReq.AddParameter("action", APIAction, ParameterType.GetOrPost);
                // Empty optional values are left out of the query rather than sent as blank
                // parameters; a null here is not empty and would still be added.
                if (Action_Req != "")
                {
                    rReq.AddParameter("action_required", Action_Req, ParameterType.GetOrPost);
                }
                if (statecode != "")
                {
                    rReq.AddParameter("state_cd", statecode, ParameterType.GetOrPost);
                }

                rReq.AddParameter("ret_period", Period, ParameterType.GetOrPost);
                rReq.AddParameter("gstin", Gstin, ParameterType.GetOrPost);


                IRestResponse iresp = await rClient.ExecuteTaskAsync(rReq);
                httpCode = iresp.StatusCode;
                logMsg = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIActionWithFlag, iresp);
                // Assigns the scan result to the success flag before the test; a failed HTTP or
                // API status skips decryption and keeps the scan's log entry.
                if (HasError = logMsg.IsSuccess)
                {
                    string strMsg;
                    try
                    {
                        RespPlWoSign jRespPl = JsonConvert.DeserializeObject<RespPlWoSign>(iresp.Content);
                        // The response key arrives encrypted under the session key; it must be
                        // decrypted first and then used to decrypt the data.
                        string ek = TPCrypto.AesDecryptBase64(jRespPl.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string unEncResp = TPCrypto.AesDecryptData(jRespPl.data, ek);
                        if (LogResponseJson)
                        {
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            // The file name mixes the transaction, form, GSTIN, action, period and
                            // time, so repeated downloads do not overwrite one another. The "hh"
                            // format is a 12-hour clock, so the time alone does not tell morning
                            // from afternoon.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", unEncResp);
                        }

                        // A token reply has a different shape from section data, so it is detected
                        // by a plain text match before choosing which type to parse.
                        if (unEncResp.Contains("\"token\":"))
                        {
                            TxnTokenResp downloadToken = JsonConvert.DeserializeObject<TxnTokenResp>(unEncResp, APITools.jsonSettings);
                            TokenNo = downloadToken.token;
                            EstTime = downloadToken.est;
                            strMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            gstr4JSonobj = JsonConvert.DeserializeObject<Gstr4Json>(unEncResp, APITools.jsonSettings);
                            strMsg = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        // Any failure in parsing, decrypting or writing the file turns the call
                        // into a failure with the decryption error message, even when the fault
                        // was in file writing.
                        HasError = false;
                        strMsg = Properties.Resources.DecryptionError;
                    }
                    logMsg = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, HasError, FormNo, Period, APITitle, strMsg, TokenNo, EstTime);
                }
            }
            // Exactly one log entry is written per call, whatever path was taken.
            ApiSession.LogAPITxn(logMsg);
            // Unlike the GSTR6A call, the token number and estimated time are not copied into the
            // result; they appear only inside TxnOutcome.
            return new TxnRespWithObj<Gstr4Json>()
            {
                IsSuccess = HasError,
                TxnOutcome = logMsg.ErrCode + " " + logMsg.OutcomeMsg,
                RespObj = gstr4JSonobj,
                ErrorCode = logMsg.ErrCode,
                RestResponseStatusCode = httpCode
            };
        }
    }
}
