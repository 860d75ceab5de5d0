/*
 * Wraps three document calls on an API session: upload, download and status. Each method first
 * calls StartAPITxn, and if that fails it logs the outcome and returns without sending any HTTP
 * request. Otherwise it derives a URL from the session's return URL, adds the session headers plus
 * api_version and form_typ, sends the request, and hands the raw response to
 * APITools.ScanAPIResponse to judge success. On success the response's rek is decrypted with
 * SessionEK, and that key then decrypts the data field into JSON. Every path ends in one LogAPITxn
 * call and a result carrying the success flag, outcome, error code and HTTP status.
 */
using System;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using EvviTo.API.Properties;
using EvviTo.API;

namespace EvviTo.API
{
    public static class DocumentAPI
    {
        /// <summary>
        /// Serializes the object indented with APITools.jsonSettings, optionally saves it, then
        /// delegates to the string overload, so the saved file holds exactly the text that is
        /// encoded and sent.
        /// </summary>
        public static async Task<TxnRespWithDocumentId> UploadDocumentAsync<T>(APISession ApiSession, T jDocUpload, bool LogJsonFile = false, string FormType = "")
        {
            string strDocUpload = JsonConvert.SerializeObject(jDocUpload, Formatting.Indented, APITools.jsonSettings);
            if (LogJsonFile == true)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DocUpload"))
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DocUpload");
                // The name combines GSTIN with a timestamp to the second, so two uploads for the
                // same GSTIN in the same second write the same path and WriteAllText replaces the
                // earlier file.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DocUpload\\" + ApiSession.ApiLoginDetails.GSTIN + "_DocUpload_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strDocUpload);
            }
            return await UploadDocumentAsync(ApiSession, strDocUpload, FormType);
        }
        /// <summary>
        /// Expects JSON text already; DocumentId in the result stays empty unless the response is
        /// accepted, decrypted and parsed.
        /// </summary>
        public static async Task<TxnRespWithDocumentId> UploadDocumentAsync(APISession ApiSession, string jsonDocUploadPayload, string FormType = "")
        {
            bool bSuccess = false;
            string strOutcome = "Errors in Document Upload.";
            string APITitle = "Upload Document";
            string
                 APIAction = "DOCUPLOAD";
            string strHmac = "";
            ReqPlWoSign docUploadRequest = new ReqPlWoSign();
            string DocumentId = "";
            // The transaction must start before any request is built; its failure is the first
            // short-circuit.
            TxnResp txnRes = await ApiSession.StartAPITxn();
            RespWithDocId jDocId;
            APITxnLogArgs txnLogArgs;
            // Seeded from the start response so a failure before the HTTP call still reports a
            // status code.
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            // The assignment inside the condition stores the start result in bSuccess, which the
            // later branches overwrite.
            if (!(bSuccess = txnRes.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, bSuccess, "DOCUPLOAD", "", APITitle,
                     txnRes.TxnOutcome, "", "");
            }
            else
            {
                // Replace acts on every occurrence; a URL ending "/0.3/returns" becomes
                // "/1.1/document". The other two methods build their URL the same way.
                string strReqURL = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.1").Replace("returns", "document");
                RestClient Client = new RestClient(strReqURL);
                RestRequest req = new RestRequest(Method.PUT);
                docUploadRequest.action = APIAction;
                ApiSession.AddApiHeaders(req);
                req.AddHeader("api_version", "1.1");
                // A null or empty FormType falls back to "GSTR9C"; download and status use the
                // same rule.
                if (String.IsNullOrEmpty(FormType))
                    req.AddHeader("form_typ", "GSTR9C");
                else
                    req.AddHeader("form_typ", FormType);
                // The JSON is base64-encoded twice, each time over UTF-8 bytes: "{}" becomes
                // "e30=" and then "ZTMwPQ==". Both the HMAC and the encrypted data are computed
                // over this doubly encoded text, not the raw JSON.
                string strtemp = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonDocUploadPayload))));
                // The same session key both signs and encrypts; hmac and data travel together in
                // the request body.
                strHmac = TPCrypto.GetHMAC(strtemp, ApiSession.ApiLoginDetails.SessionEK);
                docUploadRequest.hmac = strHmac;
                docUploadRequest.data = TPCrypto.AesEncryptBase64(strtemp, ApiSession.ApiLoginDetails.SessionEK);
                req.AddBody(docUploadRequest);
                var apiResp = await Client.ExecuteTaskAsync(req);
                respStatusCode = apiResp.StatusCode;
                // Only when ScanAPIResponse reports success is the body decrypted; otherwise its
                // log arguments are used unchanged.
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, "DOCUPLOAD", "", APITitle, docUploadRequest.action, apiResp);
                if (bSuccess = txnLogArgs.IsSuccess)
                {
                    try
                    {
                        // The body's rek is decrypted with SessionEK to get a per-response key,
                        // which then decrypts data into JSON carrying doc_id.
                        RespPlWoSign txnResPl = JsonConvert.DeserializeObject<RespPlWoSign>(apiResp.Content);
                        string tmpRek = TPCrypto.AesDecryptBase64(txnResPl.rek, ApiSession.ApiLoginDetails.SessionEK);
                        jDocId = JsonConvert.DeserializeObject<RespWithDocId>(TPCrypto.AesDecryptData(txnResPl.data, tmpRek));
                        DocumentId = jDocId.doc_id;
                        strOutcome = string.Format("Upload Document Successful with Documeny ID as {0}. You can further check the status of document using Document ID.", DocumentId );
                    
                    }
                    catch
                    {
                        // As in download and status, a decryption or parse failure here turns the
                        // overall result into failure.
                        bSuccess = false;
                        strOutcome = Resources.DecryptionError;
                    }
                    // Replaces the scanned log arguments so the logged and returned outcome
                    // reflects the decryption result, and records the DocumentId.
                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, docUploadRequest.action, bSuccess, "DOCUPLOAD", "", APITitle,
                         strOutcome, "", DocumentId);
                }
            }
            // The single log call covers the start failure, HTTP failure and decryption paths
            // alike.
            ApiSession.LogAPITxn(txnLogArgs);
            return new TxnRespWithDocumentId
            {
                IsSuccess = bSuccess,
                TxnOutcome = txnLogArgs.ErrCode + " " + txnLogArgs.OutcomeMsg,
                DocumentId = DocumentId,
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }
        /// <summary>
        /// Deserializes the decrypted JSON into T; on any failure RespObj stays default(T), null
        /// for reference types.
        /// </summary>
        public static async Task<TxnRespWithObj<T>> DownloadDocumentAsync<T>(APISession ApiSession, string DocumentId, bool LogResponseJson = false, string FormType = "")
        {
            bool bSuccess = false;
            string strOutcome = "Errors in Document Download.";
            string APIAction = "DOCDOWNLOAD";
            string APITitle = "DOCDOWNLOAD";
            T getDocument = default(T);
            // Built before the transaction starts but only used once StartAPITxn succeeds.
            string strurl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.1").Replace("returns", "document");

            TxnResp txnRes = await ApiSession.StartAPITxn();
            APITxnLogArgs txnLogArgs;
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            if (!(bSuccess = txnRes.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, bSuccess, "DOCDOWNLOAD", "", APITitle,
               txnRes.TxnOutcome, "", "");
            }
            else
            {
                RestClient Client = new RestClient(strurl);
                RestRequest req = new RestRequest(Method.GET);
                 ApiSession.AddApiHeaders(req);
                req.AddHeader("api_version", "1.1");
                if (String.IsNullOrEmpty(FormType))
                    req.AddHeader("form_typ", "GSTR9C");
                else
                    req.AddHeader("form_typ", FormType);
                // action and doc_id go in the query string because this is a GET with no body.
                req.AddParameter("action", APIAction, ParameterType.QueryString);
                // Trim runs outside the try block, so a null DocumentId throws
                // NullReferenceException rather than returning a failed result.
                req.AddParameter("doc_id", DocumentId.Trim(), ParameterType.QueryString);
                var apiResp = await Client.ExecuteTaskAsync(req);
                respStatusCode = apiResp.StatusCode;
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, "DOCDOWNLOAD", "", APITitle, APIAction, apiResp);
                if (bSuccess = txnLogArgs.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign txnResPl = JsonConvert.DeserializeObject<RespPlWoSign>(apiResp.Content);
                        string getRek = TPCrypto.AesDecryptBase64(txnResPl.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string getRetJson = TPCrypto.AesDecryptData(txnResPl.data, getRek);
                        if (LogResponseJson)
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DocDownload"))
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DocDownload");
                            // One file per TxnID; a later download under the same TxnID replaces
                            // it.
                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "DocDownload\\" + ApiSession.TxnID + "_DocDownload.json"))
                                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "DocDownload\\" + ApiSession.TxnID + "_DocDownload.json");
                            // The decrypted JSON is saved before deserialization, so the file is
                            // written even when parsing into T then fails and the catch marks
                            // failure.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DocDownload\\" + ApiSession.TxnID + "_DocDownload.json", getRetJson);

                        }
                        // Uses the shared jsonSettings, matching how uploads are serialized.
                        getDocument = JsonConvert.DeserializeObject<T>(getRetJson, APITools.jsonSettings);
                        strOutcome = "Download Document Successful.";
                    }
                    catch
                    {
                        bSuccess = false;
                        strOutcome = Resources.DecryptionError;
                    }
                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, bSuccess, "DOCDOWNLOAD", "", APITitle,
               strOutcome, "", "");
                }
            }
            ApiSession.LogAPITxn(txnLogArgs);
            return new TxnRespWithObj<T>
            {
                IsSuccess = bSuccess,
                TxnOutcome = txnLogArgs.ErrCode + " " + txnLogArgs.OutcomeMsg,
                RespObj = getDocument,
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }
        /// <summary>
        /// Returns only the doc_status string, with the outcome text describing any server-reported
        /// error.
        /// </summary>
        public static async Task<TxnRespWithDocumentStatus> GetDocumentStatusAsync(APISession ApiSession, string DocumentId, bool LogResponseJson = false, string FormType = "")
        {
            bool bSuccess = false;
            string strOutcome = "Errors in Get Document Status.";
            string APIAction = "DOCSTATUS";
            string APITitle = "DOCSTATUS";
            // Starts as a new instance so DocumentStatus defaults to an empty string when no
            // status is parsed.
            RespDocStatus getDocStatus = new RespDocStatus();
            TxnResp txnRes = await ApiSession.StartAPITxn();
            APITxnLogArgs txnLogArgs;
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            if (!(bSuccess = txnRes.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, bSuccess, "DOCSTATUS", "DOCSTATUS", APITitle,
               txnRes.TxnOutcome, "", "");
            }
            else
            {
                string strReqURL = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.1").Replace("returns", "document");
                RestClient Client = new RestClient(strReqURL);
                RestRequest req = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(req);
                req.AddHeader("api_version", "1.1");
                if (String.IsNullOrEmpty(FormType))
                    req.AddHeader("form_typ", "GSTR9C");
                else
                    req.AddHeader("form_typ", FormType);
                req.AddParameter("action", APIAction, ParameterType.QueryString);
                req.AddParameter("doc_id", DocumentId, ParameterType.QueryString);
                var apiResp = await Client.ExecuteTaskAsync(req);
                respStatusCode = apiResp.StatusCode;
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, "DOCSTATUS", "", APITitle, APIAction, apiResp);
                if (bSuccess = txnLogArgs.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign txnResPl = JsonConvert.DeserializeObject<RespPlWoSign>(apiResp.Content);
                        string getRek = TPCrypto.AesDecryptBase64(txnResPl.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string getRetJson = TPCrypto.AesDecryptData(txnResPl.data, getRek);
                        if (LogResponseJson)
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DocumentStatus"))
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DocumentStatus");

                            // Unlike download, each call gets a timestamped file, so repeated
                            // polls under one TxnID keep separate copies.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DocumentStatus\\" + ApiSession.TxnID + "_DocumentStatus_" +
                                   DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", getRetJson);

                        }
                        // The decrypted text is classified by substring: "error_msg" is checked
                        // first, then "ERRMSG" in any case, else it is parsed as a status.
                        // bSuccess stays true in both error branches; only the outcome text
                        // reports the error.
                        if (getRetJson.Contains("error_msg"))
                        {
                            // The same JSON is read twice: once for the error code and message,
                            // once for any doc_status it also carries.
                            RespErrorPl error = JsonConvert.DeserializeObject<RespErrorPl>(getRetJson);
                            getDocStatus = JsonConvert.DeserializeObject<RespDocStatus>(getRetJson, APITools.jsonSettings);
                            // Yields outcome text such as "code:message" from error_report.
                            strOutcome = error.error_report.error_cd + ":" + error.error_report.error_msg;

                        }
                        else if (getRetJson.ToUpper().Contains("ERRMSG"))
                        {
                            // getDocStatus is left untouched here, so DocumentStatus comes back as
                            // an empty string.
                            strOutcome = "Error in submission, there are some invoices for which Action is not taken  by the TaxPayer.Please take the Action and upload and then submit.";
                            
                        }
                        else
                        {
                            getDocStatus = JsonConvert.DeserializeObject<RespDocStatus>(getRetJson, APITools.jsonSettings);
                            strOutcome = "GET DOCSTATUS for Document ID " + DocumentId + " Successful";
                        }
                    }
                    catch
                    {
                        // Covers decryption, JSON and error_report access failures alike.
                        bSuccess = false;
                        strOutcome = Resources.DecryptionError;
                    }
                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, bSuccess, "DOCSTATUS", "", APITitle,
               strOutcome, "", "");
                }
            }
            ApiSession.LogAPITxn(txnLogArgs);
            // TxnOutcome is strOutcome itself rather than ErrCode plus OutcomeMsg, so when the
            // start or HTTP step fails it stays "Errors in Get Document Status."
            return new TxnRespWithDocumentStatus
            {
                IsSuccess = bSuccess,
                TxnOutcome = strOutcome,
                DocumentStatus = getDocStatus?.doc_status ?? "",
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }
    }
}
