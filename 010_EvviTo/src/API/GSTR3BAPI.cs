/*
 * Wraps the portal's GSTR-3B calls as static async methods that report failure through a returned
 * transaction result instead of throwing. The save, offset, past-liability, recompute and filing
 * calls mostly serialize their model and hand the JSON to SharedAPI. Reads go through
 * GetDecryptedAsync, which sends a GET with action, gstin and ret_period, decrypts the reply and
 * keeps either its JSON or, for a token reply, the token and wait time. Parse then turns that JSON
 * into the caller's model. The opening-balance declaration builds, signs, encrypts and posts its
 * own request to the ledger URL. Both paths written out here set ApiSession.ReturnPeriod, start a
 * session transaction before sending and end with one LogAPITxn call.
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
    /// The monthly summary return GSTR-3B: save, offset liability, summary (RETSUM), filing, the
    /// auto-calculated liability / ITC, the system computed interest and its recompute, the past
    /// liability breakup, and the credit reversal / RCM balances of the electronic ledgers.
    /// Each call follows the session pattern: StartAPITxn, URL from the setting, session headers,
    /// ExecuteTaskAsync, ScanAPIResponse, decrypt {rek, data}, deserialise, LogAPITxn.
    /// </summary>
    public class GSTR3BAPI
    {
        /// <summary>
        /// Lowercased, it ends the return URL ("gstr3b"); as it stands, it names the form in logs
        /// and in shared calls. FileReturn3BAsync has its own FormNo parameter, which it uses in
        /// place of this field.
        /// </summary>
        static string FormNo = "GSTR3B";

        /// <summary>The actions the callers name.</summary>
        public static class APIAction
        {
            /// <summary>
            /// Passed as APIAction to the read methods, it is sent unchanged as the action query
            /// value of the GET.
            /// </summary>
            public const string RETSUM = "RETSUM";
        }

        #region Save, offset, file

        /// <summary>Saves the return data of the period (RETSAVE).</summary>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr3BAsync(APISession ApiSession, string returnPeriod, GSTR3BJson jGSTR3B, bool LogJsonFile = false)
        {
            // Hands the whole save to SharedAPI with this class's form number and the GSTR3BJson
            // type argument.
            return await SharedAPI.RetSaveAsync<GSTR3BJson>(ApiSession, FormNo, returnPeriod, jGSTR3B, LogJsonFile);
        }

        /// <summary>
        /// Offsets the liability of the period with cash / ITC as the tax payment section of the
        /// model says (RETOFFSET).
        /// </summary>
        public async static Task<TxnRespWithTransAndRefID> OffsetLiabilityGstr3BAsync(APISession ApiSession, string returnPeriod, GSTR3BJson jGSTR3B, bool LogJsonFile = false)
        {
            // The JSON is indented, and the same text is both logged and sent, so the log file
            // matches the request body.
            string jsonPayload = JsonConvert.SerializeObject(jGSTR3B, Formatting.Indented, APITools.jsonSettings);
            if (LogJsonFile) SharedAPI.LogJson("UploadData_Json", ApiSession, FormNo, "RETOFFSET", returnPeriod, jsonPayload);
            // This is a PUT to the return URL with action RETOFFSET. The result type carries the
            // transaction and reference ids.
            return await SharedAPI.SendWithRefAsync(ApiSession, Method.PUT, "RETOFFSET", "Offset Liability " + FormNo, FormNo, returnPeriod, ReturnUrl(ApiSession), jsonPayload, false);
        }

        /// <summary>
        /// Files the return with the summary payload; SignTypes: DSC, EVC (EvcOTP), ESP.
        /// </summary>
        public async static Task<TxnRespWithRefAck> FileReturn3BAsync(APISession ApiSession, string FormNo, string RetPeriod, string gstr3BSummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // The FormNo parameter hides the static field, so SharedAPI gets whatever form number
            // the caller passes, not "GSTR3B". The payload is summary text such as
            // GetGstr3BDataSchedulePayloadAsync returns.
            return await SharedAPI.FileReturnAsync<GSTR3BJson>(ApiSession, FormNo, RetPeriod, gstr3BSummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        /// <summary>
        /// Saves the breakup of the liability of past periods that this return pays (interest is
        /// computed on it).
        /// </summary>
        public async static Task<TxnRespWithTransAndRefID> SavePastLiabilityBreakup(APISession ApiSession, string returnPeriod, Gstr3BPastLiabilityJson jPastLiability, bool LogJsonFile = false)
        {
            string jsonPayload = JsonConvert.SerializeObject(jPastLiability, Formatting.Indented, APITools.jsonSettings);
            if (LogJsonFile) SharedAPI.LogJson("UploadData_Json", ApiSession, FormNo, "RETLIABBRKUP", returnPeriod, jsonPayload);
            // Same route as the offset: a PUT to the return URL. Only the action code RETLIABBRKUP
            // and the title differ.
            return await SharedAPI.SendWithRefAsync(ApiSession, Method.PUT, "RETLIABBRKUP", "Save Past Liability Breakup " + FormNo, FormNo, returnPeriod, ReturnUrl(ApiSession), jsonPayload, false);
        }

        /// <summary>
        /// Asks the portal to compute the interest of the period again; the reply is a reference
        /// whose status is asked later.
        /// </summary>
        public async static Task<TxnRespWithTransAndRefID> RecomputeInterestAsync(APISession ApiSession, string Gstin, string Period)
        {
            // The body uses the ResetGSTR model for its gstin and ret_period fields. It is compact
            // rather than indented, and this method has no JSON logging option.
            string jsonPayload = JsonConvert.SerializeObject(new ResetGSTR { gstin = Gstin, ret_period = Period }, APITools.jsonSettings);
            return await SharedAPI.SendWithRefAsync(ApiSession, Method.POST, "RECOMPINTR", "Recompute Interest " + FormNo, FormNo, Period, ReturnUrl(ApiSession), jsonPayload, false);
        }

        #endregion

        #region Schedule data, auto calculation, interest

        /// <summary>
        /// Downloads the return data of the period (RETSUM) parsed into GSTR3BJson. ctin is taken
        /// as the other schedule calls take it; GSTR-3B has no counterparty sections, so it is not sent.
        /// </summary>
        public async static Task<TxnRespWithObj<GSTR3BJson>> GetGstr3BDataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string ctin = "", bool LogResponseJson = false)
        {
            // APIAction goes out as the action query value. A token reply reaches Parse with
            // RespObj null and IsSuccess still true, so a null RespObj together with a TokenNumber
            // means the data must be fetched later.
            return Parse<GSTR3BJson>(await GetDecryptedAsync(ApiSession, APIAction, APITitle, Gstin, Period, ReturnUrl(ApiSession), LogResponseJson, "", "Downloaded Summary for " + Period + " Successful."));
        }

        /// <summary>As GetGstr3BDataScheduleAsync, the decrypted JSON as text (the filing payload).</summary>
        public async static Task<TxnRespWithPayload> GetGstr3BDataSchedulePayloadAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string ctin = "", bool LogResponseJson = false)
        {
            var Resp = await GetDecryptedAsync(ApiSession, APIAction, APITitle, Gstin, Period, ReturnUrl(ApiSession), LogResponseJson, "", "Downloaded Summary for " + Period + " Successful.");
            // A failure or a token reply gives an empty ResponsePayload rather than null. The
            // token and the estimated time are not copied into this result type.
            return new TxnRespWithPayload { IsSuccess = Resp.IsSuccess, TxnOutcome = Resp.TxnOutcome, ResponsePayload = Resp.RespObj ?? "", ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
        }

        /// <summary>
        /// The liability and ITC the portal calculates from GSTR-1 / 1A / 2B for the period (AUTOLIAB).
        /// </summary>
        public async static Task<TxnRespWithObj<Gstr3bAutoPopulatedJson>> GetGstr1LiabilityAndItcAutoCalcDetailsAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "")
        {
            // When LogResponseJson is set and LogFileName is given, the decrypted reply goes
            // straight to that file instead of the shared download log.
            return Parse<Gstr3bAutoPopulatedJson>(await GetDecryptedAsync(ApiSession, "AUTOLIAB", APITitle, Gstin, Period, ReturnUrl(ApiSession), LogResponseJson, LogFileName, "Auto Calculated Liability for " + Period + " received."));
        }

        /// <summary>The interest the portal computes for the period (SYSINTR).</summary>
        public async static Task<TxnRespWithObj<Gstr3BSystemCalculatedInterestResponseJson>> GetSystemCalculatedInterestAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "")
        {
            // Same read path as AUTOLIAB; only the action code SYSINTR and the messages differ.
            return Parse<Gstr3BSystemCalculatedInterestResponseJson>(await GetDecryptedAsync(ApiSession, "SYSINTR", APITitle, Gstin, Period, ReturnUrl(ApiSession), LogResponseJson, LogFileName, "System Computed Interest for " + Period + " received."));
        }

        #endregion

        #region Credit reversal and RCM balances (ledger)

        /// <summary>The closing balance of the electronic credit reversal and re-claimed statement.</summary>
        public async static Task<TxnRespWithObj<Gstr3BGetItcReversalBalanceJson>> GetITCReversalBalance(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // Ledger reads use LedgerUrl rather than the return URL, but still send gstin and
            // ret_period as query values.
            return Parse<Gstr3BGetItcReversalBalanceJson>(await GetDecryptedAsync(ApiSession, "RCLMBAL", "Get ITC Reversal Balance", Gstin, Period, LedgerUrl(ApiSession), LogResponseJson, "", "ITC Reversal Balance received."));
        }

        /// <summary>The closing balance of the electronic RCM liability / ITC statement.</summary>
        public async static Task<TxnRespWithObj<Gstr3BGetRCMBalanceJson>> GetLatestRCMBalance(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // Apart from the action code RCMBAL, the title and the model, this is the same call as
            // the reversal balance.
            return Parse<Gstr3BGetRCMBalanceJson>(await GetDecryptedAsync(ApiSession, "RCMBAL", "Get RCM Balance", Gstin, Period, LedgerUrl(ApiSession), LogResponseJson, "", "RCM Balance received."));
        }

        /// <summary>
        /// Declares the opening balance of the credit reversal and re-claimed statement. The
        /// declaration is signed as a filing is: for EVC the signature is the HMAC of the payload
        /// under the OTP and sid is "PAN|OTP"; otherwise it is the DSC signature of the payload.
        /// </summary>
        public async static Task<TxnRespWithRefAck> SaveOpeningBalanceForCreditReversalAndReclaimedAsync(APISession ApiSession, string ReturnPeriod, Gstr3BSaveOpeningBalanceForCreditReversalAndReclaimedDetailJson jOpeningBalance, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // A null session returns at once, and nothing is logged, since logging goes through
            // the session.
            if (ApiSession == null)
            {
                return new TxnRespWithRefAck { IsSuccess = false, TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?" };
            }
            bool IsSuccess;
            string APITitle = "Save Opening Balance for Credit Reversal and Re-claimed", APIAction = "RCLMOPNBAL", RefNo = "";
            APITxnLogArgs ApiLogArgs;
            string jsonPayload = JsonConvert.SerializeObject(jOpeningBalance, APITools.jsonSettings);
            if (LogJsonFile) SharedAPI.LogJson("UploadData_Json", ApiSession, FormNo, APIAction, ReturnPeriod, jsonPayload);

            ApiSession.ReturnPeriod = ReturnPeriod;
            // DSC signing happens before the transaction starts and signs the base64 of the JSON;
            // for EVC it is skipped and DscSign stays null. SignType is compared in upper case, so
            // "evc" also takes the EVC branch, while a null SignType takes the DSC branch.
            string DscSign = SignType?.ToUpper() == "EVC" ? null : TPCrypto.DSCSign(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload)), true, SignID);
            TxnResp StartResp = await ApiSession.StartAPITxn();
            HttpStatusCode RestResponseStatusCode = StartResp.RestResponseStatusCode;
            // A failed start is logged with the start outcome, and nothing is sent.
            if (!(IsSuccess = StartResp.IsSuccess))
            {
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, APIType.Ledger, ReturnPeriod, APITitle, StartResp.TxnOutcome, "", "");
            }
            else if (SignType?.ToUpper() != "EVC" && DscSign == null)
            {
                // A DSC request whose signature came back null is logged as a failure and never
                // sent.
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess = false, APIType.Ledger, ReturnPeriod, APITitle, "DSC signing failed: no certificate " + SignID + " with its private key in the current user's store. Not sent.", "", "");
            }
            else
            {
                // EncodedPayload is the base64 of the JSON text, and both kinds of signature are
                // computed over this text rather than over the raw JSON.
                string EncodedPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload));
                // st carries SignType exactly as the caller passed it, without upper-casing.
                var SignedReq = new ReqSignedPl { action = APIAction, st = SignType };
                if (SignType?.ToUpper() == "EVC")
                {
                    SignedReq.sid = SignID + "|" + EvcOTP;
                    // The key is the OTP's UTF-8 bytes, with a null OTP giving an empty key. The
                    // HMAC is taken over the bytes of EncodedPayload and sent as base64.
                    using (var hmac = new System.Security.Cryptography.HMACSHA256(Encoding.UTF8.GetBytes(EvcOTP ?? "")))
                    {
                        SignedReq.sign = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(EncodedPayload)));
                    }
                }
                else
                {
                    SignedReq.sid = SignID;
                    SignedReq.sign = DscSign;
                }
                // EncodedPayload is base64-encoded a second time and then AES-encrypted under the
                // session key, so the JSON is base64-encoded twice before encryption.
                SignedReq.data = TPCrypto.AesEncryptBase64(Convert.ToBase64String(Encoding.UTF8.GetBytes(EncodedPayload)), ApiSession.ApiLoginDetails.SessionEK);

                // This request is posted to the ledger URL, unlike the reads, which use the return
                // URL.
                var Client = new RestClient(LedgerUrl(ApiSession));
                var Request = new RestRequest(Method.POST);
                ApiSession.AddApiHeaders(Request);
                // The body is the ReqSignedPl object, which RestSharp serializes.
                Request.AddBody(SignedReq);
                var ApiResp = await Client.ExecuteTaskAsync(Request);
                RestResponseStatusCode = ApiResp.StatusCode;
                // ScanAPIResponse judges the HTTP reply first; only a reply it marks as successful
                // is decrypted.
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, APIType.Ledger, ReturnPeriod, APITitle, APIAction, ApiResp);
                if (IsSuccess = ApiLogArgs.IsSuccess)
                {
                    string LogOutcomeMsg;
                    try
                    {
                        string DecData = SharedAPI.DecryptResp(ApiSession, ApiResp.Content);
                        var Saved = JsonConvert.DeserializeObject<RespRefOrAck>(DecData);
                        // The first non-null of ref_id, reference_id and ack_num becomes RefNo.
                        // For example, ref_id null and reference_id "R1" give "R1". If all three
                        // are null, RefNo is empty and the save still counts as a success.
                        RefNo = Saved.ref_id ?? Saved.reference_id ?? Saved.ack_num ?? "";
                        LogOutcomeMsg = "Opening Balance Saved. Reference No. " + RefNo;
                    }
                    catch
                    {
                        // Any exception while decrypting or reading the reply ends here, reported
                        // as DecryptionError with success turned off.
                        IsSuccess = false;
                        LogOutcomeMsg = Properties.Resources.DecryptionError;
                    }
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, APIType.Ledger, ReturnPeriod, APITitle, LogOutcomeMsg, RefNo, "");
                }
            }
            // Exactly one log entry is written per call, whichever branch ran.
            ApiSession.LogAPITxn(ApiLogArgs);
            // TxnOutcome joins the error code and the message with a space, so when the code is
            // empty the outcome starts with a space.
            return new TxnRespWithRefAck { IsSuccess = IsSuccess, TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg, RefOrAckNo = RefNo, ErrorCode = ApiLogArgs.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        #endregion

        #region Shared steps

        /// <summary>
        /// Replaces every "0.3" in the return URL setting with "1.0" and appends "/gstr3b". A null
        /// session or setting yields just "/gstr3b", because null concatenates as empty.
        /// </summary>
        private static string ReturnUrl(APISession ApiSession)
        {
            return ApiSession?.ApiSetting?.UrlReturn?.Replace("0.3", "1.0") + "/" + FormNo.ToLower();
        }

        /// <summary>The ledger URL of the 1.0 version path, as the credit reversal ledger call uses.</summary>
        private static string LedgerUrl(APISession ApiSession)
        {
            // Unlike ReturnUrl, nothing is appended here, and a null session or setting yields
            // null.
            return ApiSession?.ApiSetting?.UrlLedger?.Replace("0.3", "1.0");
        }

        /// <summary>
        /// Copies success, outcome, error code, status, token and wait time unchanged. The JSON is
        /// parsed only when the read succeeded and RespObj is set, so a token reply stays
        /// successful with a default RespObj. A parse exception turns success off and reports
        /// DecodingError.
        /// </summary>
        private static TxnRespWithObj<T> Parse<T>(TxnRespWithObj<string> Resp)
        {
            T RespObj = default(T);
            bool IsSuccess = Resp.IsSuccess;
            string Outcome = Resp.TxnOutcome;
            if (IsSuccess && Resp.RespObj != null)
            {
                try { RespObj = JsonConvert.DeserializeObject<T>(Resp.RespObj, APITools.jsonSettings); }
                catch { IsSuccess = false; Outcome = Properties.Resources.DecodingError; }
            }
            return new TxnRespWithObj<T> { IsSuccess = IsSuccess, TxnOutcome = Outcome, RespObj = RespObj, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode, TokenNumber = Resp.TokenNumber, EstimatedTime = Resp.EstimatedTime };
        }

        /// <summary>
        /// GET action / gstin / ret_period, the decrypted reply JSON in RespObj. A deferred reply
        /// (token and estimated wait) leaves RespObj null and hands on the token.
        /// </summary>
        private static async Task<TxnRespWithObj<string>> GetDecryptedAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Url, bool LogResponseJson, string LogFileName, string SuccessMsg)
        {
            // The URL has already been built by the caller, and both URL helpers accept a null
            // session, so this check comes before the session is first used.
            if (ApiSession == null)
            {
                return new TxnRespWithObj<string> { IsSuccess = false, TxnOutcome = "Error: ApiSession Not Valid. Have you selected TaxPayer?" };
            }
            bool IsSuccess;
            string DecData = null, TokenNo = "", EstTime = "";
            APITxnLogArgs ApiLogArgs;
            ApiSession.ReturnPeriod = Period;
            // If the session transaction fails to start, the failure is logged with the start
            // outcome and no request is made.
            TxnResp StartResp = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode RestResponseStatusCode = StartResp.RestResponseStatusCode;
            if (!(IsSuccess = StartResp.IsSuccess))
            {
                ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, StartResp.TxnOutcome, "", "");
            }
            else
            {
                var Client = new RestClient(Url);
                var Request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(Request);
                // Only these three query values are sent, whatever the caller's method accepted.
                Request.AddParameter("action", APIAction, ParameterType.QueryString);
                Request.AddParameter("gstin", Gstin, ParameterType.QueryString);
                Request.AddParameter("ret_period", Period, ParameterType.QueryString);
                var ApiResp = await Client.ExecuteTaskAsync(Request);
                RestResponseStatusCode = ApiResp.StatusCode;
                ApiLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, ApiResp);
                if (IsSuccess = ApiLogArgs.IsSuccess)
                {
                    string LogOutcomeMsg;
                    try
                    {
                        string ResponseJson = SharedAPI.DecryptResp(ApiSession, ApiResp.Content);
                        if (LogResponseJson)
                        {
                            // A named log file is written directly, and any write error is
                            // swallowed, so logging never fails the read. Without a file name,
                            // SharedAPI logs the reply under DownloadData_Json.
                            if (!String.IsNullOrEmpty(LogFileName)) { try { File.WriteAllText(LogFileName, ResponseJson); } catch { } }
                            else SharedAPI.LogJson("DownloadData_Json", ApiSession, FormNo, APIAction, Period, ResponseJson);
                        }
                        // A plain text search decides the case: any reply containing "token":
                        // (with the quotes and the colon) is treated as a token reply, and its
                        // data is not returned.
                        if (ResponseJson.Contains("\"token\":"))
                        {
                            TxnTokenResp TokenRespJson = JsonConvert.DeserializeObject<TxnTokenResp>(ResponseJson, APITools.jsonSettings);
                            TokenNo = TokenRespJson.token;
                            EstTime = TokenRespJson.est;
                            // For example, token T1 with est 5 gives "Use Token No. T1 to download
                            // file after 5 min."
                            LogOutcomeMsg = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            DecData = ResponseJson;
                            LogOutcomeMsg = SuccessMsg;
                        }
                    }
                    catch
                    {
                        // Errors in decryption, log handling or token parsing all end here as
                        // DecryptionError.
                        IsSuccess = false;
                        LogOutcomeMsg = Properties.Resources.DecryptionError;
                    }
                    // TokenNo and EstTime fill the last two slots of the log arguments; for a data
                    // reply both are empty.
                    ApiLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, FormNo, Period, APITitle, LogOutcomeMsg, TokenNo, EstTime);
                }
            }
            ApiSession.LogAPITxn(ApiLogArgs);
            // The outcome is the error code and the message joined by a space. The token fields
            // are empty unless a token reply was read.
            return new TxnRespWithObj<string> { IsSuccess = IsSuccess, TxnOutcome = ApiLogArgs.ErrCode + " " + ApiLogArgs.OutcomeMsg, RespObj = DecData, TokenNumber = TokenNo, EstimatedTime = EstTime, ErrorCode = ApiLogArgs.ErrCode, RestResponseStatusCode = RestResponseStatusCode };
        }

        /// <summary>
        /// This is the shape of the decrypted reply to the opening-balance save. The save reads its
        /// id fields in the order ref_id, reference_id, ack_num.
        /// </summary>
        private class RespRefOrAck
        {
            public string trans_id { get; set; }
            public string reference_id { get; set; }
            public string ref_id { get; set; }
            public string ack_num { get; set; }
        }

        /// <summary>
        /// The signed request body of the opening-balance save: the action code, the encrypted
        /// data, the signature, the sign type (st) and the signer id (sid).
        /// </summary>
        private class ReqSignedPl
        {
            public string action { get; set; }
            public string data { get; set; }
            public string sign { get; set; }
            public string st { get; set; }
            public string sid { get; set; }
        }

                #endregion
    }
}
