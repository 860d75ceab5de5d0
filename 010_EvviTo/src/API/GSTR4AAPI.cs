/*
 * Downloads one GSTR4A section for a taxpayer and period. It starts an API transaction on the
 * shared APISession, sends a GET to the form endpoint and lets APITools.ScanAPIResponse judge the
 * reply. On success it decrypts the payload in two steps, may write the decrypted JSON to disk,
 * and reads it either as a deferred-download token or as a GSTR4AJson object. On every returning
 * path the log arguments go to ApiSession.LogAPITxn once before the combined result is built.
 */
using System;
using System.Net.Http;
using EvviTo.JsonModels;
using System.Threading.Tasks;
using System.IO;
using Newtonsoft.Json;

namespace EvviTo.API
{
    public class GSTR4AAPI
    {
        /// <summary>
        /// Form code used twice: lower-cased it becomes the last URL segment (gstr4a), and as given
        /// it goes into the log arguments and dump file names.
        /// </summary>
        private static string FormNo = "GSTR4A";

        /// <summary>
        /// Precondition: the session must hold login details with a SessionEK, because every
        /// successful reply is decrypted with it. CGstin may be null or empty, and then no ctin
        /// filter is sent.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR4AJson>> GetGstr4ADataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string CGstin, bool LogResponseJson = false, string LogFileName = "")
        {
            bool blnsuccess = false;
            string strTokenNo = "";
            string strEstTime = "";

            GSTR4AJson objGSTR4AJson = null;

            ApiSession.ReturnPeriod = Period;
            var resStartSession = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs txnLogArgs;
            var resp = resStartSession;
            // Starts as the status from starting the session and is replaced below only if the
            // REST request is actually sent.
            var restCode = resp.RestResponseStatusCode;
            if (!(blnsuccess = resp.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, resp.TxnOutcome, "", "");
            }
            else
            {
                // Replaces every "0.3" in the configured return URL with "2.0" and appends the
                // form code, so a base ending in "/0.3" becomes ".../2.0/gstr4a". If ApiSetting or
                // UrlReturn is null, the null-conditional chain gives null and the URL is just
                // "/gstr4a".
                var client = new RestSharp.RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "2.0") + "/" + FormNo.ToLower());
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                ApiSession.AddApiHeaders(request);
                request.AddParameter("ret_period", Period, RestSharp.ParameterType.QueryString);
                request.AddParameter("action", APIAction, RestSharp.ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, RestSharp.ParameterType.QueryString);
                request.AddParameter("sec_num", APIAction, RestSharp.ParameterType.QueryString);
                if (!string.IsNullOrEmpty(CGstin))
                {
                    request.AddParameter("ctin", CGstin, RestSharp.ParameterType.QueryString);
                }

                var restResponse = await client.ExecuteTaskAsync(request);
                restCode = restResponse.StatusCode;
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                // If the scan reports failure, its log arguments are kept unchanged and nothing is
                // decrypted.
                if (blnsuccess = txnLogArgs.IsSuccess)
                {
                    string strOutcomeMsg;
                    try
                    {
                        var objresp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);

                        // The response key (rek) is decrypted first with the session key, and the
                        // result is the key for the data field.
                        string skey = TPCrypto.AesDecryptBase64(objresp.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string jsondecrdata = TPCrypto.AesDecryptData(objresp.data, skey);
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                // A failed write to an explicitly named log file is ignored. A
                                // failed write to the default DownloadData_Json folder is not, and
                                // it reaches the catch below, which marks the call as failed.
                                try { File.WriteAllText(LogFileName, jsondecrdata); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsondecrdata);
                            }
                        }

                        // A reply containing a "token" field means the portal is preparing the
                        // data asynchronously. In that case no data object is returned, only a
                        // token and an estimated wait, in TokenNumber, EstimatedTime and the
                        // outcome message.
                        if (jsondecrdata.Contains("\"token\":"))
                        {
                            var objTokenResp = JsonConvert.DeserializeObject<TxnTokenResp>(jsondecrdata, APITools.jsonSettings);
                            strTokenNo = objTokenResp.token;
                            strEstTime = objTokenResp.est;
                            strOutcomeMsg = "Use Token No. " + strTokenNo + " to download file after " + strEstTime + " min.";
                        }
                        else
                        {
                            // Parsing is tried with APITools.jsonSettings first. If that throws or
                            // gives null, it is retried with jsonSettings2, and an exception from
                            // the retry falls to the outer catch.
                            try { objGSTR4AJson = JsonConvert.DeserializeObject<GSTR4AJson>(jsondecrdata, APITools.jsonSettings); }
                            catch { }

                            if (objGSTR4AJson == null)
                                objGSTR4AJson = JsonConvert.DeserializeObject<GSTR4AJson>(jsondecrdata, APITools.jsonSettings2);

                            strOutcomeMsg = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        // Every exception from the envelope, decryption, default-folder logging or
                        // parsing ends here and is reported with the DecryptionError resource
                        // text.
                        blnsuccess = false;
                        strOutcomeMsg = Properties.Resources.DecryptionError;
                    }

                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, strOutcomeMsg, strTokenNo, strEstTime);
                }
            }

            // txnLogArgs is always set here, by the start failure, by the scan, or by the rebuild
            // after decryption.
            ApiSession.LogAPITxn(txnLogArgs);
            return new TxnRespWithObj<GSTR4AJson>
            {
                IsSuccess = blnsuccess,
                TxnOutcome = txnLogArgs.ErrCode + " " + txnLogArgs.OutcomeMsg,
                RespObj = objGSTR4AJson,
                TokenNumber = strTokenNo,
                EstimatedTime = strEstTime,
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = restCode
            };
        }
    }
}
