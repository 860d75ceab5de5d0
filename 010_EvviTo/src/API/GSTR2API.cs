using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using System.Net;
using EvviTo.JsonModels;
using EvviTo.API.Properties;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for the inward-supply return. Each call runs one session transaction:
    /// start, request, scan, decrypt, log once, then return a response object.
    /// </summary>
    public class GSTR2API
    {
        /// <summary>
        /// Form name used for the GSTR2 endpoint path, for SharedAPI calls and for transaction log
        /// entries. The 2A download log entries also use this value instead of FormNo2A.
        /// </summary>
        private static string FormNo = "GSTR2";
        /// <summary>
        /// This value only picks the URL path for the 2A endpoints and the form name logged when
        /// the transaction fails to start. After a request is sent, those methods log under FormNo.
        /// </summary>
        private static string FormNo2A = "GSTR2A"; // Added 02-NOV-2020, supplement for 3 GSTR2A APIs for latest version. 

        /// <summary>
        /// Save GSTR2 : API to save Gstr 2 summary to GSTN (with custom logging of request as json file (if required))
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="returnPeriod"></param>
        /// <param name="jGSTR2"></param>
        /// <param name="LogJsonFile">Log request json file (OPTIONAL)</param>
        /// <returns>TxnRespWithTransAndRefID => Response Status with Transaction ID of the API Call. </returns>
        /// 
        public async static Task<TxnRespWithTransAndRefID> SaveGstr2Async(APISession ApiSession, string returnPeriod, Gstr2Json jGSTR2, bool LogJsonFile = false)
        {
            // This overload passes the caller's logging choice through to the shared save routine.
            return await SharedAPI.RetSaveAsync<Gstr2Json>(ApiSession, FormNo, returnPeriod, jGSTR2, LogJsonFile);
        }

        /// <summary>
        /// Save GSTR2 : API to save Gstr 2 to GSTN from the data model [Gstr2Json], (U/S 37)
        /// </summary>
        /// <param name="returnPeriod">Return Period i.e. MMYYYY</param>
        /// <param name="jGSTR2">Instance of Gstr2Json</param>
        /// <returns>TxnRespWithTransAndRefID => Response Status with Transaction ID of the API Call. </returns>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr2Async(APISession ApiSession, string returnPeriod, Gstr2Json jGSTR2)
        {
            // Same as the logging overload, but request logging is always off.
            return await SharedAPI.RetSaveAsync<Gstr2Json>(ApiSession, FormNo, returnPeriod, jGSTR2, false);
        }

        /// <summary>
        /// Save GSTR2 : API to save Gstr 2 to GSTN from the supplied Gstr2 Json raw string payload, (U/S 37)
        /// </summary>
        /// <param name="returnPeriod">Retrun Period i.e. MMYYYY</param>
        /// <param name="jsonPayload">Raw Gstr2Json string</param>
        /// <returns>TxnRespWithTransAndRefID => Response Status with Transaction ID of the API Call. </returns>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr2Async(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            // The raw payload is passed through as given, so the caller must supply valid Gstr2
            // JSON.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }

        /// <summary>
        /// Get GSTR2 Return Summary: API to retrieve filing summary for a gstin and month from GSTN (with custom logging if required)
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <param name="LogResponseJson">true to log the Json received </param>
        /// <returns>TxnRespWithObj &lt; Gstr2ReturnJson &gt;  An object with response status and Gstr2ReturnJson. </returns>

        public async static Task<TxnRespWithObj<GSTR2ReturnJson>> GetGstr2SummaryAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // The summary is always requested with language "S". The empty string fills the
            // positional argument that comes before Language.
            return await SharedAPI.GetReturnSummaryAsync<GSTR2ReturnJson>(ApiSession, FormNo, Gstin, Period, LogResponseJson, "", Language: "S");
        }

        /// <summary>
        /// Get GSTR2 Return Summary: API to retrieve filing summary for a gstin and month from GSTN (with custom logging if required)
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <returns>TxnRespWithObj &lt; Gstr2ReturnJson &gt;  An object with response status and Gstr2ReturnJson.</returns>
        public async static Task<TxnRespWithObj<GSTR2ReturnJson>> GetGstr2SummaryAsync(APISession ApiSession, string Gstin, string Period)
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR2ReturnJson>(ApiSession, FormNo, Gstin, Period, false, "", Language: "S");
        }

        /// <summary>
        /// Get GSTR2 Return Summary: API to retrieve filing summary for a gstin and month from GSTN
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <param name="LogResponseJson">true to log the Json received </param>
        /// <returns>TxnRespWithPayload  An object with payload string, response status and API TransactionID. </returns>
        public async static Task<TxnRespWithPayload> GetGstr2SummaryPayloadAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // Returns the raw summary string. That string is what FileGstr2WithPayloadAsync
            // expects as gstrSummaryPayload.
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson, Language: "S");
        }

        /// <summary>
        /// Get GSTR2 Return Summary: API to retrieve filing summary for a gstin and month from GSTN
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <returns>TxnRespWithPayload  An object with payload string, response status and API TransactionID. </returns>
        public async static Task<TxnRespWithPayload> GetGstr2SummaryPayloadAsync(APISession ApiSession, string Gstin, string Period)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, false, Language: "S");
        }

        /// <summary>
        /// File GSTR2 : AP to file previously saved summary for a gstin and return period.
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="RetPeriod">Return Period (MMYYYY) </param>
        /// <param name="gstrSummaryPayload">The Gstr2 summary from GetGstr2SummaryPayloadAsync</param>
        /// <param name="SignType">DSC or EVC </param>
        /// <param name="SignID">Pfx File name/Cryptotoken id for DSC or Mobile Number for EVC </param>
        /// <param name="LogJsonFile">true to log the response  </param>
        /// <param name="EvcOTP">Mandatory for EVC, optional for DSC </param>
        /// <returns>TxnRespWithRefAck  An object wth the response and ARN. </returns>
        public static async Task<TxnRespWithRefAck> FileGstr2WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstrSummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // The payload is filed as the caller gives it. For EVC signing the OTP must be
            // supplied, and the default empty OTP only suits DSC.
            return await SharedAPI.FileReturnAsync<GSTR2ReturnJson>(ApiSession, FormNo, RetPeriod, gstrSummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        /// <summary>
        /// File GSTR2 : AP to file previously saved summary for a gstin and return period.
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="RetPeriod">Return Period (MMYYYY) </param>
        /// <param name="gstrSummaryPayload">The Gstr2 summary from GetGstr2SummaryPayloadAsync</param>
        /// <param name="SignType">DSC or EVC </param>
        /// <param name="SignID">Pfx File name/Cryptotoken id for DSC or Mobile Number for EVC </param>
        /// <returns>TxnRespWithRefAck  An object wth the response and ARN. </returns>
        public static async Task<TxnRespWithRefAck> FileGstr2WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstrSummaryPayload, string SignType, string SignID)
        {
            // Logging is off and the OTP is empty, so this overload only suits signing types that
            // need no OTP.
            return await SharedAPI.FileReturnAsync<GSTR2ReturnJson>(ApiSession, FormNo, RetPeriod, gstrSummaryPayload, SignType, SignID, false, "");
        }

        /// <summary>
        /// Get GSTR2 Data for specified action for a gstin and period. (Optionally for all suppliers or a specific supplier)
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="APIAction">B2B/DOCISSUE/CDNA/RETSTS/CPSUM/HSNSUM/ISD/ITCRUSH/QCKSTATISD</param>
        /// <param name="APITitle"></param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <param name="CGstin">Supplier Gstin – Optional, applicable only for B2B action</param>
        /// <param name="LogResponseJson">true to log the Json received</param>
        /// <param name="FromDate">From Date – Required only for Action Type DOCISSUE</param>
        /// <returns>TxnRespWithObj&lt;Gstr2Json&gt; : An object with response status and Gstr2Json. </returns>
        public async static Task<TxnRespWithObj<Gstr2Json>> GetGstr2DataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, string CGstin, string Status_Filter, bool LogResponseJson = false, string FromDate = "")
        {
            bool Flag = false;
            string strOutcome = "";
            string TokenNo = "";
            string EstTime = "";
            // The log action name joins the action and the action_required value with an
            // underscore. For example, "B2B" with "Y" gives "B2B_Y". With an empty Action_Req it
            // stays "B2B".
            string APIActionWithFlag = Action_Req != "" ? APIAction + "_" + Action_Req : APIAction;
            Gstr2Json gstr2JSonobj = null;
            // The return period is set on the session before the transaction starts, because the
            // session's own headers and logging read it.
            ApiSession.ReturnPeriod = Period;


            // If the transaction cannot start, no HTTP call is made. The status code then comes
            // from the start attempt.
            TxnResp txnRes = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            APITxnLogArgs txnerrargs;

            // Flag takes the start result here. It is later overwritten by the scan result and
            // then by the decryption result, so the returned IsSuccess reflects the last stage
            // reached.
            if (!(Flag = txnRes.IsSuccess))
            {
                strOutcome = txnRes.TxnOutcome;
                txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, Flag, FormNo, Period, APITitle, strOutcome, "", "");
            }

            else
            {
                var client = new RestClient(ApiSession.ApiSetting.UrlReturn + "/" + FormNo.ToLower());
                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, ParameterType.QueryString);

                // The empty string means "not given" for these optional filters. Passing null
                // instead of "" would add the parameter with a null value.
                if (Action_Req != "") request.AddParameter("action_required", Action_Req, ParameterType.QueryString);

                if (FromDate != "") request.AddParameter("from_time", FromDate, ParameterType.QueryString);

                if (Status_Filter != "") request.AddParameter("status_filter", Status_Filter, ParameterType.QueryString);

                // The supplier GSTIN is added only when it is non-empty. Both null and "" skip it.
                if (!string.IsNullOrEmpty(CGstin))
                    request.AddParameter("ctin", CGstin, ParameterType.QueryString);

                // For the ISD and ATXLI actions the taxpayer id is sent as "stin" instead of
                // "gstin".
                if (APIAction == "ISD" || APIAction == "ATXLI")
                    request.AddParameter("stin", Gstin, ParameterType.QueryString);
                else
                    request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                request.AddParameter("ret_period", Period, ParameterType.QueryString);

                var response = await client.ExecuteTaskAsync(request);
                respStatusCode = response.StatusCode;

                // The scan decides success from the HTTP response. A failure from the scan is
                // logged without decryption being attempted.
                txnerrargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIActionWithFlag, response);

                if (Flag = txnerrargs.IsSuccess)
                {
                    try
                    {
                        // The response body carries a response encryption key (rek) and the
                        // encrypted data. The rek is decrypted with the session key, and the
                        // resulting key then decrypts the data. The order cannot be swapped.
                        RespPlWoSign RespWithRek = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);

                        var skey = TPCrypto.AesDecryptBase64(RespWithRek.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var strpayload = TPCrypto.AesDecryptData(RespWithRek.data, skey);

                        // The decrypted plain payload is written under the application base
                        // folder. The folder is created on first use. The name format "hhmmss"
                        // uses a 12-hour clock, so two downloads twelve hours apart can share a
                        // name.
                        if (LogResponseJson == true)
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json"))
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json");
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + ApiSession.TxnID + "_" + FormNo +
                                "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strpayload);
                        }

                        // Large responses come back as a token to fetch later instead of data. In
                        // that case RespObj stays null, and the token and estimate are returned
                        // instead.
                        if (strpayload.Contains(@"""token"":"))
                        {
                            TxnTokenResp respTokenObj = JsonConvert.DeserializeObject<TxnTokenResp>(strpayload, APITools.jsonSettings);
                            TokenNo = respTokenObj.token;
                            EstTime = respTokenObj.est;
                            strOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            gstr2JSonobj = JsonConvert.DeserializeObject<Gstr2Json>(strpayload, APITools.jsonSettings);
                            strOutcome = "GET GSTR2 for GSTIN " + Gstin + " for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        Flag = false;
                        strOutcome = Resources.DecryptionError; // DL Error Msg, Local change only.
                    }

                    // The log args are rebuilt so that the logged outcome reflects decryption, not
                    // just the HTTP scan.
                    txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, Flag, FormNo, Period, APITitle, strOutcome, TokenNo, EstTime);
                }
            }

            // Exactly one log entry is written per call, whichever branch ran.
            ApiSession.LogAPITxn(txnerrargs);

            // TxnOutcome is taken from the log args, so it carries the error code as well as the
            // message.
            return new TxnRespWithObj<Gstr2Json>()
            {
                IsSuccess = Flag,
                TxnOutcome = txnerrargs.ErrCode + " " + txnerrargs.OutcomeMsg,
                RespObj = gstr2JSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = txnerrargs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }

        /// <summary>
        /// Get GSTR2A Data for specified action for a gstin and period. (Optionally for all suppliers or a specific supplier)
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="APIAction">B2B/CDNA/ECO/HSNSUM/DOCISSUE	</param>
        /// <param name="APITitle"></param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <param name="CGstin">Supplier Gstin – Optional, applicable only for B2B action</param>
        /// <param name="LogResponseJson">true to log the Json received</param>
        /// <param name="FromDate">From Date – Required only for Action Type DOCISSUE</param>
        /// <param name="LogFileName">Custom Filename for logging of downloaded json file. </param>
        /// <returns>TxnRespWithObj&lt;Gstr2Json&gt; : An object with response status and Gstr2Json. </returns>
        public async static Task<TxnRespWithObj<Gstr2Json>> GetGstr2ADataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, string CGstin, string Status_Filter, bool LogResponseJson = false, string FromDate = "", string LogFileName = "")
        {
            bool Flag = false;
            string strOutcome = "";
            string TokenNo = "";
            string EstTime = "";
            // The action name used for log entries. Same rule as in the GSTR2 method: action plus
            // "_" plus Action_Req when that is given.
            string APIActionWithFlag = Action_Req != "" ? APIAction + "_" + Action_Req : APIAction;
            Gstr2Json gstr2aJSonobj = null;
            ApiSession.ReturnPeriod = Period;

            TxnResp txnRes = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            APITxnLogArgs txnerrargs;

            if (!(Flag = txnRes.IsSuccess))
            {
                strOutcome = txnRes.TxnOutcome;
                txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, Flag, FormNo2A, Period, APITitle, strOutcome, "", "");
            }
            else
            {

                // The 2A endpoints use a different API version by rewriting "0.3" in the
                // configured return URL. ECOM and ECOMA use 2.2, everything else uses 2.0. If the
                // configured URL has no "0.3", it is used unchanged.
                var versionSpecificBaseUrl = "";
                if (APIAction == "ECOM" || APIAction == "ECOMA") // Higher Version for ECOM and ECOMA. Added 02-11-2020
                    versionSpecificBaseUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "2.2");
                else
                    versionSpecificBaseUrl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "2.0");


                var client = new RestClient(versionSpecificBaseUrl + "/" + FormNo2A.ToLower());
                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, ParameterType.QueryString);
                // action_required and status_filter are sent only when the configured ASP name
                // contains "SANDBOX" (case-insensitive). A null ASP name counts as not sandbox.
                if (ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true) //ADDED SANDBOX SPECIAL CASE FOR REFERENCE DATE TOKEN DOWNLOAD Added 02-11-2020
                {
                    if (Action_Req != "")
                        request.AddParameter("action_required", Action_Req, ParameterType.QueryString);

                    if (Status_Filter != "") request.AddParameter("status_filter", Status_Filter, ParameterType.QueryString);
                }

                if (FromDate != "") request.AddParameter("from_time", FromDate, ParameterType.QueryString);


                // The supplier GSTIN is added only when it is non-empty. Both null and "" skip it.
                if (!string.IsNullOrEmpty(CGstin))
                    request.AddParameter("ctin", CGstin, ParameterType.QueryString);

                request.AddParameter("gstin", Gstin, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);

                var response = await client.ExecuteTaskAsync(request);
                respStatusCode = response.StatusCode;


                // From here on, the scan and the log entries use FormNo (GSTR2), not FormNo2A.
                txnerrargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIActionWithFlag, response);

                if (Flag = txnerrargs.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign RespWithRek = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);

                        var skey = TPCrypto.AesDecryptBase64(RespWithRek.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var strpayload = TPCrypto.AesDecryptData(RespWithRek.data, skey);

                        if (LogResponseJson == true)
                        {
                            // A custom log file name is written as given, with no folder creation.
                            // Its directory must already exist.
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                try { File.WriteAllText(LogFileName, strpayload); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json"))
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json");
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + ApiSession.TxnID + "_" + FormNo +
                                "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strpayload);
                            }
                        }

                        if (strpayload.Contains(@"""token"":"))
                        {
                            TxnTokenResp respTokenObj = JsonConvert.DeserializeObject<TxnTokenResp>(strpayload, APITools.jsonSettings);
                            TokenNo = respTokenObj.token;
                            EstTime = respTokenObj.est;
                            strOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            gstr2aJSonobj = JsonConvert.DeserializeObject<Gstr2Json>(strpayload, APITools.jsonSettings);
                            strOutcome = "GET GSTR2 for GSTIN " + Gstin + " for " + Period + " Successful.";

                        }
                    }
                    catch
                    {
                        Flag = false;
                        strOutcome = Resources.DecryptionError; // DL Error Msg, Local change only.
                    }

                    txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, Flag, FormNo, Period, APITitle, strOutcome, TokenNo, EstTime);
                }
            }

            ApiSession.LogAPITxn(txnerrargs);

            return new TxnRespWithObj<Gstr2Json>()
            {
                IsSuccess = Flag,
                TxnOutcome = txnerrargs.ErrCode + " " + txnerrargs.OutcomeMsg,
                RespObj = gstr2aJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = txnerrargs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }


        /// <summary>
        /// API to get GSTR2A Data for specified action for a gstin and period. 
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="APIAction">B2B/CDNA/ECO/HSNSUM/DOCISSUE</param>
        /// <param name="APITitle"></param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <param name="LogResponseJson">true to log the Json received </param>
        /// <param name="FromDate">Required for Action Type DOCISSUE	</param>
        /// <returns>TxnRespWithObj&lt;Gstr2Json&gt;  An object with response ststus and Gstr2Json. </returns>
        public async static Task<TxnRespWithObj<Gstr2Json>> GetGstr2ADataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string CGstin, bool LogResponseJson = false, string FromDate = "", string LogFileName = "")
        {
            // Convenience overload. It leaves action_required and status_filter empty, so those
            // sandbox-only parameters are never sent.
            return await GetGstr2ADataScheduleAsync(ApiSession, APIAction, APITitle, Gstin, Period, "", CGstin, "", LogResponseJson, FromDate, LogFileName);
        }



        /// <summary>
        /// API to get GSTR-2A  Amendment History for a Bill of Entry, available for the taxpayer, for the specified tax period (return period/month)
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="APITitle"></param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY) </param>
        /// <param name="PortCode">Port Code "flag" of the Bill of Entry number, which represents the customs division where the Bill of Entry was filed</param>
        /// <param name="BillNumber">Bill of Entry Number</param>
        /// <param name="BillOfEntryDate">Bill of Entry Date in DD-MM-YYYY </param>
        /// <param name="LogResponseJson">true to log the Json received </param>
        /// <param name="LogFileName">Custom Filename for logging of downloaded json file. </param>
        /// <returns>TxnRespWithObj&lt;Gstr2AAmendmentHistoryOfBillOfEntryJson&gt;  An object with response ststus and Gstr2AAmendmentHistoryOfBillOfEntryJson. </returns>
        public async static Task<TxnRespWithObj<Gstr2AAmendmentHistoryOfBillOfEntryJson>> GetGstr2AAmendmentHistoryForBillOfEntryAsync(APISession ApiSession, string APITitle, string Gstin, string Period, string PortCode, string BillNumber, string BillOfEntryDate, bool LogResponseJson = false, string LogFileName = "")
        {
            bool Flag = false;
            string strOutcome = "";
            string TokenNo = "";
            string EstTime = "";
            // The action is fixed for this endpoint and is also used as the log action name.
            string APIAction = "AMDHIST"; // GET GSTR-2A  Amendment History for a Bill of Entry, available for the taxpayer, for the specified tax period (return period/month)
            Gstr2AAmendmentHistoryOfBillOfEntryJson gstr2aGetAmdRespJsonObj = null;
            ApiSession.ReturnPeriod = Period;

            TxnResp txnRes = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            APITxnLogArgs txnerrargs;

            if (!(Flag = txnRes.IsSuccess))
            {
                strOutcome = txnRes.TxnOutcome;
                txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo2A, Period, APITitle, strOutcome, "", "");
            }
            else
            {
                // The amendment history endpoint always uses version 2.2, taken by rewriting "0.3"
                // in the return URL.
                var client = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "2.2") + "/" + FormNo2A.ToLower());
                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);
                request.AddParameter("port_code", PortCode, ParameterType.QueryString); //Port Code "flag" of the Bill of Entry number, which represents the customs division where the Bill of Entry was filed
                request.AddParameter("be_number", BillNumber, ParameterType.QueryString); //Bill of Entry Number
                // The date is passed as given, so the caller must already format it as DD-MM-YYYY.
                request.AddParameter("be_date", BillOfEntryDate, ParameterType.QueryString); //Bill of Entry Date in DD-MM-YYYY
                request.AddParameter("ret_period", Period, ParameterType.QueryString);

                var response = await client.ExecuteTaskAsync(request);
                respStatusCode = response.StatusCode;

                txnerrargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, response);

                if (Flag = txnerrargs.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign RespWithRek = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);

                        var skey = TPCrypto.AesDecryptBase64(RespWithRek.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var strpayload = TPCrypto.AesDecryptData(RespWithRek.data, skey);

                        if (LogResponseJson == true)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                try { File.WriteAllText(LogFileName, strpayload); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json"))
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json");
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + ApiSession.TxnID + "_" + FormNo +
                                "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strpayload);
                            }
                        }

                        // A token response leaves RespObj null. TokenNo and EstTime are filled
                        // here but are not copied into the returned object.
                        if (strpayload.Contains(@"""token"":"))
                        {
                            TxnTokenResp respTokenObj = JsonConvert.DeserializeObject<TxnTokenResp>(strpayload, APITools.jsonSettings);
                            TokenNo = respTokenObj.token;
                            EstTime = respTokenObj.est;
                            strOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            gstr2aGetAmdRespJsonObj = JsonConvert.DeserializeObject<Gstr2AAmendmentHistoryOfBillOfEntryJson>(strpayload, APITools.jsonSettings);
                            strOutcome = "Get AMDHIST GSTR2A for GSTIN " + Gstin + " for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        Flag = false;
                        strOutcome = Resources.DecryptionError; // DL Error Msg, Local change only.
                    }

                    txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo, Period, APITitle, strOutcome, TokenNo, EstTime);
                }
            }

            ApiSession.LogAPITxn(txnerrargs);

            // Unlike the other downloads, no token number or estimated time is returned to the
            // caller.
            return new TxnRespWithObj<Gstr2AAmendmentHistoryOfBillOfEntryJson>()
            {
                IsSuccess = Flag,
                TxnOutcome = txnerrargs.ErrCode + " " + txnerrargs.OutcomeMsg,
                RespObj = gstr2aGetAmdRespJsonObj,
                ErrorCode = txnerrargs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }
    }
}
