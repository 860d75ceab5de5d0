using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using System.Security.Cryptography;
using EvviTo.API.Properties;

namespace EvviTo.API
{
    #region GST API calls

    /// <summary>
    /// Each overload delegates to SharedAPI with the fixed form number "GSTR1A"; the class keeps no
    /// per-instance state.
    /// </summary>
    [Obsolete]
    public class GSTR1AAPIOld
    {
        private static string FormNo = "GSTR1A";

        public static async Task<TxnRespWithTransAndRefID> SaveGstr1AAsync(APISession ApiSession, string returnPeriod, JsonModels.Gstr1AJsonOld jGSTR1A, bool LogJsonFile = false)
        {
            // Passes the caller's LogJsonFile flag through; the overload below is the same call
            // with logging off.
            var SaveRetTxnResp = await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR1A, LogJsonFile: LogJsonFile);
            return SaveRetTxnResp;
        }

        /// <summary>
        /// Save/Upload/Store GSTR-1A in GSTN portal. Then the return can be filed.
        /// This API allows to submit GSTR-1A summary data to the GSP.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="returnPeriod"></param>
        /// <param name="jGSTR1A"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr1AAsync(APISession ApiSession, string returnPeriod, JsonModels.Gstr1AJsonOld jGSTR1A)
        {
            var SaveRetTxnResp = await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR1A, LogJsonFile: false);
            return SaveRetTxnResp;
        }

        /// <summary>
        /// Save/Upload/Store GSTR-1A as payload in GSTN portal. Then the return can be filed.
        /// This API allows to submit GSTR-1A summary data to the GSP.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="returnPeriod"></param>
        /// <param name="jsonPayload"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr1AAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            var SaveRetTxnResp = await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
            return SaveRetTxnResp;
        }

        /// <summary>
        /// Get GSTR 1A return summary with or without GSP encryption.
        /// This API allows to fetch the GSTR-1A summary which is to be used GSP.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="Gstin"></param>
        /// <param name="Period"></param>
        /// <param name="LogResponseJson"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithObj<JsonModels.GSTR1AReturnJsonOld>> GetGstr1ASummaryAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            var GSTR1ASummaryResp = await SharedAPI.GetReturnSummaryAsync<JsonModels.GSTR1AReturnJsonOld>(ApiSession, FormNo, Gstin, Period, LogResponseJson: LogResponseJson);
            return GSTR1ASummaryResp;
        }

        /// <summary>
        /// Get GSTR 1A return summary with or without GSP encryption.
        /// This API allows to fetch the GSTR-1A summary which is to be used GSP.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="Gstin"></param>
        /// <param name="Period"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithObj<JsonModels.GSTR1AReturnJsonOld>> GetGstr1ASummaryAsync(APISession ApiSession, string Gstin, string Period)
        {
            var GSTR1ASummaryResp = await SharedAPI.GetReturnSummaryAsync<JsonModels.GSTR1AReturnJsonOld>(ApiSession, FormNo, Gstin, Period, LogResponseJson: false);
            return GSTR1ASummaryResp;
        }

        /// <summary>
        /// Get GSTR 1A return summary as payload with or without GSP encryption.
        /// This API allows to fetch the GSTR-1A summary which is to be used GSP.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="Gstin"></param>
        /// <param name="Period"></param>
        /// <param name="LogResponseJson"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithPayload> GetGstr1ASummaryPayloadAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            var GSTR1ASummaryResp = await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson: LogResponseJson);
            return GSTR1ASummaryResp;
        }

        /// <summary>
        /// Get GSTR 1A return summary as payload with or without GSP encryption.
        /// This API allows to fetch the GSTR-1A summary which is to be used GSP.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="Gstin"></param>
        /// <param name="Period"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithPayload> GetGstr1ASummaryPayloadAsync(APISession ApiSession, string Gstin, string Period)
        {
            var GSTR1ASummaryResp = await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson: false);
            return GSTR1ASummaryResp;
        }

        /// <summary>
        /// File GSTR 1A return with payload. The return data can only be filed after the return is stored.
        /// Returns the filing ARN, gstin, period and returntype. 
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="gstr1ASummaryPayload">gstr1ASummaryPayload</param>
        /// <param name="SignType">SignType sent in RetSumm Response.</param>
        /// <param name="SignID">SignID sent in response for PAN OTP, EVC OTP or DSC ID.</param>
        /// <param name="EvcOTP">EVC OTP.</param>
        /// <param name="RetPeriod"></param>
        /// <param name="LogJsonFile"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithRefAck> FileGstr1AWithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr1ASummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // SignType and SignID come from the summary response and the OTP or DSC step; an empty
            // EvcOTP is passed through as it is.
            var SaveRetTxnResp = await SharedAPI.FileReturnAsync<JsonModels.GSTR1AReturnJsonOld>(ApiSession, FormNo, RetPeriod, gstr1ASummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
            return SaveRetTxnResp;
        }

        /// <summary>
        /// File GSTR 1A return with payload. The return data can only be filed after the return is stored.
        /// Returns the filing ARN, gstin, period and returntype. 
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="gstr1SummaryPayload">gstr1ASummaryPayload</param>
        /// <param name="SignType">SignType sent in RetSumm Response.</param>
        /// <param name="SignID">SignID sent in response for PAN OTP, EVC OTP or DSC ID.</param>
        /// <param name="RetPeriod"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithRefAck> FileGstr1AWithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr1SummaryPayload, string SignType, string SignID)
        {
            var SaveRetTxnResp = await SharedAPI.FileReturnAsync<JsonModels.GSTR1AReturnJsonOld>(ApiSession, FormNo, RetPeriod, gstr1SummaryPayload, SignType, SignID, EvcOTP: "");
            return SaveRetTxnResp;
        }

        /// <summary>
        /// This API is used to fetch the Gstr1A data of a GSTIN for a return period.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="APIAction">One of B2BA, B2BA_ASP, CDNRA, CDNRA_ASP or empty</param>
        /// <param name="APITitle">Title of the request</param>
        /// <param name="Gstin"></param>
        /// <param name="Period"></param>
        /// <param name="Action_Req"></param>
        /// <param name="LogResponseJson"></param>
        /// <returns></returns>

        public static async Task<TxnRespWithObj<JsonModels.Gstr1AJsonOld>> GetGstr1ADataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, bool LogResponseJson = false)
        {
            bool IsSuccess = false;
            // The flag is appended to the action for logging only, for example "B2BA" with "Y"
            // gives "B2BA_Y"; the request sends the action and the flag as separate query
            // parameters.
            string APIActionWithFlag = Action_Req != "" ? APIAction + "_" + Action_Req : APIAction;
            JsonModels.Gstr1AJsonOld gstr1AJsonobj = null;
            // The session's return period is set as a side effect, before the transaction starts.
            ApiSession.ReturnPeriod = Period;

            APITxnLogArgs RespCallStatus;
            TxnResp StartApiSessionResp = await ApiSession.StartAPITxn(IsAuthToken: false);
            if (!(IsSuccess = StartApiSessionResp.IsSuccess))
            {
                RespCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, IsSuccess, FormNo, Period, APITitle, StartApiSessionResp.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestClient(ApiSession.ApiSetting.UrlReturn + "/" + FormNo.ToLower());
                var request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);
                // The comparison is with the empty string only; a null Action_Req passes this test
                // and is sent as a parameter, and also makes the logged action the action followed
                // by "_".
                if (Action_Req != "")
                    request.AddParameter("action_required", Action_Req, ParameterType.QueryString);

                request.AddParameter("ret_period", Period, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                var response = await client.ExecuteTaskAsync(request);

                RespCallStatus = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIActionWithFlag, response);

                if (IsSuccess = RespCallStatus.IsSuccess)
                {
                    var OutcomeMsg = "";
                    try
                    {
                        var GetRetDatarespWoSign = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        // Two-stage decryption: the per-response key rek is decrypted with the
                        // session key, and that key then decrypts the data, so a stale session key
                        // fails here.
                        var DownloadDataDecKey = TPCrypto.AesDecryptBase64(GetRetDatarespWoSign.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var Gstr1ARawAData = TPCrypto.AesDecryptData(GetRetDatarespWoSign.data, DownloadDataDecKey);
                        if (LogResponseJson)
                        {
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");

                            // The file name uses the 12-hour "hh" format with no AM/PM, so
                            // downloads twelve hours apart in the same day, such as 01:05:09 and
                            // 13:05:09, get the same name and the later one overwrites the
                            // earlier.
                            System.IO.File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", Gstr1ARawAData);
                        }
                        // The JSON is parsed with the shared jsonSettings, unlike the auth
                        // responses, which use the default settings.
                        gstr1AJsonobj = JsonConvert.DeserializeObject<JsonModels.Gstr1AJsonOld>(Gstr1ARawAData, APITools.jsonSettings);
                        OutcomeMsg = "GET " + FormNo + " for GSTIN " + Gstin + " for " + Period + " Successful.";
                    }
                    catch
                    {
                        IsSuccess = false;
                        OutcomeMsg = Resources.DecryptionError;
                    }

                    //Log request
                    RespCallStatus = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, IsSuccess, FormNo, Period, APITitle, OutcomeMsg, "", "");
                }
            }
            ApiSession.LogAPITxn(RespCallStatus);
            // Unlike the auth calls, ErrorCode and the status code are not set on the result.
            return new TxnRespWithObj<JsonModels.Gstr1AJsonOld>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = RespCallStatus.ErrCode + " " + RespCallStatus.OutcomeMsg,
                RespObj = gstr1AJsonobj
            };
        }
    }

    #endregion GST API calls

}
