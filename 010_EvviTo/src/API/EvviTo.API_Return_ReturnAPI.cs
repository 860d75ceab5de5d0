/*
 * Fetches return-related records from the GST return endpoint at ApiSession.ApiSetting.UrlReturn:
 * the status of an acknowledgement number, TDS, advance-tax and partial ITC details for a period,
 * and the view-and-track list of filed returns. Each method first starts a transaction on the
 * shared APISession. If that start fails, it builds its log from the start response and sends no
 * request. Otherwise it sends a GET with action and gstin query parameters, scans the HTTP
 * response, decrypts the payload in two stages and deserializes the JSON into a typed model. Every
 * path logs once through ApiSession.LogAPITxn and returns a TxnRespWithObj built from that log.
 */
namespace EvviTo.API
{
    using Newtonsoft.Json;
    using RestSharp;
    using System;
    using System.IO;
    using System.Net;
    using System.Threading.Tasks;
    using EvviTo.JsonModels;

    /// <summary>
    /// Holds no state of its own. Everything shared between calls, such as the transaction ID,
    /// login details, session key and return period, lives on the APISession passed in.
    /// </summary>
    public static class ReturnAPI
    {
        /// <summary>
        /// Looks up an acknowledgement number for the GSTIN argument, which is sent as the gstin
        /// query value. It does not set ApiSession.ReturnPeriod, so the session keeps whatever
        /// period an earlier call stored. RespObj is null unless the scan, decryption and
        /// deserialization all succeed.
        /// </summary>
        public static async Task<TxnRespWithObj<EvviTo.JsonModels.RetStatusByAckNoJson>> TrackARNAsync(APISession ApiSession, string GSTIN, string AckNo)
        {
            #region Local Varibales
            // Starts false, so any path that never reaches a success assignment reports failure.
            bool IsSuccess = false;
            string strOutcome = "";
            string APITitle = "Request for TrackARN";
            string APIAction = "ARNTRACK";
            EvviTo.JsonModels.RetStatusByAckNoJson arn_resp = null;
            #endregion
            // Start API Session
            TxnResp StartAPIResp = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs ex1_Log;
            // Taken from the start response first, so a failed start still returns a status code.
            // It is overwritten with the HTTP response status once the request runs.
            HttpStatusCode RespStatusCode = StartAPIResp.RestResponseStatusCode;
            // On a failed start the HTTP request is skipped entirely, and the start response's
            // outcome message becomes the logged and returned outcome.
            if (StartAPIResp.IsSuccess == false)
            {
                IsSuccess = StartAPIResp.IsSuccess;
                strOutcome = StartAPIResp.TxnOutcome;
                ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "Return", "", APITitle, strOutcome);
            }
            else
            {
                // Hit API Request
                var ex1_var = new RestClient(ApiSession.ApiSetting.UrlReturn);
                // A new RestClient is built per call. The only per-session request state comes
                // from AddApiHeaders on the next line.
                var ex1_req = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ex1_req);
                ex1_req.AddParameter("action", APIAction, ParameterType.QueryString);
                ex1_req.AddParameter("gstin", GSTIN, ParameterType.QueryString);
                ex1_req.AddParameter("ackNo", AckNo, ParameterType.QueryString);
                // RestSharp's ExecuteTaskAsync returns the response object rather than throwing on
                // an HTTP error status. The status and body are then judged by ScanAPIResponse
                // below.
                var ex1_resp = await ex1_var.ExecuteTaskAsync(ex1_req);
                var AdvTaxPaidDetailResp = ex1_resp;
                RespStatusCode = AdvTaxPaidDetailResp.StatusCode;
                // ScanAPIResponse decides success from the raw response. When it reports failure,
                // the inner block is skipped and this log is what gets recorded and returned, with
                // RespObj left null.
                ex1_Log = APITools.ScanAPIResponse(ApiSession.TxnID, "TrackARN", "", "Request for TrackARN", "TrackARN", AdvTaxPaidDetailResp);

                IsSuccess = ex1_Log.IsSuccess;
                if (IsSuccess)
                {
                    try
                    {
                        // The encrypted envelope carries rek, an encrypted key, and data, the
                        // encrypted payload. Both are needed below.
                        RespPlWoSign AdvTaxPaidDetailJson = JsonConvert.DeserializeObject<RespPlWoSign>(AdvTaxPaidDetailResp.Content);
                        // Set before decryption on purpose: if any later step throws, the catch
                        // overwrites it with the decryption error text.
                        strOutcome = "Request for TrackARN Status Succeed";

                        // Two-stage decryption: rek is decrypted with the session's SessionEK, and
                        // the result is then used as the key for data. A stale or missing session
                        // key makes this step throw, which lands in the catch.
                        var ex2_var = TPCrypto.AesDecryptBase64(AdvTaxPaidDetailJson.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var ex2_var2 = TPCrypto.AesDecryptData(AdvTaxPaidDetailJson.data, ex2_var);

                        // Uses the shared APITools.jsonSettings, whereas the TDS, advance-tax and
                        // partial ITC calls deserialize with Json.NET defaults.
                        arn_resp = JsonConvert.DeserializeObject<EvviTo.JsonModels.RetStatusByAckNoJson>(ex2_var2, APITools.jsonSettings);
                    }
                    catch
                    {
                        // Any exception in the try lands here, including a malformed envelope or a
                        // model mismatch, not only a failed decryption. arn_resp stays null unless
                        // the final deserialize had already returned.
                        IsSuccess = false;
                        strOutcome = Properties.Resources.DecryptionError;
                    }

                    // Replaces the scan log, so the returned outcome message reflects the
                    // decryption result rather than the HTTP scan.
                    ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "Return", "", APITitle, strOutcome);
                }
            }

            // Reached on every path, so each call writes exactly one transaction log entry.
            ApiSession.LogAPITxn(ex1_Log);
            // Outcome and error code both come from ex1_Log, which on every path is either the
            // start-failure log, the scan log or the post-decryption log.
            return new TxnRespWithObj<EvviTo.JsonModels.RetStatusByAckNoJson>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ex1_Log.OutcomeMsg,
                RespObj = arn_resp,
                ErrorCode = ex1_Log.ErrCode,
                RestResponseStatusCode = RespStatusCode
            };
        }

        /// <summary>
        /// To View the details of TDS created on the portal and transferred to the TDS Liability Ledger during the return filing process.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="ReturnPeriod">mmyyyy</param>
        /// <returns>Result Object which contains TDS Detail InObj and Operation Status.</returns>
        public static async Task<TxnRespWithObj<EvviTo.JsonModels.TDSDetailJson>> GetTDSDetailsAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            #region Local Variables
            // Same flow as TrackARN, with a return period in place of an acknowledgement number.
            bool IsSuccess = false;
            string strOutcome = "";
            string APIAction = "TDSTRACK";
            string APITitle = "Request for TDS Details";
            EvviTo.JsonModels.TDSDetailJson tdsDetail = null;
            #endregion
            // Stored on the shared session before the transaction starts, so the session still
            // carries this period after the call returns.
            ApiSession.ReturnPeriod = ReturnPeriod;
            // Start API Session
            TxnResp StartAPIResp = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs ex1_Log;
            HttpStatusCode RespStatusCode = StartAPIResp.RestResponseStatusCode;
            if (StartAPIResp.IsSuccess == false)
            {
                IsSuccess = StartAPIResp.IsSuccess;
                strOutcome = StartAPIResp.TxnOutcome;
                ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "Return", "", APITitle, strOutcome);
            }
            else
            {
                // Hit API Request
                var ex1_var = new RestClient(ApiSession.ApiSetting.UrlReturn);
                var ex1_req = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ex1_req);
                ex1_req.AddParameter("action", "TDSTRACK", ParameterType.QueryString);
                // The gstin query value comes from the session's login details.
                ex1_req.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                // Passed as given; the documented format is mmyyyy.
                ex1_req.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);
                var ex1_resp = await ex1_var.ExecuteTaskAsync(ex1_req);
                var AdvTaxPaidDetailResp = ex1_resp;
                RespStatusCode = AdvTaxPaidDetailResp.StatusCode;
                // The scan is labelled TDSDetails, while the later log uses APIAction.
                ex1_Log = APITools.ScanAPIResponse(ApiSession.TxnID, "TDSDetails", "", "Request for TDS Details", APIAction, AdvTaxPaidDetailResp);

                IsSuccess = ex1_Log.IsSuccess;
                if (IsSuccess)
                {
                    try
                    {
                        RespPlWoSign AdvTaxPaidDetailJson = JsonConvert.DeserializeObject<RespPlWoSign>(AdvTaxPaidDetailResp.Content);
                        strOutcome = "Request For TDS Details Successful.";

                        var ex2_var = TPCrypto.AesDecryptBase64(AdvTaxPaidDetailJson.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var ex2_var2 = TPCrypto.AesDecryptData(AdvTaxPaidDetailJson.data, ex2_var);

                        // Deserialized with default Json.NET settings, unlike TrackARN and
                        // ViewAndTrackReturnAsync.
                        tdsDetail = JsonConvert.DeserializeObject<EvviTo.JsonModels.TDSDetailJson>(ex2_var2);
                    }
                    catch
                    {
                        IsSuccess = false;
                        strOutcome = Properties.Resources.DecryptionError;
                    }

                    // Logged under the TDS category; the start-failure branch above uses Return.
                    ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "TDS", "", APITitle, strOutcome);
                }
            }

            ApiSession.LogAPITxn(ex1_Log);
            return new TxnRespWithObj<EvviTo.JsonModels.TDSDetailJson>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ex1_Log.OutcomeMsg,
                RespObj = tdsDetail,
                ErrorCode = ex1_Log.ErrCode,
                RestResponseStatusCode = RespStatusCode
            };
        }

        /// <summary>
        /// The credit available with the electronic credit ledger of the taxpayer can be utilized to meet the liability determined on the portal and the taxpayer has to pay only the remaining balance using electronic cash ledger. However, if 50% or 75% of the liability is paid using the input tax credit, the taxpayer is required to provide details of the balance liability in advance so that it can be temporarily transferred to the electronic liability register for payment. Once the balance liability is paid using the cash ledger, the same is transferred to the electronic liability register in which details of both the liability and payment are recorded.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="ReturnPeriod">mmyyyy</param>
        /// <returns>Result Object which contains Advance Tax Detail and Operation Status.</returns>
        public static async Task<TxnRespWithObj<EvviTo.JsonModels.AdvTaxDetailJson>> GetAdvTaxPaidDetailsAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            #region Local Variables
            // Same flow as GetTDSDetailsAsync, with action ATTRACK and AdvTaxDetailJson as the
            // model.
            bool IsSuccess = false;
            string strOutcome = "";
            string APIAction = "ATTRACK";
            string APITitle = "Request for AdvTax Paid Details";
            EvviTo.JsonModels.AdvTaxDetailJson advTax = null;
            #endregion
            // Overwrites the period on the shared session before StartAPITxn runs.
            ApiSession.ReturnPeriod = ReturnPeriod;
            // Start API Session
            TxnResp StartAPIResp = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs ex1_Log;
            HttpStatusCode RespStatusCode = StartAPIResp.RestResponseStatusCode;
            if (StartAPIResp.IsSuccess == false)
            {
                IsSuccess = StartAPIResp.IsSuccess;
                strOutcome = StartAPIResp.TxnOutcome;
                ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "Return", "", APITitle, strOutcome);
            }
            else
            {
                // Hit API Request
                var ex1_var = new RestClient(ApiSession.ApiSetting.UrlReturn);
                var ex1_req = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ex1_req);
                ex1_req.AddParameter("action", "ATTRACK", ParameterType.QueryString);
                // gstin is read from ApiSession.ApiLoginDetails.
                ex1_req.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                ex1_req.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);
                var ex1_resp = await ex1_var.ExecuteTaskAsync(ex1_req);
                var AdvTaxPaidDetailResp = ex1_resp;
                RespStatusCode = AdvTaxPaidDetailResp.StatusCode;
                ex1_Log = APITools.ScanAPIResponse(ApiSession.TxnID, "AdvTaxPaidDetail", "", "Request for Advance Tax Paid Details", APIAction, AdvTaxPaidDetailResp);

                IsSuccess = ex1_Log.IsSuccess;
                if (IsSuccess)
                {
                    try
                    {
                        RespPlWoSign AdvTaxPaidDetailJson = JsonConvert.DeserializeObject<RespPlWoSign>(AdvTaxPaidDetailResp.Content);
                        strOutcome = "Request For Advance Tax Paid Details Successful.";

                        var ex2_var = TPCrypto.AesDecryptBase64(AdvTaxPaidDetailJson.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var ex2_var2 = TPCrypto.AesDecryptData(AdvTaxPaidDetailJson.data, ex2_var);

                        // On success advTax holds the model. On a scan failure or exception it
                        // stays null while IsSuccess is false.
                        advTax = JsonConvert.DeserializeObject<EvviTo.JsonModels.AdvTaxDetailJson>(ex2_var2);
                    }
                    catch
                    {
                        IsSuccess = false;
                        strOutcome = Properties.Resources.DecryptionError;
                    }

                    // Logged under the AdvTax category once decryption has been attempted.
                    ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "AdvTax", "", APITitle, strOutcome);
                }
            }

            ApiSession.LogAPITxn(ex1_Log);
            return new TxnRespWithObj<EvviTo.JsonModels.AdvTaxDetailJson>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ex1_Log.OutcomeMsg,
                RespObj = advTax,
                ErrorCode = ex1_Log.ErrCode,
                RestResponseStatusCode = RespStatusCode
            };
        }

        /// <summary>
        /// ITC generally is not allowed to a taxpayer who opts to compound, however, when an outward supply is made by them through e-commerce operator who is required to collect tax, the supplier shall be entitled to avail the ITC on such supply. To avail such credit, the compounding supplier has to provide the information accurately in their outward supply return as well as in Part A of the ITC-04.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="ReturnPeriod">mmyyyy</param>
        /// <returns>Result Object which contains Partail ITC Detail and Operation Status.</returns>
        public static async Task<TxnRespWithObj<EvviTo.JsonModels.PartialITCDetailJson>> GetPartialITCDetailsAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            #region Local Variables
            // Same flow as the two period lookups above, with action PITCTRACK and
            // PartialITCDetailJson as the model.
            bool IsSuccess = false;
            string strOutcome = "";
            string APIAction = "PITCTRACK";
            string APITitle = "Request for Partial ITC Details";
            EvviTo.JsonModels.PartialITCDetailJson partialITCDetail = null;
            #endregion
            // Stored on the session before the transaction starts, like the other period-based
            // calls.
            ApiSession.ReturnPeriod = ReturnPeriod;
            // Start API Session
            TxnResp StartAPIResp = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs ex1_Log;
            HttpStatusCode RespStatusCode = StartAPIResp.RestResponseStatusCode;
            if (StartAPIResp.IsSuccess == false)
            {
                IsSuccess = StartAPIResp.IsSuccess;
                strOutcome = StartAPIResp.TxnOutcome;
                ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "TCS", "", APITitle, strOutcome);
            }
            else
            {
                // Hit API Request
                var ex1_var = new RestClient(ApiSession.ApiSetting.UrlReturn);
                var ex1_req = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ex1_req);
                ex1_req.AddParameter("action", "PITCTRACK", ParameterType.QueryString);
                // gstin is read from the session login details.
                ex1_req.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                ex1_req.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);
                var ex1_resp = await ex1_var.ExecuteTaskAsync(ex1_req);
                var AdvTaxPaidDetailResp = ex1_resp;
                RespStatusCode = AdvTaxPaidDetailResp.StatusCode;
                ex1_Log = APITools.ScanAPIResponse(ApiSession.TxnID, "PartialITCDetails", "", "Request for Partial ITC Details", APIAction, AdvTaxPaidDetailResp);

                IsSuccess = ex1_Log.IsSuccess;
                if (IsSuccess)
                {
                    try
                    {
                        RespPlWoSign AdvTaxPaidDetailJson = JsonConvert.DeserializeObject<RespPlWoSign>(AdvTaxPaidDetailResp.Content);
                        strOutcome = "Request For Partial ITC Details Successful.";

                        var ex2_var = TPCrypto.AesDecryptBase64(AdvTaxPaidDetailJson.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var ex2_var2 = TPCrypto.AesDecryptData(AdvTaxPaidDetailJson.data, ex2_var);

                        // Deserialized with default Json.NET settings.
                        partialITCDetail = JsonConvert.DeserializeObject<EvviTo.JsonModels.PartialITCDetailJson>(ex2_var2);


                    }
                    catch
                    {
                        IsSuccess = false;
                        strOutcome = Properties.Resources.DecryptionError;
                    }

                    // Logged under the ITC category after the decryption attempt.
                    ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "ITC", "", APITitle, strOutcome);
                }
            }

            ApiSession.LogAPITxn(ex1_Log);
            return new TxnRespWithObj<EvviTo.JsonModels.PartialITCDetailJson>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ex1_Log.OutcomeMsg,
                RespObj = partialITCDetail,
                ErrorCode = ex1_Log.ErrCode,
                RestResponseStatusCode = RespStatusCode
            };
        }


        /// <summary>
        /// Lists filed returns for the session's GSTIN, optionally narrowed to one period. Unlike
        /// the other methods, it inspects the decrypted text for an embedded error or a no-record
        /// message. It can also write that text to disk, and its returned TxnOutcome prefixes the
        /// error code.
        /// </summary>
        public static async Task<TxnRespWithObj<EvviTo.JsonModels.EFiledReturn>> ViewAndTrackReturnAsync(APISession ApiSession, string ReturnPeriod, bool LogResponseJson = false)
        {
            #region Local Variables
            bool IsSuccess = false;
            string APIAction = "RETTRACK";
            string APITitle = "View and Track Returns";
            EvviTo.JsonModels.EFiledReturn ReturnResp = null;
            #endregion

            // Stored on the session even when null or empty, replacing any earlier period.
            ApiSession.ReturnPeriod = ReturnPeriod;
            TxnResp StartAPIResp = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs ex1_Log;
            HttpStatusCode RespStatusCode = StartAPIResp.RestResponseStatusCode;
            if (StartAPIResp.IsSuccess == false)
            {
                IsSuccess = StartAPIResp.IsSuccess;
                // Unlike the other methods, the return period is passed into the log on this path
                // too.
                ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "Return", ReturnPeriod, APITitle, StartAPIResp.TxnOutcome);
            }
            else
            {
                var ex1_var = new RestClient(ApiSession.ApiSetting.UrlReturn);
                var ex1_req = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(ex1_req);
                ex1_req.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN, ParameterType.QueryString);
                ex1_req.AddParameter("action", APIAction, ParameterType.QueryString);
                // Omitted when null or empty, so the request then carries only gstin and action.
                if (!string.IsNullOrEmpty(ReturnPeriod))
                    ex1_req.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);

                var ex1_resp = await ex1_var.ExecuteTaskAsync(ex1_req);
                var ReturnStatusResp = ex1_resp;
                RespStatusCode = ReturnStatusResp.StatusCode;
                // The scan and the logs use the return period as their second argument.
                ex1_Log = APITools.ScanAPIResponse(ApiSession.TxnID, "Return", ReturnPeriod, APITitle, APIAction, ReturnStatusResp);

                IsSuccess = ex1_Log.IsSuccess;
                if (IsSuccess)
                {
                    // Holds the outcome text chosen by the branches below. The catch replaces it
                    // on any exception.
                    string Outcome = "";
                    try
                    {
                        RespPlWoSign ReturnStatusRespJson = JsonConvert.DeserializeObject<RespPlWoSign>(ReturnStatusResp.Content);
                        var un_wrapped = TPCrypto.AesDecryptBase64(ReturnStatusRespJson.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var un_res = TPCrypto.AesDecryptData(ReturnStatusRespJson.data, un_wrapped);

                        // Optional diagnostic dump of the decrypted JSON. It runs before the error
                        // checks, so error payloads are written too.
                        if (LogResponseJson)
                        {
                            // Creates the ReturnStatus_Json folder under the application base
                            // directory on first use.
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "ReturnStatus_Json"))
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "ReturnStatus_Json");

                            // The name joins the transaction ID, the literal "_Return_", GSTIN,
                            // period and a timestamp with "_" separators. With TxnID T, GSTIN G
                            // and period P, it becomes
                            // ReturnStatus_Json\T_Return_G_P_<timestamp>.json. An empty period
                            // gives a double underscore before the timestamp.
                            var logFilePath = AppDomain.CurrentDomain.BaseDirectory + "ReturnStatus_Json\\" + ApiSession.TxnID + "_Return_" + ApiSession.ApiLoginDetails.GSTIN + "_" + ReturnPeriod + "_" + System.DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json";
                            File.WriteAllText(logFilePath, un_res);
                        }

                        // This is a plain substring test on the decrypted text, so any payload
                        // containing "error_msg" anywhere takes this branch.
                        if (un_res.Contains("error_msg"))
                        {
                            RespErrorPl ErrorResp = JsonConvert.DeserializeObject<RespErrorPl>(un_res);
                            // The same text is also deserialized as EFiledReturn, so RespObj may
                            // be non-null even though the call reports failure.
                            ReturnResp = JsonConvert.DeserializeObject<EvviTo.JsonModels.EFiledReturn>(un_res, APITools.jsonSettings);
                            // For example, an error_cd of E1 and an error_msg of "bad period" give
                            // the outcome "E1:bad period". A payload without error_report makes
                            // this line throw, and the catch reports a decryption error instead.
                            Outcome = ErrorResp.error_report.error_cd + ":" + ErrorResp.error_report.error_msg;
                            IsSuccess = false;
                        }
                        else if (un_res.Contains("No Record found for the provided Inputs"))
                        {
                            // IsSuccess stays true here and ReturnResp stays null, so callers must
                            // treat a successful result with a null RespObj as no records.
                            Outcome = "No Record found for the provided Inputs";
                        }
                        else
                        {
                            // This is the normal path: the decrypted JSON becomes the EFiledReturn
                            // model using the shared jsonSettings.
                            ReturnResp = JsonConvert.DeserializeObject<EvviTo.JsonModels.EFiledReturn>(un_res, APITools.jsonSettings);
                            Outcome = "View and Track Returns Successful";
                        }
                    }
                    catch
                    {
                        // This also covers failures in writing the log file and a missing
                        // error_report, not only decryption.
                        IsSuccess = false;
                        Outcome = Properties.Resources.DecryptionError;
                    }
                    // Replaces the scan log so that ErrCode and OutcomeMsg reflect the payload
                    // checks above.
                    ex1_Log = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, IsSuccess, "Return", ReturnPeriod, APITitle, Outcome);
                }
            }

            ApiSession.LogAPITxn(ex1_Log);
            // TxnOutcome joins ErrCode and OutcomeMsg with a space. With an empty ErrCode it
            // starts with a single space.
            return new TxnRespWithObj<EvviTo.JsonModels.EFiledReturn>
            {
                IsSuccess = IsSuccess,
                TxnOutcome = ex1_Log.ErrCode + " " + ex1_Log.OutcomeMsg,
                RespObj = ReturnResp,
                ErrorCode = ex1_Log.ErrCode,
                RestResponseStatusCode = RespStatusCode
            };
        }
    }
}
