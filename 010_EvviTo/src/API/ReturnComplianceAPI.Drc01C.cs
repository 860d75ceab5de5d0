/*
 * Implements the DRC-01C calls of the return-compliance API. The save encrypts the reply JSON and
 * sends it with PUT, the list and summary fetches use GET and decrypt the portal's answer, and
 * filing is handed to SharedAPI.FileReturnAsync. The three network methods each open a transaction
 * with ApiSession.StartAPITxn and build the URL from UrlReturn, with every "0.3" turned into "1.0"
 * and the lowercased FormNo appended. They then add the session headers, let
 * APITools.ScanAPIResponse judge the reply, and decrypt its {rek, data} with the session EK. They
 * end at a FinalStep label, where LogAPITxn records the outcome before the result object is built.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using static EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel;

namespace EvviTo.API
{
    public partial class ReturnComplianceAPI
    {
        /// <summary>
        /// DRC-01C counterpart of the DRC-01B save. It writes into the same RTNCOMP_Json folder
        /// with the same name pattern, so a 01B and a 01C save for the same GSTIN and period within
        /// one second overwrite each other.
        /// </summary>
        public static async Task<TxnResp> SaveDRC01CAsync(APISession ApiSession, string returnPeriod, ReplyToReturnComplianceDrc01CJson jDrc01CPartB, bool LogJsonFile = false)
        {
            // This indented text is what the string overload encodes, so the HMAC and the
            // ciphertext are computed over exactly these characters, including their whitespace.
            string jreplyJSon = Newtonsoft.Json.JsonConvert.SerializeObject(jDrc01CPartB, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
            if (LogJsonFile == true)
            {
                // The folder is FormNo followed by "_Json" under the program's base directory, and
                // it is created on first use.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json");
                }
                // The write is not inside a try, so a file-system failure throws here before any
                // request is sent.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jreplyJSon);
            }

            // The file is written before the network call, so it exists even when the save later
            // fails.
            return await SaveDRC01CAsync(ApiSession, returnPeriod, jreplyJSon);
        }

        /// <summary>
        /// Uses the same SAVERTNCOMP action and headers as DRC-01B. The form is told apart only by
        /// the payload contents. Unlike the 01B version, it also returns ErrorCode and the HTTP
        /// status.
        /// </summary>
        public static async Task<TxnResp> SaveDRC01CAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            // Starting at false makes a failed StartAPITxn report failure, because that path jumps
            // past every place that sets IsSuccess.
            bool IsSuccess = false;
            string OutcomeMessage = "Errors in " + FormNo + " Upload.";
            string APITitle = "Save " + FormNo + " data";
            string APIAction = "SAVERTNCOMP";

            ReqPlWoSign saveGstr = new ReqPlWoSign();

            if (IsSuccess == false)
            {
                // The period is put on the session before StartAPITxn opens the transaction.
                ApiSession.ReturnPeriod = returnPeriod;
            }

            // If the request is never sent, the status code of this start result is what the
            // caller gets back.
            TxnResp txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs ApiTxnLogArgs;
            // Holds the session-start status until the request runs and replaces it.
            System.Net.HttpStatusCode restResponseStatusCode = txnResp.RestResponseStatusCode;
            // For example, a UrlReturn ending in "/0.3/returns" becomes ".../1.0/returns/"
            // followed by the lowercased FormNo; every "0.3" in the string is replaced, not only
            // the version segment.
            string returnBaseURL = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "1.0") + "/" + FormNo.ToLower();
            // The empty branch lets success fall through to the request, while failure logs the
            // start outcome and skips all network work.
            if (txnResp.IsSuccess)
            { }
            else
            {
                // A start failure carries the session's own TxnOutcome, and both reference fields
                // of the log are empty.
                ApiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, returnPeriod, APITitle, txnResp.TxnOutcome, "", "");
                goto FinalStep;
            }
            RestClient restClient = new RestClient(returnBaseURL);

            RestRequest restRequest = new RestRequest(Method.PUT);
            saveGstr.action = APIAction;

            ApiSession.AddApiHeaders(restRequest);
            // These headers are added after AddApiHeaders, so they sit alongside the session
            // headers; userrole and rtn_typ both carry FormNo.
            restRequest.AddHeader("api_version", "1.0");
            restRequest.AddHeader("userrole", FormNo);
            restRequest.AddHeader("rtn_typ", FormNo);

            // Same double base64 encoding as the DRC-01B save. The HMAC and the ciphertext below
            // depend on this exact string.
            jsonPayload = Convert.ToBase64String((Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload)))));
            // The HMAC and the data field use the same encoded string and the same session EK, so
            // they must be computed after the re-encoding above.
            saveGstr.hmac = TPCrypto.GetHMAC(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
            saveGstr.data = TPCrypto.AesEncryptBase64(jsonPayload, ApiSession.ApiLoginDetails.SessionEK);
            string jsonReqBody = Newtonsoft.Json.JsonConvert.SerializeObject(saveGstr);
            // The body is the envelope {action, hmac, data}; the plain JSON itself is never sent.
            restRequest.AddBody(saveGstr);

            IRestResponse restResponse = await restClient.ExecuteTaskAsync(restRequest);
            // From here on, the reply's status code replaces the one from the session start.
            restResponseStatusCode = restResponse.StatusCode;
            // ScanAPIResponse decides success and supplies ErrCode and OutcomeMsg; for a rejected
            // reply, this is what the caller sees.
            ApiTxnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, returnPeriod, APITitle, saveGstr.action, restResponse);

            // This assignment sets IsSuccess. A later decryption failure turns it false.
            if (IsSuccess = ApiTxnLogArgs.IsSuccess)
            {
                try
                {
                    // The envelope is parsed, rek is decrypted with the session EK, and that
                    // result is the key for data; any step that throws lands in the catch below.
                    RespPlWoSign restResp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sek_decrypted = TPCrypto.AesDecryptBase64(restResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string jsonReplyDecrypted = TPCrypto.AesDecryptData(restResp.data, sek_decrypted);

                    // This success text is reached only when the whole decryption chain completed.
                    OutcomeMessage = "Save DRC-01C Successful.";

                }
                catch (Exception ex)
                {
                    IsSuccess = false;
                    OutcomeMessage = EvviTo.API.Properties.Resources.DecryptionError;
                }

                // These log arguments replace the scan result, so a successful save reports this
                // OutcomeMessage with the ErrCode produced by SetAPITxnLogArgs.
                ApiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, saveGstr.action, IsSuccess, FormNo, returnPeriod, APITitle, OutcomeMessage, "", "");
            }


        // This label is reached both from the start-failure jump and after the reply was handled;
        // ApiTxnLogArgs is assigned on both routes.
        FinalStep:

            ApiSession.LogAPITxn(ApiTxnLogArgs);

            // TxnOutcome joins ErrCode and the message with a space, so an empty ErrCode leaves
            // the text starting with a space.
            return new TxnResp()
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ApiTxnLogArgs.ErrCode + " " + ApiTxnLogArgs.OutcomeMsg,
                ErrorCode = ApiTxnLogArgs.ErrCode,
                RestResponseStatusCode = restResponseStatusCode
            };
        }

        /// <summary>
        /// Uses the same RTNCOMPLIST action as the DRC-01B list but deserialises into the DRC-01C
        /// model. The type name is fully qualified because both model namespaces define
        /// ReturnComplianceListJson.
        /// </summary>
        public static async Task<TxnRespWithObj<EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceListJson>> GetDRC01CReturnComplianceList(APISession ApiSession, string APITitle,
            string Gstin, string Period, string FormType, string ReferenceID = "", string status = "", bool LogResponseJson = false, string LogFileName = "")
        {
            // This stays false until the reply scan succeeds, so a start failure returns false
            // with a null RespObj.
            bool isSuccess = false;
            string APIAction = "RTNCOMPLIST";

            // This stays null unless the decrypted JSON parses into the DRC-01C list model.
            EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceListJson restRespobj = null;

            // Unlike the summary, this method does not set ApiSession.ReturnPeriod first, so the
            // transaction opens with whatever period the session already holds.
            TxnResp txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs apiTxnLogArgs;
            System.Net.HttpStatusCode restResponseStatusCode = txnResp.RestResponseStatusCode;
            if (txnResp.IsSuccess)
            { }
            else
            {
                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, txnResp.TxnOutcome, "", "");
                goto FinalStep;
            }

            // The address is the same as the save's: UrlReturn with "0.3" replaced by "1.0", then
            // "/" and the lowercased FormNo.
            RestClient restClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0") + "/" + FormNo.ToLower());
            RestRequest restRequest = new RestRequest(Method.GET);

            ApiSession.AddApiHeaders(restRequest);
            // action and gstin are sent on every request; the optional filters follow.
            restRequest.AddParameter("action", APIAction, ParameterType.QueryString);
            restRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
            // Each filter is added only when it is not exactly "". A null value is still added.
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
            // The reply's status code is what the caller receives, even when decryption later
            // fails.
            restResponseStatusCode = restResponse.StatusCode;
            // A rejected reply leaves isSuccess false and skips decryption, so the scan's outcome
            // is what gets logged.
            apiTxnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);

            if (isSuccess = apiTxnLogArgs.IsSuccess)
            {
                string OutcomeMessage;
                try
                {
                    // Decryption is two steps: rek is decrypted with the session EK, and its
                    // result decrypts data into the reply JSON.
                    RespPlWoSign restResp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sek_decrypted = TPCrypto.AesDecryptBase64(restResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string jsonReplyDecrypted = TPCrypto.AesDecryptData(restResp.data, sek_decrypted);

                    // LogFileName, when given, is overwritten on every call. The default name
                    // includes the transaction ID to keep files apart.
                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName))
                        {
                            // A write failure on a caller-given path is ignored, but the
                            // default-path write below is unguarded; its failure falls to the
                            // outer catch and is reported as a decryption error.
                            try { File.WriteAllText(LogFileName, jsonReplyDecrypted); } catch { }
                        }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            // Default name: transaction ID, FormNo, GSTIN, action, period and a
                            // timestamp, joined by underscores, in DownloadData_Json under the
                            // base directory.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonReplyDecrypted);
                        }
                    }
                    // A parse failure is swallowed, leaving RespObj null on an otherwise
                    // successful result.
                    try
                    {
                        restRespobj = JsonConvert.DeserializeObject<EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceListJson>(jsonReplyDecrypted, APITools.jsonSettings);
                    }
                    catch (Exception ex)
                    {
                    }
                    // This success message is set even when the model parse above failed.
                    OutcomeMessage = "Downloaded Return Compliance List Successful.";
                }
                catch (Exception ex)
                {
                    // A decryption failure here turns the overall result into a failure.
                    isSuccess = false;
                    OutcomeMessage = EvviTo.API.Properties.Resources.DecryptionError;
                }

                // The outcome replaces the scan result; the reference fields are left empty for
                // the list.
                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, OutcomeMessage, "", "");
            }

        FinalStep:

            ApiSession.LogAPITxn(apiTxnLogArgs);

            // RespObj may be null on success, so callers check it as well as IsSuccess.
            return new TxnRespWithObj<EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceListJson>()
            {
                IsSuccess = isSuccess,
                TxnOutcome = apiTxnLogArgs.ErrCode + " " + apiTxnLogArgs.OutcomeMsg,
                RespObj = restRespobj,
                ErrorCode = apiTxnLogArgs.ErrCode,
                RestResponseStatusCode = restResponseStatusCode
            };
        }

        /// <summary>
        /// Fetches the DRC-01C summary with its own SUMDRC01C action, where the DRC-01B summary
        /// uses RTNCOMP. Period is stored on the session but not sent as a query parameter.
        /// </summary>
        public static async Task<TxnRespWithObj<EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceDRC01CSummaryJson>> GetReturnComplianceSummaryDRC01C(APISession ApiSession, string APITitle,
            string Gstin, string Period, string ReferenceID, bool LogResponseJson = false, string LogFileName = "")
        {
            // This stays false until the reply scan succeeds.
            bool isSuccess = false;
            string APIAction = "SUMDRC01C";

            // This stays null unless the decrypted JSON matches the summary model.
            EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceDRC01CSummaryJson restRespobj = null;

            // Must be set before StartAPITxn so the transaction is opened for this period.
            ApiSession.ReturnPeriod = Period;

            TxnResp txnResp = await ApiSession.StartAPITxn();
            APITxnLogArgs apiTxnLogArgs;
            System.Net.HttpStatusCode restResponseStatusCode = txnResp.RestResponseStatusCode;
            if (txnResp.IsSuccess)
            { }
            else
            {
                // Unlike the list, the start-failure log carries ReferenceID as its first
                // reference field.
                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, txnResp.TxnOutcome, ReferenceID, "");
                goto FinalStep;
            }

            // The URL is built the same way as in the save and the list, so all three DRC-01C
            // calls share one endpoint and differ by method and action.
            RestClient restClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0") + "/" + FormNo.ToLower());
            RestRequest restRequest = new RestRequest(Method.GET);

            ApiSession.AddApiHeaders(restRequest);
            // action and gstin are sent first; ret_period is not among the query parameters.
            restRequest.AddParameter("action", APIAction, ParameterType.QueryString);
            restRequest.AddParameter("gstin", Gstin, ParameterType.QueryString);

            // Always sent, even when empty, since the summary is keyed by the reference ID.
            restRequest.AddParameter("refid", ReferenceID, ParameterType.QueryString);

            IRestResponse restResponse = await restClient.ExecuteTaskAsync(restRequest);
            // The reply's status code replaces the session-start one for the caller.
            restResponseStatusCode = restResponse.StatusCode;
            apiTxnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);

            if (isSuccess = apiTxnLogArgs.IsSuccess)
            {
                string OutcomeMessage;
                try
                {
                    // rek, decrypted with the session EK, is the key that data is decrypted with.
                    RespPlWoSign restResp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);
                    string sek_decrypted = TPCrypto.AesDecryptBase64(restResp.rek, ApiSession.ApiLoginDetails.SessionEK);
                    string jsonReplyDecrypted = TPCrypto.AesDecryptData(restResp.data, sek_decrypted);

                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName))
                        {
                            // Errors writing to a caller-supplied file are swallowed and do not
                            // affect the result.
                            try { File.WriteAllText(LogFileName, jsonReplyDecrypted); } catch { }
                        }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            // The default log file lands in DownloadData_Json, named from the
                            // transaction ID, FormNo, GSTIN, action, period and a timestamp.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonReplyDecrypted);
                        }
                    }
                    // A JSON mismatch leaves RespObj null without failing the call.
                    try
                    {
                        restRespobj = JsonConvert.DeserializeObject<EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceDRC01CSummaryJson>(jsonReplyDecrypted, APITools.jsonSettings);
                    }
                    catch (Exception ex)
                    {
                    }
                    // The success text is kept even when RespObj stayed null.
                    OutcomeMessage = "Downloaded Return Compliance Summary Successful.";
                }
                catch (Exception ex)
                {
                    // Only a failure in parsing the envelope, decrypting or writing the default file
                    // clears isSuccess.
                    isSuccess = false;
                    OutcomeMessage = EvviTo.API.Properties.Resources.DecryptionError;
                }

                // ReferenceID is logged as the first reference field so the summary can be traced
                // to its DRC-01C.
                apiTxnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, isSuccess, FormNo, Period, APITitle, OutcomeMessage, ReferenceID, "");
            }

        FinalStep:

            ApiSession.LogAPITxn(apiTxnLogArgs);

            // The caller gets the last status code, the scan or decryption outcome and a possibly
            // null RespObj.
            return new TxnRespWithObj<EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel.ReturnComplianceDRC01CSummaryJson>()
            {
                IsSuccess = isSuccess,
                TxnOutcome = apiTxnLogArgs.ErrCode + " " + apiTxnLogArgs.OutcomeMsg,
                RespObj = restRespobj,
                ErrorCode = apiTxnLogArgs.ErrCode,
                RestResponseStatusCode = restResponseStatusCode,
            };
        }

        /// <summary>
        /// Files DRC-01C through the shared filing routine, typed with the DRC-01C file model.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileDrc01CWithPayloadAsync(APISession ApiSession, string RetPeriod, string Drc01CFilePayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // The shared routine builds its URL with FormUrl, so filing goes to UrlReturn plus the
            // lowercased FormNo without the "0.3" to "1.0" replacement that the other DRC-01C
            // calls apply.
            TxnRespWithRefAck txnResponse = await EvviTo.API.SharedAPI.FileReturnAsync<FileReturnComplianceDRC01C>(ApiSession, FormNo, RetPeriod, Drc01CFilePayload, SignType, SignID, LogJsonFile, EvcOTP);
            return txnResponse;
        }

        /// <summary>
        /// Convenience overload with no JSON logging and an empty EVC OTP.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileDrc01CWithPayloadAsync(APISession ApiSession, string RetPeriod, string Drc01CFilePayload, string SignType, string SignID)
        {
            // With SignType "EVC", the empty OTP gives the sid "SignID|" and an HMAC signature
            // keyed with an empty key.
            TxnRespWithRefAck txnResponse = await EvviTo.API.SharedAPI.FileReturnAsync<FileReturnComplianceDRC01C>(ApiSession, FormNo, RetPeriod, Drc01CFilePayload, SignType, SignID, false, "");
            return txnResponse;
        }
    }
}
