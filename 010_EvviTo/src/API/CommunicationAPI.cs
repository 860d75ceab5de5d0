/*
 * Wraps a set of notification calls against a remote API, each running on a caller-supplied
 * APISession. Every call starts a session transaction with StartAPITxn, derives the endpoint from
 * the session's return URL, sends the request through RestSharp and checks the reply with
 * APITools.ScanAPIResponse. It then decrypts the payload with TPCrypto and writes one transaction
 * record through LogAPITxn before returning a TxnResp-based result. The create, delete and reply
 * calls POST a body carrying an action code, an HMAC and AES-encrypted data, and each has a typed
 * overload that serializes to JSON and forwards to its string overload. The two read calls send a
 * GET with query parameters instead.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using RestSharp;
using Newtonsoft.Json;
using EvviTo.JsonModels;
using EvviTo.API;


namespace EvviTo.API
{
    /// <summary>
    /// Stateless: all members are static, and every call takes its state from the APISession passed
    /// in.
    /// </summary>
    public class CommunicationAPI
    {

        /// <summary>
        /// Serializes the model with indented formatting and the shared APITools.jsonSettings, then
        /// hands the text to the string overload, so both entry points send the same request for
        /// the same content.
        /// </summary>
        public static async Task<TxnRespWithNotificationId> CreateNotificationAsync(APISession ApiSession,JsonModels.CreateNotificationJson jGSTR)
        {
            string jsonPayload = JsonConvert.SerializeObject(jGSTR, Formatting.Indented, APITools.jsonSettings);

            return await CreateNotificationAsync(ApiSession, jsonPayload);

        }

        /// <summary>
        /// Sends the notification-creation request and pulls the notification ID out of the
        /// decrypted reply. IsSuccess is true only when the transaction starts, the response scan
        /// passes and the reply decrypts and parses; otherwise NotificationId stays empty.
        /// </summary>
        public static async Task<TxnRespWithNotificationId> CreateNotificationAsync(APISession ApiSession, string jsonPayload)
        {
            bool blnStatusFlag = false;

            string strStatusMsg = "Errors in CreateNotification";

            string APITitle = "Create Notification";

            // Action code sent in the request body and also recorded as the action in the
            // transaction log.
            string APIAction = "CCCREATE";

            string NotificationID = "";

            // Request envelope; action, hmac and data are filled in below and the whole object is
            // sent as the POST body.
            ReqPlWoSign saveGstr = new ReqPlWoSign();
            APITxnLogArgs APITxnLogArgsObj;

            // The transaction is opened first; its status code becomes the result status unless an
            // HTTP request is actually sent.
            TxnResp Respn = await ApiSession.StartAPITxn(false, false);
            System.Net.HttpStatusCode TxnstatusCode = Respn.RestResponseStatusCode;
            // Endpoint is derived by plain text substitution on the configured return URL: every
            // "0.3" becomes "1.0" and every "returns" becomes "ccapi", so a path ending in
            // /returns/0.3 turns into /ccapi/1.0. A URL containing neither substring is used
            // unchanged.
            string urlWithVer = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0").Replace("returns", "ccapi");
            // Assignment inside the condition: the flag both stores and tests the start outcome,
            // so the else branch logs with the flag already false.
            if (blnStatusFlag = Respn.IsSuccess)
            {
                RestClient client = new RestClient(urlWithVer);
                RestRequest request = new RestRequest(Method.POST);

                saveGstr.action = APIAction;


                // Headers come from the session and must be on the request before it executes.
                ApiSession.AddApiHeaders(request);

                // The JSON is UTF-8 encoded and then Base64-encoded twice; the HMAC and the AES
                // step below both work on this doubly encoded string, not on the raw JSON.
                jsonPayload = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));
                // The HMAC and the encryption use the same session key, SessionEK, from the login
                // details.
                saveGstr.hmac = TPCrypto.GetHMAC(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
                saveGstr.data = TPCrypto.AesEncryptBase64(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);

                request.AddBody(saveGstr);
                IRestResponse response = await client.ExecuteTaskAsync(request);
                // From here on, the HTTP status of the actual call replaces the one from
                // StartAPITxn.
                TxnstatusCode = response.StatusCode;
                // ScanAPIResponse decides whether the reply counts as success; when it does not,
                // this record is logged and returned unchanged.
                APITxnLogArgsObj = APITools.ScanAPIResponse(ApiSession.TxnID, "CommunicationAPI", string.Empty, APITitle, saveGstr.action, response);
                if (blnStatusFlag = APITxnLogArgsObj.IsSuccess)
                {
                    try
                    {
                        // The reply envelope holds an encrypted key (rek) and encrypted data: rek
                        // is decrypted with the session key, and the resulting key then decrypts
                        // data into plain JSON.
                        RespPlWoSign RespObj = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        string rek = TPCrypto.AesDecryptBase64(RespObj.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string plTxt = TPCrypto.AesDecryptData(RespObj.data, rek);
                        // Only notify_id is read from the decrypted reply; it is also passed into
                        // the log record below.
                        RespWithNotificationId notifyObj = JsonConvert.DeserializeObject<RespWithNotificationId>(plTxt);
                        NotificationID = notifyObj.notify_id;
                        strStatusMsg = "Notification Created Successfuly with Notification ID." + NotificationID;
                    }

                    catch 
                    {
                        // Any exception thrown while parsing or decrypting lands here and turns
                        // the call into a failure, even though the HTTP call and the scan passed.
                        blnStatusFlag = false;
                        strStatusMsg = Properties.Resources.DecryptionError;
                    }

                    // Rebuilds the log record with the final flag and message, replacing the one
                    // produced by ScanAPIResponse.
                    APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, saveGstr.action, blnStatusFlag, "CommunicationAPI", string.Empty, APITitle, strStatusMsg, NotificationID, string.Empty);
                }
            }
            else
            {
                // The transaction did not start, so no request is sent and the start outcome text
                // becomes the logged message.
                APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnStatusFlag, "CommunicationAPI", string.Empty, APITitle, Respn.TxnOutcome, string.Empty, string.Empty);
            }

            // Exactly one log entry is written per call, whichever branch ran.
            ApiSession.LogAPITxn(APITxnLogArgsObj);

            // TxnOutcome joins the error code and message with a space; for example, code E1 and
            // message Failed give "E1 Failed".
            return new TxnRespWithNotificationId()
            {
                IsSuccess = blnStatusFlag,
                NotificationId = NotificationID,
                TxnOutcome = APITxnLogArgsObj.ErrCode + " " + APITxnLogArgsObj.OutcomeMsg,
                ErrorCode = APITxnLogArgsObj.ErrCode,
                RestResponseStatusCode = TxnstatusCode
            };

        }

        

        /// <summary>
        /// Typed entry point for deletion; it serializes the model the same way as the create
        /// overload.
        /// </summary>
        public static async Task<TxnResp> DeleteNotificationAsync(APISession ApiSession, JsonModels.DeleteNotificationJson jGSTR)
        {
            string jsonPayload = JsonConvert.SerializeObject(jGSTR, Formatting.Indented, APITools.jsonSettings);

            return await DeleteNotificationAsync(ApiSession, jsonPayload);

        }

        /// <summary>
        /// Same request, decryption and logging flow as CreateNotificationAsync, using the
        /// CCDELNOTIF action. The decrypted reply is not parsed; it is appended verbatim to the
        /// success message.
        /// </summary>
        public static async Task<TxnResp> DeleteNotificationAsync(APISession ApiSession, string jsonPayload)
        {
            bool blnStatusFlag = false;

            string strStatusMsg = "Errors in CreateNotification";

            string APITitle = "Delete Notification";

            string APIAction = "CCDELNOTIF";

            ReqPlWoSign saveGstr = new ReqPlWoSign();
            APITxnLogArgs APITxnLogArgsObj;

            TxnResp Respn = await ApiSession.StartAPITxn(false, false);
            System.Net.HttpStatusCode TxnstatusCode = Respn.RestResponseStatusCode;
            string urlWithVer = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0").Replace("returns", "ccapi");
            if (blnStatusFlag = Respn.IsSuccess)
            {
                RestClient client = new RestClient(urlWithVer);
                RestRequest request = new RestRequest(Method.POST);

                saveGstr.action = APIAction;


                ApiSession.AddApiHeaders(request);

                jsonPayload = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));
                saveGstr.hmac = TPCrypto.GetHMAC(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
                saveGstr.data = TPCrypto.AesEncryptBase64(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);

                request.AddBody(saveGstr);
                IRestResponse response = await client.ExecuteTaskAsync(request);
                TxnstatusCode = response.StatusCode;
                APITxnLogArgsObj = APITools.ScanAPIResponse(ApiSession.TxnID, "CommunicationAPI", string.Empty, APITitle, saveGstr.action, response);
                if (blnStatusFlag = APITxnLogArgsObj.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign RespObj = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        string rek = TPCrypto.AesDecryptBase64(RespObj.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string plTxt = TPCrypto.AesDecryptData(RespObj.data, rek);

                        // The whole decrypted reply goes into the message, so the logged outcome
                        // grows with the size of the reply.
                        strStatusMsg = "Notification Deleted Successfuly with response :" + plTxt;
                    }

                    catch
                    {
                        blnStatusFlag = false;
                        strStatusMsg = Properties.Resources.DecryptionError;
                    }

                    APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, saveGstr.action, blnStatusFlag, "CommunicationAPI", string.Empty, APITitle, strStatusMsg, string.Empty, string.Empty);
                }
            }
            else
            {
                APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnStatusFlag, "CommunicationAPI", string.Empty, APITitle, Respn.TxnOutcome, string.Empty, string.Empty);
            }

            ApiSession.LogAPITxn(APITxnLogArgsObj);

            return new TxnResp()
            {
                IsSuccess = blnStatusFlag,
                TxnOutcome = APITxnLogArgsObj.ErrCode + " " + APITxnLogArgsObj.OutcomeMsg,
                ErrorCode = APITxnLogArgsObj.ErrCode,
                RestResponseStatusCode = TxnstatusCode
            };

        }
        
        /// <summary>
        /// Typed entry point for replies; it serializes the model the same way as the create
        /// overload.
        /// </summary>
        public static async Task<TxnResp> ReplyNotificationAsync(APISession ApiSession, JsonModels.ReplyNotificationJson jGSTR)
        {
            string jsonPayload = JsonConvert.SerializeObject(jGSTR, Formatting.Indented, APITools.jsonSettings);

            return await ReplyNotificationAsync(ApiSession, jsonPayload);

        }

        /// <summary>
        /// Same flow as DeleteNotificationAsync, but with the CCREPLYNOTIF action and a
        /// reply-specific success message.
        /// </summary>
        public static async Task<TxnResp> ReplyNotificationAsync(APISession ApiSession, string jsonPayload)
        {
            bool blnStatusFlag = false;

            string strStatusMsg = "Errors in CreateNotification";

            string APITitle = "Reply Notification";

            string APIAction = "CCREPLYNOTIF";

            ReqPlWoSign saveGstr = new ReqPlWoSign();
            APITxnLogArgs APITxnLogArgsObj;

            TxnResp Respn = await ApiSession.StartAPITxn(false, false);
            System.Net.HttpStatusCode TxnstatusCode = Respn.RestResponseStatusCode;
            string urlWithVer = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0").Replace("returns", "ccapi");
            if (blnStatusFlag = Respn.IsSuccess)
            {
                RestClient client = new RestClient(urlWithVer);
                RestRequest request = new RestRequest(Method.POST);

                saveGstr.action = APIAction;


                ApiSession.AddApiHeaders(request);

                jsonPayload = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));
                saveGstr.hmac = TPCrypto.GetHMAC(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
                saveGstr.data = TPCrypto.AesEncryptBase64(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);

                request.AddBody(saveGstr);
                IRestResponse response = await client.ExecuteTaskAsync(request);
                TxnstatusCode = response.StatusCode;
                APITxnLogArgsObj = APITools.ScanAPIResponse(ApiSession.TxnID, "CommunicationAPI", string.Empty, APITitle, saveGstr.action, response);
                if (blnStatusFlag = APITxnLogArgsObj.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign RespObj = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        string rek = TPCrypto.AesDecryptBase64(RespObj.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string plTxt = TPCrypto.AesDecryptData(RespObj.data, rek);

                        strStatusMsg = "Notification Reply Successful with response :" + plTxt;
                    }

                    catch
                    {
                        blnStatusFlag = false;
                        strStatusMsg = Properties.Resources.DecryptionError;
                    }

                    APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, saveGstr.action, blnStatusFlag, "CommunicationAPI", string.Empty, APITitle, strStatusMsg, string.Empty, string.Empty);
                }
            }
            else
            {
                APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnStatusFlag, "CommunicationAPI", string.Empty, APITitle, Respn.TxnOutcome, string.Empty, string.Empty);
            }

            ApiSession.LogAPITxn(APITxnLogArgsObj);

            return new TxnResp()
            {
                IsSuccess = blnStatusFlag,
                TxnOutcome = APITxnLogArgsObj.ErrCode + " " + APITxnLogArgsObj.OutcomeMsg,
                ErrorCode = APITxnLogArgsObj.ErrCode,
                RestResponseStatusCode = TxnstatusCode
            };

        }

        /// <summary>
        /// Fetches notifications for the given Gstin over a date range with a GET request and
        /// returns the decrypted reply parsed into GetAllNotificationJson. RespObj is null unless
        /// the start, the scan and the parse all succeed. It can also save the decrypted JSON to
        /// disk before parsing.
        /// </summary>
        public static async Task<TxnRespWithObj<GetAllNotificationJson>> GetAllNotificationsAsync(APISession ApiSession,
                                           string Gstin, DateTime FromDate,DateTime ToDate, string CounterPartyType,
                                           bool LogResponseJson = false, string LogFileName = "")
        {
            bool blnStatusFlag = false;
            // TokenNo and EstTime are never assigned in this method; they stay empty in both the
            // log record and the result.
            string TokenNo = "";
            string EstTime = "";

            string APIAction = "CCRECNOTIF";
            
            GetAllNotificationJson getAllNotificationJSonobj = null;

            TxnResp Respn = await ApiSession.StartAPITxn(false, false);
            System.Net.HttpStatusCode TxnstatusCode = Respn.RestResponseStatusCode;

            APITxnLogArgs APITxnLogArgsObj;
            if (blnStatusFlag = Respn.IsSuccess)
            {
                // Same URL substitution as the POST calls.
                RestClient client = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0").Replace("returns", "ccapi"));

                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);

                request.AddParameter("gstin", Gstin, ParameterType.QueryString);
                // Dates are sent as text in yyyy-MM-dd HH:mm:ss form on a 24-hour clock; the
                // DateTime Kind is not converted, so local and UTC values are formatted as they
                // stand.
                request.AddParameter("from_dt", FromDate.ToString("yyyy-MM-dd HH:mm:ss"), ParameterType.QueryString);
                request.AddParameter("to_dt", ToDate.ToString("yyyy-MM-dd HH:mm:ss"), ParameterType.QueryString);
                // cptype is left out only when CounterPartyType is exactly the empty string.
                if (CounterPartyType != "")
                {
                    request.AddParameter("cptype", CounterPartyType, ParameterType.QueryString);
                }
                
                IRestResponse response = await client.ExecuteTaskAsync(request);
                TxnstatusCode = response.StatusCode;

                APITxnLogArgsObj = APITools.ScanAPIResponse(ApiSession.TxnID, "CommunicationAPI", string.Empty, "Get All Notification", APIAction, response);
                if (blnStatusFlag = APITxnLogArgsObj.IsSuccess)
                {
                    string RespMsg;
                    try
                    {
                        var ReseponseModel = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        var rek = TPCrypto.AesDecryptBase64(ReseponseModel.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var plTxt = TPCrypto.AesDecryptData(ReseponseModel.data, rek);

                        // Saving happens before parsing, so the decrypted JSON is kept even when
                        // it later fails to parse.
                        if (LogResponseJson)
                        {
                            if(!string.IsNullOrEmpty(LogFileName))
                            {
                                // Write failures for a caller-given file are swallowed and do not
                                // affect the result.
                                try { File.WriteAllText(LogFileName, plTxt); } catch { }
                            }
                            else
                            {
                                // Without a file name, the JSON goes under DownloadData_Json in
                                // the application base directory, which is created on first use;
                                // the file name joins TxnID, Gstin, the action code and a
                                // timestamp with underscores. Errors on this path are not caught
                                // locally, so they fall into the catch below and mark the call as
                                // failed with the decryption error message.
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }

                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + Gstin + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", plTxt);
                            }
                        }
                        // Deserialized with the shared jsonSettings, the same settings used to
                        // serialize outgoing payloads.
                        getAllNotificationJSonobj = JsonConvert.DeserializeObject<GetAllNotificationJson>(plTxt, APITools.jsonSettings);
                        RespMsg = "Get All Notifications Successful.";
                    }
                    catch
                    {
                        // Also reached when parsing fails, in which case getAllNotificationJSonobj
                        // stays null.
                        blnStatusFlag = false;
                        RespMsg = Properties.Resources.DecryptionError;
                    }

                    APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnStatusFlag, "CommunicationAPI", string.Empty, "Get All Notification", RespMsg, TokenNo, EstTime);
                }
            }
            else
            {
                APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnStatusFlag, "CommunicationAPI", string.Empty, "Get All Notification", Respn.TxnOutcome, string.Empty, string.Empty);
            }

            ApiSession.LogAPITxn(APITxnLogArgsObj);

            return new TxnRespWithObj<GetAllNotificationJson>
            {
                IsSuccess = blnStatusFlag,
                TxnOutcome = APITxnLogArgsObj.ErrCode + " " + APITxnLogArgsObj.OutcomeMsg,
                RespObj = getAllNotificationJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = APITxnLogArgsObj.ErrCode,
                RestResponseStatusCode = TxnstatusCode
            };
        
        }

        /// <summary>
        /// Fetches one notification by ID and parses it into GetNotificationByIdJson, following the
        /// same start, scan, decrypt, optional save and log sequence as GetAllNotificationsAsync.
        /// </summary>
        public static async Task<TxnRespWithObj<GetNotificationByIdJson>> GetNotificationByIdAsync(APISession ApiSession,
                                   string NotificationID, bool LogResponseJson = false, string LogFileName = "")
        {
            bool blnStatusFlag = false;
            string TokenNo = "";
            string EstTime = "";

            string APIAction = "CCGETNOTIF";

            GetNotificationByIdJson getNotificationByIdJSonobj = null;

            TxnResp Respn = await ApiSession.StartAPITxn(false, false);
            System.Net.HttpStatusCode TxnstatusCode = Respn.RestResponseStatusCode;

            APITxnLogArgs APITxnLogArgsObj;
            if (blnStatusFlag = Respn.IsSuccess)
            {
                RestClient client = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0").Replace("returns", "ccapi"));

                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);

                // NotificationID is sent unchanged as the notify_id query parameter.
                request.AddParameter("notify_id", NotificationID, ParameterType.QueryString);
               
                IRestResponse response = await client.ExecuteTaskAsync(request);
                TxnstatusCode = response.StatusCode;

                APITxnLogArgsObj = APITools.ScanAPIResponse(ApiSession.TxnID, "CommunicationAPI", string.Empty, "Get All Notification", APIAction, response);
                if (blnStatusFlag = APITxnLogArgsObj.IsSuccess)
                {
                    string RespMsg;
                    try
                    {
                        var ReseponseModel = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        var rek = TPCrypto.AesDecryptBase64(ReseponseModel.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var plTxt = TPCrypto.AesDecryptData(ReseponseModel.data, rek);

                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                try { File.WriteAllText(LogFileName, plTxt); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }

                                // This default file name has no Gstin segment: it holds only
                                // TxnID, the action code and a timestamp.
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", plTxt);
                            }
                        }
                        getNotificationByIdJSonobj = JsonConvert.DeserializeObject<GetNotificationByIdJson>(plTxt, APITools.jsonSettings);
                        RespMsg = "Get All Notifications Successful.";
                    }
                    catch
                    {
                        blnStatusFlag = false;
                        RespMsg = Properties.Resources.DecryptionError;
                    }

                    APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnStatusFlag, "CommunicationAPI", string.Empty, "Get All Notification", RespMsg, TokenNo, EstTime);
                }
            }
            else
            {
                APITxnLogArgsObj = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnStatusFlag, "CommunicationAPI", string.Empty, "Get All Notification", Respn.TxnOutcome, string.Empty, string.Empty);
            }

            ApiSession.LogAPITxn(APITxnLogArgsObj);

            return new TxnRespWithObj<GetNotificationByIdJson>
            {
                IsSuccess = blnStatusFlag,
                TxnOutcome = APITxnLogArgsObj.ErrCode + " " + APITxnLogArgsObj.OutcomeMsg,
                RespObj = getNotificationByIdJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = APITxnLogArgsObj.ErrCode,
                RestResponseStatusCode = TxnstatusCode
            };
        }

    }

}
