/*
 * Carries every shared return call through three workers. SendWithRefAsync sends an encrypted body
 * and reads back the transaction and reference IDs, GetDecryptedAsync sends a GET with query pairs
 * and returns the decrypted text, and FileReturnAsync adds a DSC or EVC signature to the filing
 * body. The public methods only choose the action, the title, the URL and the query or payload,
 * then reshape the worker's result; the generic ones also parse the decrypted JSON into T and turn
 * a parse failure into DecodingError. Each worker sets ApiSession.ReturnPeriod before StartAPITxn,
 * so the transaction is opened for the period of the call. DecryptResp and LogJson are the helpers
 * they share.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// The return calls every form shares: save, summary, file, status, submit / proceed to file,
    /// generate, file details of a token, DSC registration and filing preference. Each follows
    /// the session pattern: StartAPITxn, URL from the setting, session headers, encrypted body
    /// (data = AES(SEK), hmac), ScanAPIResponse, decrypt {rek, data}, LogAPITxn.
    /// </summary>
    public static partial class SharedAPI
    {
        public static string ApiNAMsg = "This API is not yet available from GSTN. ";
        public static string ApiNotAvailable = "This API is not yet available from GSTN.";

        #region Save
        /// <summary>
        /// Saves the return data of the period. LogJsonFile writes the JSON sent, LogResponseJson
        /// the reply, under the program folder.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> RetSaveAsync<T>(APISession ApiSession, string FormNo, string returnPeriod, T jGSTR, bool LogJsonFile = false, bool LogResponseJson = false)
        {
            // The indented JSON is both what gets logged and what gets encoded, so the logged file
            // matches the bytes the HMAC was computed over.
            string jsonPayload = JsonConvert.SerializeObject(jGSTR, Formatting.Indented, APITools.jsonSettings);
            // The outgoing JSON goes to UploadData_Json before the request; a logging failure is
            // swallowed by LogJson.
            if (LogJsonFile) LogJson("UploadData_Json", ApiSession, FormNo, "RETSAVE", returnPeriod, jsonPayload);
            // LogResponseJson is passed on, so the decrypted reply is written to
            // DownloadData_Json.
            return await SendWithRefAsync(ApiSession, Method.PUT, "RETSAVE", "Save " + FormNo, FormNo, returnPeriod, FormUrl(ApiSession, FormNo), jsonPayload, LogResponseJson);
        }

        public static async Task<TxnRespWithTransAndRefID> RetSaveAsync(APISession ApiSession, string FormNo, string returnPeriod, string jsonPayload)
        {
            // The raw-string overload sends the given text as it stands and logs nothing.
            return await SendWithRefAsync(ApiSession, Method.PUT, "RETSAVE", "Save " + FormNo, FormNo, returnPeriod, FormUrl(ApiSession, FormNo), jsonPayload, false);
        }
        #endregion

        #region Summary
        public static async Task<TxnRespWithObj<T>> GetReturnSummaryAsync<T>(APISession ApiSession, string FormNo, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "", string Language = "S")
        {
            // The non-generic overload takes Language before LogFileName, the reverse of this
            // method's order, and the arguments are passed in its order.
            var Resp = await GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson, Language, LogFileName);
            T RespObj = default(T);
            string Outcome = Resp.TxnOutcome;
            bool IsSuccess = Resp.IsSuccess;
            if (IsSuccess)
            {
                // The payload is parsed only after a successful call; a parse failure turns the
                // result into a failure with DecodingError, while ErrorCode and the status code
                // come from the call.
                try { RespObj = JsonConvert.DeserializeObject<T>(Resp.ResponsePayload, APITools.jsonSettings); }
                catch { IsSuccess = false; Outcome = Properties.Resources.DecodingError; }
            }
            return new TxnRespWithObj<T> { IsSuccess = IsSuccess, TxnOutcome = Outcome, RespObj = RespObj, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }

        public static async Task<TxnRespWithPayload> GetReturnSummaryAsync(APISession ApiSession, string FormNo, string Gstin, string Period, bool LogResponseJson = false, string Language = "S", string LogFileName = "")
        {
            // Pairs whose value is null or empty are dropped by GetDecryptedAsync, so passing an
            // empty Language leaves out smrytyp entirely.
            var Query = new[] { new[] { "action", "RETSUM" }, new[] { "gstin", Gstin }, new[] { "ret_period", Period }, new[] { "smrytyp", Language } };
            // The success text names the period, for example "Downloaded Summary for 032024
            // Successful." when Period is "032024".
            var Resp = await GetDecryptedAsync(ApiSession, "RETSUM", "Get " + FormNo + " Summary", FormNo, Period, Gstin, FormUrl(ApiSession, FormNo), Query, LogResponseJson, LogFileName, "Downloaded Summary for " + Period + " Successful.");
            return new TxnRespWithPayload { IsSuccess = Resp.IsSuccess, TxnOutcome = Resp.TxnOutcome, ResponsePayload = Resp.RespObj, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }

        /// <summary>
        /// Downloads the portal's summary of the period of the return (GSTR-1 unless named) as PDF
        /// into SummaryPDF\ and opens it.
        /// </summary>
        public static async Task<TxnRespWithObj<string>> ViewSummaryAPIPdf(APISession ApiSession, string Gstin, string Period, string FormNo = "GSTR1")
        {
            var Query = new[] { new[] { "action", "RETSUMPDF" }, new[] { "gstin", Gstin }, new[] { "ret_period", Period } };
            // The decrypted reply is expected to be a Base64 string, possibly wrapped in JSON
            // quotes.
            var Resp = await GetDecryptedAsync(ApiSession, "RETSUMPDF", "View Summary PDF", FormNo, Period, Gstin, FormUrl(ApiSession, FormNo), Query, false, "", "Summary PDF Downloaded.");
            string PdfFile = null;
            if (Resp.IsSuccess)
            {
                try
                {
                    // CreateDirectory does nothing when the folder already exists, so no existence
                    // check is needed.
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "SummaryPDF");
                    // The name is only GSTIN and period, so a second download for the same pair
                    // overwrites the earlier file.
                    PdfFile = AppDomain.CurrentDomain.BaseDirectory + "SummaryPDF\\" + Gstin + "_" + Period + ".pdf";
                    // The quotes of a JSON string value are trimmed before decoding; text that is
                    // not Base64 throws into the catch below.
                    File.WriteAllBytes(PdfFile, Convert.FromBase64String(Resp.RespObj.Trim('"')));
                    // The file is opened with the program Windows associates with .pdf.
                    System.Diagnostics.Process.Start(PdfFile);
                }
                catch (Exception ex)
                {
                    // A file or decode failure reports the exception text, and ErrorCode and the
                    // status code are left unset.
                    return new TxnRespWithObj<string> { IsSuccess = false, TxnOutcome = ex.Message, RespObj = PdfFile };
                }
            }
            return new TxnRespWithObj<string> { IsSuccess = Resp.IsSuccess, TxnOutcome = Resp.TxnOutcome, RespObj = PdfFile, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }
        #endregion

        #region File
        /// <summary>
        /// Files the return: the summary payload is sent encrypted with its signature. For EVC the
        /// signature is the HMAC of the payload under the OTP and sid is "PAN|OTP"; otherwise it is
        /// the signature of the payload by the DSC whose thumbprint SignID is (sid), and the filing
        /// fails unsent when that DSC cannot sign.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileReturnAsync<T>(APISession ApiSession, string FormNo, string RetPeriod, string SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            bool IsSuccess = false;
            string APITitle = "File " + FormNo, APIAction = "RETFILE", AckNo = "";
            HttpStatusCode RestResponseStatusCode;
            APITxnLogArgs ApiLogArgs;

            // The summary payload is logged before any check, so a file exists even for a filing
            // that is never sent.
            if (LogJsonFile) LogJson("UploadData_Json", ApiSession, FormNo, APIAction, RetPeriod, SummaryPayload);
            ApiSession.ReturnPeriod = RetPeriod;
            // The DSC signature is computed before the transaction starts, over the single Base64
            // of the payload; a null SignType compares as not "EVC" and takes the DSC path, and
            // the test ignores case.
            string DscSign = SignType?.ToUpper() == "EVC" ? null : TPCrypto.DSCSign(Convert.ToBase64String(Encoding.UTF8.GetBytes(SummaryPayload)), true, SignID);
            TxnResp StartResp = await ApiSession.StartAPITxn();
            RestResponseStatusCode = StartResp.RestResponseStatusCode;
            // A start failure is logged with the session's outcome, and no signature check or
            // request follows.
            if (!(IsSuccess = StartResp.IsSuccess))
            {
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, RetPeriod, APITitle, StartResp.TxnOutcome, "", "");
            }
            else if (SignType?.ToUpper() != "EVC" && DscSign == null)
            {
                // A null signature stops the filing after the transaction has started, so this
                // outcome still reaches LogAPITxn.
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess = false, FormNo, RetPeriod, APITitle, "DSC signing failed: no certificate " + SignID + " with its private key in the current user's store. Not filed.", "", "");
            }
            else
            {
                // For EVC, the signature is computed over this single-Base64 text; the data field
                // below encodes it once more.
                string EncodedPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(SummaryPayload));
                var FileReq = new ReqFilePl { action = APIAction, st = SignType };
                if (SignType?.ToUpper() == "EVC")
                {
                    FileReq.sid = SignID + "|" + EvcOTP;
                    // The key is the UTF-8 bytes of the OTP, with null treated as empty; using
                    // disposes the HMAC object after the single hash.
                    using (var hmac = new System.Security.Cryptography.HMACSHA256(Encoding.UTF8.GetBytes(EvcOTP ?? "")))
                    {
                        FileReq.sign = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(EncodedPayload)));
                    }
                }
                else
                {
                    FileReq.sid = SignID;
                    FileReq.sign = DscSign;
                }
                // data is the double Base64 of the payload, encrypted with the session EK, the
                // same encoding SendWithRefAsync uses; this body carries sign and sid in place of
                // an hmac field.
                FileReq.data = TPCrypto.AesEncryptBase64(Convert.ToBase64String(Encoding.UTF8.GetBytes(EncodedPayload)), ApiSession.ApiLoginDetails.SessionEK);

                // Unlike SendWithRefAsync, no userrole or rtn_typ headers are added here.
                var Client = new RestClient(FormUrl(ApiSession, FormNo));
                var Request = new RestRequest(Method.POST);
                ApiSession.AddApiHeaders(Request);
                Request.AddBody(FileReq);
                var ApiResp = await Client.ExecuteTaskAsync(Request);
                RestResponseStatusCode = ApiResp.StatusCode;
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, RetPeriod, APITitle, APIAction, ApiResp);
                if (IsSuccess = ApiLogArgs.IsSuccess)
                {
                    string LogOutcomeMsg;
                    try
                    {
                        // The decrypted reply is read only for ack_num; a missing or unparsable
                        // reply makes the filing fail with DecryptionError.
                        string DecData = DecryptResp(ApiSession, ApiResp.Content);
                        AckNo = JsonConvert.DeserializeObject<RespFilePl>(DecData).ack_num;
                        LogOutcomeMsg = FormNo + " for " + RetPeriod + " Filed. Acknowledgement No. " + AckNo;
                    }
                    catch
                    {
                        IsSuccess = false;
                        LogOutcomeMsg = Properties.Resources.DecryptionError;
                    }
                    // The acknowledgement number goes into the log as the first reference field.
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, RetPeriod, APITitle, LogOutcomeMsg, AckNo, "");
                }
            }
            ApiSession.LogAPITxn(ApiLogArgs);
            // RefOrAckNo is empty unless the reply was decrypted and parsed.
            return new TxnRespWithRefAck { IsSuccess = IsSuccess, TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg, RefOrAckNo = AckNo, ErrorCode = ApiLogArgs.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }
        #endregion

        #region Status, submit, generate
        public static async Task<TxnRespWithObj<T>> GetReturnStatusAsync<T>(APISession ApiSession, string FormNo, string Gstin, string ReturnPeriod, string RefID, bool LogResponseJson = false)
        {
            // Status uses UrlReturn itself, not the form URL, and an empty RefID drops ref_id from
            // the query.
            var Query = new[] { new[] { "action", "RETSTATUS" }, new[] { "gstin", Gstin }, new[] { "ret_period", ReturnPeriod }, new[] { "ref_id", RefID } };
            var Resp = await GetDecryptedAsync(ApiSession, "RETSTATUS", "Get " + FormNo + " Return Status", FormNo, ReturnPeriod, Gstin, ApiSession.ApiSetting.UrlReturn, Query, LogResponseJson, "", "Return Status for " + RefID + " received.");
            T RespObj = default(T);
            bool IsSuccess = Resp.IsSuccess;
            string Outcome = Resp.TxnOutcome;
            if (IsSuccess)
            {
                // A reply that does not fit T fails the call with DecodingError.
                try { RespObj = JsonConvert.DeserializeObject<T>(Resp.RespObj, APITools.jsonSettings); }
                catch { IsSuccess = false; Outcome = Properties.Resources.DecodingError; }
            }
            return new TxnRespWithObj<T> { IsSuccess = IsSuccess, TxnOutcome = Outcome, RespObj = RespObj, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }

        /// <summary>Proceed to file: the portal freezes the saved data and answers a reference.</summary>
        public static async Task<TxnRespWithTransAndRefID> ProceedToFileGSTRAsync<T>(APISession ApiSession, string FormNo, string ReturnPeriod, T jGSTR, bool LogResponseJson = false)
        {
            string jsonPayload = JsonConvert.SerializeObject(jGSTR, Formatting.Indented, APITools.jsonSettings);
            // LogResponseJson here also controls logging of the outgoing payload, not only of the
            // reply.
            if (LogResponseJson) LogJson("UploadData_Json", ApiSession, FormNo, "RETNEWPTF", ReturnPeriod, jsonPayload);
            return await SendWithRefAsync(ApiSession, Method.POST, "RETNEWPTF", "Proceed to File " + FormNo, FormNo, ReturnPeriod, FormUrl(ApiSession, FormNo), jsonPayload, LogResponseJson);
        }

        public static async Task<TxnRespWithTransAndRefID> SubmitGSTRReturnWithRefIdAsync<T>(APISession ApiSession, string FormNo, string ReturnPeriod, T jGSTR, bool LogResponseJson = false)
        {
            // This is a straight alias of SubmitReturnAsync.
            return await SubmitReturnAsync(ApiSession, FormNo, ReturnPeriod, jGSTR, LogResponseJson);
        }

        public static async Task<TxnRespWithTransAndRefID> SubmitReturnAsync<T>(APISession ApiSession, string FormNo, string ReturnPeriod, T jGSTR, bool LogResponseJson = false)
        {
            // The payload is serialised indented, and with LogResponseJson it is logged to
            // UploadData_Json under RETSUBMIT.
            string jsonPayload = JsonConvert.SerializeObject(jGSTR, Formatting.Indented, APITools.jsonSettings);
            if (LogResponseJson) LogJson("UploadData_Json", ApiSession, FormNo, "RETSUBMIT", ReturnPeriod, jsonPayload);
            return await SendWithRefAsync(ApiSession, Method.POST, "RETSUBMIT", "Submit " + FormNo, FormNo, ReturnPeriod, FormUrl(ApiSession, FormNo), jsonPayload, LogResponseJson);
        }

        public static async Task<TxnRespWithRefID> GenerateSummaryAsync<T>(APISession ApiSession, string FormNo, string ReturnPeriod, T jGenerateSummary)
        {
            // The object is serialised indented and sent through the string overload, so both
            // routes encode the same kind of text.
            return await GenerateSummaryAsync(ApiSession, FormNo, ReturnPeriod, JsonConvert.SerializeObject(jGenerateSummary, Formatting.Indented, APITools.jsonSettings));
        }

        public static async Task<TxnRespWithRefID> GenerateSummaryAsync(APISession ApiSession, string FormNo, string ReturnPeriod, string jsonPayload)
        {
            var Resp = await SendWithRefAsync(ApiSession, Method.POST, "GENSUM", "Generate " + FormNo + " Summary", FormNo, ReturnPeriod, FormUrl(ApiSession, FormNo), jsonPayload, false);
            // The transaction ID from SendWithRefAsync is dropped; only ReferenceID and the status
            // fields are returned.
            return new TxnRespWithRefID { IsSuccess = Resp.IsSuccess, TxnOutcome = Resp.TxnOutcome, ReferenceID = Resp.ReferenceID, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }

        /// <summary>Asks the portal to generate the return of the period from the data it holds.</summary>
        public static async Task<TxnRespWithRefID> GenerateReturnAsync<T>(APISession ApiSession, string FormNo, string ReturnPeriod, string Gstin)
        {
            // Only gstin and ret_period go into the payload, serialised without indentation.
            string jsonPayload = JsonConvert.SerializeObject(new ResetGSTR { gstin = Gstin, ret_period = ReturnPeriod }, APITools.jsonSettings);
            var Resp = await SendWithRefAsync(ApiSession, Method.POST, "GENERATE", "Generate " + FormNo, FormNo, ReturnPeriod, FormUrl(ApiSession, FormNo), jsonPayload, false);
            return new TxnRespWithRefID { IsSuccess = Resp.IsSuccess, TxnOutcome = Resp.TxnOutcome, ReferenceID = Resp.ReferenceID, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }
        #endregion

        #region Token files, DSC, preference
        /// <summary>
        /// The file details of a large-download token: the key the files are encrypted with and their urls.
        /// </summary>
        public static async Task<TxnRespWithObj<FileDetailResponse>> GetAllFileDetailsFromToken(APISession ApiSession, string Gstin, string ReturnPeriod, string TokenNo, bool LogResponseJson = false)
        {
            var Query = new[] { new[] { "action", "FILEDET" }, new[] { "gstin", Gstin }, new[] { "ret_period", ReturnPeriod }, new[] { "token", TokenNo } };
            // "FILEDET" stands in the FormNo position, so it labels the transaction log instead of
            // a form.
            var Resp = await GetDecryptedAsync(ApiSession, "FILEDET", "Get File Details", "FILEDET", ReturnPeriod, Gstin, ApiSession.ApiSetting.UrlReturn, Query, LogResponseJson, "", "File Details for Token " + TokenNo + " received.");
            FileDetailResponse RespObj = null;
            bool IsSuccess = Resp.IsSuccess;
            string Outcome = Resp.TxnOutcome;
            if (IsSuccess)
            {
                // A reply that does not parse as FileDetailResponse becomes a failure with
                // DecodingError.
                try { RespObj = JsonConvert.DeserializeObject<FileDetailResponse>(Resp.RespObj, APITools.jsonSettings); }
                catch { IsSuccess = false; Outcome = Properties.Resources.DecodingError; }
            }
            return new TxnRespWithObj<FileDetailResponse> { IsSuccess = IsSuccess, TxnOutcome = Outcome, RespObj = RespObj, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }

        /// <summary>
        /// Registers the signer's DSC / e-sign with the portal; AckField is the PAN (DSC) or the
        /// Aadhaar number (ESIGN). A DSC is sent as its certificate (cert), the current user's
        /// certificate of that thumbprint or whose subject names the PAN.
        /// </summary>
        public static async Task<TxnResp> RegisterDSCAsync(APISession ApiSession, string ReturnPeriod, string SignType, string AckField)
        {
            // "ESIGN" is matched with exact case; any other SignType, including lowercase "esign",
            // looks up a DSC by AckField.
            var Dsc = SignType == "ESIGN" ? null : TPCrypto.FindDsc(AckField);
            if (SignType != "ESIGN" && Dsc == null)
                return new TxnResp { IsSuccess = false, TxnOutcome = "No DSC of " + AckField + " in the current user's certificate store." };
            // cert is the certificate's raw bytes in Base64 and is omitted from the JSON when
            // there is no DSC.
            string jsonPayload = JsonConvert.SerializeObject(new RegDscPl { gstin = ApiSession?.ApiLoginDetails?.GSTIN, pan = AckField, st = SignType, cert = Dsc == null ? null : Convert.ToBase64String(Dsc.RawData) }, APITools.jsonSettings);
            // Every "returns" in UrlReturn is replaced by "dsc"; a null session or setting gives a
            // null URL.
            string Url = ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", "dsc");
            // "DSC" takes the FormNo position, so it becomes the userrole and rtn_typ headers and
            // the log's form label.
            return await SendWithRefAsync(ApiSession, Method.POST, "REGDSC", "Register DSC", "DSC", ReturnPeriod, Url, jsonPayload, false);
        }

        public static async Task<TxnResp> SavePreferenceAsync(APISession ApiSession, SavePreferenceJson jPreference)
        {
            string jsonPayload = JsonConvert.SerializeObject(jPreference, APITools.jsonSettings);
            // The preference's fy takes the period position, with "" when jPreference or fy is
            // null; "PREFERENCE" becomes the userrole and rtn_typ headers.
            return await SendWithRefAsync(ApiSession, Method.PUT, "SAVEPREF", "Save Filing Preference", "PREFERENCE", jPreference?.fy ?? "", ApiSession?.ApiSetting?.UrlReturn, jsonPayload, false);
        }
        #endregion

        #region Shared steps
        private static string FormUrl(APISession ApiSession, string FormNo)
        {
            // A null session or setting gives just "/" plus the form, and a null FormNo throws on
            // ToLower.
            return ApiSession?.ApiSetting?.UrlReturn + "/" + FormNo.ToLower();
        }

        /// <summary>
        /// Sends the payload encrypted with SEK (double Base64 as the portal expects, with its
        /// HMAC) and reads trans_id and reference_id / ref_id from the decrypted reply.
        /// </summary>
        internal static async Task<TxnRespWithTransAndRefID> SendWithRefAsync(APISession ApiSession, Method HttpMethod, string APIAction, string APITitle, string FormNo, string ReturnPeriod, string Url, string jsonPayload, bool LogResponseJson)
        {
            if (ApiSession == null)
            {
                // A null session returns at once, without opening or logging a transaction.
                return new TxnRespWithTransAndRefID { IsSuccess = false, TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?" };
            }
            bool IsSuccess;
            string TransID = "", RefID = "";
            APITxnLogArgs ApiLogArgs;
            // The period must be on the session before StartAPITxn opens the transaction.
            ApiSession.ReturnPeriod = ReturnPeriod;
            TxnResp StartResp = await ApiSession.StartAPITxn();
            HttpStatusCode RestResponseStatusCode = StartResp.RestResponseStatusCode;
            if (!(IsSuccess = StartResp.IsSuccess))
            {
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, StartResp.TxnOutcome, "", "");
            }
            else
            {
                var Client = new RestClient(Url);
                var Request = new RestRequest(HttpMethod);
                ApiSession.AddApiHeaders(Request);
                // FormNo doubles as the user role and the return type in the headers.
                Request.AddHeader("userrole", FormNo);
                Request.AddHeader("rtn_typ", FormNo);
                // For example, the payload "{}" becomes "e30=" and then "ZTMwPQ==", and both the
                // HMAC and the ciphertext are taken from that second form.
                string EncodedPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));
                var ReqPayload = new ReqPlWoSign
                {
                    action = APIAction,
                    hmac = TPCrypto.GetHMAC(EncodedPayload, ApiSession.ApiLoginDetails.SessionEK),
                    data = TPCrypto.AesEncryptBase64(EncodedPayload, ApiSession.ApiLoginDetails.SessionEK)
                };
                Request.AddBody(ReqPayload);

                var ApiResp = await Client.ExecuteTaskAsync(Request);
                // From here on, the reply's status code replaces the session-start one.
                RestResponseStatusCode = ApiResp.StatusCode;
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, ApiResp);
                // Assigning inside the condition makes a rejected reply return the scan's outcome,
                // with empty trans and reference IDs.
                if (IsSuccess = ApiLogArgs.IsSuccess)
                {
                    string LogOutcomeMsg;
                    try
                    {
                        string DecData = DecryptResp(ApiSession, ApiResp.Content);
                        // The decrypted reply is logged before it is parsed, so it is kept even
                        // when parsing fails.
                        if (LogResponseJson) LogJson("DownloadData_Json", ApiSession, FormNo, APIAction, ReturnPeriod, DecData);
                        // The reply shape is chosen by a plain text search: a reply with "ref_id"
                        // anywhere is read as RespSavePlDataOther, and a reply with only
                        // "reference_id" takes the other model, since "reference_id" does not
                        // contain "ref_id".
                        if (DecData.Contains("ref_id"))
                        {
                            var Other = JsonConvert.DeserializeObject<RespSavePlDataOther>(DecData);
                            TransID = Other.trans_id;
                            RefID = Other.ref_id;
                        }
                        else
                        {
                            var Saved = JsonConvert.DeserializeObject<RespSavePlData>(DecData);
                            TransID = Saved.trans_id;
                            RefID = Saved.reference_id;
                        }
                        LogOutcomeMsg = APITitle + " for " + ReturnPeriod + " Successful.";
                    }
                    catch
                    {
                        IsSuccess = false;
                        LogOutcomeMsg = Properties.Resources.DecryptionError;
                    }
                    // TransID and RefID are passed as the log's two reference fields.
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, LogOutcomeMsg, TransID, RefID);
                }
            }
            ApiSession.LogAPITxn(ApiLogArgs);
            // After a decryption or parse failure the IDs may still be empty, and IsSuccess is
            // false.
            return new TxnRespWithTransAndRefID { IsSuccess = IsSuccess, TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg, TransactionID = TransID, ReferenceID = RefID, ErrorCode = ApiLogArgs.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        /// <summary>
        /// GET with the query, the decrypted reply JSON in RespObj.
        /// </summary>
        private static async Task<TxnRespWithObj<string>> GetDecryptedAsync(APISession ApiSession, string APIAction, string APITitle, string FormNo, string ReturnPeriod, string Gstin, string Url, string[][] Query, bool LogResponseJson, string LogFileName, string SuccessMsg)
        {
            if (ApiSession == null)
            {
                // A null session returns at once, and nothing is logged.
                return new TxnRespWithObj<string> { IsSuccess = false, TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?" };
            }
            bool IsSuccess;
            string DecData = null;
            APITxnLogArgs ApiLogArgs;
            // The period is set on the session before the transaction is opened.
            ApiSession.ReturnPeriod = ReturnPeriod;
            TxnResp StartResp = await ApiSession.StartAPITxn();
            HttpStatusCode RestResponseStatusCode = StartResp.RestResponseStatusCode;
            if (!(IsSuccess = StartResp.IsSuccess))
            {
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, StartResp.TxnOutcome, "", "");
            }
            else
            {
                var Client = new RestClient(Url);
                var Request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(Request);
                foreach (var q in Query)
                {
                    // Pairs with a null or empty value are skipped, so optional filters can be
                    // passed as empty strings.
                    if (!String.IsNullOrEmpty(q[1])) Request.AddParameter(q[0], q[1], ParameterType.QueryString);
                }
                var ApiResp = await Client.ExecuteTaskAsync(Request);
                RestResponseStatusCode = ApiResp.StatusCode;
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, ApiResp);
                if (IsSuccess = ApiLogArgs.IsSuccess)
                {
                    string LogOutcomeMsg;
                    try
                    {
                        // A throw from envelope parsing, either decryption step or the
                        // caller-named log file is caught below, and the call then fails with
                        // DecryptionError.
                        DecData = DecryptResp(ApiSession, ApiResp.Content);
                        if (LogResponseJson)
                        {
                            // A caller-named file gets the reply and its write errors are ignored;
                            // otherwise the timestamped file goes to DownloadData_Json.
                            if (!String.IsNullOrEmpty(LogFileName)) { try { File.WriteAllText(LogFileName, DecData); } catch { } }
                            else LogJson("DownloadData_Json", ApiSession, FormNo, APIAction, ReturnPeriod, DecData);
                        }
                        LogOutcomeMsg = SuccessMsg;
                    }
                    catch
                    {
                        IsSuccess = false;
                        LogOutcomeMsg = Properties.Resources.DecryptionError;
                    }
                    // The success message is supplied by each caller.
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, ReturnPeriod, APITitle, LogOutcomeMsg, "", "");
                }
            }
            ApiSession.LogAPITxn(ApiLogArgs);
            // RespObj holds the decrypted text only when decryption succeeded; otherwise it is
            // null.
            return new TxnRespWithObj<string> { IsSuccess = IsSuccess, TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg, RespObj = DecData, ErrorCode = ApiLogArgs.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        /// <summary>rek is decrypted with SEK first; it is the key of the data.</summary>
        internal static string DecryptResp(APISession ApiSession, string Content)
        {
            // An envelope without rek or data throws inside a TPCrypto call, and the callers turn
            // that into a failure.
            RespPlWoSign respPay = JsonConvert.DeserializeObject<RespPlWoSign>(Content);
            string AuthSEK = TPCrypto.AesDecryptBase64(respPay.rek, ApiSession.ApiLoginDetails.SessionEK);
            return TPCrypto.AesDecryptData(respPay.data, AuthSEK);
        }

        /// <summary>
        /// Write errors are swallowed, so logging never changes a call's result.
        /// </summary>
        internal static void LogJson(string Folder, APISession ApiSession, string FormNo, string APIAction, string Period, string Json)
        {
            try
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + Folder))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + Folder);
                }
                // The file is named from the transaction ID, form, GSTIN, action, period and a
                // timestamp; a null ApiLoginDetails leaves the GSTIN part empty.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + Folder + "\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession.ApiLoginDetails?.GSTIN + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", Json);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The property names are the JSON field names of the filing body.
        /// </summary>
        private class ReqFilePl
        {
            public string action { get; set; }
            public string data { get; set; }
            public string sign { get; set; }
            public string st { get; set; }
            public string sid { get; set; }
        }

        /// <summary>
        /// Only ack_num is read from the decrypted filing reply.
        /// </summary>
        private class RespFilePl
        {
            public string ack_num { get; set; }
        }

        private class RegDscPl
        {
            public string gstin { get; set; }
            public string pan { get; set; }
            public string st { get; set; }
            /// <summary>
            /// With NullValueHandling.Ignore, an ESIGN registration sends no cert field at all
            /// instead of a null one.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string cert { get; set; }
        }
        #endregion
    }
}
