/*
 * Static helpers that each fetch one kind of ledger or balance from the ledger endpoint configured
 * on an APISession and return it typed inside a TxnRespWithObj. Every method follows the same
 * sequence. It awaits StartAPITxn on the session, and if that fails it logs and returns the start
 * outcome without any HTTP call. Otherwise it builds a GET request with the session headers and
 * query parameters, sends it, lets APITools.ScanAPIResponse judge the raw response, and then
 * unpacks the payload. The payload is read as a RespPlWoSign: its rek field is opened with the
 * session's SessionEK, its data field is opened with that result, and the plain JSON is
 * deserialized into the target type. Each method makes one ApiSession.LogAPITxn call, and the
 * session's TxnID, login details and settings are shared by all of them.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using EvviTo.API.Properties;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// This class provides the methods to get cash/ITC/liability ledger details.
    /// </summary>
    public static class LedgerAPI
    {
        /// <summary>
        /// Get the cash ledger, i.e. the debit or credit txns in the ledger for the given date range.
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="FromDate">From date of the cash ledger</param>
        /// <param name="ToDate">To date of the cash ledger</param>
        /// <returns>The TxnResp object indicating whether or not the txn was successful and the cash ledger details if successful.</returns>
        public static async Task<TxnRespWithObj<CashLedgerDetailJson>> GetCashLedgerAsync(APISession ApiSession, string FromDate, string ToDate)
        {
            // boolres carries the overall success flag. It is reassigned at each stage (session
            // start, response scan, payload unpack), so its final value reflects the last stage
            // reached.
            bool boolres = false;
            string txnOutcome = "";

            // APIAction is sent as the action query value and written into every log entry, while
            // APITitle and FormNo are only passed to the logging and scanning helpers.
            string APITitle = $"Cash Ledger Details";
            string APIAction = "CASH";
            string FormNo = "CashLedgerDetails";

            // Stays null unless every unpack step succeeds, so callers get a null RespObj on each
            // failure path.
            CashLedgerDetailJson cashledgerdetail = null;

            // StartAPITxn must complete before any request is built. Its TxnResp decides whether
            // the HTTP call happens at all, and ApiSession.TxnID is read after it for every log
            // entry.
            TxnResp txnres = await ApiSession.StartAPITxn();
            // The status code from the session start is kept so that a failure there still reports
            // a code. It is overwritten by the ledger response's code once the request has been
            // sent.
            HttpStatusCode statusCode = txnres.RestResponseStatusCode;

            APITxnLogArgs apilogargs;

            // The assignment sits inside the condition: boolres takes the start result, and this
            // branch runs when that result is false. A failed start therefore skips the request
            // and logs the start outcome instead.
            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                // A new RestClient is built on every call, against UrlLedger exactly as stored in
                // the session settings, with no rewrite for this action.
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger);

                var apirequest = new RestRequest(Method.GET);

                // Session headers are attached before the query parameters. All headers come from
                // AddApiHeaders; this method adds none of its own.
                ApiSession.AddApiHeaders(apirequest);

                // Query keys for this action are action, gstin, fr_dt and to_dt. The dates are
                // passed through as the caller's strings, with no format or null check here.
                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                apirequest.AddParameter("fr_dt", FromDate, ParameterType.QueryString);
                apirequest.AddParameter("to_dt", ToDate, ParameterType.QueryString);

                // With RestSharp, HTTP error statuses come back inside the response rather than as
                // exceptions, so ScanAPIResponse is the step that decides failure.
                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);
                statusCode = apiresponse.StatusCode;

                // ScanAPIResponse builds the log arguments from the raw response. If it reports
                // failure, those arguments are logged and returned unchanged and RespObj stays
                // null.
                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                // boolres now mirrors the scan result, and only a successful scan leads to
                // unpacking the body.
                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        // The body is first parsed as the RespPlWoSign envelope to reach its rek
                        // and data fields. Malformed JSON throws here and lands in the catch.
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        // The success text is set before unpacking. The catch overwrites it, so it
                        // is only logged when every step below completes.
                        txnOutcome = "Request for Cash Ledger Detail Successfull";

                        // Two-step unpack: rek is passed with the session's SessionEK to
                        // AesDecryptBase64, and the string it returns becomes the key argument for
                        // AesDecryptData over data.
                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Uses APITools.jsonSettings. The period-based liability call, the cash
                        // ITC balance, the return liability balance and the date-based liability
                        // call use default settings instead.
                        cashledgerdetail = JsonConvert.DeserializeObject<CashLedgerDetailJson>(decData, APITools.jsonSettings);
                    }
                    catch
                    {
                        // Any exception in the try block reports as the single
                        // Resources.DecryptionError message with boolres false. That includes
                        // failures in envelope parsing, either unpack call or the final
                        // deserialize.
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    // The log arguments are rebuilt from the unpack result, replacing those from
                    // the scan. The logged and returned outcome therefore describes the unpack,
                    // not the raw response.
                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            // Runs after both branches, so each call writes one log entry whether the start, the
            // scan or the unpack failed.
            ApiSession.LogAPITxn(apilogargs);

            // TxnOutcome joins ErrCode and OutcomeMsg with a space. For example, ErrCode "E1" and
            // message "Bad" give "E1 Bad", and an empty ErrCode leaves a leading space.
            return new TxnRespWithObj<CashLedgerDetailJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = cashledgerdetail,
                ErrorCode = apilogargs.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }


        /// <summary>
        /// Get the ITC ledger, i.e. the debit or credit txns in the ledger for the given date range.
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="FromDate">From date of the ITC ledger</param>
        /// <param name="ToDate">To date of the ITC ledger</param>
        /// <returns>The TxnResp object indicating whether or not the txn was successful and the ITC ledger details if successful.</returns>
        public static async Task<TxnRespWithObj<ITCLedgerDetailJson>> GetITCLedgerAsync(APISession ApiSession, string FromDate, string ToDate)
        {
            bool boolres = false;
            string txnOutcome = "";

            string APITitle = $"ITC Ledger Details";
            // Same sequence as GetCashLedgerAsync, with the ITC action value and the ITC ledger
            // JSON type.
            string APIAction = "ITC";
            string FormNo = "ITCLedgerDetails";

            ITCLedgerDetailJson itcLedgerDetail = null;

            TxnResp txnres = await ApiSession.StartAPITxn();
            // As in the cash ledger, the start's status code is kept until a response replaces it.
            HttpStatusCode statusCode = txnres.RestResponseStatusCode;

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger);

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                // The action value is written as the literal "ITC", which equals APIAction, so the
                // sent action and the logged action match.
                apirequest.AddParameter("action", "ITC", ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                apirequest.AddParameter("fr_dt", FromDate, ParameterType.QueryString);
                apirequest.AddParameter("to_dt", ToDate, ParameterType.QueryString);

                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);
                // Captured before the scan so the returned status reflects the ledger response
                // even when the unpack later fails.
                statusCode = apiresponse.StatusCode;

                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        txnOutcome = "Get ITC Ledger Successful";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Deserialized with APITools.jsonSettings, like the cash ledger.
                        itcLedgerDetail = JsonConvert.DeserializeObject<ITCLedgerDetailJson>(decData, APITools.jsonSettings);
                    }
                    catch
                    {
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            ApiSession.LogAPITxn(apilogargs);

            // Same result shape as the cash ledger: RespObj holds the parsed ITC ledger only when
            // boolres ended true.
            return new TxnRespWithObj<ITCLedgerDetailJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = itcLedgerDetail,
                ErrorCode = apilogargs.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }


        /// <summary>
        /// Get the tax liability ledger for the given return period.
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="ReturnPeriod">Return period for which the liability ledger is requested</param>
        /// <returns>The TxnResp object indicating whether or not the txn was successful and the liability ledger details if successful.</returns>
        public static async Task<TxnRespWithObj<LiabLedgerDetailJson>> GetLiabilityLedgerAsync(APISession ApiSession, string ReturnPeriod)
        {
            bool boolres = false;
            string txnOutcome = "";

            string APITitle = $"Liabiity Ledger Detail";
            string APIAction = "TAX";
            string FormNo = "LiabilityLedgerDetail";

            LiabLedgerDetailJson liabilityLedgerDetail = null;
            // The period is stored on the shared session before StartAPITxn is awaited, so the
            // session already holds it during that call. The value also stays on the session after
            // this method returns.
            ApiSession.ReturnPeriod = ReturnPeriod;
            TxnResp txnres = await ApiSession.StartAPITxn();

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                // Uses UrlLedger unchanged. The date-range overload of this method rewrites the
                // URL first, so the two overloads can build different request addresses.
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger);

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                // This overload sends ret_period instead of a date range. Overload resolution
                // picks it for calls with two arguments and the date version for calls with three.
                apirequest.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);

                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);

                // The response status code is not copied to a local here, unlike in most other
                // methods of this class.
                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        txnOutcome = "Request for Liability Ledger Detail Successfull";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Deserialized with default Newtonsoft settings, not
                        // APITools.jsonSettings.
                        liabilityLedgerDetail = JsonConvert.DeserializeObject<LiabLedgerDetailJson>(decData);
                    }
                    catch
                    {
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            ApiSession.LogAPITxn(apilogargs);

            // The result sets only IsSuccess, TxnOutcome and RespObj, so ErrorCode and
            // RestResponseStatusCode keep their default values for callers of this overload.
            return new TxnRespWithObj<LiabLedgerDetailJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = liabilityLedgerDetail
            };
        }


        /// <summary>
        /// Get the balance amounts in the Electronic cash and ITC ledger for the given return period
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="ReturnPeriod">Return period for which the balance is requested</param>
        /// <returns>The TxnResp object indicating whether or not the txn was successful and 
        /// the Cash ITC Balance Json object containing all Cash ITC Balance details if successful.</returns>
        public static async Task<TxnRespWithObj<CashITCBalanceJson>> GetCashITCBalanceAsync(APISession ApiSession, string ReturnPeriod)
        {
            bool boolres = false;
            string txnOutcome = "";

            string APITitle = $"Cash ITC Balance";
            // The BAL action is queried by ret_period rather than by dates, and its payload is
            // parsed into CashITCBalanceJson.
            string APIAction = "BAL";
            string FormNo = "CashITCBal";

            CashITCBalanceJson cashItcBal = null;
            // As in the period-based liability call, the period is written onto the shared session
            // before the transaction starts.
            ApiSession.ReturnPeriod = ReturnPeriod;
            TxnResp txnres = await ApiSession.StartAPITxn();

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger);

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                // The period string is sent as given; no validation happens before the request.
                apirequest.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);

                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);

                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        txnOutcome = "Request for Cash ITC Balance Successfull";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Default Newtonsoft settings are used here as well.
                        cashItcBal = JsonConvert.DeserializeObject<CashITCBalanceJson>(decData);
                    }
                    catch
                    {
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            ApiSession.LogAPITxn(apilogargs);

            // ErrorCode is set but RestResponseStatusCode is not, so it keeps its default value in
            // this result.
            return new TxnRespWithObj<CashITCBalanceJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = cashItcBal,
                ErrorCode=apilogargs.ErrCode
            };
        }


        /// <summary>
        /// Get the return liability balance for the given GSTIN, return period and return type
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="APIAction">Action requested from the ledger API</param>
        /// <param name="APITitle">Title used for logging the txn</param>
        /// <param name="Gstin">GSTIN for which the balance is requested</param>
        /// <param name="RetPeriod">Return period for which the balance is requested</param>
        /// <param name="Action_Req">Flag appended to the logged action, if not empty</param>
        /// <param name="RetType">Return type for which the balance is requested</param>
        /// <returns>The TxnResp object indicating whether or not the txn was successful and 
        /// the Return Liability Balance Json object if successful.</returns>
        public static async Task<TxnRespWithObj<RetLiabBalanceJson>> GetRetLiabBalanceAsync(APISession ApiSession, string APIAction, string APITitle, 
                                        string Gstin, string RetPeriod, string Action_Req, string RetType)
        {
            bool boolres = false;
            // Builds the action name used for logging. For example, APIAction "BAL" with
            // Action_Req "X" gives "BAL_X", and an empty Action_Req gives "BAL". A null Action_Req
            // is not equal to "", so it gives "BAL_".
            string APIActionWithFlag = Action_Req !="" ? APIAction + "_" + Action_Req : APIAction;
            // Holds the parsed RetLiabBalanceJson and stays null on every failure path.
            RetLiabBalanceJson CashItcBalance = null;
            // Stores the period on the session before the start, as the other period-based calls
            // do.
            ApiSession.ReturnPeriod = RetPeriod;
            TxnResp txnres = await ApiSession.StartAPITxn();
            HttpStatusCode statusCode = txnres.RestResponseStatusCode;

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                // A failed start is logged under the flagged action name, together with the
                // start's own outcome text.
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIActionWithFlag, boolres, APIType.Ledger, "", APITitle, txnres.TxnOutcome);
            }
            else
            {
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger);

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                // The query action is the plain APIAction without the flag. The flagged form
                // appears only in the start-failure log and the response scan.
                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                // Gstin comes from the caller rather than from the session's login details, so the
                // caller chooses which GSTIN is queried.
                apirequest.AddParameter("gstin", Gstin, ParameterType.QueryString);
                apirequest.AddParameter("ret_period", RetPeriod, ParameterType.QueryString);
                // ret_type is added as given. This is the only method in the class that sends it.
                apirequest.AddParameter("ret_type", RetType, ParameterType.QueryString);
                
                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);
                statusCode = apiresponse.StatusCode;

                // The form label is fixed to "GetRetLiabBalance" instead of a local FormNo.
                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, "GetRetLiabBalance", "", APITitle, APIActionWithFlag, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    // Declared without a value. Both the try path and the catch assign it before
                    // it is read by the log call below.
                    string TxnOutcome;
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        TxnOutcome = "Request for Get RetLiab Balance Detail Successfull";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        CashItcBalance = JsonConvert.DeserializeObject<RetLiabBalanceJson>(decData);
                    }
                    catch
                    {
                        boolres = false;
                        TxnOutcome = Resources.DecryptionError;
                    }

                    // The final log arguments use plain APIAction, so after a successful scan the
                    // logged action carries no flag.
                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, TxnOutcome);
                }
            }

            ApiSession.LogAPITxn(apilogargs);

            // TxnOutcome is the outcome message alone, without the ErrCode prefix that the other
            // methods add.
            return new TxnRespWithObj<RetLiabBalanceJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.OutcomeMsg,
                RespObj = CashItcBalance,
                ErrorCode = apilogargs.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }

        /// <summary>
        /// Get Credit Reversal and Re-claimed Ledger
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="FromDate">From date of the ledger</param>
        /// <param name="ToDate">To date of the ledger</param>
        public static async Task<TxnRespWithObj<CreditReversalAndReclaimedDetailsJson>> GetCreditReversalAndReclaimedLedgerAsync(APISession ApiSession, string FromDate, string ToDate)
        {
            bool boolres = false;
            string txnOutcome = "";

            string APITitle = $"Get Credit Reversal and Re-claimed Details";
            // REVRCLM is queried by date range, and its payload is parsed into
            // CreditReversalAndReclaimedDetailsJson.
            string APIAction = "REVRCLM";
            string FormNo = "Ledger";

            CreditReversalAndReclaimedDetailsJson CrRevReclaimJson = null;

            TxnResp txnres = await ApiSession.StartAPITxn();
            HttpStatusCode statusCode = txnres.RestResponseStatusCode;

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                // Every occurrence of "0.3" in UrlLedger is replaced with "1.0" before the client
                // is built. If the configured URL lacks that text, it is used unchanged.
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger.Replace("0.3","1.0"));

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                // Date keys for this action are frdt and todt, without the underscore used by the
                // cash and ITC ledgers.
                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                apirequest.AddParameter("frdt", FromDate, ParameterType.QueryString);
                apirequest.AddParameter("todt", ToDate, ParameterType.QueryString);

                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);
                statusCode = apiresponse.StatusCode;

                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        txnOutcome = "Get Credit Reversal and Re-claimed Ledger Successful";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Deserialized with APITools.jsonSettings.
                        CrRevReclaimJson = JsonConvert.DeserializeObject<CreditReversalAndReclaimedDetailsJson>(decData, APITools.jsonSettings);
                    }
                    catch
                    {
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            ApiSession.LogAPITxn(apilogargs);

            // Same result shape as the cash ledger, including ErrorCode and the status code.
            return new TxnRespWithObj<CreditReversalAndReclaimedDetailsJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = CrRevReclaimJson,
                ErrorCode = apilogargs.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }


        /// <summary>
        /// Get RCM Liabilty Ledger
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="FromDate">From date of the ledger</param>
        /// <param name="ToDate">To date of the ledger</param>
        public static async Task<TxnRespWithObj<RCMLiabilityLedgerJson>> GetRCMLiabilityLedgerAsync(APISession ApiSession, string FromDate, string ToDate)
        {
            bool boolres = false;
            string txnOutcome = "";

            string APITitle = $"Get RCM Statement";
            // RCMLDG uses the same query keys and the same URL rewrite as the credit reversal
            // call; only the action and the target type differ.
            string APIAction = "RCMLDG";
            string FormNo = "Ledger";

            RCMLiabilityLedgerJson RCMLedgerJson = null;

            TxnResp txnres = await ApiSession.StartAPITxn();
            HttpStatusCode statusCode = txnres.RestResponseStatusCode;

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                // Same "0.3" to "1.0" rewrite as the credit reversal call, so both reach the same
                // rewritten URL with different action values.
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger.Replace("0.3", "1.0"));

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                // frdt and todt again, matching the credit reversal call rather than the cash
                // ledger.
                apirequest.AddParameter("frdt", FromDate, ParameterType.QueryString);
                apirequest.AddParameter("todt", ToDate, ParameterType.QueryString);

                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);
                statusCode = apiresponse.StatusCode;

                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        txnOutcome = "Get RCM Statement Ledger Successful";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Deserialized with APITools.jsonSettings.
                        RCMLedgerJson = JsonConvert.DeserializeObject<RCMLiabilityLedgerJson>(decData, APITools.jsonSettings);
                    }
                    catch
                    {
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            ApiSession.LogAPITxn(apilogargs);

            return new TxnRespWithObj<RCMLiabilityLedgerJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = RCMLedgerJson,
                ErrorCode = apilogargs.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }

        /// <summary>
        /// Get Liability Ledger
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="FromDate">From date of the liability ledger</param>
        /// <param name="ToDate">To date of the liability ledger</param>
        public static async Task<TxnRespWithObj<LiabLedgerDetailJson>> GetLiabilityLedgerAsync(APISession ApiSession, string FromDate, string ToDate)
        {
            bool boolres = false;
            string txnOutcome = "";

            string APITitle = $"Liabiity Ledger Detail";
            string APIAction = "TAX";
            string FormNo = "LiabilityLedgerDetail";

            LiabLedgerDetailJson liabilityLedgerDetail = null;

            // Unlike the period overload, this one does not set ApiSession.ReturnPeriod before
            // starting the transaction.
            TxnResp txnres = await ApiSession.StartAPITxn();
            HttpStatusCode statusCode = txnres.RestResponseStatusCode;

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                // Here "0.3" becomes "2.0", which differs from the rewrite used by the credit
                // reversal, RCM and negative liability calls.
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger.Replace("0.3", "2.0"));

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                // Uses the same TAX action as the period overload. The two overloads differ in the
                // URL and in sending fr_dt and to_dt instead of ret_period.
                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                apirequest.AddParameter("fr_dt", FromDate, ParameterType.QueryString);
                apirequest.AddParameter("to_dt", ToDate, ParameterType.QueryString);

                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);
                statusCode = apiresponse.StatusCode;

                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        txnOutcome = "Request for Liability Ledger Detail Successfull";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Deserialized with default Newtonsoft settings, like the period overload.
                        liabilityLedgerDetail = JsonConvert.DeserializeObject<LiabLedgerDetailJson>(decData);
                    }
                    catch
                    {
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            ApiSession.LogAPITxn(apilogargs);

            // Unlike the period overload, this result carries ErrorCode and the status code.
            return new TxnRespWithObj<LiabLedgerDetailJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = liabilityLedgerDetail,
                ErrorCode = apilogargs.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }

        /// <summary>
        /// Get Negative Liability Detail of Gstr3B
        /// </summary>
        /// <param name="ApiSession">The APISession object containing all the credentials required for the API.</param>
        /// <param name="FromDate">From date of the statement, sent only if not empty</param>
        /// <param name="ToDate">To date of the statement, sent only if not empty</param>
        public static async Task<TxnRespWithObj<Gstr3BNegativeLiabilityDetailJson>> GetGstr3BNegativeLiabilityDetailsAsync(APISession ApiSession, string FromDate, string ToDate)
        {
            bool boolres = false;
            string txnOutcome = "";

            string APITitle = $"Get NegativeLiability Details of GSTR3B";
            // NEGLIABSTMT uses its own date key names, and the URL gets the "0.3" to "1.0"
            // rewrite.
            string APIAction = "NEGLIABSTMT";
            string FormNo = "Ledger";

            Gstr3BNegativeLiabilityDetailJson Gstr3BNegLibJson = null;

            TxnResp txnres = await ApiSession.StartAPITxn();
            HttpStatusCode statusCode = txnres.RestResponseStatusCode;

            APITxnLogArgs apilogargs;

            if (!(boolres = txnres.IsSuccess))
            {
                txnOutcome = txnres.TxnOutcome;
                apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
            }
            else
            {
                // Same rewrite as the credit reversal and RCM calls.
                RestClient apiclient = new RestClient(ApiSession.ApiSetting.UrlLedger.Replace("0.3", "1.0"));

                var apirequest = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(apirequest);

                apirequest.AddParameter("action", APIAction, ParameterType.QueryString);
                apirequest.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);

                // Each date is sent only when it is non-null and non-empty, so passing null or ""
                // for both sends just action and gstin. The keys here are from_date and to_date.
                if (!string.IsNullOrEmpty(FromDate))
                {
                    apirequest.AddParameter("from_date", FromDate, ParameterType.QueryString);
                }

                if (!string.IsNullOrEmpty(ToDate))
                {
                    apirequest.AddParameter("to_date", ToDate, ParameterType.QueryString);
                }

                IRestResponse apiresponse = await apiclient.ExecuteTaskAsync(apirequest);
                // Captured before the scan so the returned status matches the ledger response.
                statusCode = apiresponse.StatusCode;

                apilogargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, apiresponse);

                if (boolres = apilogargs.IsSuccess)
                {
                    try
                    {
                        var encdata = JsonConvert.DeserializeObject<RespPlWoSign>(apiresponse.Content);

                        txnOutcome = "Get NegativeLiability Details of GSTR3B Successful";

                        string DeksEK = TPCrypto.AesDecryptBase64(encdata.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string decData = TPCrypto.AesDecryptData(encdata.data, DeksEK);

                        // Deserialized with APITools.jsonSettings.
                        Gstr3BNegLibJson = JsonConvert.DeserializeObject<Gstr3BNegativeLiabilityDetailJson>(decData, APITools.jsonSettings);
                    }
                    catch
                    {
                        boolres = false;
                        txnOutcome = Resources.DecryptionError;
                    }

                    apilogargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, boolres, APIType.Ledger, "", APITitle, txnOutcome);
                }

            }

            ApiSession.LogAPITxn(apilogargs);

            // Same result shape as the cash ledger: RespObj is null unless the scan and every
            // unpack step succeeded.
            return new TxnRespWithObj<Gstr3BNegativeLiabilityDetailJson>
            {
                IsSuccess = boolres,
                TxnOutcome = apilogargs.ErrCode + " " + apilogargs.OutcomeMsg,
                RespObj = Gstr3BNegLibJson,
                ErrorCode = apilogargs.ErrCode,
                RestResponseStatusCode = statusCode
            };
        }

    }
}
