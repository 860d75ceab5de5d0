/*
 * Downloads one GSTR6A data schedule for a GSTIN and return period. It starts an API transaction
 * on the session, then sends a GET carrying the action, period, GSTIN and an optional ctin. A
 * successful response is decrypted with the session key and either read as a download token or
 * deserialized into the data object. Every path writes one log entry through the session and
 * returns the outcome, HTTP status, token fields and any parsed object.
 */
using System;
using System.Threading.Tasks;
using EvviTo.JsonModels;
using System.Net;
using RestSharp;
using Newtonsoft.Json;
using System.IO;

namespace EvviTo.API
{
    public class GSTR6AAPI
    {
        static string FormNo = "GSTR6A";

        public static async Task<TxnRespWithObj<GSTR6AJson>> GetGstr6ADataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string ReturnPeriod, string ctin = "", bool LogResponseJson = false, string LogFileName = "")
        {
            bool HasError = false;
            string TokenNo = "";
            string EstTime = "";

            GSTR6AJson gstr6AJSonobj = null;
            ApiSession.ReturnPeriod = ReturnPeriod;
            TxnResp resp = await ApiSession.StartAPITxn(false,false);
            APITxnLogArgs logMsg;
            HttpStatusCode httpCode;
            httpCode = resp.RestResponseStatusCode;
            // HasError is assigned the success flag, so true here means success; this same value
            // is returned as IsSuccess.
            if (!(HasError = resp.IsSuccess))
            {
                logMsg = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, HasError, FormNo, ReturnPeriod, APITitle, resp.TxnOutcome);
            }
            else
            {
                // The endpoint version comes from the configured return URL by swapping "0.3" for
                // "1.0" and appending "/gstr6a"; a URL without "0.3" is used with only the suffix
                // added.
                RestClient rClient = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0") + "/" + FormNo.ToLower());
                RestRequest rReq = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(rReq);
                rReq.AddParameter("action", APIAction, ParameterType.GetOrPost);
                rReq.AddParameter("ret_period", ReturnPeriod, ParameterType.GetOrPost);
                rReq.AddParameter("gstin", Gstin, ParameterType.GetOrPost);
                // A null or empty ctin leaves the parameter out of the request entirely.
                if (!string.IsNullOrEmpty(ctin))
                {
                    rReq.AddParameter("ctin", ctin, ParameterType.GetOrPost);
                }

                IRestResponse iresp = await rClient.ExecuteTaskAsync(rReq);
                httpCode = iresp.StatusCode;
                logMsg = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, iresp);
                // Only a response that ScanAPIResponse marks successful is decrypted; otherwise
                // the log arguments from the scan stand as the result.
                if (HasError = logMsg.IsSuccess)
                {
                    string strMsg;
                    try
                    {
                        RespPlWoSign jRespPl = JsonConvert.DeserializeObject<RespPlWoSign>(iresp.Content);
                        // Decryption has two steps in this order: rek is decrypted with the
                        // session key to get a per-response key, which then decrypts the data
                        // field.
                        string ek = TPCrypto.AesDecryptBase64(jRespPl.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string unEncResp = TPCrypto.AesDecryptData(jRespPl.data, ek);
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                // Errors writing a caller-supplied log file are swallowed, so
                                // logging there cannot fail the download, whereas errors on the
                                // default path fall to the outer catch.
                                try { File.WriteAllText(LogFileName, unEncResp); } catch { }
                            }
                            else
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", unEncResp);
                            }
                        }
                        
                        // A token in the response means the data is not returned yet; the token
                        // and estimated minutes are passed back and RespObj stays null.
                        if (unEncResp.Contains("\"token\":"))
                        {
                            TxnTokenResp downloadToken = JsonConvert.DeserializeObject<TxnTokenResp>(unEncResp, APITools.jsonSettings);
                            TokenNo = downloadToken.token;
                            EstTime = downloadToken.est;
                            strMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            gstr6AJSonobj = JsonConvert.DeserializeObject<GSTR6AJson>(unEncResp, APITools.jsonSettings);
                            strMsg = "Downloaded Summary for " + ReturnPeriod + " Successful.";
                        }
                    }
                    catch
                    {
                        // Any failure in parsing, decryption or default-path logging turns the
                        // call into a failure carrying the decryption error message.
                        HasError = false;
                        strMsg = Properties.Resources.DecryptionError;
                    }
                    logMsg = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, HasError, FormNo, ReturnPeriod, APITitle, strMsg,TokenNo,EstTime);
                }
            }
            ApiSession.LogAPITxn(logMsg);
            return new TxnRespWithObj<GSTR6AJson>() { IsSuccess = HasError, TxnOutcome = logMsg.OutcomeMsg, RespObj = gstr6AJSonobj,TokenNumber = TokenNo,EstimatedTime = EstTime, ErrorCode = logMsg.ErrCode, RestResponseStatusCode = httpCode };
        }

    }
}
