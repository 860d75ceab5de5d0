/*
 * Sends DRC-01B return-compliance requests to the "rtncomp" endpoint of the return API: it saves a
 * reply payload, lists compliance items, fetches one summary by reference, and files a payload
 * through the shared filing routine. Each network method starts a transaction on the shared
 * APISession, builds a RestSharp request with the session's headers, sends it and scans the
 * response into log arguments. A successful reply is an envelope whose rek is decrypted with
 * SessionEK to give the key that decrypts its data. Every method logs one transaction through
 * LogAPITxn at its FinalStep label and returns a success flag with an error code and message;
 * request or reply JSON can also be written to files under the application base directory.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using static EvviTo.JsonModels.ReturnComplianceDRC01BJsonModel;

namespace EvviTo.API
{
    public partial class ReturnComplianceAPI
    {
        /// <summary>
        /// Form code used in four places: the folder prefix for logged requests, the userrole and
        /// rtn_typ headers, the lowercased URL segment "rtncomp", and the form number in every
        /// transaction log.
        /// </summary>
        private static string FormNo = "RTNCOMP";

        /// <summary>
        /// Serializes the typed reply and hands the text to the string overload, so any file
        /// written here holds exactly the JSON that is then encoded and encrypted.
        /// </summary>
        public static async Task<TxnResp> SaveDRC01BAsync(APISession ApiSession, string returnPeriod, ReplyToReturnComplianceJson jDrc01BPartB, bool LogJsonFile = false)
        {
            string jreplyJSon = Newtonsoft.Json.JsonConvert.SerializeObject(jDrc01BPartB, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
            if (LogJsonFile == true)
            {
                    // Files go to BaseDirectory + "RTNCOMP_Json\" and are named
                    // GSTIN_period_timestamp.json, with the timestamp in ddMMyyyy_hhmmss form; the
                    // folder is created on first use.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json");
                    }
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jreplyJSon);
            }

            return await SaveDRC01BAsync(ApiSession, returnPeriod, jreplyJSon);
        }

        /// <summary>
        /// Sends an already serialized payload as a PUT. The result is true only if the transaction
        /// starts, the response scan passes and the reply envelope decrypts.
        /// </summary>
        public static async Task<TxnResp> SaveDRC01BAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            bool IsSuccess = false;
            string OutcomeMessage = "Errors in " + FormNo + " Upload.";
            string APITitle = "Save " + FormNo + " data";
            // Action code that goes into the request body and into the log arguments.
            string APIAction = "SAVERTNCOMP";

            // Request envelope: it carries the action, an HMAC and the encrypted data, and no
            // signature.
            ReqPlWoSign saveGstr = new ReqPlWoSign();

            if (IsSuccess == false)
            {
                ApiSession.ReturnPeriod = returnPeriod;
            }

            // If the transaction cannot start, the request is never built; the start failure's
            // message is logged and returned through FinalStep.
            TxnResp txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs ApiTxnLogArgs;
            // Every "0.3" in the configured return URL becomes "1.0" before "/rtncomp" is
            // appended, so a base ending in "v0.3" is called as "v1.0/rtncomp".
            string returnBaseURL = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0") + "/" + FormNo.ToLower();
            if (txnResp.IsSuccess)
            { }
            else
            {
                // Both paths assign ApiTxnLogArgs before FinalStep, which the logging and return
                // after the label depend on.
                ApiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, returnPeriod, APITitle, txnResp.TxnOutcome, "", "");
                goto FinalStep;
            }

            RestClient restClient = new RestClient(returnBaseURL);

            RestRequest restRequest = new RestRequest(Method.PUT);
            saveGstr.action = APIAction;

            // Session headers are added first, then the API version and the two form headers,
            // which both carry FormNo.
            ApiSession.AddApiHeaders(restRequest);
            restRequest.AddHeader("api_version", "1.0");
            restRequest.AddHeader("userrole", FormNo);
            restRequest.AddHeader("rtn_typ", FormNo);

            // The payload is Base64-encoded twice over UTF-8. For "{}" the first pass gives "e30="
            // and the second gives "ZTMwPQ==". The HMAC and the AES step on the next lines must
            // both take this same encoded string.
            jsonPayload = Convert.ToBase64String((Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload)))));
            // HMAC and encryption both use the session key SessionEK, so the session has to hold a
            // valid key at this point.
            saveGstr.hmac = TPCrypto.GetHMAC(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
            saveGstr.data = TPCrypto.AesEncryptBase64(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
            string jsonReqBody = Newtonsoft.Json.JsonConvert.SerializeObject(saveGstr);
            // RestSharp serializes the envelope object as the request body.
            restRequest.AddBody(saveGstr);

            IRestResponse restResponse = await restClient.ExecuteTaskAsync(restRequest);
            // ScanAPIResponse turns the HTTP response into log arguments, including the IsSuccess
            // flag that the next step tests.
            ApiTxnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, returnPeriod, APITitle, saveGstr.action, restResponse);

            // The assignment copies the scan result into IsSuccess and tests it in one step. When
            // the scan fails, its log arguments are what get logged and returned.
            if (IsSuccess = ApiTxnLogArgs.IsSuccess)
            {
                try
                {
                    // Two-stage decryption: rek is decrypted with SessionEK to recover the reply
                    // key, and that key decrypts data. Any exception in the parse or in either
                    // step sends control to the catch block.
                    RespPlWoSign restResp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sek_decrypted = TPCrypto.AesDecryptBase64(restResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string jsonReplyDecrypted = TPCrypto.AesDecryptData(restResp.data, sek_decrypted);

                    // The success message is set only after both decryptions have run without
                    // throwing.
                    OutcomeMessage = "Save DRC-01B Successful.";

                }
                catch (Exception ex)
                {
                    // A failed parse or decryption turns an accepted HTTP call into an overall
                    // failure with the resource's decryption-error text.
                    IsSuccess = false;
                    OutcomeMessage = EvviTo.API.Properties.Resources.DecryptionError;
                }

                // Replaces the scan's log arguments with ones that carry the final flag and
                // message.
                ApiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, saveGstr.action, IsSuccess, FormNo, returnPeriod, APITitle, OutcomeMessage, "", "");
            }


        // Single exit: every path logs exactly one transaction. The returned outcome joins the
        // error code and the message with a space.
        FinalStep:

            ApiSession.LogAPITxn(ApiTxnLogArgs);

            return new TxnResp()
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiTxnLogArgs.ErrCode + " " + ApiTxnLogArgs.OutcomeMsg
            };
        }

        /// <summary>
        /// Lists compliance items for a GSTIN as a GET. Period, status, reference ID and form type
        /// are optional filters. RespObj holds the parsed list only after a successful decrypt and
        /// parse.
        /// </summary>
        public static async Task<TxnRespWithObj<ReturnComplianceListJson>> GetReturnComplianceList(APISession ApiSession, string APITitle,
            string Gstin, string Period, string FormType, string ReferenceID = "", string status = "", bool LogResponseJson = false, string LogFileName="")
        {
            bool isSuccess = false;
            string APIAction = "RTNCOMPLIST";

            ReturnComplianceListJson restRespobj = null;

            TxnResp txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs apiTxnLogArgs;
            // Starts with the start-transaction status code, so a failure that happens before any
            // request still reports a status.
            HttpStatusCode restResponseStatusCode = txnResp.RestResponseStatusCode;
            if (txnResp.IsSuccess)
            { }
            else
            {
                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, txnResp.TxnOutcome, "", "");
                goto FinalStep;
            }

            RestClient restClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0") + "/" + FormNo.ToLower());
            RestRequest restRequest = new RestRequest(Method.GET);

            ApiSession.AddApiHeaders(restRequest);
            restRequest.AddParameter("action", APIAction, ParameterType.QueryString);
            restRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
            // An empty string leaves a filter out of the query string. Unlike the other two calls,
            // this one does not set ApiSession.ReturnPeriod.
            if (Period != "")
            {
                restRequest.AddParameter("rtnprd", Period, ParameterType.QueryString);
            }
            if (status != "")
            {
                restRequest.AddParameter("status", status, ParameterType.QueryString);
            }
            if (ReferenceID != "")
            {
                restRequest.AddParameter("refid", ReferenceID, ParameterType.QueryString);
            }
            if (FormType != "")
            {
                restRequest.AddParameter("frmtyp", FormType, ParameterType.QueryString);
            }

            IRestResponse restResponse = await restClient.ExecuteTaskAsync(restRequest);
            restResponseStatusCode = restResponse.StatusCode;
            apiTxnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);

            if (isSuccess = apiTxnLogArgs.IsSuccess)
            {
                string OutcomeMessage;
                try
                {
                    RespPlWoSign restResp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sek_decrypted = TPCrypto.AesDecryptBase64(restResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string jsonReplyDecrypted = TPCrypto.AesDecryptData(restResp.data, sek_decrypted);

                    // With logging on, an explicit LogFileName is written and any write error is
                    // ignored. Otherwise the file goes to DownloadData_Json and is named from the
                    // transaction ID, form, GSTIN, action, period and timestamp.
                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName))
                        {
                            try { File.WriteAllText(LogFileName, jsonReplyDecrypted); } catch { }
                        }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            // This write is outside the inner try, so an exception from it reaches
                            // the outer catch. That catch marks the call failed with the
                            // decryption-error message.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonReplyDecrypted);
                        }
                    }
                    try
                    {
                        // If the decrypted text does not deserialize, restRespobj stays null while
                        // the call is still reported as successful.
                        restRespobj = JsonConvert.DeserializeObject<ReturnComplianceListJson>(jsonReplyDecrypted, APITools.jsonSettings);
                    }
                    catch (Exception ex)
                    {
                    }
                    OutcomeMessage = "Downloaded Return Compliance List Successful.";
                }
                catch (Exception ex)
                {
                    isSuccess = false;
                    OutcomeMessage = EvviTo.API.Properties.Resources.DecryptionError;
                }

                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, OutcomeMessage, "", "");
            }

        FinalStep:

            ApiSession.LogAPITxn(apiTxnLogArgs);

            return new TxnRespWithObj<ReturnComplianceListJson>()
            {
                IsSuccess = isSuccess,
                TxnOutcome = apiTxnLogArgs.ErrCode + " " + apiTxnLogArgs.OutcomeMsg,
                RespObj = restRespobj,
                ErrorCode = apiTxnLogArgs.ErrCode,
                RestResponseStatusCode = restResponseStatusCode
            };
        }

        /// <summary>
        /// Fetches one summary as a GET; the reference ID is always sent as refid, even when it is
        /// empty. The period is used for the session and the log, not for the query.
        /// </summary>
        public static async Task<TxnRespWithObj<ReturnComplianceSummaryJson>> GetReturnComplianceSummaryDRC01B(APISession ApiSession, string APITitle,
            string Gstin, string Period,  string ReferenceID, bool LogResponseJson = false, string LogFileName="")
        {
            bool isSuccess = false;
            string APIAction = "RTNCOMP";

            ReturnComplianceSummaryJson restRespobj = null;

            // The period is stored on the shared session before StartAPITxn runs, as the save
            // method also does.
            ApiSession.ReturnPeriod = Period;

            TxnResp txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs apiTxnLogArgs;
            HttpStatusCode restResponseStatusCode = txnResp.RestResponseStatusCode;
            if (txnResp.IsSuccess)
            { }
            else
            {
                // Unlike the list call, the log arguments here carry ReferenceID, so the logged
                // transaction can be matched to the summary requested.
                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, txnResp.TxnOutcome, ReferenceID, "");
                goto FinalStep;
            }

            RestClient restClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0") + "/" + FormNo.ToLower());
            RestRequest restRequest = new RestRequest(Method.GET);

            ApiSession.AddApiHeaders(restRequest);
            restRequest.AddParameter("action", APIAction, ParameterType.QueryString);
            restRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
            restRequest.AddParameter("refid", ReferenceID, ParameterType.QueryString);

            IRestResponse restResponse = await restClient.ExecuteTaskAsync(restRequest);
            restResponseStatusCode = restResponse.StatusCode;
            apiTxnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);

            if (isSuccess = apiTxnLogArgs.IsSuccess)
            {
                string OutcomeMessage;
                try
                {
                    RespPlWoSign restResp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sek_decrypted = TPCrypto.AesDecryptBase64(restResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string jsonReplyDecrypted = TPCrypto.AesDecryptData(restResp.data, sek_decrypted);

                    // Logging rules match the list method, including an explicit file whose write
                    // errors are ignored and a default-folder write whose exception fails the
                    // call.
                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName))
                        {
                            try { File.WriteAllText(LogFileName, jsonReplyDecrypted); } catch { }
                        }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonReplyDecrypted);
                        }
                    }
                    try
                    {
                        // A parse failure leaves RespObj null while the outcome can still be a
                        // success.
                        restRespobj = JsonConvert.DeserializeObject<ReturnComplianceSummaryJson>(jsonReplyDecrypted, APITools.jsonSettings);
                    }
                    catch (Exception ex)
                    {
                    }
                    OutcomeMessage = "Downloaded Return Compliance Summary Successful.";
                }
                catch (Exception ex)
                {
                    isSuccess = false;
                    OutcomeMessage = EvviTo.API.Properties.Resources.DecryptionError;
                }

                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, OutcomeMessage, ReferenceID, "");
            }

        FinalStep:

            ApiSession.LogAPITxn(apiTxnLogArgs);

            return new TxnRespWithObj<ReturnComplianceSummaryJson>()
            {
                IsSuccess = isSuccess,
                TxnOutcome = apiTxnLogArgs.ErrCode + " " + apiTxnLogArgs.OutcomeMsg,
                RespObj = restRespobj,
                ErrorCode = apiTxnLogArgs.ErrCode,
                RestResponseStatusCode = restResponseStatusCode
            };
        }

        /// <summary>
        /// Delegates filing to SharedAPI.FileReturnAsync, passing FormNo and FileReturnCompliance
        /// as its type argument. The request log flag and the EVC OTP are passed on as given.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileDrc01BWithPayloadAsync(APISession ApiSession, string RetPeriod, string Drc01BFilePayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            TxnRespWithRefAck txnResponse = await EvviTo.API.SharedAPI.FileReturnAsync<FileReturnCompliance>(ApiSession, FormNo, RetPeriod, Drc01BFilePayload, SignType, SignID, LogJsonFile, EvcOTP);
            return txnResponse;
        }

        /// <summary>
        /// A five-argument call binds to this overload rather than the one above, because C#
        /// prefers the candidate that needs no default arguments. It files with logging off and an
        /// empty OTP.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileDrc01BWithPayloadAsync(APISession ApiSession, string RetPeriod, string Drc01BFilePayload, string SignType, string SignID)
        {
            TxnRespWithRefAck txnResponse = await EvviTo.API.SharedAPI.FileReturnAsync<FileReturnCompliance>(ApiSession, FormNo, RetPeriod, Drc01BFilePayload, SignType, SignID, false, "");
            return txnResponse;
        }
    }
}
