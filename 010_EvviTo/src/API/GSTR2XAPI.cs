using System;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using System.Net;
using EvviTo.JsonModels;
using EvviTo.API.Properties;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for the TDS / TCS credit return (GSTR2X): download of the credits with
    /// their summary, save of the accept / reject choices, and filing of the summary.
    /// </summary>
    public class GSTR2XAPI
    {
        private static string FormNo = "GSTR2X";

        /// <summary>
        /// Action of the download: one call answers all four credit sections (tds, tdsa, tcs,
        /// tcsa) with the summary, as the control reads them from one reply.
        /// </summary>
        private static string GetAction = "TDSTCS";

        /// <summary>
        /// Save GSTR2X : API to save the accepted / rejected TDS and TCS credits to GSTN (with logging of the request json if required)
        /// </summary>
        /// <returns>TxnRespWithTransAndRefID => Response Status with Transaction ID of the API Call. </returns>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr2xAsync(APISession ApiSession, string returnPeriod, GSTR2XJson jGSTR2X, bool LogJsonFile = false)
        {
            return await SharedAPI.RetSaveAsync<GSTR2XJson>(ApiSession, FormNo, returnPeriod, jGSTR2X, LogJsonFile);
        }

        /// <summary>
        /// File GSTR2X : API to file the summary fetched just before for a gstin and return period.
        /// </summary>
        /// <param name="SignType">DSC or EVC </param>
        /// <param name="SignID">Pfx File name/Cryptotoken id for DSC or Mobile Number for EVC </param>
        /// <param name="EvcOTP">Mandatory for EVC, optional for DSC </param>
        /// <returns>TxnRespWithRefAck  An object wth the response and ARN. </returns>
        public static async Task<TxnRespWithRefAck> FileGstr2xWithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr2xSummaryPayload, string SignType, string SignID, string EvcOTP = "", bool LogJsonFile = false)
        {
            return await SharedAPI.FileReturnAsync<GSTR2XSummaryJson>(ApiSession, FormNo, RetPeriod, gstr2xSummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        /// <summary>
        /// Get GSTR2X Data: the TDS and TCS credits received (with amendments) and their summary for a gstin and period.
        /// </summary>
        /// <param name="Action_Req">action_required filter, sent only when given</param>
        /// <param name="CGstin">Deductor / collector Gstin, sent only when given</param>
        /// <param name="LogResponseJson">true to log the Json received</param>
        /// <param name="LogFileName">Custom Filename for logging of downloaded json file. </param>
        /// <returns>TxnRespWithObj&lt;GSTR2XJson&gt; : An object with response status and GSTR2XJson. </returns>
        public async static Task<TxnRespWithObj<GSTR2XJson>> GetGstr2xDataScheduleAsync(APISession ApiSession, string APITitle, string Gstin, string Period, string Action_Req, string CGstin, bool LogResponseJson = false, string LogFileName = "")
        {
            bool Flag = false;
            string strOutcome = "";
            string TokenNo = "";
            string EstTime = "";
            string APIAction = GetAction;
            GSTR2XJson gstr2xJSonobj = null;
            ApiSession.ReturnPeriod = Period;

            TxnResp txnRes = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            APITxnLogArgs txnerrargs;

            if (!(Flag = txnRes.IsSuccess))
            {
                strOutcome = txnRes.TxnOutcome;
                txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo, Period, APITitle, strOutcome, "", "");
            }
            else
            {
                var client = new RestClient(ApiSession.ApiSetting.UrlReturn + "/" + FormNo.ToLower());
                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, ParameterType.QueryString);
                if (!string.IsNullOrEmpty(Action_Req)) request.AddParameter("action_required", Action_Req, ParameterType.QueryString);
                if (!string.IsNullOrEmpty(CGstin)) request.AddParameter("ctin", CGstin, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);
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

                        if (strpayload.Contains(@"""token"":"))
                        {
                            TxnTokenResp respTokenObj = JsonConvert.DeserializeObject<TxnTokenResp>(strpayload, APITools.jsonSettings);
                            TokenNo = respTokenObj.token;
                            EstTime = respTokenObj.est;
                            strOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            gstr2xJSonobj = JsonConvert.DeserializeObject<GSTR2XJson>(strpayload, APITools.jsonSettings);
                            strOutcome = "GET GSTR2X for GSTIN " + Gstin + " for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        Flag = false;
                        strOutcome = Resources.DecryptionError;
                    }

                    txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo, Period, APITitle, strOutcome, TokenNo, EstTime);
                }
            }

            ApiSession.LogAPITxn(txnerrargs);

            return new TxnRespWithObj<GSTR2XJson>()
            {
                IsSuccess = Flag,
                TxnOutcome = txnerrargs.ErrCode + " " + txnerrargs.OutcomeMsg,
                RespObj = gstr2xJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = txnerrargs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }
    }
}
