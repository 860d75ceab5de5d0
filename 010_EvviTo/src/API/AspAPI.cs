/*
 * Downloads files as raw bytes. DownloadGstrLargeFile starts a session transaction, POSTs the file
 * detail to a URL derived from the configured return URL, and logs the outcome through the
 * session. DownloadIRNListLargeFile makes a plain GET to the URL held in the file detail, with no
 * session, headers or transaction log. Both put the response bytes, without decryption, in RespObj
 * along with the HTTP status.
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
    public class AspAPI
    {
        /// <summary>
        /// Download Gstr Large File. The file name is predefined on the Server. The file is automatically picked based on ApiSession.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="FileDetail"></param>
        /// <param name="LogResponseJson"></param>
        /// <param name="LogFileName"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<byte[]>> DownloadGstrLargeFile(APISession ApiSession, FileDetailResponse.FileDetail FileDetail, bool LogResponseJson = false, string LogFileName = "")
        {
            bool IsSuccess = false;
            // This text is reassigned only after a failed scan or a caught error. In all other
            // cases, including a successful download and a failed transaction start, the result
            // carries it; IsSuccess is what tells them apart.
            string strOutcome = "Errors in Download Gstr Large File.";
            string APITitle = "Download Gstr Large File";

            byte[] responseFile = null;

            // Three replacements on UrlReturn: "taxpayerapi" to "aspapi", "0.3" to "1.0", then
            // "returns" to "downloadgstrfile". For example, ".../taxpayerapi/v0.3/returns" becomes
            // ".../aspapi/v1.0/downloadgstrfile".
            var RetUrl = ApiSession.ApiSetting.UrlReturn.Replace("taxpayerapi", "aspapi").Replace("0.3","1.0").Replace("returns","downloadgstrfile");
            TxnResp oTxnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs tl;
            // Starts from the StartAPITxn status so a failed start still reports one; it is
            // replaced by the HTTP status once the request runs.
            HttpStatusCode RestResponseStatusCode = oTxnResp.RestResponseStatusCode;
            if (!(IsSuccess = oTxnResp.IsSuccess))
            {
                #region Prepare Txn Log
                tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, "", IsSuccess, "DownloadGstrFile", "", APITitle, oTxnResp.TxnOutcome, "", "");
                #endregion
            }
            else
            {
                var client = new RestClient(RetUrl);
                var request = new RestRequest(Method.POST);

                var dtJson = JsonConvert.SerializeObject(FileDetail, Formatting.Indented);

                ApiSession.AddApiHeaders(request);
                // Both values are trimmed before being added as query parameters; a null GSTIN or
                // password throws on Trim before any request is sent.
                request.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN.Trim(), ParameterType.QueryString);
                request.AddParameter("password", ApiSession.ApiSetting.AspAccountPassword.Trim(), ParameterType.QueryString);

                // AddBody puts FileDetail in the POST body, serialized by RestSharp.
                request.AddBody(FileDetail);
                IRestResponse restResponse = await client.ExecuteTaskAsync(request);

                RestResponseStatusCode = restResponse.StatusCode;
                // On a failed scan the scan's message becomes the outcome and its record is logged
                // as is.
                tl = APITools.ScanAPIResponse(ApiSession.TxnID, "DownloadGstrFile", "", APITitle, "", restResponse);
                if (!(IsSuccess = tl.IsSuccess))
                {
                    strOutcome = tl.OutcomeMsg;
                }
                else
                {
                    try
                    {
                        // The body is taken as raw bytes with no decryption step, unlike the ANX-2
                        // and CMP-08 fetches.
                        responseFile = restResponse.RawBytes;
                        if(LogResponseJson)
                        {
                            if(!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            // The file is named TxnID_GSTIN_ddMMyyyy_hhmmss.json under
                            // DownloadData_Json. A write failure is caught below and marks the
                            // download failed even though the bytes arrived.
                            System.IO.File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + ApiSession.ApiLoginDetails.GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", responseFile);
                        }
                    }
                    catch
                    {
                        IsSuccess = false;
                        strOutcome = Properties.Resources.DecryptionError;
                    }

                    tl = APITools.SetAPITxnLogArgs(ApiSession.TxnID, "", IsSuccess, "DownloadGstrFile", "", APITitle, strOutcome, "", "");
                }
            }

            ApiSession.LogAPITxn(tl);
            return new TxnRespWithObj<byte[]>() { IsSuccess = IsSuccess, TxnOutcome = strOutcome, RespObj = responseFile, ErrorCode = tl.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        /// <summary>
        /// Fetches directly from FileDetail.ul; no session, headers, transaction or log record are
        /// involved.
        /// </summary>
        public static async Task<TxnRespWithObj<byte[]>> DownloadIRNListLargeFile(FileDetailResponse.FileDetail FileDetail, bool LogResponseJson = false, string LogFileName = "")
        {
            bool IsSuccess = false;
            string strOutcome = "Errors in Download IRN List File.";

            byte[] responseFile = null;

            var client = new RestClient(FileDetail.ul);
            var request = new RestRequest(Method.GET);
            
            IRestResponse restResponse = await client.ExecuteTaskAsync(request);

            // Only 200 OK and 202 Accepted count as success. Any other status, for example 404,
            // returns the response text as the outcome and no bytes.
            if(restResponse.StatusCode != HttpStatusCode.OK && restResponse.StatusCode != HttpStatusCode.Accepted)
            {
                IsSuccess = false;
                strOutcome = restResponse.Content.ToString();
            }
            else
            {
                IsSuccess = true;
                try
                {
                    responseFile = restResponse.RawBytes;
                    if (LogResponseJson)
                    {
                        // A given LogFileName is written with errors ignored. Otherwise the file
                        // goes to EINVOICE\IRNList_<timestamp>.json, and an error there is caught
                        // below and fails the call.
                        if(!string.IsNullOrEmpty(LogFileName))
                        {
                            try { File.WriteAllBytes(LogFileName, responseFile); } catch { }
                        }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "EINVOICE"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "EINVOICE");
                            }
                            File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + "EINVOICE\\IRNList_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", responseFile);
                        }
                    }
                }
                catch
                {
                    IsSuccess = false;
                    strOutcome = Properties.Resources.DecryptionError;
                }
            }

            return new TxnRespWithObj<byte[]>() { IsSuccess = IsSuccess, TxnOutcome = strOutcome, RespObj = responseFile, RestResponseStatusCode = restResponse.StatusCode };
        }
    }
}
