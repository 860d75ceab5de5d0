/*
 * Calls the e-invoice GET endpoints through an APISession to fetch IRN details, IRN lists, the IRN
 * JSON collection, file details for a deferred token and an HSN summary. Each network call first
 * starts a session transaction, then builds a RestSharp request with the session headers and query
 * parameters, and screens the raw reply with APITools.ScanAPIResponse. On success the reply is
 * decrypted in two steps, the response key with the session key and then the data with that key.
 * The plain JSON is optionally written to a log file, deserialized, logged through the session and
 * returned in a TxnRespWithObj. Large lists come back as a token, which GetFileDetailsFromToken
 * and then GetIrnListFromFileDetailResp turn into downloaded, decrypted IRN entries.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using RestSharp;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.IrnListJson.IrnListRespJson;


namespace EvviTo.API
{
    /// <summary>
    /// All members are static, and the only shared state is the two static string fields, so every
    /// call depends entirely on the APISession passed in.
    /// </summary>
    public class EInvoiceAPI
    {
        /// <summary>
        /// Serves three purposes: it replaces "returns" in the session's return URL, it names the
        /// log folder (upper-cased to EINVOICE under the application base directory), and it tags
        /// most transaction log entries.
        /// </summary>
        static string FormNo = "einvoice";        
        /// <summary>
        /// Fetches one IRN's details. The result carries the deserialized details only when the
        /// call, the decryption and the parsing all succeed; otherwise RespObj stays null.
        /// </summary>
        public static async Task<TxnRespWithObj<IrnDetailJson>> GetIRNDetailsAsync(APISession ApiSession, string APITitle, string Gstin,
            string IRN,bool LogResponseJson = false, string LogFileName="")
        {
            bool Outcome=false;
            string APIAction = "IRNDTL";
            IrnDetailJson IrnDetJsonObj = null;
            // The transaction must be started before any request is built. If it fails, the
            // failure is logged and returned with the start call's HTTP status, and no request is
            // sent.
            var startTxn = await ApiSession.StartAPITxn();
            if (!startTxn.IsSuccess)
            {
                Outcome = false;
                APITxnLogArgs logResult= APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, "", APITitle, startTxn.TxnOutcome);
                ApiSession.LogAPITxn(logResult);
                return new TxnRespWithObj<IrnDetailJson> { IsSuccess = Outcome, TxnOutcome = logResult.ErrCode + " " + logResult.OutcomeMsg, ErrorCode= logResult.ErrCode, RestResponseStatusCode = startTxn.RestResponseStatusCode };

            }
            // Derives the endpoint from the session's return URL by turning each "returns" into
            // "einvoice" and each "0.3" into "1.0". The other calls in this class use the same
            // rule, except the HSN summary, which can choose another version.
            var returnUrl = ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", FormNo).Replace("0.3", "1.0");
            var client = new RestClient(returnUrl);
            var request = new RestRequest(Method.GET);
            // Session headers are added before the query parameters, so the request carries the
            // credentials the session set up in StartAPITxn.
            ApiSession.AddApiHeaders(request);
            request.AddParameter("action", APIAction, ParameterType.QueryString);
            request.AddParameter("irn", IRN, ParameterType.QueryString);
            request.AddParameter("gstin", Gstin, ParameterType.QueryString);

            IRestResponse response = await client.ExecuteTaskAsync(request);

            var HttpStatCode = response.StatusCode;
            // Decides success from the raw HTTP reply. Its log arguments are used as they are when
            // the call failed, and are replaced below when it succeeded.
            var apiResult = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, "", APITitle, APIAction, response);
            Outcome = apiResult.IsSuccess;
            if (apiResult.IsSuccess)
            {
                string outCome;
                try
                {
                    // The reply wraps an encrypted key in rek and encrypted data in data. rek is
                    // decrypted with the session's SessionEK to get the key for data, so both
                    // steps depend on the same login session that started the transaction.
                    RespPlWoSign respPlWoSign = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                    var decryptSek = TPCrypto.AesDecryptBase64(respPlWoSign.rek, ApiSession.ApiLoginDetails.SessionEK);
                    var decryptJson = TPCrypto.AesDecryptData(respPlWoSign.data, decryptSek);

                    if (LogResponseJson)
                    {
                        // Errors writing a caller-named log file are swallowed. A write error on
                        // the default path is not caught here and falls to the outer catch
                        // instead, which marks the call as failed.
                        if (!string.IsNullOrEmpty(LogFileName)) { try { File.WriteAllText(LogFileName, decryptJson); } catch { } }
                        else
                        {
                            // The default log path is
                            // <base>\EINVOICE\<TxnID>_einvoice_<gstin>_IRNDTL_<ddMMyyyy_hhmmss>.json,
                            // and the folder is created on first use.
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper())) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper());
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper() + "\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", decryptJson);
                        }
                    }

                    IrnDetJsonObj = JsonConvert.DeserializeObject<IrnDetailJson>(decryptJson, APITools.jsonSettings);
                    outCome = "IRN Details fetched Successfully .";
                }
                catch (Exception ex)
                {
                    // This catch also covers a malformed envelope or a failed deserialization, so
                    // every one of these is reported with the single DecryptionError message.
                    Outcome = false;
                    outCome = EvviTo.API.Properties.Resources.DecryptionError;
                }
                // Rebuilds the log arguments so the logged and returned message describes the
                // decrypted result rather than only the HTTP screening.
                apiResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, "", APITitle, outCome);

            }
            ApiSession.LogAPITxn(apiResult);

            return new TxnRespWithObj<IrnDetailJson>()
            {
                IsSuccess = Outcome,
                TxnOutcome = apiResult.ErrCode + " " + apiResult.OutcomeMsg,
                RespObj = IrnDetJsonObj,
                ErrorCode = apiResult.ErrCode,
                RestResponseStatusCode = HttpStatCode
            };

        }
        /// <summary>
        /// Requests the IRN list for a period. The server answers either with the list itself or
        /// with a token and an estimated time, which the caller later passes to
        /// GetFileDetailsFromToken.
        /// </summary>
        public static async Task<TxnRespWithObj<IrnListJson>> GetIrnListAsync(APISession ApiSession, string APITitle, string Gstin, string Period, 
            string SupplyType, string SupplierGSTIN, string ReceipientGSTIN,
            bool LogResponseJson = false, string LogFileName = "")
        {
            bool Outcome = false;
            string strTokenId = "";
            string estTime = "";
            string APIAction = "IRNLIST";
            IrnListJson IrnListJsonObj = null;

            // ReturnPeriod is set before StartAPITxn, so the transaction is opened for this
            // period.
            ApiSession.ReturnPeriod = Period;
            var startTxn = await ApiSession.StartAPITxn();
            if (!startTxn.IsSuccess)
            {
                Outcome = false;
                APITxnLogArgs logResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, Period, APITitle, startTxn.TxnOutcome);
                ApiSession.LogAPITxn(logResult);
                return new TxnRespWithObj<IrnListJson> { IsSuccess = Outcome, TxnOutcome = logResult.ErrCode + " " + logResult.OutcomeMsg, TokenNumber = strTokenId, EstimatedTime = estTime, ErrorCode = logResult.ErrCode, RestResponseStatusCode = startTxn.RestResponseStatusCode };

            }
            var returnUrl = ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", FormNo).Replace("0.3", "1.0");
            var client = new RestClient(returnUrl);
            var request = new RestRequest(Method.GET);
            ApiSession.AddApiHeaders(request);
            request.AddParameter("action", APIAction, ParameterType.QueryString);
            // An empty supplier or recipient GSTIN leaves that filter off the query entirely
            // rather than sending it blank.
            if (SupplierGSTIN != "") request.AddParameter("stin", SupplierGSTIN, ParameterType.QueryString);
            if (ReceipientGSTIN != "") request.AddParameter("rtin", ReceipientGSTIN, ParameterType.QueryString);
            request.AddParameter("rtnprd", Period, ParameterType.QueryString);
            request.AddParameter("suptyp", SupplyType, ParameterType.QueryString);
            request.AddParameter("gstin", Gstin, ParameterType.QueryString);


            IRestResponse response = await client.ExecuteTaskAsync(request);


            var HttpStatCode = response.StatusCode;
            var apiResult = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, response);
            Outcome = apiResult.IsSuccess;
            if (apiResult.IsSuccess)
            {
                string outCome;
                try
                {
                    RespPlWoSign respPlWoSign = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                    var decryptSek = TPCrypto.AesDecryptBase64(respPlWoSign.rek, ApiSession.ApiLoginDetails.SessionEK);
                    var decryptJson = TPCrypto.AesDecryptData(respPlWoSign.data, decryptSek);

                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName)) { try { File.WriteAllText(LogFileName, decryptJson); } catch { } }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper())) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper());
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper() + "\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period+ "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", decryptJson);
                        }
                    }

                    // A plain text check tells the two reply shapes apart. If "token": appears
                    // anywhere in the JSON, the reply is treated as deferred, and RespObj stays
                    // null while TokenNumber and EstimatedTime are filled.
                    if (decryptJson.Contains("\"token\":"))
                    {
                        TxnTokenResp tokenresult = JsonConvert.DeserializeObject<TxnTokenResp>(decryptJson, APITools.jsonSettings);
                        strTokenId = tokenresult.token;
                        estTime = tokenresult.est;
                        outCome = "Use Token No. " + strTokenId + " to download file after " + estTime + " min.";
                    }
                    else
                    {
                        IrnListJsonObj = JsonConvert.DeserializeObject<IrnListJson>(decryptJson, APITools.jsonSettings);
                        outCome = "IRN List for " + Period + " Successful.";
                    }
                }
                catch (Exception ex)
                {
                    Outcome = false;
                    outCome = EvviTo.API.Properties.Resources.DecryptionError;
                }
                // The token and estimated time are passed into the log arguments so the deferred
                // request can be traced from the transaction log.
                apiResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, Period, APITitle, outCome, strTokenId, estTime);
      
            }
            ApiSession.LogAPITxn(apiResult);
            
            return new TxnRespWithObj<IrnListJson>()
            {
                IsSuccess = Outcome,
                TxnOutcome = apiResult.ErrCode + " " + apiResult.OutcomeMsg,
                RespObj = IrnListJsonObj,
                TokenNumber = strTokenId,
                EstimatedTime = estTime,
                ErrorCode = apiResult.ErrCode,
                RestResponseStatusCode = HttpStatCode
            };

        }
        /// <summary>
        /// Asks for the download details of a token returned by a list call. The resulting
        /// FileDetailResponse holds the file URLs and the key that GetIrnListFromFileDetailResp
        /// needs.
        /// </summary>
        public static async Task<TxnRespWithObj<FileDetailResponse>> GetFileDetailsFromToken(APISession ApiSession, string Gstin, string ReturnPeriod, string TokenNumber, bool LogResponseJson = false, string LogFileName = "")
        {
            bool Outcome = false;
            string strOutcome = "Errors in Get File Details.";
            string APIAction = "FILEDETL";
            string APITitle = "Get File Details";
            // Starts as an empty object rather than null, so callers receive a non-null RespObj
            // even on failure.
            FileDetailResponse getRetStatus = new FileDetailResponse();

            ApiSession.ReturnPeriod = ReturnPeriod;
            var returnUrl = ApiSession.ApiSetting.UrlReturn;
            var startTxn = await ApiSession.StartAPITxn();
            if (!startTxn.IsSuccess)
            {
                Outcome = false;
                // This early-failure path logs under the form name "Common", and the success path
                // below logs with an empty form name; only the HTTP screening uses FormNo.
                APITxnLogArgs logResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, "Common", ReturnPeriod, APITitle, startTxn.TxnOutcome);
                ApiSession.LogAPITxn(logResult);
                // TxnOutcome here is a fixed message and not the error code plus message that the
                // other calls return, though ErrorCode still carries the code.
                return new TxnRespWithObj<FileDetailResponse> { IsSuccess = Outcome, TxnOutcome = strOutcome, RespObj = getRetStatus, ErrorCode = logResult.ErrCode, RestResponseStatusCode = startTxn.RestResponseStatusCode };

            }
            returnUrl = ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", FormNo).Replace("0.3", "1.0");
            var client = new RestClient(returnUrl);
            var request = new RestRequest(Method.GET);
            ApiSession.AddApiHeaders(request);
            request.AddParameter("gstin", Gstin, ParameterType.QueryString);
            request.AddParameter("action", APIAction, ParameterType.QueryString);
            request.AddParameter("ret_period", ReturnPeriod, ParameterType.QueryString);
            request.AddParameter("token", TokenNumber, ParameterType.QueryString);

            IRestResponse response = await client.ExecuteTaskAsync(request);

            var HttpStatCode = response.StatusCode;
            var apiResult = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, response);
            Outcome = apiResult.IsSuccess;
            if (apiResult.IsSuccess)
            {
                try
                {
                    RespPlWoSign respPlWoSign = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                    var decryptSek = TPCrypto.AesDecryptBase64(respPlWoSign.rek, ApiSession.ApiLoginDetails.SessionEK);
                    var decryptJson = TPCrypto.AesDecryptData(respPlWoSign.data, decryptSek);

                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName)) { try { File.WriteAllText(LogFileName, decryptJson); } catch { } }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper())) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper());
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper() + "\\" + ApiSession.TxnID + "_" + Gstin + "_" + ReturnPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", decryptJson);
                        }
                    }

                    // Error shapes are tried in a fixed order: error_msg, then errorDetails, then
                    // any case of "errmsg". The errorDetails shape uses errMsg, so it would also
                    // match the third test if it were checked later.
                    if (decryptJson.Contains("error_msg"))
                    {
                        var GetError = JsonConvert.DeserializeObject<RespErrorPl>(decryptJson);
                        // The error body is also parsed as a FileDetailResponse, so any fields it
                        // shares with that model reach the caller.
                        getRetStatus = JsonConvert.DeserializeObject<FileDetailResponse>(decryptJson, APITools.jsonSettings);
                        // The call reports failure, and the error body is still returned in the
                        // response contents.
                        Outcome = false;
                        strOutcome = GetError.error_report.error_cd + ":" + GetError.error_report.error_msg;
                    }
                    else if (decryptJson.Contains("errorDetails"))
                    {
                        var GetOtherError = JsonConvert.DeserializeObject<RespErrorPlOther>(decryptJson);
                        getRetStatus = JsonConvert.DeserializeObject<FileDetailResponse>(decryptJson, APITools.jsonSettings);
                        Outcome = false;
                        strOutcome = GetOtherError.error_report.errCd + ":" + GetOtherError.error_report.errMsg;
                    }
                    else if (decryptJson.ToUpper().Contains("ERRMSG"))
                    {
                        Outcome = false;
                        strOutcome = "Error in Processing. Error msg not as per schema or model.";
                    }
                    else
                    {
                        getRetStatus = JsonConvert.DeserializeObject<FileDetailResponse>(decryptJson, APITools.jsonSettings);
                        strOutcome = "Get File Details for GSTIN " + Gstin + " for TokenNumer " + TokenNumber + " Successful";
                    }
                }
                catch (Exception ex)
                {
                    Outcome = false;
                    strOutcome = EvviTo.API.Properties.Resources.DecryptionError;
                }

                apiResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, "", ReturnPeriod, APITitle, strOutcome);
            }
            else
            {
                // When the HTTP screening fails, its message becomes the returned outcome text.
                strOutcome = apiResult.OutcomeMsg;
            }
            ApiSession.LogAPITxn(apiResult);

            return new TxnRespWithObj<FileDetailResponse>()
            {
                IsSuccess = Outcome,
                TxnOutcome = strOutcome,
                RespObj = getRetStatus,
                ErrorCode = apiResult.ErrCode,
                RestResponseStatusCode = HttpStatCode
            };

        }
        /// <summary>
        /// Downloads every file listed in a token response, extracts each archive, decrypts the
        /// JSON with the response's ek and merges all IRN entries into one list. It does not use an
        /// APISession and writes no transaction log.
        /// </summary>
        public static async Task<TxnRespWithObj<IrnListJson>> GetIrnListFromFileDetailResp(FileDetailResponse tokenResponse, string TempDirForDownloadZipFile)
        {
            TxnRespWithObj<IrnListJson> txnResp = new TxnRespWithObj<IrnListJson>();
            try
            {
                // With a null response or an empty directory, nothing runs, and the freshly
                // created response object is returned without a RespObj or message.
                if(tokenResponse!= null && !string.IsNullOrEmpty(TempDirForDownloadZipFile))
                {
                    if (!Directory.Exists(TempDirForDownloadZipFile)) Directory.CreateDirectory(TempDirForDownloadZipFile);
                    IrnListJson IrnListDetails = new IrnListJson();
                    IrnListDetails.RequestDate = "";
                    IrnListDetails.irnList = new List<IrnListJson.IrnListRespJson>();
                    bool allFilesDownloaded = true;
                    foreach (FileDetailResponse.FileDetail fileDtl in tokenResponse.urls)
                    {

                        // A failed download is skipped. The overall result then reports failure
                        // with only the invoices that were fetched.
                        var getLargeGzipFromAsp = await AspAPI.DownloadIRNListLargeFile(fileDtl);

                        // A failed download is skipped. The overall result then reports failure
                        // with only the invoices that were fetched.
                        if (getLargeGzipFromAsp.IsSuccess)
                        {
                            string[] fileUrlPath = fileDtl.ul.Split('/');
                            // Takes the eighth '/'-separated piece of the file URL and drops its
                            // query string. For example, the piece "abc.tar.gz?x=1" gives the
                            // archive name "abc.tar.gz".
                            string ExtractZipFileName = fileUrlPath[7].Split('?')[0];
                            // The JSON name inside the archive is derived from the archive name:
                            // "abc.tar.gz" becomes "abc.json".
                            string ExtractFileName = fileUrlPath[7].Split('?')[0].Replace(@"tar.gz", "json");
                            File.WriteAllBytes(TempDirForDownloadZipFile + "\\" + ExtractZipFileName, getLargeGzipFromAsp.RespObj);
                            // Waits five seconds after writing the archive before searching the
                            // directory for it.
                            await Task.Delay(5000);

                            string[] fileNames = Directory.GetFiles(TempDirForDownloadZipFile, ExtractZipFileName);
                            string zipFilePath = fileNames[0];
                            FileInfo zipFileInfo = new FileInfo(zipFilePath);

                            // Extracts into the same temporary directory, which is why the JSON
                            // file is then searched for in all subdirectories by name.
                            Tar.ExtractTarGz(zipFilePath.Replace(@"\", @"\"), TempDirForDownloadZipFile);
                            string[] extractedFiles = Directory.GetFiles(TempDirForDownloadZipFile, ExtractFileName, SearchOption.AllDirectories);
                            string resJson = File.ReadAllText(extractedFiles[0]);
                            // The downloaded content is decrypted with the ek of the token
                            // response, not with the session key.
                            var irnListResp = JsonConvert.DeserializeObject<IrnListJson>(TPCrypto.DecryptDownloadedFileContent(resJson, tokenResponse.ek), APITools.jsonSettings);
                            if (irnListResp != null)
                            {
                                // Each file's RequestDate overwrites the previous one, so after
                                // the loop it holds the date of the last file that parsed to a
                                // non-null object.
                                IrnListDetails.RequestDate = irnListResp.RequestDate;
                                if (irnListResp.irnList != null && irnListResp.irnList.Count > 0)
                                {
                                    foreach (IrnListJson.IrnListRespJson irnListRespJson in irnListResp.irnList)
                                    {
                                        IrnListDetails.irnList.Add(irnListRespJson);
                                    }
                                }
                            }
                        }
                        else allFilesDownloaded = false;
                    }
                    // Success requires every download to succeed. Entries from the files that did
                    // arrive are returned even when this is false.
                    txnResp.IsSuccess = allFilesDownloaded;
                    if (!allFilesDownloaded) txnResp.TxnOutcome = "One or more files could not be downloaded.";
                    txnResp.RespObj = IrnListDetails;

                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop. Only the message is recorded, and RespObj is not
                // set, because it is assigned only after the loop finishes.
                txnResp.TxnOutcome = ex.Message;
            }
            return txnResp;
        }
        /// <summary>
        /// Gunzips a file next to itself by dropping its last extension. For example, "a.json.gz"
        /// becomes "a.json", and an existing file with that name is overwritten by File.Create.
        /// </summary>
        private static void Decompress(FileInfo fi)
        {
            using (FileStream originalFileStream = fi.OpenRead())
            {

                string currentFileName = fi.FullName;
                string newFileName = currentFileName.Remove(currentFileName.Length - fi.Extension.Length);
                using (FileStream decompressedFileStream = File.Create(newFileName))
                { 
                    using (System.IO.Compression.GZipStream decompressionStream = new System.IO.Compression.GZipStream(originalFileStream, System.IO.Compression.CompressionMode.Decompress))
                    {
                        byte[] buffer = new byte[4096];
                        int bytesRead;
                        // Copies 4096 bytes at a time until Read returns 0, which marks the end of
                        // the decompressed stream.
                        while ((bytesRead = decompressionStream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            decompressedFileStream.Write(buffer, 0, bytesRead);
                        }
                        Console.WriteLine("Decompressed: {0}", fi.Name);
                    }
                }
            }
        }
        /// <summary>
        /// Behaves like GetIrnListAsync, with the same token-or-data split, but calls the
        /// getIrnJson path and deserializes the full IRN JSON into an IrnCollectionJson.
        /// </summary>
        public static async Task<TxnRespWithObj<IrnCollectionJson>> GetAllIRNJsonAsync(APISession ApiSession, string APITitle, string Gstin, string Period, string SupplyType, string SupplierGSTIN, string ReceipientGSTIN, bool LogResponseJson = false, string LogFileName = "")
        {
            bool Outcome = false;
            string strTokenId = "";
            string estTime = "";
            string APIAction = "IRNJSON";
            IrnCollectionJson IrnCollectionJsonObj = null;

            ApiSession.ReturnPeriod = Period;
            var startTxn = await ApiSession.StartAPITxn();
            if (!startTxn.IsSuccess)
            {
                Outcome = false;
                APITxnLogArgs logResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, Period, APITitle, startTxn.TxnOutcome);
                ApiSession.LogAPITxn(logResult);
                return new TxnRespWithObj<IrnCollectionJson> { IsSuccess = Outcome, TxnOutcome = logResult.ErrCode + " " + logResult.OutcomeMsg, TokenNumber = strTokenId, EstimatedTime = estTime, ErrorCode = logResult.ErrCode, RestResponseStatusCode=startTxn.RestResponseStatusCode };

            }
            var returnUrl = ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", FormNo).Replace("0.3", "1.0");
            // Appends "/getIrnJson" to the rewritten return URL, so the resource sits one level
            // below the one used for the list call.
            var client = new RestClient(returnUrl + "/getIrnJson");
            var request = new RestRequest(Method.GET);
            ApiSession.AddApiHeaders(request);
            request.AddParameter("action", APIAction, ParameterType.QueryString);
            if (SupplierGSTIN != "") request.AddParameter("stin", SupplierGSTIN, ParameterType.QueryString);
            if (ReceipientGSTIN != "") request.AddParameter("rtin", ReceipientGSTIN, ParameterType.QueryString);
            request.AddParameter("rtnprd", Period, ParameterType.QueryString);
            request.AddParameter("suptyp", SupplyType, ParameterType.QueryString);
            request.AddParameter("gstin", Gstin, ParameterType.QueryString);


            IRestResponse response = await client.ExecuteTaskAsync(request);


            var HttpStatCode = response.StatusCode;
            var apiResult = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, response);
            Outcome = apiResult.IsSuccess;
            if (apiResult.IsSuccess)
            {
                string outCome;
                try
                {
                    RespPlWoSign respPlWoSign = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                    var decryptSek = TPCrypto.AesDecryptBase64(respPlWoSign.rek, ApiSession.ApiLoginDetails.SessionEK);
                    var decryptJson = TPCrypto.AesDecryptData(respPlWoSign.data, decryptSek);

                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName)) { try { File.WriteAllText(LogFileName, decryptJson); } catch { } }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper())) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper());
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper() + "\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", decryptJson);
                        }
                    }

                    if (decryptJson.Contains("\"token\":"))
                    {
                        TxnTokenResp tokenresult = JsonConvert.DeserializeObject<TxnTokenResp>(decryptJson, APITools.jsonSettings);
                        strTokenId = tokenresult.token;
                        estTime = tokenresult.est;
                        outCome = "Use Token No. " + strTokenId + " to download file after " + estTime + " min.";
                    }
                    else
                    {
                        IrnCollectionJsonObj = JsonConvert.DeserializeObject<IrnCollectionJson>(decryptJson, APITools.jsonSettings);
                        outCome = "IRN List for " + Period + " Successful.";
                    }
                }
                catch (Exception ex)
                {
                    Outcome = false;
                    outCome = EvviTo.API.Properties.Resources.DecryptionError;
                }
                apiResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, Period, APITitle, outCome, strTokenId, estTime);

            }
            ApiSession.LogAPITxn(apiResult);

            return new TxnRespWithObj<IrnCollectionJson>()
            {
                IsSuccess = Outcome,
                TxnOutcome = apiResult.ErrCode + " " + apiResult.OutcomeMsg,
                RespObj = IrnCollectionJsonObj,
                TokenNumber = strTokenId,
                EstimatedTime = estTime,
                ErrorCode = apiResult.ErrCode,
                RestResponseStatusCode = HttpStatCode
            };

        }

        /// <summary>
        /// The version string that replaces "0.3" in the HSN summary URL. It is static and is set
        /// to "1.0" after a GEN4004 reply, so every later call in the process, and any running at
        /// the same time, starts from "1.0".
        /// </summary>
        static string EInvHsnSummaryApiVer = "1.1";

        /// <summary>
        /// Fetches the HSN summary for a period. It picks the API version from the sandbox flag and
        /// the period, and it retries once at version 1.0 when the server answers with GEN4004.
        /// </summary>
        public static async Task<TxnRespWithObj<EinvHsnSummaryJson>> GetEinvHsnSummaryAsync(APISession ApiSession, string Gstin, string Period,
            bool LogResponseJson = false, string LogFileName = "")
        {
            bool Outcome = false;
            string APIAction = "EINVHSN";
            string APITitle = "Get Einvoice HSN Summary";
            EinvHsnSummaryJson EinvHsnSummaryJSonobj;
            int RepeatAttempt = 0;
            APITxnLogArgs apiResult;
            IRestResponse response;
            HttpStatusCode HttpStatCode;

            // Runs at most twice: once normally and once more after GEN4004. Each pass starts its
            // own transaction, and only the last pass's result is kept and logged.
            while (true)
            {
                EinvHsnSummaryJSonobj = null;
                ApiSession.ReturnPeriod = Period;
                // Sandbox is detected by "SANDBOX" appearing in the ASP name in any case.
                // Comparing with true treats a missing setting as not sandbox.
                bool IsSandbox = ApiSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true;

                var startTxn = await ApiSession.StartAPITxn();
                if (!startTxn.IsSuccess)
                {
                    Outcome = false;
                    APITxnLogArgs logResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, Period, APITitle, startTxn.TxnOutcome);
                    ApiSession.LogAPITxn(logResult);
                    return new TxnRespWithObj<EinvHsnSummaryJson> { IsSuccess = Outcome, TxnOutcome = logResult.ErrCode + " " + logResult.OutcomeMsg, ErrorCode = logResult.ErrCode, RestResponseStatusCode = startTxn.RestResponseStatusCode };

                }

                RestClient GetEinvHsnClient;
                if (IsSandbox)
                {
                    GetEinvHsnClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", FormNo).Replace("0.3", EInvHsnSummaryApiVer));
                }
                else
                {
                    // Outside the sandbox, the versioned URL is used only when the four characters
                    // from index 2 parse to a number above 2024 and the period is not one of the
                    // three listed values. For example, "042025" gives 2025, which uses
                    // EInvHsnSummaryApiVer, while "012025" and "122024" use 1.0.
                    if (!string.IsNullOrEmpty(Period) && Period != "012025" && Period != "022025" && Period != "032025" && (Convert.ToInt16(Period.Substring(2, 4)) > 2024))
                    {
                        GetEinvHsnClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", FormNo).Replace("0.3", EInvHsnSummaryApiVer));
                    }
                    else
                    {
                        GetEinvHsnClient = new RestClient(ApiSession?.ApiSetting?.UrlReturn?.Replace("returns", FormNo).Replace("0.3", "1.0"));                        
                    }
                }

                var request = new RestRequest(Method.GET);
                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);


                response = await GetEinvHsnClient.ExecuteTaskAsync(request);

                HttpStatCode = response.StatusCode;
                apiResult = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, response);
                Outcome = apiResult.IsSuccess;

                // The second pass always leaves the loop, so a repeated GEN4004 is returned as a
                // failure and is not retried again.
                if (RepeatAttempt == 1) break;
                if (apiResult?.ErrCode != "GEN4004") break;
                if (apiResult?.ErrCode == "GEN4004")
                {
                    // Changing the static field affects the retry only when the versioned URL was
                    // chosen above; a 1.0 URL is rebuilt unchanged.
                    EInvHsnSummaryApiVer = "1.0";
                    RepeatAttempt = 1;
                    continue;
                }
            }

            
            if (Outcome)
            {
                string strOutcome;
                try
                {
                    RespPlWoSign respPlWoSign = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                    var decryptSek = TPCrypto.AesDecryptBase64(respPlWoSign.rek, ApiSession.ApiLoginDetails.SessionEK);
                    var decryptJson = TPCrypto.AesDecryptData(respPlWoSign.data, decryptSek);

                    if (LogResponseJson)
                    {
                        if (!string.IsNullOrEmpty(LogFileName)) { try { File.WriteAllText(LogFileName, decryptJson); } catch { } }
                        else
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper())) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper());
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + FormNo.ToUpper() + "\\" + ApiSession.TxnID + "_" + FormNo + "_" + Gstin + "_" + APIAction + "_" + Period + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", decryptJson);
                        }
                    }
                    // For a token reply, the token and estimated time appear only in the outcome
                    // text. No token fields are set on the result, and RespObj stays null.
                    if (decryptJson.Contains("\"token\":"))
                    {
                        TxnTokenResp tokenresult = JsonConvert.DeserializeObject<TxnTokenResp>(decryptJson, APITools.jsonSettings);
                        strOutcome = "Use Token No. " + tokenresult.token + " to download file after " + tokenresult.est + " min.";
                    }
                    else if (decryptJson.Contains("hsn_b2b")|| decryptJson.Contains("hsn_b2c"))
                    {
                        EinvHsnSummaryJSonobj = JsonConvert.DeserializeObject<EinvHsnSummaryJson>(decryptJson, APITools.jsonSettings);
                        strOutcome = "Einvoice HSN Summary for " + Period + " Successful.";
                    }
                    else
                    {
                        // A decrypted reply with neither section is reported as a failure with a
                        // "no records" message.
                        Outcome = false;
                        strOutcome = "No Records found for either HSN_B2B or HSN_B2C for " + Period + ".";
                    }

                }
                catch (Exception ex)
                {
                    Outcome = false;
                    strOutcome = EvviTo.API.Properties.Resources.DecryptionError;
                }
                // The token is not passed into the log arguments here, unlike in the list calls.
                apiResult = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Outcome, FormNo, Period, APITitle, strOutcome);
            }

            ApiSession.LogAPITxn(apiResult);
            // On failure, RespObj is null and the error code comes from whichever log arguments
            // were built last.
            return new TxnRespWithObj<EinvHsnSummaryJson>
            {
                IsSuccess = Outcome,
                TxnOutcome = apiResult.ErrCode + " " + apiResult.OutcomeMsg,
                RespObj = EinvHsnSummaryJSonobj,
                ErrorCode = apiResult.ErrCode,
                RestResponseStatusCode = HttpStatCode
            };
        }

    }
}
