/*
 * Wraps the GSTR9C return endpoints of the GST portal API. Save and file calls hand off to
 * SharedAPI with the fixed form number, while the schedule download, GSTR9 lookup, certificate and
 * hash methods build their RestSharp requests here. Each hand-built call runs in one order: set
 * ApiSession.ReturnPeriod, call StartAPITxn, and log and stop if that fails. Otherwise it adds the
 * session headers, sends the request, runs ScanAPIResponse, decrypts the rek/data envelope with
 * the session key, can write the JSON to disk, and calls LogAPITxn once. The APISession is shared
 * mutable state: every call overwrites its ReturnPeriod and reads TxnID, SessionEK and ApiSetting
 * from it.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;
using System.Text;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.GSTR9CJson;
using System.Threading.Tasks;
using System.Net;
using EvviTo.API.Properties;
using System.IO;

namespace EvviTo.API
{
    /// <summary>
    /// Static class with one field, the form number; every other value comes from the APISession
    /// argument.
    /// </summary>
    public class GSTR9CAPI
    {
        /// <summary>
        /// Form number passed to SharedAPI and the logs, and lower-cased to gstr9c as the last URL
        /// segment of the downloads; the two generate methods take their own FormNo parameter,
        /// which hides this field inside them.
        /// </summary>
        static string FormNo = "GSTR9C";

        /// <summary>
        /// --API Save APIAction=RETSAVE
        /// Upload GST Return Data
        /// </summary>
        /// <param name="ApiSession">APISession with Login Credentials.</param>
        /// <param name="returnPeriod">Return period.</param>
        /// <param name="jGSTR9C">Object of GSTR Data</param>
        /// <param name="LogResponseJson">Log the JSON of the request and response.</param>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr9CAsync(APISession ApiSession, string returnPeriod, GSTR9CJson jGSTR9C, bool LogResponseJson = false)
        {
            // Passes the call to the shared RETSAVE code with this class's form number; turning
            // jGSTR9C into an encrypted payload happens there.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR9C, LogResponseJson);
        }

        /// <summary>
        /// --API Save
        /// Upload GST Return Data
        /// </summary>
        /// <param name="ApiSession">APISession with Login Credentials.</param>
        /// <param name="returnPeriod">Return period.</param>
        /// <param name="jGSTR9C">Object of GSTR Data</param>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr9CAsync(APISession ApiSession, string returnPeriod, GSTR9CJson jGSTR9C)
        {
            // Same save with request/response logging fixed off. A call with exactly these three
            // arguments resolves to this overload rather than the one above, because C# prefers
            // the candidate that fills no optional parameter with its default.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR9C, false);
        }

        /// <summary>
        /// --API Save APIAction=RETSAVE
        /// Upload GST Return Data
        /// </summary>
        /// <param name="ApiSession">APISession with Login Credentials.</param>
        /// <param name="returnPeriod">Return period.</param>
        /// <param name="jsonPayload">JSon string of GSTR Data</param>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr9CAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            // Takes text that is already serialized, so SharedAPI gets the string as it stands; no
            // logging flag is passed from here.
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }

        #region GetGSTR9C

        /// <summary>
        /// --API VIEWSCHEDULE
        /// Download GSTR9C Schedule Records
        /// </summary>
        /// <param name="Gstin">GST No. of Taxpayer. DataType: String[15]</param>
        /// <param name="Period">Period MMYYYY. DataType: String[6]</param>
        /// <param name="LogResponseJson">Code will create json file in EXE-folder\DownloadData_Json Folder.</param>
        public static async Task<TxnRespWithObj<GSTR9CJson>> GetGstr9CDataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            // TokenNo and EstTime stay empty unless the portal answers with a token; gstr9CJSonobj
            // stays null on every path except a full data download.
            bool Success = false;
            string TokenNo = "";
            string EstTime = "";
            GSTR9CJson gstr9CJSonobj = null;

            // Set before StartAPITxn so anything reading the session's period during this call
            // sees this value; it is not put back afterwards.
            ApiSession.ReturnPeriod = Period;
            TxnResp Header = await ApiSession.StartAPITxn(false, false);
            // Holds the session step's status first, so a failure before the GET still reports a
            // code; the GET's status replaces it once the request runs.
            HttpStatusCode StatusCode = Header.RestResponseStatusCode;
            // Only an upper-cased ASP name containing SANDBOX sets the flag; a null name does not.
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;

            APITxnLogArgs LogArgs;

            // Success is assigned inside the condition; the branch runs when the session step
            // failed and logs that step's own outcome with no token or estimate.
            if (!(Success = Header.IsSuccess))
            {
                LogArgs = API.APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, Period, APITitle, Header.TxnOutcome, "", "");
            }
            else
            {
                RestClient restclient;

                if (IsSandbox)
                {
                    // Every "0.3" substring in UrlReturn becomes "3.0", then "/gstr9c" is
                    // appended; a URL without "0.3" is only extended by that segment.
                    restclient = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0") + "/" + FormNo.ToLower());
                }
                else
                {
                    restclient = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0") + "/" + FormNo.ToLower());
                }

                // GET carrying the session's standard headers plus action, ret_period and gstin as
                // query-string parameters.
                RestRequest request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                // StatusCode now reflects this GET, whether or not the body later decodes.
                IRestResponse Response = await restclient.ExecuteTaskAsync(request);
                StatusCode = Response.StatusCode;

                // ScanAPIResponse judges the raw response and supplies the error code and message;
                // when it reports success, LogArgs is rebuilt below from the decoded outcome.
                LogArgs = API.APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, Response);

                if (Success = LogArgs.IsSuccess)
                {
                    string TxnOutcome;

                    try
                    {
                        // The body is an envelope: rek is decrypted with the session key and the
                        // result serves as the key for data, giving the plain response JSON. Any
                        // exception in these steps goes to the catch below.
                        RespPlWoSign respCon = JsonConvert.DeserializeObject<RespPlWoSign>(Response.Content);
                        string SEK = TPCrypto.AesDecryptBase64(respCon.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strresponnseJson = TPCrypto.AesDecryptData(respCon.data, SEK);

                        if (LogResponseJson)
                        {
                            // The folder sits under the application base directory and is made on
                            // first use; the name joins TxnID, form, GSTIN, action, period and a
                            // local timestamp, and WriteAllText replaces a file that already has
                            // that name.
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strresponnseJson);
                        }

                        // The portal answers either with the data itself or with a token for a
                        // later download. Detection is a plain substring test on the decrypted
                        // JSON. On the token path Success stays true while RespObj remains null,
                        // so callers must check TokenNumber rather than assume data.
                        if (strresponnseJson.Contains("\"token\":"))
                        {
                            TxnTokenResp tknObj = JsonConvert.DeserializeObject<TxnTokenResp>(strresponnseJson, APITools.jsonSettings);
                            TokenNo = tknObj.token;
                            EstTime = tknObj.est;
                            TxnOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // Full data path: the decrypted JSON becomes the typed object returned
                            // as RespObj, read with the shared serializer settings.
                            gstr9CJSonobj = JsonConvert.DeserializeObject<GSTR9CJson>(strresponnseJson, APITools.jsonSettings);
                            TxnOutcome = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        // Every exception in the try block, whether from decryption,
                        // deserialization or writing the log file, clears Success and is reported
                        // as the decryption error text.
                        Success = false;
                        TxnOutcome = Resources.DecryptionError;
                    }
                    // Replaces the scan's result, so a successful call logs the download or token
                    // message instead of the raw response text, and the token and estimate go into
                    // the log entry.
                    LogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, Period, APITitle, TxnOutcome, TokenNo, EstTime);
                }
            }
            // Runs once on every path, after whichever branch built LogArgs.
            ApiSession.LogAPITxn(LogArgs);
            // TxnOutcome joins error code and message with a space, so an empty ErrCode gives a
            // leading space, for example " Downloaded Summary for 032020 Successful.".
            TxnRespWithObj<GSTR9CJson> resp = new TxnRespWithObj<GSTR9CJson>() { IsSuccess = Success, TxnOutcome = LogArgs.ErrCode + " " + LogArgs.OutcomeMsg, RespObj = gstr9CJSonobj, TokenNumber = TokenNo, EstimatedTime = EstTime, ErrorCode = LogArgs.ErrCode, RestResponseStatusCode = StatusCode };
            return resp;
        }

        #endregion

        /// <summary>
        /// --API VIEWSCHEDULE
        /// Download GSTR9C Schedule Records as JSON payload
        /// </summary>
        /// <param name="Gstin">GST No. of Taxpayer. DataType: String[15]</param>
        /// <param name="Period">Period MMYYYY. DataType: String[6]</param>
        /// <param name="LogResponseJson">Code will create json file in EXE-folder\DownloadData_Json Folder.</param>
        public static async Task<TxnRespWithPayload> GetGstr9CDataSchedulePayloadAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            // Same flow as GetGstr9CDataScheduleAsync, but the decrypted JSON is returned as text
            // and not deserialized; strResponseJson stays empty unless a full data response
            // arrives.
            bool Success = false;
            string TokenNo = "";
            string EstTime = "";
            string strResponseJson = "";

            ApiSession.ReturnPeriod = Period;
            TxnResp Header = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode StatusCode = Header.RestResponseStatusCode;
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;

            APITxnLogArgs logArgs;

            // Session failure: logged with the session's outcome, and ResponsePayload stays empty.
            if (!(Success = Header.IsSuccess))
            {
                logArgs = API.APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, Period, APITitle, Header.TxnOutcome, "", "");
            }
            else
            {
                RestClient restclient;

                if (IsSandbox)
                {
                    // Same URL rule as the typed download: "0.3" rewritten to "3.0", then
                    // "/gstr9c".
                    restclient = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0") + "/" + FormNo.ToLower());
                }
                else
                {
                    restclient = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0") + "/" + FormNo.ToLower());
                }

                RestRequest request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                // StatusCode becomes the GET's status from here on.
                IRestResponse Response = await restclient.ExecuteTaskAsync(request);
                StatusCode = Response.StatusCode;

                logArgs = API.APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, Response);

                if (Success = logArgs.IsSuccess)
                {
                    string TxnOutcome;

                    try
                    {
                        // Decryption is identical to the typed download: rek opened with the
                        // session key, then data opened with that result.
                        RespPlWoSign respCon = JsonConvert.DeserializeObject<RespPlWoSign>(Response.Content);
                        string SEK = TPCrypto.AesDecryptBase64(respCon.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strresponnseJson = TPCrypto.AesDecryptData(respCon.data, SEK);

                        if (LogResponseJson)
                        {
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            // The file name ends in " ResponseSummary.json", which sets it apart
                            // from the typed download's log files.
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + " ResponseSummary.json", strresponnseJson);
                        }

                        // Same substring test as the typed download. On a token answer
                        // ResponsePayload stays empty, and the token and estimate reach only the
                        // log entry and its message, because the object built below has no token
                        // fields set.
                        if (strresponnseJson.Contains("\"token\":"))
                        {
                            TxnTokenResp tknObj = JsonConvert.DeserializeObject<TxnTokenResp>(strresponnseJson, APITools.jsonSettings);
                            TokenNo = tknObj.token;
                            EstTime = tknObj.est;
                            TxnOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // The decrypted text passes through unchanged, so callers parse it
                            // themselves.
                            strResponseJson = strresponnseJson;
                            TxnOutcome = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        // Any failure inside the try block, including the log file write, ends as
                        // the decryption error with Success false.
                        Success = false;
                        TxnOutcome = Resources.DecryptionError;
                    }
                    logArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, Period, APITitle, TxnOutcome, TokenNo, EstTime);
                }
            }
            ApiSession.LogAPITxn(logArgs);
            // On failure ResponsePayload is the empty string set at the start, never null.
            TxnRespWithPayload resp = new TxnRespWithPayload() { IsSuccess = Success, TxnOutcome = logArgs.ErrCode + " " + logArgs.OutcomeMsg, ResponsePayload = strResponseJson, ErrorCode = logArgs.ErrCode, RestResponseStatusCode = StatusCode };
            return resp;
        }

        #region GetGSTR9FromGSTR9CStatus

        /// <summary>
        /// --API VIEWSCHEDULE
        /// Download GSTR9 status for GSTR9C
        /// </summary>
        /// <param name="Gstin">GST No. of Taxpaypr. DataType: String[15]</param>
        /// <param name="Period">Period YYYY. DataType: String[4]</param>
        public static async Task<TxnRespWithObj<GSTR9ToGSTR9CJson>> GetGstr9RecordsForGstr9CAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            // Reads GSTR9 figures through the gstr9c endpoint; apart from the fallback for an
            // unwrapped response below, the request, decryption and logging steps match
            // GetGstr9CDataScheduleAsync.
            bool Success = false;
            string TokenNo = "";
            string EstTime = "";
            GSTR9ToGSTR9CJson gstr9CJSonobj = null;

            // Period is written to the session just as in the schedule download, with no check of
            // its length or format.
            ApiSession.ReturnPeriod = Period;
            TxnResp Header = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode StatusCode = Header.RestResponseStatusCode;
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;

            APITxnLogArgs LogArgs;

            if (!(Success = Header.IsSuccess))
            {
                LogArgs = API.APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, Period, APITitle, Header.TxnOutcome, "", "");
            }
            else
            {
                RestClient restclient;

                if (IsSandbox)
                {
                    // Same base URL rule: "0.3" rewritten to "3.0" and "/gstr9c" appended.
                    restclient = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0") + "/" + FormNo.ToLower());
                }
                else
                {
                    restclient = new RestClient(ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0") + "/" + FormNo.ToLower());
                }

                RestRequest request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);

                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                IRestResponse Response = await restclient.ExecuteTaskAsync(request);
                StatusCode = Response.StatusCode;

                // Scan result decides whether the body is decrypted at all; a failed scan keeps
                // its own error code and message.
                LogArgs = API.APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, Response);

                if (Success = LogArgs.IsSuccess)
                {
                    string TxnOutcome;

                    try
                    {
                        // Envelope decryption as in the other downloads; exceptions fall to the
                        // catch and report the decryption error.
                        RespPlWoSign respCon = JsonConvert.DeserializeObject<RespPlWoSign>(Response.Content);
                        string SEK = TPCrypto.AesDecryptBase64(respCon.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strresponnseJson = TPCrypto.AesDecryptData(respCon.data, SEK);

                        if (LogResponseJson)
                        {
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strresponnseJson);
                        }

                        if (strresponnseJson.Contains("\"token\":"))
                        {
                            TxnTokenResp tknObj = JsonConvert.DeserializeObject<TxnTokenResp>(strresponnseJson, APITools.jsonSettings);
                            TokenNo = tknObj.token;
                            EstTime = tknObj.est;
                            TxnOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            // First tries the wrapped shape, where the GSTR9 data sits under
                            // gstr9_to_gstr9c.
                            gstr9CJSonobj = JsonConvert.DeserializeObject<GSTR9ToGSTR9CJson>(strresponnseJson, APITools.jsonSettings);

                            // Response without wrapper: read it as the inner GSTR9 data
                            if (gstr9CJSonobj == null || gstr9CJSonobj.gstr9_to_gstr9c == null)
                            {
                                gstr9CJSonobj = new GSTR9ToGSTR9CJson();
                                gstr9CJSonobj.gstr9_to_gstr9c = new GSTR9ToGSTR9CJson.GSTR9ToGSTR9();
                                
                                // The whole decrypted JSON is read as the inner object, and fp and
                                // gstin are then taken from the arguments, not from the response.
                                // If this deserialization yields null, the next line throws and
                                // the catch reports a decryption error.
                                gstr9CJSonobj.gstr9_to_gstr9c = JsonConvert.DeserializeObject<GSTR9ToGSTR9CJson.GSTR9ToGSTR9>(strresponnseJson, APITools.jsonSettings);
                                gstr9CJSonobj.gstr9_to_gstr9c.fp = Period;
                                gstr9CJSonobj.gstr9_to_gstr9c.gstin = Gstin;
                            }
                            
                            // Both the wrapped and unwrapped shapes end with the same success
                            // message.
                            TxnOutcome = "Downloaded Summary for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        Success = false;
                        TxnOutcome = Resources.DecryptionError;
                    }
                    // The token and estimate, when present, reach both the log entry and the
                    // returned object.
                    LogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, Period, APITitle, TxnOutcome, TokenNo, EstTime);
                }
            }
            ApiSession.LogAPITxn(LogArgs);
            // RespObj is null on the session-failure, scan-failure, token and exception paths.
            TxnRespWithObj<GSTR9ToGSTR9CJson> resp = new TxnRespWithObj<GSTR9ToGSTR9CJson>() { IsSuccess = Success, TxnOutcome = LogArgs.ErrCode + " " + LogArgs.OutcomeMsg, RespObj = gstr9CJSonobj, TokenNumber = TokenNo, EstimatedTime = EstTime, ErrorCode = LogArgs.ErrCode, RestResponseStatusCode = StatusCode };
            return resp;
        }

        #endregion

        /// <summary>
        /// --API FILE APIAction=RETFILE
        /// File returns with payload
        /// </summary>
        /// <param name="RetPeriod">Period MMYYYY. DataType: String[6]</param>
        /// <param name="gstr9CSummaryPayload">JSon string of GSTR Payload</param>
        /// <param name="LogJsonFile">Log the JSON of the request and response.</param>
        /// <param name="SignType">Signature Type. Eg: DSC/EVC (Default "DSC")</param>
        /// <param name="SignID">Signature ID. Eg to DCS: Thumbprint and EVC: PAN (Default "")</param>
        public static async Task<TxnRespWithRefAck> FileGstr9CWithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr9CSummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // Hands filing to the shared RETFILE code, typed with GSTR9CJson; the payload string,
            // signature type, signature ID, logging flag and EVC OTP go through unchanged.
            return await SharedAPI.FileReturnAsync<GSTR9CJson>(ApiSession, FormNo, RetPeriod, gstr9CSummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }

        /// <summary>
        /// --API RETGENCERT APIAction=RETGENCERT, APITitle=RETGENCERT
        /// Generate Certificate for GSTR9C
        /// </summary>
        /// <param name="returnPeriod">Period MMYYYY. DataType: String[6]</param>
        /// <param name="jGSTR">Object of GSTR</param>
        /// <param name="LogJsonFile">Code will create json files in EXE-folder\[FormNo]_Json Folder.</param>
        public static async Task<TxnRespWithObj<GSTR9CData.GSTR9CCertificate>> GenerateCertificateAsync<T>(APISession ApiSession, string FormNo, string returnPeriod, T jGSTR, bool LogJsonFile = false)
        {
            // Sends the given object as a RETGENCERT PUT and returns the decrypted certificate.
            // FormNo here is the parameter, not the class field; it feeds the titles, headers, log
            // folder and file names, while the URL segment is fixed to gstr9c.
            bool Success = false;
            string TxnOutcome = "Errors in " + FormNo + " RETGENCERT.";
            string APITitle = "RETGENCERT " + FormNo;
            string APIAction = "RETGENCERT";

            ReqPlWoSign requestGenerateCert = new ReqPlWoSign();
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;
            
            // Holds the deserialized certificate; only its RespObj is copied into the result
            // returned at the end.
            TxnRespWithObj<GSTR9CData.GSTR9CCertificate> responseGenerateCertificate = new TxnRespWithObj<GSTR9CData.GSTR9CCertificate>() { IsSuccess = false, TxnOutcome = "", RespObj = null };

            ApiSession.ReturnPeriod = returnPeriod;

            // Session step runs before the URL is built; a failure is logged in the branch below
            // with the session's own outcome.
            TxnResp resp = await ApiSession.StartAPITxn(false, false);

            string UrlReturn;
            if (IsSandbox)
            {
                // Base URL with every "0.3" rewritten to "3.0"; the gstr9c segment is added when
                // the client is created.
                UrlReturn = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0");
            }
            else
            {
                UrlReturn = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0");
            }

            APITxnLogArgs LogArgs;

            if (!(Success = resp.IsSuccess))
            {
                LogArgs = API.APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, returnPeriod, APITitle, resp.TxnOutcome, "", "");
            }
            else
            {
                RestClient restclient = new RestClient(UrlReturn + "/gstr9c");

                // PUT with the session headers plus api_version, userrole and rtn_typ; the last
                // two both carry FormNo.
                RestRequest request = new RestRequest(Method.PUT);
                ApiSession.AddApiHeaders(request);

                if (IsSandbox)
                {
                    request.AddHeader("api_version", "3.0");
                }
                else
                {
                    request.AddHeader("api_version", "3.0");
                }

                request.AddHeader("userrole", FormNo);
                request.AddHeader("rtn_typ", FormNo);

                // The action travels inside the encrypted envelope, not in the query string as in
                // the downloads.
                requestGenerateCert.action = APIAction;

                // Indented JSON with the shared settings; this indented text is what gets logged,
                // encoded, signed and encrypted, so changing the formatting changes the HMAC.
                string strGSTR3 = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR, Formatting.Indented, API.APITools.jsonSettings);
                if (LogJsonFile)
                {
                    if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json"))
                    {
                        System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json");
                    }
                    // Request log name holds GSTIN, period and timestamp but no TxnID, in a
                    // per-form folder, for example GSTR9C_Json.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strGSTR3);
                }


                // Base64 encode twice before encrypt
                strGSTR3 = System.Convert.ToBase64String(System.Text.ASCIIEncoding.ASCII.GetBytes(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(strGSTR3))));

                // For example the JSON {} becomes e30= after the first pass and ZTMwPQ== after the
                // second. HMAC and encryption both take this double-encoded text and the session
                // key, so they must run after the encoding step.
                requestGenerateCert.hmac = TPCrypto.GetHMAC(strGSTR3, ApiSession.ApiLoginDetails.SessionEK);
                requestGenerateCert.data = TPCrypto.AesEncryptBase64(strGSTR3, ApiSession.ApiLoginDetails.SessionEK);

                // The envelope with action, hmac and data is the request body.
                request.AddBody(requestGenerateCert);

                IRestResponse Response = await restclient.ExecuteTaskAsync(request);
                // Unlike the downloads, this method does not capture the response status code.
                LogArgs = API.APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, returnPeriod, APITitle, APIAction, Response);

                if (Success = LogArgs.IsSuccess)
                {
                    try
                    {
                        // Response decryption follows the same two steps as the downloads: rek
                        // opened with the session key, then data with the result.
                        RespPlWoSign respCon = JsonConvert.DeserializeObject<RespPlWoSign>(Response.Content);
                        string SEK = TPCrypto.AesDecryptBase64(respCon.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strGSTR3Cert = TPCrypto.AesDecryptData(respCon.data, SEK);
                        // The response copy goes in the same folder under a name built from TxnID,
                        // form, GSTIN, period and a GenerateCertificateResponse suffix, with no
                        // timestamp, and WriteAllText overwrites an earlier file with that name.
                        if (LogJsonFile)
                        {
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json");
                            }
                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + " GenerateCertificateResponse.json"))
                            {
                                File.Delete(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "GenerateCertificateResponse.json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "GenerateCertificateResponse.json", strGSTR3Cert);
                        }
                        // Deserialized with Json.NET's default settings, not APITools.jsonSettings
                        // as the downloads use.
                        responseGenerateCertificate.RespObj = JsonConvert.DeserializeObject<GSTR9CData.GSTR9CCertificate>(strGSTR3Cert);
                        TxnOutcome = "RETGENCERT " + FormNo + " for " + returnPeriod + " Successful.";
                    }
                    catch
                    {
                        // Decryption, deserialization and file errors all end here as the
                        // decryption error with Success false.
                        Success = false;
                        TxnOutcome = Resources.DecryptionError;
                    }
                    // No token path exists here, so the log entry always gets empty token and
                    // estimate.
                    LogArgs = API.APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, returnPeriod, APITitle, TxnOutcome, "", "");                    
                }
            }
            // Logged once, after whichever branch set LogArgs.
            ApiSession.LogAPITxn(LogArgs);
            return new TxnRespWithObj<GSTR9CData.GSTR9CCertificate>() { IsSuccess = Success, TxnOutcome = LogArgs.ErrCode + " " + LogArgs.OutcomeMsg, RespObj = responseGenerateCertificate.RespObj };
        }

        /// <summary>
        /// --API RETGENHASH APIAction=RETGENHASH, APITitle=RETGENHASH
        /// Generate HASH for filing
        /// </summary>
        /// <param name="returnPeriod">Period MMYYYY. DataType: String[6]</param>
        /// <param name="jGSTR">Object of GSTR</param>
        /// <param name="LogJsonFile">[bool Optional, Default - false], Create Json file to log request and response of API.</param>
        public static async Task<TxnRespWithHash> GenerateHashForGstr9cAsync<T>(APISession ApiSession, string FormNo, string returnPeriod, T jGSTR, bool LogJsonFile = false)
        {
            // Same request shape as GenerateCertificateAsync with action RETGENHASH, but the
            // decrypted response is read as a hash object and the HTTP status is tracked for the
            // result.
            bool Success = false;
            string TxnOutcome = "Errors in " + FormNo + " RETGENHASH.";
            string APITitle = "RETGENHASH " + FormNo;
            string APIAction = "RETGENHASH";

            ReqPlWoSign requestGenerateCert = new ReqPlWoSign();
            // Starts as an empty object so the result line can read its hash even when no response
            // was decoded.
            RespWithHash HashResponse = new RespWithHash();
            TxnRespWithHash responseGenerateHash = new TxnRespWithHash() { IsSuccess = false, TxnOutcome = "", Hash = "" };

            ApiSession.ReturnPeriod = returnPeriod;

            TxnResp Header = await ApiSession.StartAPITxn(false, false);
            // Session step status first; replaced by the PUT's status once the request is sent.
            HttpStatusCode HTTPStatusCode = Header.RestResponseStatusCode;
            bool IsSandbox = ApiSession.ApiSetting.ASPName?.ToUpper().Contains("SANDBOX") == true;

            string UrlReturn;
            if (IsSandbox)
            {
                // Base URL with every "0.3" rewritten to "3.0", then "/gstr9c" appended when the
                // client is built.
                UrlReturn = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0");
            }
            else
            {
                UrlReturn = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "3.0");
            }

            APITxnLogArgs LogArgs;

            if (!(Success = Header.IsSuccess))
            {
                LogArgs = API.APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, returnPeriod, APITitle, Header.TxnOutcome, "", "");
            }
            else
            {
                RestClient restclient = new RestClient(UrlReturn + "/gstr9c");

                RestRequest request = new RestRequest(Method.PUT);
                ApiSession.AddApiHeaders(request);

                if (IsSandbox)
                {
                    request.AddHeader("api_version", "3.0");
                }
                else
                {
                    request.AddHeader("api_version", "3.0");
                }

                // userrole and rtn_typ both take the FormNo parameter, the same as in the
                // certificate call.
                request.AddHeader("userrole", FormNo);
                request.AddHeader("rtn_typ", FormNo);

                requestGenerateCert.action = APIAction;

                // Serialized indented with the shared settings, as in the certificate call; the
                // hash request signs and encrypts this exact text after double encoding.
                string strGSTR3 = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR, Formatting.Indented, API.APITools.jsonSettings);
                if (LogJsonFile)
                {
                    if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json"))
                    {
                        System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json");
                    }
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strGSTR3);
                }


                // Base64 encode twice before encrypt
                strGSTR3 = System.Convert.ToBase64String(System.Text.ASCIIEncoding.ASCII.GetBytes(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(strGSTR3))));

                // Uses the same HMAC-then-encrypt order over the double-encoded text as
                // GenerateCertificateAsync.
                requestGenerateCert.hmac = TPCrypto.GetHMAC(strGSTR3, ApiSession.ApiLoginDetails.SessionEK);
                requestGenerateCert.data = TPCrypto.AesEncryptBase64(strGSTR3, ApiSession.ApiLoginDetails.SessionEK);

                request.AddBody(requestGenerateCert);

                IRestResponse Response = await restclient.ExecuteTaskAsync(request);
                // From here the status code is the PUT's, kept even when the body later fails to
                // decode.
                HTTPStatusCode = Response.StatusCode;

                LogArgs = API.APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, returnPeriod, APITitle, APIAction, Response);

                if (Success = LogArgs.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign respCon = JsonConvert.DeserializeObject<RespPlWoSign>(Response.Content);
                        string SEK = TPCrypto.AesDecryptBase64(respCon.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string strGSTR3Cert = TPCrypto.AesDecryptData(respCon.data, SEK);
                        if (LogJsonFile)
                        {
                            if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json"))
                            {
                                System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json");
                            }
                            // The response copy uses the GenerateHashResponse suffix and no
                            // timestamp, so repeats in the same transaction overwrite it.
                            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "GenerateHashResponse.json"))
                            {
                                File.Delete(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "GenerateHashResponse.json");
                            }
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo + "_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + ApiSession.ApiLoginDetails.GSTIN + "_" + returnPeriod + "GenerateHashResponse.json", strGSTR3Cert);
                        }
                        // If the decrypted text is the JSON literal null, HashResponse becomes
                        // null, and the result line falls back to an empty hash.
                        HashResponse = JsonConvert.DeserializeObject<RespWithHash>(strGSTR3Cert);
                        TxnOutcome = "RETGENHASH " + FormNo + " for " + returnPeriod + " Successful.";
                    }
                    catch
                    {
                        // Every exception in the try block ends here; HashResponse then keeps its
                        // empty starting object.
                        Success = false;
                        TxnOutcome = Resources.DecryptionError;
                    }
                    LogArgs = API.APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Success, FormNo, returnPeriod, APITitle, TxnOutcome, "", "");
                }
            }
            ApiSession.LogAPITxn(LogArgs);
            // Hash is the response's hash, or an empty string when the call failed or the response
            // carried none.
            TxnRespWithHash resp = new TxnRespWithHash() { IsSuccess = Success, TxnOutcome = LogArgs.ErrCode + " " + LogArgs.OutcomeMsg, Hash = HashResponse?.hash ?? "", ErrorCode = LogArgs.ErrCode, RestResponseStatusCode = HTTPStatusCode };
            return resp;
        }
    }
}
