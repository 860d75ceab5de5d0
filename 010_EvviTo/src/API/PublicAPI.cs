/*
 * Calls a remote REST service for three actions: taxpayer search (TP), return tracking (RETTRACK)
 * and preference lookup (GETPREF). Each result comes back wrapped in a TxnRespWithObj. Three
 * families of overloads differ in how they authenticate: obsolete ones send the ASP id and
 * password as query parameters, a middle group takes credentials and a session id as headers, and
 * the APISession group calls StartAPITxn first and lets the session add its headers. Every request
 * that is sent is awaited through ExecuteTaskAsync and passed to APITools.ScanAPIResponse; only
 * when that scan succeeds is the body deserialized and the log args rebuilt through
 * APITools.SetAPITxnLogArgs. The returned TxnOutcome joins ErrCode and OutcomeMsg from whichever
 * log args were assigned last, and some overloads also save the raw JSON under the application
 * base directory.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvviTo.JsonModels;
using System.IO;
using System.Net;

namespace EvviTo.API
{
    /// <summary>
    /// Static class with no per-call state kept between calls: every method builds its own
    /// RestClient and request. The only shared values are the two private static strings below,
    /// which this class never reassigns.
    /// </summary>
    public static class PublicAPI
    {
        /// <summary>
        /// Fixed value sent as the gstin query parameter, in place of the session's login GSTIN,
        /// whenever the session's AspUserId equals the fixed user id checked in the APISession
        /// overloads.
        /// </summary>
        private static string GSPLogGstinForDemoAsp = "27GSPMH0041G1ZZ";
        /// <summary>
        /// Passed as the form-name argument to ScanAPIResponse and to most SetAPITxnLogArgs calls,
        /// so log entries from this class carry one shared label.
        /// </summary>
        private static string FormNo = "PublicAPI";

        #region Obsolete older Free GSP API
        /// <summary>
        /// This API is for : Search Taxpayer
        /// </summary>
        /// <param name="ASPID"></param>
        /// <param name="ASPPassword"></param>
        /// <param name="GSTIN"></param>
        /// <param name="SearchGSTIN"></param>
        /// <returns></returns>
        [Obsolete]
        public static async Task<TxnRespWithObj<SearchTaxpayerJson>> SearchTaxPayerAsync(string ASPID, string ASPPassword, string GSTIN, string SearchGSTIN)
        {
            // APISuccess first takes the scan verdict and is then cleared if the body cannot be
            // deserialized. Its final value becomes IsSuccess of the returned object.
            bool APISuccess = false;
            string ResultMsg = "";
            string ApiAction = "TP";
            string ApiTitle = "Search TaxPayer";
            var API = new TxnResp();

            SearchTaxpayerJson searchTP = null;
            // A new RestClient is created for each call, and its endpoint is written directly into
            // the code. The newer overloads read their base URLs from APITools instead.
            var client = new RestClient("https://deprecatedgstapi.gsp-provider.example/commonapi/v1.1/search");
            var Request = new RestRequest(Method.GET); //set parameters
            // With a GET request, RestSharp places GetOrPost parameters in the query string. The
            // ASP id and password therefore travel in the URL alongside the action code.
            Request.AddParameter("aspid", ASPID, ParameterType.GetOrPost);
            Request.AddParameter("password", ASPPassword, ParameterType.GetOrPost);
            Request.AddParameter("action", ApiAction, ParameterType.GetOrPost);
            // Trim throws on a null GSTIN or SearchGSTIN, so both must be non-null. Surrounding
            // spaces are removed before the values are sent.
            Request.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);
            Request.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);

            // Local transaction id used only as the logging key; it is not added to the request.
            // It joins a fixed prefix, the first four characters of GSTIN and the local time as
            // day, month, year without century, hours, minutes, seconds and milliseconds. A GSTIN
            // shorter than four characters makes Substring throw, and the ?. has no effect here
            // because GSTIN.Trim above already requires a non-null value.
            string TxnID = ("GalreRen" + GSTIN?.Substring(0, 4) + DateTime.Now.ToString("ddMMyHHmmssfff"));


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(Request);

            // Kept separately so callers see the raw HTTP status even when the log args report a
            // failure.
            HttpStatusCode RestResponseStatusCode = queryResult.StatusCode;

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(TxnID, FormNo, "", ApiTitle, ApiAction, queryResult);

            // Assignment inside the condition: APISuccess takes the scan verdict and the branch
            // runs only when it is true. On a failed scan, the scan's own log args are logged and
            // returned, along with their ErrCode and OutcomeMsg.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    // Deserialized without APITools.jsonSettings, unlike the return and preference
                    // calls. Any exception from a body that does not fit SearchTaxpayerJson is
                    // caught below.
                    searchTP = JsonConvert.DeserializeObject<SearchTaxpayerJson>(queryResult.Content);
                    ResultMsg = "TaxPayer Info fetched successfully.";

                }
                catch
                {
                    // Only deserialization errors reach here; the call turns into a failure with
                    // the decoding message, and searchTP stays null.
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecodingError;
                }

                // Replaces the scan's log args so that ErrCode and OutcomeMsg reflect the parse
                // outcome. The last two arguments are passed as empty strings.
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(TxnID, ApiAction, APISuccess, FormNo, "", ApiTitle, ResultMsg, "", "");
            }

            // A fresh APISession is created only to write the log entry; nothing from the caller
            // is stored in it first.
            APISession apiSession = new APISession();
            apiSession.LogAPITxn(CurAPITxnArgs);


            // RespObj is null whenever the scan or the parse failed, so callers should check
            // IsSuccess before using it.
            return new TxnRespWithObj<SearchTaxpayerJson>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = searchTP,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// Obsolete return tracking for the caller's own GSTIN. It follows the same scan-then-parse
        /// sequence as the search above, but it never calls LogAPITxn, so the log args only feed
        /// the returned outcome.
        /// </summary>
        [Obsolete]
        public static async Task<TxnRespWithObj<EFiledReturn>> ViewAndTrackAllReturnAsync(string ASPID, string ASPPassword, string GSTIN, string FinancialYear, bool LogResponseJson = false)
        {
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "RETTRACK";
            string APITitle = "View and Track Returns";

            EFiledReturn ReturnResp = null;


            var API = new TxnResp();

            // The obsolete return-tracking and preference calls share this endpoint; only the
            // action parameter tells them apart.
            var client = new RestClient("https://deprecatedgstapi.gsp-provider.example/commonapi/v1.0/returns");


            var queryRequest = new RestRequest(Method.GET);
            queryRequest.AddParameter("action", APIAction, ParameterType.GetOrPost);
            queryRequest.AddParameter("aspid", ASPID, ParameterType.GetOrPost);
            queryRequest.AddParameter("password", ASPPassword, ParameterType.GetOrPost);
            queryRequest.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);

            // Financial-year shortening: a nine-character value of the form YYYY-20YY has its
            // "-20" replaced by "-", giving YYYY-YY. Values of any other length, such as an
            // already short YYYY-YY, and null or empty values are sent unchanged.
            if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
            {
                queryRequest.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
            }
            else
            {
                queryRequest.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
            }


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(queryRequest);

            HttpStatusCode RestResponseStatusCode = queryResult.StatusCode;

            // Optional raw dump, written before any scan or parse, so error bodies are saved too.
            // The folder is created on demand. File.WriteAllText replaces an existing file of the
            // same name, and the stamp uses seconds and hh, so saves for one GSTIN with equal
            // stamps keep only the last body. An IO exception here is not caught and leaves the
            // method before the scan.
            if (LogResponseJson)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json");
                }
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json\" + GSTIN + "_Return_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
            }

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(GSTIN, FormNo, "", APITitle, APIAction, queryResult);

            // Here GSTIN, not a transaction id, is the key passed to the scan and to
            // SetAPITxnLogArgs. The assignment in the condition stores the scan verdict before
            // testing it.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    // Uses the shared APITools.jsonSettings for the EFiledReturn shape; a body
                    // that does not match throws into the catch below.
                    ReturnResp = JsonConvert.DeserializeObject<EFiledReturn>(queryResult.Content, APITools.jsonSettings);
                    ResultMsg = "View and Track Returns Successful";

                }
                catch
                {
                    // Reached only when deserialization fails; ReturnResp stays null and the
                    // decoding message is recorded.
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecodingError;
                }

                CurAPITxnArgs = APITools.SetAPITxnLogArgs(GSTIN, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
            }
            // ErrorCode and the HTTP status are returned alongside the outcome text so callers can
            // tell transport failures from parse failures.
            return new TxnRespWithObj<EFiledReturn>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = ReturnResp,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// Same as the overload above, but adds a trimmed searchgstin parameter alongside gstin.
        /// Everything else is identical, including the financial-year shortening and the dump file
        /// named after GSTIN.
        /// </summary>
        [Obsolete]
        public static async Task<TxnRespWithObj<EFiledReturn>> ViewAndTrackAllReturnAsync(string ASPID, string ASPPassword, string GSTIN, string SearchGSTIN, string FinancialYear, bool LogResponseJson = false)
        {
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "RETTRACK";
            string APITitle = "View and Track Returns";

            EFiledReturn ReturnResp = null;


            var API = new TxnResp();

            var client = new RestClient("https://deprecatedgstapi.gsp-provider.example/commonapi/v1.0/returns");


            var queryRequest = new RestRequest(Method.GET);
            queryRequest.AddParameter("action", APIAction, ParameterType.GetOrPost);
            queryRequest.AddParameter("aspid", ASPID, ParameterType.GetOrPost);
            queryRequest.AddParameter("password", ASPPassword, ParameterType.GetOrPost);
            queryRequest.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);
            // Trim throws on a null SearchGSTIN, so callers of this overload must pass a value.
            queryRequest.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);

            // Same nine-character rule as above: YYYY-20YY is sent as YYYY-YY, and anything else
            // is sent as given.
            if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
            {
                queryRequest.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
            }
            else
            {
                queryRequest.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
            }


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(queryRequest);

            HttpStatusCode RestResponseStatusCode = queryResult.StatusCode;

            if (LogResponseJson)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json");
                }
                // The dump file is named after GSTIN, not SearchGSTIN, so dumps for different
                // SearchGSTIN values differ only in their timestamp.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json\" + GSTIN + "_Return_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
            }

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(GSTIN, FormNo, "", APITitle, APIAction, queryResult);

            // On a failed scan, the scan's ErrCode and OutcomeMsg flow unchanged into the returned
            // TxnOutcome.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    ReturnResp = JsonConvert.DeserializeObject<EFiledReturn>(queryResult.Content, APITools.jsonSettings);
                    ResultMsg = "View and Track Returns Successful";

                }
                catch
                {
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecodingError;
                }

                CurAPITxnArgs = APITools.SetAPITxnLogArgs(GSTIN, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
            }
            return new TxnRespWithObj<EFiledReturn>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = ReturnResp,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// Obsolete preference lookup. Unlike the return-tracking calls, it saves the body only
        /// after the scan passes and the body parses as RespPlWoSign, and it can write to a file
        /// the caller names. The returned object carries only IsSuccess, TxnOutcome and RespObj.
        /// </summary>
        [Obsolete]
        public static async Task<TxnRespWithObj<GetPreferenceJson>> GetPreferenceAsync(string ASPID, string ASPPassword, string GSTIN, string SearchGSTIN, string FinancialYear, bool LogResponseJson = false, string LogFileName = "")
        {
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "GETPREF";
            string APITitle = "GET PREFERENCE";

            GetPreferenceJson getPreferenceJSonobj = null;


            var API = new TxnResp();

            // Same endpoint as the obsolete return-tracking calls; the GETPREF action selects the
            // preference data.
            var client = new RestClient("https://deprecatedgstapi.gsp-provider.example/commonapi/v1.0/returns");



            var queryRequest = new RestRequest(Method.GET);
            queryRequest.AddParameter("action", APIAction, ParameterType.GetOrPost);
            queryRequest.AddParameter("aspid", ASPID, ParameterType.GetOrPost);
            queryRequest.AddParameter("password", ASPPassword, ParameterType.GetOrPost);
            queryRequest.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);
            queryRequest.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);
            // Same nine-character financial-year shortening as the return-tracking calls.
            if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
            {
                queryRequest.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
            }
            else
            {
                queryRequest.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
            }


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(queryRequest);



            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(GSTIN, FormNo, "", APITitle, APIAction, queryResult);

            // The scan verdict is stored and tested in one step. The first parse, the optional
            // save and the final deserialization below all sit inside one try.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    // This first parse as RespPlWoSign works as a shape check: if it throws,
                    // control jumps to the catch before anything is saved or the preference object
                    // is built.
                    var errResp = JsonConvert.DeserializeObject<RespPlWoSign>(queryResult.Content);


                    // The body is saved only after a successful scan and parse. An IO error on the
                    // default file is caught below and reported as a failed call.
                    if (LogResponseJson)
                    {
                        // An empty LogFileName selects the default folder and file name; otherwise
                        // LogFileName is used as the full path exactly as given.
                        if (string.IsNullOrEmpty(LogFileName))
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json");
                            }
                            // The default name joins SearchGSTIN, the action code and a one-second
                            // timestamp, and File.WriteAllText replaces any file with the same
                            // name.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + SearchGSTIN + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
                        }
                        else
                        {
                            // Errors writing to a caller-chosen path are swallowed here, so a bad
                            // path neither fails the call nor changes ResultMsg.
                            try { File.WriteAllText(LogFileName, queryResult.Content); } catch { }
                        }
                    }

                    // Deserialized with APITools.jsonSettings only after the save, so a body that
                    // has been saved can still fail here and be reported as a failure.
                    getPreferenceJSonobj = JsonConvert.DeserializeObject<GetPreferenceJson>(queryResult.Content, APITools.jsonSettings);

                    ResultMsg = "Get Preference Successful.";


                }
                catch
                {
                    // This overload reports the decryption message, not the decoding message used
                    // by the search and return calls.
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecryptionError;
                }

                // Log args are rebuilt from the parse outcome and returned, but this overload does
                // not pass them to LogAPITxn.
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(GSTIN, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
            }
            return new TxnRespWithObj<GetPreferenceJson>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = getPreferenceJSonobj
            };

        }
        #endregion

        #region Public API
        /// <summary>
        /// This API is for : Search Taxpayer
        /// </summary>       
        /// <param name="ASPID"></param>
        /// <param name="Asp_Secret"></param>
        /// <param name="Session_Id"></param>
        /// <param name="TxnId"></param>
        /// <param name="GSTIN"></param>
        /// <param name="SearchGSTIN"></param>
        /// <param name="IsSandboxURL"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<SearchTaxpayerJson>> SearchTaxPayerAsync(string ASPID, string Asp_Secret, string Session_Id, string TxnId, string GSTIN, string SearchGSTIN, bool IsSandboxURL = false)
        {


            // Header-based search: credentials, session id and transaction id go in HTTP headers
            // rather than the query string, and the base URL comes from APITools. After the
            // request, the flow matches the obsolete search.
            bool APISuccess = false;
            string ResultMsg = "";
            string ApiAction = "TP";
            string ApiTitle = "Search TaxPayer";
            var API = new TxnResp();

            SearchTaxpayerJson searchTP = null;

            // The client starts without a URL and gets its BaseUrl below. new Uri throws if the
            // configured APITools value is null or not an absolute URI.
            var client = new RestClient();

            // IsSandboxURL chooses between the sandbox and production public-API URLs held in
            // APITools; the default false means production.
            if (IsSandboxURL)
            {
                client.BaseUrl = new Uri(APITools.PublicAPISandboxUrl);
            }
            else
            {
                client.BaseUrl = new Uri(APITools.PublicAPIUrl);
            }

            var Request = new RestRequest(Method.GET); //set parameters          

            // Headers carry the ASP id, its secret and the session id as passed; none is checked
            // for null or empty here.
            Request.AddHeader("aspid", ASPID);
            Request.AddHeader("asp-secret", Asp_Secret);
            Request.AddHeader("session-id", Session_Id);
            // The ip-usr header is a constant written in each header-based overload; nothing here
            // reads an address from the machine.
            Request.AddHeader("ip-usr", "123.123.123.123");
            Request.AddHeader("gstin", GSTIN.Trim());

            // Fallback transaction id, built like the one in the obsolete search. It is computed
            // even when the caller supplies TxnId, so GSTIN still needs at least four characters.
            string DefaultTxnId = ("GalreRen" + GSTIN?.Substring(0, 4) + DateTime.Now.ToString("ddMMyHHmmssfff"));

            // A null or empty TxnId takes the fallback; any other value is sent and logged as
            // given.
            if (string.IsNullOrEmpty(TxnId))
            {
                TxnId = DefaultTxnId;
            }

            // The same TxnId goes into the txn header and serves as the log key, so a
            // caller-supplied id links the request to its log entry.
            Request.AddHeader("txn", TxnId);

            // Declares JSON in UTF-8 for the request, which itself carries only query parameters.
            Request.AddHeader("Content-Type", "application/json; charset=utf-8");


            // gstin is sent twice: once as a header and once, trimmed, as a query parameter.
            Request.AddParameter("action", ApiAction, ParameterType.GetOrPost);
            Request.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);
            Request.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(Request);



            HttpStatusCode RestResponseStatusCode = queryResult.StatusCode;

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(TxnId, FormNo, "", ApiTitle, ApiAction, queryResult);

            // Same one-step assign-and-test of the scan verdict as the other overloads.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    searchTP = JsonConvert.DeserializeObject<SearchTaxpayerJson>(queryResult.Content);
                    ResultMsg = "TaxPayer Info fetched successfully.";

                }
                catch
                {
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecodingError;
                }

                // TxnId, which may be the generated fallback, keys the rebuilt log args.
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(TxnId, ApiAction, APISuccess, FormNo, "", ApiTitle, ResultMsg, "", "");
            }

            // As in the obsolete search, a new APISession writes the log entry; none of the header
            // values above are stored in it.
            APISession apiSession = new APISession();
            apiSession.LogAPITxn(CurAPITxnArgs);


            return new TxnRespWithObj<SearchTaxpayerJson>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = searchTP,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// This API is for : View and Track Returns
        /// </summary>                        
        /// <param name="ASPID"></param>
        /// <param name="Asp_Secret"></param>
        /// <param name="Session_Id"></param>
        /// <param name="TxnId"></param>
        /// <param name="GSTIN"></param>
        /// <param name="FinancialYear"></param>
        /// <param name="LogResponseJson"></param>
        /// <param name="IsSandboxURL"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<EFiledReturn>> ViewAndTrackAllReturnAsync(string ASPID, string Asp_Secret, string Session_Id, string TxnId, string GSTIN, string FinancialYear, bool LogResponseJson = false, bool IsSandboxURL = false)
        {
            // Header-based return tracking for the caller's GSTIN. It shares its headers and TxnId
            // fallback with the header-based search and uses the same nine-character
            // financial-year rule as the obsolete calls. It writes the raw dump before scanning.
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "RETTRACK";
            string APITitle = "View and Track Returns";

            EFiledReturn ReturnResp = null;

            var API = new TxnResp();

            // The base URL is chosen from the return-API URLs in APITools, which are separate from
            // the public-API URLs the search uses.
            string ActBaseUrl = "";

            if (IsSandboxURL)
            {
                ActBaseUrl = APITools.PublicSandBoxReturnAPIUrl;
            }
            else
            {
                ActBaseUrl = APITools.PublicReturnAPIUrl;
            }

            // Passing the string to the constructor sets the base URL. The request adds no
            // resource path, so the call goes to that URL plus the query string.
            var client = new RestClient(ActBaseUrl);

            var Request = new RestRequest(Method.GET); //set parameters

            Request.AddHeader("aspid", ASPID);
            Request.AddHeader("asp-secret", Asp_Secret);
            Request.AddHeader("session-id", Session_Id);
            Request.AddHeader("ip-usr", "123.123.123.123");
            Request.AddHeader("gstin", GSTIN.Trim());

            // Fallback id computed as in the search overload; a GSTIN shorter than four characters
            // throws here even when TxnId is supplied.
            string DefaultTxnId = ("GalreRen" + GSTIN?.Substring(0, 4) + DateTime.Now.ToString("ddMMyHHmmssfff"));

            if (string.IsNullOrEmpty(TxnId))
            {
                TxnId = DefaultTxnId;
            }

            Request.AddHeader("txn", TxnId);
            Request.AddHeader("Content-Type", "application/json; charset=utf-8");

            Request.AddParameter("action", APIAction, ParameterType.GetOrPost);
            Request.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);

            // YYYY-20YY is sent as YYYY-YY; values of other lengths, and null or empty ones, pass
            // unchanged.
            if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
            {
                Request.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
            }
            else
            {
                Request.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
            }


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(Request);



            HttpStatusCode RestResponseStatusCode = queryResult.StatusCode;

            // The dump is written before the scan, so error bodies are saved too. The file name
            // uses GSTIN rather than TxnId.
            if (LogResponseJson)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json");
                }
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json\" + GSTIN + "_Return_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
            }

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(TxnId, FormNo, "", APITitle, APIAction, queryResult);

            // The scan and log args are keyed by TxnId here, whereas the obsolete overload used
            // GSTIN.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    ReturnResp = JsonConvert.DeserializeObject<EFiledReturn>(queryResult.Content, APITools.jsonSettings);
                    ResultMsg = "View and Track Returns Successful";

                }
                catch
                {
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecodingError;
                }

                // The rebuilt log args are returned to the caller, but this overload does not pass
                // them to LogAPITxn.
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(TxnId, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
            }
            return new TxnRespWithObj<EFiledReturn>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = ReturnResp,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// This API is for : View and Track Returns
        /// </summary>                        
        /// <param name="ASPID"></param>
        /// <param name="Asp_Secret"></param>
        /// <param name="Session_Id"></param>
        /// <param name="TxnId"></param>
        /// <param name="GSTIN"></param>
        /// <param name="SearchGSTIN"></param>
        /// <param name="FinancialYear"></param>
        /// <param name="LogResponseJson"></param>
        /// <param name="IsSandboxURL"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<EFiledReturn>> ViewAndTrackAllReturnAsync(string ASPID, string Asp_Secret, string Session_Id, string TxnId, string GSTIN, string SearchGSTIN, string FinancialYear, bool LogResponseJson = false, bool IsSandboxURL = false)
        {
            // Same as the previous overload except that a trimmed searchgstin parameter is added;
            // the dump file is still named after GSTIN.
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "RETTRACK";
            string APITitle = "View and Track Returns";

            EFiledReturn ReturnResp = null;

            var API = new TxnResp();

            // The sandbox flag changes only the base URL; headers and parameters are the same for
            // both targets.
            string ActBaseUrl = "";

            if (IsSandboxURL)
            {
                ActBaseUrl = APITools.PublicSandBoxReturnAPIUrl;
            }
            else
            {
                ActBaseUrl = APITools.PublicReturnAPIUrl;
            }

            var client = new RestClient(ActBaseUrl);

            var Request = new RestRequest(Method.GET); //set parameters

            Request.AddHeader("aspid", ASPID);
            Request.AddHeader("asp-secret", Asp_Secret);
            Request.AddHeader("session-id", Session_Id);
            Request.AddHeader("ip-usr", "123.123.123.123");
            Request.AddHeader("gstin", GSTIN.Trim());

            // The single y in ddMMyHHmmssfff writes the year without century and without a leading
            // zero, so the generated id is one character shorter in years whose last two digits
            // start with zero.
            string DefaultTxnId = ("GalreRen" + GSTIN?.Substring(0, 4) + DateTime.Now.ToString("ddMMyHHmmssfff"));

            if (string.IsNullOrEmpty(TxnId))
            {
                TxnId = DefaultTxnId;
            }

            Request.AddHeader("txn", TxnId);
            Request.AddHeader("Content-Type", "application/json; charset=utf-8");

            Request.AddParameter("action", APIAction, ParameterType.GetOrPost);
            Request.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);
            // Trim throws if SearchGSTIN is null.
            Request.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);

            if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
            {
                Request.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
            }
            else
            {
                Request.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
            }


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(Request);



            HttpStatusCode RestResponseStatusCode = queryResult.StatusCode;

            // Optional dump written before the scan, as in the other return-tracking calls.
            if (LogResponseJson)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json");
                }
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json\" + GSTIN + "_Return_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
            }

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(TxnId, FormNo, "", APITitle, APIAction, queryResult);

            // On scan failure, the scan's own ErrCode and OutcomeMsg go straight into the returned
            // TxnOutcome.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    ReturnResp = JsonConvert.DeserializeObject<EFiledReturn>(queryResult.Content, APITools.jsonSettings);
                    ResultMsg = "View and Track Returns Successful";

                }
                catch
                {
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecodingError;
                }

                CurAPITxnArgs = APITools.SetAPITxnLogArgs(TxnId, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
            }
            return new TxnRespWithObj<EFiledReturn>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = ReturnResp,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// Header-based preference lookup. It uses the return-API base URL, the header set and
        /// TxnId fallback of the return-tracking calls, the nine-character financial-year rule, and
        /// the save-after-shape-check order of the obsolete preference call. Unlike that call, it
        /// also returns ErrorCode and the HTTP status.
        /// </summary>
        public static async Task<TxnRespWithObj<GetPreferenceJson>> GetPreferenceAsync(string ASPID, string Asp_Secret, string Session_Id, string TxnId, string GSTIN, string SearchGSTIN, string FinancialYear, bool LogResponseJson = false, string LogFileName = "", bool IsSandboxURL = false)
        {
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "GETPREF";
            string APITitle = "GET PREFERENCE";

            GetPreferenceJson getPreferenceJSonobj = null;


            var API = new TxnResp();


            string ActBaseUrl = "";

            if (IsSandboxURL)
            {
                ActBaseUrl = APITools.PublicSandBoxReturnAPIUrl;
            }
            else
            {
                ActBaseUrl = APITools.PublicReturnAPIUrl;
            }

            var client = new RestClient(ActBaseUrl);

            var Request = new RestRequest(Method.GET); //set parameters

            Request.AddHeader("aspid", ASPID);
            Request.AddHeader("asp-secret", Asp_Secret);
            Request.AddHeader("session-id", Session_Id);
            Request.AddHeader("ip-usr", "123.123.123.123");
            Request.AddHeader("gstin", GSTIN.Trim());

            // A null or empty TxnId falls back to this value; because it is computed first, GSTIN
            // needs at least four characters either way.
            string DefaultTxnId = ("GalreRen" + GSTIN?.Substring(0, 4) + DateTime.Now.ToString("ddMMyHHmmssfff"));

            if (string.IsNullOrEmpty(TxnId))
            {
                TxnId = DefaultTxnId;
            }

            Request.AddHeader("txn", TxnId);
            Request.AddHeader("Content-Type", "application/json; charset=utf-8");

            Request.AddParameter("action", APIAction, ParameterType.GetOrPost);
            Request.AddParameter("gstin", GSTIN.Trim(), ParameterType.GetOrPost);
            // searchgstin is required here, since Trim throws on null.
            Request.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);

            // The financial year is shortened the same way as in the return calls.
            if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
            {
                Request.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
            }
            else
            {
                Request.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
            }


            // Execute request
            var queryResult = await client.ExecuteTaskAsync(Request);

            // The HTTP status is captured before scanning so that it is returned even when the
            // call fails.
            HttpStatusCode RestResponseStatusCode = queryResult.StatusCode;

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse(TxnId, FormNo, "", APITitle, APIAction, queryResult);

            // Assign-and-test of the scan verdict; the whole parse-and-save sequence runs only
            // inside this branch.
            if (APISuccess = CurAPITxnArgs.IsSuccess)
            {
                try
                {
                    // First parse as RespPlWoSign; if the body does not fit, the exception skips
                    // both the save and the preference parse.
                    var errResp = JsonConvert.DeserializeObject<RespPlWoSign>(queryResult.Content);


                    // Saving happens only after a successful scan. A write error on the default file
                    // is caught below and fails the call.
                    if (LogResponseJson)
                    {
                        // An empty LogFileName uses the DownloadData_Json folder under the base
                        // directory; otherwise LogFileName is the full target path.
                        if (string.IsNullOrEmpty(LogFileName))
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json");
                            }
                            // The default file name joins SearchGSTIN, the action code and a
                            // one-second timestamp, so a repeat within the same second overwrites
                            // the earlier file.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + SearchGSTIN + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
                        }
                        else
                        {
                            // A write failure on a caller-chosen path is ignored and does not
                            // affect APISuccess.
                            try { File.WriteAllText(LogFileName, queryResult.Content); } catch { }
                        }
                    }

                    // Final parse with the shared settings; a failure here also lands in the
                    // catch.
                    getPreferenceJSonobj = JsonConvert.DeserializeObject<GetPreferenceJson>(queryResult.Content, APITools.jsonSettings);

                    ResultMsg = "Get Preference Successful.";


                }
                catch
                {
                    // Any failure inside the try is reported with the decryption message.
                    APISuccess = false;
                    ResultMsg = Properties.Resources.DecryptionError;
                }

                // The rebuilt log args are keyed by TxnId; they are returned but not sent to
                // LogAPITxn.
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(TxnId, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
            }
            // Unlike the obsolete preference call, this one fills in ErrorCode and the HTTP
            // status.
            return new TxnRespWithObj<GetPreferenceJson>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = getPreferenceJSonobj,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// This API is for : Search Taxpayer
        /// </summary>        
        /// <param name="ApiSession"></param>
        /// <param name="SearchGSTIN"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<SearchTaxpayerJson>> SearchTaxPayerAsync(APISession ApiSession, string SearchGSTIN)
        {

            // Session-based search. StartAPITxn must succeed before any request is sent, the
            // session adds its own headers and supplies TxnID, and the caller's session writes the
            // log entry whatever the outcome.
            bool APISuccess = false;
            string ResultMsg = "";
            string ApiAction = "TP";
            string ApiTitle = "Search TaxPayer";
            var API = new TxnResp();

            SearchTaxpayerJson searchTP = null;

            // Sets the process-wide protocol choice to TLS 1.2 before StartAPITxn and the request,
            // replacing the previous set. It affects every later connection in the process, not
            // just this call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Both flags are passed as true; the returned object supplies the success flag, the
            // outcome text and a status code used when the start fails.
            var ASPStartTxn = await ApiSession.StartAPITxn(true, true);

            // Starts as the status from StartAPITxn and is replaced by the HTTP status of the
            // request only if the request is sent.
            HttpStatusCode RestResponseStatusCode = ASPStartTxn.RestResponseStatusCode;

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs;

            // If the start fails, APISuccess becomes false, no request is made, and the start's
            // TxnOutcome becomes the log message.
            if (!(APISuccess = ASPStartTxn.IsSuccess))
            {
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, APISuccess, FormNo, "", ApiTitle, ASPStartTxn.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestClient();

                // The sandbox URL is chosen when the session's ASPName, upper-cased, contains
                // SANDBOX; a null setting or name falls through to production.
                if (ApiSession?.ApiSetting?.ASPName?.ToUpper().Contains("SANDBOX") == true)
                {
                    client.BaseUrl = new Uri(APITools.PublicAPISandboxUrl);
                }
                else
                {
                    client.BaseUrl = new Uri(APITools.PublicAPIUrl);
                }

                var Request = new RestRequest(Method.GET); //set parameters

                // Here the session supplies the headers, instead of setting them one by one as the
                // header-based overloads do.
                ApiSession.AddPublicApiHeaders(Request);

                Request.AddParameter("action", ApiAction, ParameterType.GetOrPost);

                // When the session's AspUserId equals this fixed user id, the gstin parameter uses
                // the class's fixed GSTIN instead of the login GSTIN. A null setting or user id
                // compares as an empty string and takes the normal path.
                if ((ApiSession?.ApiSetting?.AspUserId ?? "") == "DEMO010018")
                {
                    Request.AddParameter("gstin", GSPLogGstinForDemoAsp.Trim(), ParameterType.GetOrPost);
                }
                else
                {
                    // ApiLoginDetails and its GSTIN must both be non-null, or this line throws.
                    Request.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN.Trim(), ParameterType.GetOrPost);
                }
                // SearchGSTIN must be non-null for Trim, and this check comes only after
                // StartAPITxn has already run.
                Request.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);


                // Execute request
                var queryResult = await client.ExecuteTaskAsync(Request);

                // Replaces the StartAPITxn status with the real HTTP status of the request.
                RestResponseStatusCode = queryResult.StatusCode;

                //Log Current API Txn
                CurAPITxnArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", ApiTitle, ApiAction, queryResult);

                // The scan is keyed by the session's TxnID, and its verdict is assigned and tested
                // in one step.
                if (APISuccess = CurAPITxnArgs.IsSuccess)
                {
                    try
                    {
                        searchTP = JsonConvert.DeserializeObject<SearchTaxpayerJson>(queryResult.Content);
                        ResultMsg = "TaxPayer Info fetched successfully.";

                    }
                    catch
                    {
                        APISuccess = false;
                        ResultMsg = Properties.Resources.DecodingError;
                    }

                    // After a parse failure, the rebuilt args carry the decoding message and a
                    // failed status.
                    CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, ApiAction, APISuccess, FormNo, "", ApiTitle, ResultMsg, "", "");
                }

            }

            // Logs once, after both branches, with whichever log args were assigned last: the
            // start failure, the scan failure or the parse outcome.
            ApiSession.LogAPITxn(CurAPITxnArgs);


            return new TxnRespWithObj<SearchTaxpayerJson>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = searchTP,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// This API is for : View and Track Returns
        /// </summary>                        
        /// <param name="ApiSession"></param>
        /// <param name="FinancialYear"></param>
        /// <param name="LogResponseJson"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<EFiledReturn>> ViewAndTrackAllReturnAsync(APISession ApiSession, string FinancialYear, bool LogResponseJson = false)
        {
            // Session-based return tracking. It uses the same start, header and fixed-GSTIN
            // handling as the session search, plus the nine-character financial-year rule and an
            // optional raw dump before scanning.
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "RETTRACK";
            string APITitle = "View and Track Returns";

            EFiledReturn ReturnResp = null;

            var API = new TxnResp();

            // Same process-wide TLS 1.2 setting as in the session search.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var ASPStartTxn = await ApiSession.StartAPITxn(true, true);

            HttpStatusCode RestResponseStatusCode = ASPStartTxn.RestResponseStatusCode;

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs;

            // A failed StartAPITxn skips the request entirely and logs the start's outcome.
            if (!(APISuccess = ASPStartTxn.IsSuccess))
            {
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, APISuccess, FormNo, "", APITitle, ASPStartTxn.TxnOutcome, "", "");
            }
            else
            {
                string ActBaseUrl = "";

                // The return-API URL is chosen by the same SANDBOX test on ASPName.
                if (ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true)
                {
                    ActBaseUrl = APITools.PublicSandBoxReturnAPIUrl;
                }
                else
                {
                    ActBaseUrl = APITools.PublicReturnAPIUrl;
                }

                var client = new RestClient(ActBaseUrl);

                var Request = new RestRequest(Method.GET); //set parameters

                ApiSession.AddPublicApiHeaders(Request);

                Request.AddParameter("action", APIAction, ParameterType.GetOrPost);

                // The fixed user id swaps in the fixed GSTIN for the gstin parameter only; the
                // dump file name below still uses the login GSTIN.
                if ((ApiSession?.ApiSetting?.AspUserId ?? "") == "DEMO010018")
                {
                    Request.AddParameter("gstin", GSPLogGstinForDemoAsp.Trim(), ParameterType.GetOrPost);
                }
                else
                {
                    Request.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN.Trim(), ParameterType.GetOrPost);
                }

                // YYYY-20YY is sent as YYYY-YY; other values are sent unchanged.
                if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
                {
                    Request.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
                }
                else
                {
                    Request.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
                }


                // Execute request
                var queryResult = await client.ExecuteTaskAsync(Request);

                RestResponseStatusCode = queryResult.StatusCode;

                // The dump is written before the scan. Its name combines the session TxnID, the
                // login GSTIN and a one-second stamp, so ApiLoginDetails must be non-null here
                // even for the fixed user id.
                if (LogResponseJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json");
                    }
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json\" + ApiSession.TxnID + "_Return_" + ApiSession.ApiLoginDetails.GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
                }

                //Log Current API Txn
                CurAPITxnArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, queryResult);

                // Parsing and the rebuilt log args happen only after a passing scan; otherwise the
                // scan's args stand.
                if (APISuccess = CurAPITxnArgs.IsSuccess)
                {
                    try
                    {
                        ReturnResp = JsonConvert.DeserializeObject<EFiledReturn>(queryResult.Content, APITools.jsonSettings);
                        ResultMsg = "View and Track Returns Successful";

                    }
                    catch
                    {
                        APISuccess = false;
                        ResultMsg = Properties.Resources.DecodingError;
                    }

                    CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
                }
            }


            // The log entry is written for every outcome, as in the session search.
            ApiSession.LogAPITxn(CurAPITxnArgs);

            return new TxnRespWithObj<EFiledReturn>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = ReturnResp,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// This API is for : View and Track Returns
        /// </summary>                        
        /// <param name="ApiSession"></param>
        /// <param name="FinancialYear"></param>
        /// <param name="SearchGSTIN"></param>
        /// <param name="LogResponseJson"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<EFiledReturn>> ViewAndTrackAllReturnAsync(APISession ApiSession, string FinancialYear, string SearchGSTIN, bool LogResponseJson = false)
        {
            // Same as the previous session overload, with an extra trimmed searchgstin parameter;
            // the dump file name does not include SearchGSTIN.
            bool APISuccess = false;
            string ResultMsg = "";
            string APIAction = "RETTRACK";
            string APITitle = "View and Track Returns";

            EFiledReturn ReturnResp = null;

            var API = new TxnResp();

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Nothing else runs until this completes, and a failure skips straight to logging.
            var ASPStartTxn = await ApiSession.StartAPITxn(true, true);

            HttpStatusCode RestResponseStatusCode = ASPStartTxn.RestResponseStatusCode;

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs;

            if (!(APISuccess = ASPStartTxn.IsSuccess))
            {
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, APISuccess, FormNo, "", APITitle, ASPStartTxn.TxnOutcome, "", "");
            }
            else
            {
                string ActBaseUrl = "";

                if (ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true)
                {
                    ActBaseUrl = APITools.PublicSandBoxReturnAPIUrl;
                }
                else
                {
                    ActBaseUrl = APITools.PublicReturnAPIUrl;
                }

                var client = new RestClient(ActBaseUrl);

                var Request = new RestRequest(Method.GET); //set parameters

                ApiSession.AddPublicApiHeaders(Request);

                Request.AddParameter("action", APIAction, ParameterType.GetOrPost);

                // The same fixed-user check decides which GSTIN goes into the gstin parameter.
                if ((ApiSession?.ApiSetting?.AspUserId ?? "") == "DEMO010018")
                {
                    Request.AddParameter("gstin", GSPLogGstinForDemoAsp.Trim(), ParameterType.GetOrPost);
                }
                else
                {
                    Request.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN.Trim(), ParameterType.GetOrPost);
                }
                // Trim throws on a null SearchGSTIN, after StartAPITxn has already run.
                Request.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);

                // The nine-character financial-year shortening applies here as in the other return
                // calls.
                if (!string.IsNullOrEmpty(FinancialYear) && FinancialYear.Length == 9)
                {
                    Request.AddParameter("fy", FinancialYear.Replace("-20", "-"), ParameterType.GetOrPost);
                }
                else
                {
                    Request.AddParameter("fy", FinancialYear, ParameterType.GetOrPost);
                }


                // Execute request
                var queryResult = await client.ExecuteTaskAsync(Request);

                RestResponseStatusCode = queryResult.StatusCode;

                if (LogResponseJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json");
                    }
                    // The file is named with TxnID and the login GSTIN; SearchGSTIN is not part of
                    // the name.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"ReturnStatus_Json\" + ApiSession.TxnID + "_Return_" + ApiSession.ApiLoginDetails.GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
                }

                //Log Current API Txn
                CurAPITxnArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, queryResult);

                // The scan verdict is stored and tested together.
                if (APISuccess = CurAPITxnArgs.IsSuccess)
                {
                    try
                    {
                        ReturnResp = JsonConvert.DeserializeObject<EFiledReturn>(queryResult.Content, APITools.jsonSettings);
                        ResultMsg = "View and Track Returns Successful";

                    }
                    catch
                    {
                        APISuccess = false;
                        ResultMsg = Properties.Resources.DecodingError;
                    }

                    CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, APISuccess, FormNo, "", APITitle, ResultMsg, "", "");
                }
            }


            // A single log write covers the start failure, the scan failure and the parse outcome.
            ApiSession.LogAPITxn(CurAPITxnArgs);

            return new TxnRespWithObj<EFiledReturn>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = ReturnResp,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }

        /// <summary>
        /// This API is for : Get Preference
        /// </summary>        
        /// <param name="ApiSession"></param>
        /// <param name="SearchGSTIN"></param>
        /// <param name="FY"></param>
        /// <param name="LogResponseJson"></param>
        /// <param name="LogFileName"></param>
        /// <returns></returns>
        public static async Task<TxnRespWithObj<GetPreferenceJson>> GetPreferenceAsync(APISession ApiSession, string SearchGSTIN, string FY = "", bool LogResponseJson = false, string LogFileName = "")
        {
            // Session-based preference lookup. FY is sent exactly as passed, without the
            // nine-character shortening the return calls apply, and the body is saved only after
            // the scan passes and the body parses as RespPlWoSign.
            bool APISuccess = false;
            string ResultMsg = "";
            // Both stay empty strings in this method and fill the last two arguments of
            // SetAPITxnLogArgs.
            string TokenNo = "";
            string EstTime = "";
            string APIAction = "GETPREF";
            string APITitle = "GET PREFERENCE";

            GetPreferenceJson getPreferenceJSonobj = null;

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12; //TLS setting for .Net 4.5.1 and 4.6.2

            var ASPStartTxn = await ApiSession.StartAPITxn(true, true);

            HttpStatusCode RestResponseStatusCode = ASPStartTxn.RestResponseStatusCode;

            //Log Current API Txn
            APITxnLogArgs CurAPITxnArgs;

            // If the transaction cannot start, the method skips the request and uses the start's
            // TxnOutcome as the message.
            if (!(APISuccess = ASPStartTxn.IsSuccess))
            {
                CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, APISuccess, FormNo, "", APITitle, ASPStartTxn.TxnOutcome, "", "");
            }
            else
            {
                string ActBaseUrl = "";

                // ApiSetting is dereferenced here without ?., so a session with a null ApiSetting
                // throws, while a null ASPName falls through to the production URL.
                if (ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true)
                {
                    ActBaseUrl = APITools.PublicSandBoxReturnAPIUrl;
                }
                else
                {
                    ActBaseUrl = APITools.PublicReturnAPIUrl;
                }

                var client = new RestClient(ActBaseUrl);

                var Request = new RestRequest(Method.GET); //set parameters

                ApiSession.AddPublicApiHeaders(Request);

                Request.AddParameter("action", APIAction, ParameterType.GetOrPost);

                // A null setting or user id compares as an empty string and sends the login GSTIN.
                if ((ApiSession?.ApiSetting?.AspUserId ?? "") == "DEMO010018")
                {
                    Request.AddParameter("gstin", GSPLogGstinForDemoAsp.Trim(), ParameterType.GetOrPost);
                }
                else
                {
                    Request.AddParameter("gstin", ApiSession.ApiLoginDetails.GSTIN.Trim(), ParameterType.GetOrPost);
                }

                Request.AddParameter("searchgstin", SearchGSTIN.Trim(), ParameterType.GetOrPost);
                // FY is passed untouched, so with the default argument the fy parameter is added
                // with an empty value.
                Request.AddParameter("fy", FY, ParameterType.GetOrPost);


                // Execute request
                var queryResult = await client.ExecuteTaskAsync(Request);

                RestResponseStatusCode = queryResult.StatusCode;

                //Log Current API Txn
                CurAPITxnArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, queryResult);

                if (APISuccess = CurAPITxnArgs.IsSuccess)
                {
                    try
                    {
                        // Shape check as RespPlWoSign first; an exception skips the save and the
                        // preference parse.
                        var errResp = JsonConvert.DeserializeObject<RespPlWoSign>(queryResult.Content);

                        if (LogResponseJson)
                        {
                            // An empty LogFileName selects the default folder; otherwise the given
                            // path is used directly.
                            if (string.IsNullOrEmpty(LogFileName))
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json");
                                }
                                // The default name joins the session TxnID, SearchGSTIN, the
                                // action code and a one-second stamp.
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + ApiSession.TxnID + "_" + SearchGSTIN + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", queryResult.Content);
                            }
                            else
                            {
                                // Failures writing a caller-chosen file are swallowed and leave
                                // the call successful.
                                try { File.WriteAllText(LogFileName, queryResult.Content); } catch { }
                            }
                        }

                        // Final parse with APITools.jsonSettings; a mismatch fails the call
                        // through the catch.
                        getPreferenceJSonobj = JsonConvert.DeserializeObject<GetPreferenceJson>(queryResult.Content, APITools.jsonSettings);

                        ResultMsg = "Get Preference Successful.";


                    }
                    catch
                    {
                        // Parse errors and default-file IO errors both end here with the decryption message.
                        APISuccess = false;
                        ResultMsg = Properties.Resources.DecryptionError;
                    }

                    // TokenNo and EstTime, both empty, fill the final two arguments, matching the
                    // empty strings the other overloads pass there.
                    CurAPITxnArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, APISuccess, APITitle, "", APITitle, ResultMsg, TokenNo, EstTime);
                }
            }


            // The log entry is written through the caller's session whatever the outcome.
            ApiSession.LogAPITxn(CurAPITxnArgs);

            // ErrorCode and the HTTP status are filled in as in the other session overloads.
            return new TxnRespWithObj<GetPreferenceJson>
            {
                IsSuccess = APISuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                RespObj = getPreferenceJSonobj,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = RestResponseStatusCode
            };

        }
        #endregion


    }
}
