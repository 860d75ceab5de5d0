/*
 * Wraps the annual GSTR4X return calls on an APISession. Save, summary and file requests go
 * straight to SharedAPI with this class's form code. Four GET calls are built here on one pattern:
 * inward/outward supplies, auto-populated details, the TDS/CMP08 summary and liability validation.
 * Each sets the session's ReturnPeriod, starts an API transaction, sends the GET with its action
 * code and query parameters, and scans the reply. It then decrypts the payload, may dump the
 * decrypted JSON to disk, and parses either a token reply or the typed result. Each logs its
 * transaction once through LogAPITxn before returning.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using System.IO;

namespace EvviTo.API
{
    public class GSTR4AnnualAPI
    {
        /// <summary>
        /// Form code for the annual return. Lower-cased it forms the endpoint segment (gstr4x); as
        /// given it is passed to SharedAPI, the log arguments and dump file names.
        /// </summary>
        private static string FormNo = "GSTR4X";

        /// <summary>
        /// Passes the typed annual return to SharedAPI.RetSaveAsync under this form code, with
        /// LogJsonFile forwarded unchanged.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr4AnnualAsync(APISession ApiSession, string returnPeriod, GSTR4AnnualJson jGSTR4, bool LogJsonFile = false)
        {
            return await SharedAPI.RetSaveAsync<GSTR4AnnualJson>(ApiSession, FormNo, returnPeriod, jGSTR4, LogJsonFile);
        }
        /// <summary>
        /// For a three-argument call, C# overload resolution prefers this overload over the one
        /// with the optional flag, so JSON is not logged from here.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr4AnnualAsync(APISession ApiSession, string returnPeriod, GSTR4AnnualJson jGSTR4)
        {
            return await SharedAPI.RetSaveAsync<GSTR4AnnualJson>(ApiSession, FormNo, returnPeriod, jGSTR4, false);
        }
        /// <summary>
        /// Takes an already serialized JSON payload instead of a typed object and uses SharedAPI's
        /// non-generic save.
        /// </summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr4AnnualAsync(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }
        /// <summary>
        /// Requests the summary through SharedAPI with the extra argument "S" and returns it parsed
        /// as GSTR4AnnualSummaryJson. The log flag and file name are forwarded.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR4AnnualSummaryJson>> GetGstr4AnnualSummaryAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "")
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR4AnnualSummaryJson>(ApiSession, FormNo, Gstin, Period, LogResponseJson, LogFileName, "S");
        }
        /// <summary>
        /// Same request with logging off; three-argument calls resolve here rather than to the
        /// overload with optional parameters.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR4AnnualSummaryJson>> GetGstr4AnnualSummaryAsync(APISession ApiSession, string Gstin, string Period)
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR4AnnualSummaryJson>(ApiSession, FormNo, Gstin, Period, false, "", "S");
        }
        /// <summary>
        /// Non-generic variant that returns the summary as a raw payload (TxnRespWithPayload)
        /// instead of a parsed object. It takes no log file name.
        /// </summary>
        public static async Task<TxnRespWithPayload> GetGstr4AnnualSummaryPayloadAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson, "S");
        }
        public static async Task<TxnRespWithPayload> GetGstr4AnnualSummaryPayloadAsync(APISession ApiSession, string Gstin, string Period)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, false, "S");
        }
        /// <summary>
        /// Downloads inward and outward supply details under action TXIOS.
        /// ApiSession.ApiSetting.UrlReturn must be set, because it is read without null checks
        /// before the session transaction starts.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR4AnnualJson>> GetInwardOutwardSupplyAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "")
        {
            // Start values are false and empty, so the returned token and time fields are defined
            // on every failure path.
            bool blnsuccess = false;
            string strTokenNo = "";
            string strEstTime = "";

            string APIAction = "TXIOS";

            // Every "0.3" in the return URL becomes "0.1", so a base ending in "/0.3" gives
            // ".../0.1/gstr4x" once the form code is appended below.
            string strurl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "0.1");
            GSTR4AnnualJson objGSTR4Json = null;

            // Stored on the session before StartAPITxn runs, so anything that call reads from
            // ReturnPeriod sees this period.
            ApiSession.ReturnPeriod = Period;
            var resStartSession = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs txnLogArgs;
            var resp = resStartSession;
            // Holds the session start's status until the REST call below replaces it; a start
            // failure returns this value.
            var restCode = resp.RestResponseStatusCode;
            // blnsuccess is assigned inside the condition, so it already carries the session
            // result on the failure branch, and the scan result overwrites it below.
            if (!(blnsuccess = resp.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, resp.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestSharp.RestClient(strurl + "/" + FormNo.ToLower());
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                // Session headers are added before the query parameters; the GET carries no body.
                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, RestSharp.ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, RestSharp.ParameterType.QueryString);
                // Here the period is sent only as fp, with no ret_period.
                request.AddParameter("fp", Period, RestSharp.ParameterType.QueryString);

                var restResponse = await client.ExecuteTaskAsync(request);
                restCode = restResponse.StatusCode;
                // On a failed scan these arguments are logged unchanged and RespObj stays null.
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (blnsuccess = txnLogArgs.IsSuccess)
                {
                    string strOutcomeMsg;
                    try
                    {
                        // The body is read as an envelope with data and rek fields. A body that
                        // does not parse throws into the catch below.
                        var objresp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);

                        // Two-step decryption: rek is opened with the session key, and the
                        // resulting key decrypts the data field.
                        string skey = TPCrypto.AesDecryptBase64(objresp.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string jsondecrdata = TPCrypto.AesDecryptData(objresp.data, skey);
                        // The dump holds the decrypted plain JSON, not the encrypted envelope.
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                // Only this explicit-path write swallows its own errors. A failure
                                // in the default-folder branch reaches the outer catch and fails
                                // the whole call.
                                try { File.WriteAllText(LogFileName, jsondecrdata); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                // The default dump name joins TxnID, form code, GSTIN, action,
                                // period and a ddMMyyyy_hhmmss stamp, each separated by an
                                // underscore.
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsondecrdata);
                            }
                        }

                        // A "token" field means the data will be ready later. RespObj stays null
                        // and the token and estimated minutes are passed on through the log
                        // arguments and returned in TokenNumber and EstimatedTime.
                        if (jsondecrdata.Contains("\"token\":"))
                        {
                            // The outcome message embeds both values: token 123 with est 20 gives
                            // "Use Token No. 123 to download file after 20 min.".
                            var objTokenResp = JsonConvert.DeserializeObject<TxnTokenResp>(jsondecrdata, APITools.jsonSettings);
                            strTokenNo = objTokenResp.token;
                            strEstTime = objTokenResp.est;
                            strOutcomeMsg = "Use Token No. " + strTokenNo + " to download file after " + strEstTime + " min.";
                        }
                        else
                        {
                            // Parsed with jsonSettings only. Unlike the GSTR4A download there is
                            // no retry with jsonSettings2, so a parse error goes straight to the
                            // catch.
                            objGSTR4Json = JsonConvert.DeserializeObject<GSTR4AnnualJson>(jsondecrdata, APITools.jsonSettings);
                            strOutcomeMsg = "Downloaded GSTR4 Annual Inward Outward Supply for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        // Any decoding, decryption, dump or parse exception ends here and is
                        // reported with the DecryptionError resource text.
                        blnsuccess = false;
                        strOutcomeMsg = Properties.Resources.DecryptionError;
                    }

                    // Rebuilt after decryption so the log records the final outcome, including the
                    // token and wait time when one came back.
                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, strOutcomeMsg, strTokenNo, strEstTime);
                }
            }

            // txnLogArgs is always set by this point: by the start failure, by the scan, or by the
            // rebuild above.
            ApiSession.LogAPITxn(txnLogArgs);
            // TxnOutcome joins the error code and the message with a space, so an empty or null
            // code leaves a leading space.
            return new TxnRespWithObj<GSTR4AnnualJson>
            {
                IsSuccess = blnsuccess,
                TxnOutcome = txnLogArgs.ErrCode + " " + txnLogArgs.OutcomeMsg,
                RespObj = objGSTR4Json,
                TokenNumber = strTokenNo,
                EstimatedTime = strEstTime,
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = restCode
            };
        }
        /// <summary>
        /// Fetches auto-populated details under action AUTOPOP into the same GSTR4AnnualJson shape
        /// as the supply download. The steps match GetInwardOutwardSupplyAsync; only the query
        /// differs.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR4AnnualJson>> Get4A4BAutoPopDetailAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "")
        {
            bool blnsuccess = false;
            string strTokenNo = "";
            string strEstTime = "";

            string APIAction = "AUTOPOP";

            string strurl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "0.1");
            GSTR4AnnualJson objGSTR4Json = null;

            ApiSession.ReturnPeriod = Period;
            var resStartSession = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs txnLogArgs;
            var resp = resStartSession;
            var restCode = resp.RestResponseStatusCode;
            if (!(blnsuccess = resp.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, resp.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestSharp.RestClient(strurl + "/" + FormNo.ToLower());
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, RestSharp.ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, RestSharp.ParameterType.QueryString);
                request.AddParameter("fp", Period, RestSharp.ParameterType.QueryString);
                // Besides fp, the same period is also sent as ret_period and rtnprd, and the
                // return type is fixed to R4X.
                request.AddParameter("ret_period", Period, RestSharp.ParameterType.QueryString);
                request.AddParameter("rtnprd", Period, RestSharp.ParameterType.QueryString);
                request.AddParameter("rtn_typ", "R4X", RestSharp.ParameterType.QueryString);

                var restResponse = await client.ExecuteTaskAsync(request);
                restCode = restResponse.StatusCode;
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (blnsuccess = txnLogArgs.IsSuccess)
                {
                    string strOutcomeMsg;
                    try
                    {
                        var objresp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);

                        string skey = TPCrypto.AesDecryptBase64(objresp.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string jsondecrdata = TPCrypto.AesDecryptData(objresp.data, skey);
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                try { File.WriteAllText(LogFileName, jsondecrdata); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsondecrdata);
                            }
                        }

                        // Same token check as the supply download: when a token comes back, the
                        // result object stays null.
                        if (jsondecrdata.Contains("\"token\":"))
                        {
                            var objTokenResp = JsonConvert.DeserializeObject<TxnTokenResp>(jsondecrdata, APITools.jsonSettings);
                            strTokenNo = objTokenResp.token;
                            strEstTime = objTokenResp.est;
                            strOutcomeMsg = "Use Token No. " + strTokenNo + " to download file after " + strEstTime + " min.";
                        }
                        else
                        {
                            // Parsed into GSTR4AnnualJson with jsonSettings alone; a parse error
                            // marks the call failed in the catch below.
                            objGSTR4Json = JsonConvert.DeserializeObject<GSTR4AnnualJson>(jsondecrdata, APITools.jsonSettings);
                            strOutcomeMsg = "Downloaded GSTR4 Annual Inward Outward Supply for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        // Any failure from the envelope through parsing turns blnsuccess false
                        // here.
                        blnsuccess = false;
                        strOutcomeMsg = Properties.Resources.DecryptionError;
                    }

                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, strOutcomeMsg, strTokenNo, strEstTime);
                }
            }

            ApiSession.LogAPITxn(txnLogArgs);
            return new TxnRespWithObj<GSTR4AnnualJson>
            {
                IsSuccess = blnsuccess,
                TxnOutcome = txnLogArgs.ErrCode + " " + txnLogArgs.OutcomeMsg,
                RespObj = objGSTR4Json,
                TokenNumber = strTokenNo,
                EstimatedTime = strEstTime,
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = restCode
            };
        }
        /// <summary>
        /// Reads the TDS/TCS and CMP08 summary under action CMPTDS into
        /// GSTR4AnnualTdsTcsCmp08SummaryJson, using the same steps as the other GET calls in this
        /// class.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR4AnnualTdsTcsCmp08SummaryJson>> GetTDSAndCMP08SummaryAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "")
        {
            bool blnsuccess = false;
            string strTokenNo = "";
            string strEstTime = "";

            string APIAction = "CMPTDS";

            string strurl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "0.1");
            GSTR4AnnualTdsTcsCmp08SummaryJson objGSTR4Json = null;

            ApiSession.ReturnPeriod = Period;
            var resStartSession = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs txnLogArgs;
            var resp = resStartSession;
            var restCode = resp.RestResponseStatusCode;
            if (!(blnsuccess = resp.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, resp.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestSharp.RestClient(strurl + "/" + FormNo.ToLower());
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, RestSharp.ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, RestSharp.ParameterType.QueryString);
                // The period is sent as both fp and ret_period; this call sends no return-type
                // parameter.
                request.AddParameter("fp", Period, RestSharp.ParameterType.QueryString);
                request.AddParameter("ret_period", Period, RestSharp.ParameterType.QueryString);

                var restResponse = await client.ExecuteTaskAsync(request);
                restCode = restResponse.StatusCode;
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (blnsuccess = txnLogArgs.IsSuccess)
                {
                    string strOutcomeMsg;
                    try
                    {
                        var objresp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);

                        string skey = TPCrypto.AesDecryptBase64(objresp.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string jsondecrdata = TPCrypto.AesDecryptData(objresp.data, skey);
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                try { File.WriteAllText(LogFileName, jsondecrdata); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsondecrdata);
                            }
                        }

                        // A token reply leaves objGSTR4Json null, so callers must check
                        // TokenNumber before RespObj.
                        if (jsondecrdata.Contains("\"token\":"))
                        {
                            var objTokenResp = JsonConvert.DeserializeObject<TxnTokenResp>(jsondecrdata, APITools.jsonSettings);
                            strTokenNo = objTokenResp.token;
                            strEstTime = objTokenResp.est;
                            strOutcomeMsg = "Use Token No. " + strTokenNo + " to download file after " + strEstTime + " min.";
                        }
                        else
                        {
                            // Parsed with jsonSettings only; a parse error falls to the catch and
                            // fails the call.
                            objGSTR4Json = JsonConvert.DeserializeObject<GSTR4AnnualTdsTcsCmp08SummaryJson>(jsondecrdata, APITools.jsonSettings);
                            strOutcomeMsg = "Downloaded GSTR4 Annual Inward Outward Supply for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        blnsuccess = false;
                        strOutcomeMsg = Properties.Resources.DecryptionError;
                    }

                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, strOutcomeMsg, strTokenNo, strEstTime);
                }
            }

            ApiSession.LogAPITxn(txnLogArgs);
            return new TxnRespWithObj<GSTR4AnnualTdsTcsCmp08SummaryJson>
            {
                IsSuccess = blnsuccess,
                TxnOutcome = txnLogArgs.ErrCode + " " + txnLogArgs.OutcomeMsg,
                RespObj = objGSTR4Json,
                TokenNumber = strTokenNo,
                EstimatedTime = strEstTime,
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = restCode
            };
        }
        /// <summary>
        /// Sends action VALIDATEGSTR4X as a GET, like the downloads, and returns the reply parsed
        /// as GSTR4AnnualValidateLiabilityRespJson.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR4AnnualValidateLiabilityRespJson>> ValidateLiabilityAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false, string LogFileName = "")
        {
            bool blnsuccess = false;
            string strTokenNo = "";
            string strEstTime = "";

            string APIAction = "VALIDATEGSTR4X";

            string strurl = ApiSession.ApiSetting.UrlReturn.Replace("0.3", "0.1");
            GSTR4AnnualValidateLiabilityRespJson objGSTR4Json = null;

            ApiSession.ReturnPeriod = Period;
            var resStartSession = await ApiSession.StartAPITxn(false, false);
            APITxnLogArgs txnLogArgs;
            var resp = resStartSession;
            var restCode = resp.RestResponseStatusCode;
            if (!(blnsuccess = resp.IsSuccess))
            {
                txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, resp.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestSharp.RestClient(strurl + "/" + FormNo.ToLower());
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, RestSharp.ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, RestSharp.ParameterType.QueryString);
                // The period is sent as both fp and ret_period.
                request.AddParameter("fp", Period, RestSharp.ParameterType.QueryString);
                request.AddParameter("ret_period", Period, RestSharp.ParameterType.QueryString);

                var restResponse = await client.ExecuteTaskAsync(request);
                restCode = restResponse.StatusCode;
                txnLogArgs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, restResponse);
                if (blnsuccess = txnLogArgs.IsSuccess)
                {
                    string strOutcomeMsg;
                    try
                    {
                        var objresp = JsonConvert.DeserializeObject<RespPlWoSign>(restResponse.Content);

                        string skey = TPCrypto.AesDecryptBase64(objresp.rek, ApiSession.ApiLoginDetails.SessionEK);
                        string jsondecrdata = TPCrypto.AesDecryptData(objresp.data, skey);
                        if (LogResponseJson)
                        {
                            if (!string.IsNullOrEmpty(LogFileName))
                            {
                                try { File.WriteAllText(LogFileName, jsondecrdata); } catch { }
                            }
                            else
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json"))
                                {
                                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json");
                                }
                                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DownloadData_Json\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsondecrdata);
                            }
                        }

                        // A token reply is handled as in the downloads, so a caller must check
                        // TokenNumber as well as RespObj.
                        if (jsondecrdata.Contains("\"token\":"))
                        {
                            var objTokenResp = JsonConvert.DeserializeObject<TxnTokenResp>(jsondecrdata, APITools.jsonSettings);
                            strTokenNo = objTokenResp.token;
                            strEstTime = objTokenResp.est;
                            strOutcomeMsg = "Use Token No. " + strTokenNo + " to download file after " + strEstTime + " min.";
                        }
                        else
                        {
                            // Parsed with jsonSettings; on success the outcome message reports
                            // that the validation response was received.
                            objGSTR4Json = JsonConvert.DeserializeObject<GSTR4AnnualValidateLiabilityRespJson>(jsondecrdata, APITools.jsonSettings);
                            strOutcomeMsg = "Response Received for GSTR4 Annual Validate Liability for " + Period + " Successful.";
                        }
                    }
                    catch
                    {
                        blnsuccess = false;
                        strOutcomeMsg = Properties.Resources.DecryptionError;
                    }

                    txnLogArgs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, blnsuccess, FormNo, Period, APITitle, strOutcomeMsg, strTokenNo, strEstTime);
                }
            }

            // Logged once here on every returning path, success or failure.
            ApiSession.LogAPITxn(txnLogArgs);
            return new TxnRespWithObj<GSTR4AnnualValidateLiabilityRespJson>
            {
                IsSuccess = blnsuccess,
                TxnOutcome = txnLogArgs.ErrCode + " " + txnLogArgs.OutcomeMsg,
                RespObj = objGSTR4Json,
                TokenNumber = strTokenNo,
                EstimatedTime = strEstTime,
                ErrorCode = txnLogArgs.ErrCode,
                RestResponseStatusCode = restCode
            };
        }

        /// <summary>
        /// Files the return by handing the summary payload string, sign type, sign ID and optional
        /// EVC OTP to SharedAPI.FileReturnAsync, typed with GSTR4AnnualSummaryJson. LogJsonFile
        /// comes after EvcOTP here but before it in the SharedAPI call.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileGstr4WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr4AnnualSummaryPayload, string SignType, string SignID, string EvcOTP = "", bool LogJsonFile = false)
        {
            return await SharedAPI.FileReturnAsync<GSTR4AnnualSummaryJson>(ApiSession, FormNo, RetPeriod, gstr4AnnualSummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }
        /// <summary>
        /// Six-argument calls resolve here, with no JSON logging and an empty EvcOTP.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileGstr4WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr4AnnualSummaryPayload, string SignType, string SignID)
        {
            return await SharedAPI.FileReturnAsync<GSTR4AnnualSummaryJson>(ApiSession, FormNo, RetPeriod, gstr4AnnualSummaryPayload, SignType, SignID, false, "");
        }
    }


}
