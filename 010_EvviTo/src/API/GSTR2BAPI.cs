using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using EvviTo.JsonModels;
using EvviTo.API.Properties;

namespace EvviTo.API
{
    /// <summary>
    /// The auto-drafted ITC statement GSTR-2B: download of the statement (one call per document
    /// file when it is large), and its regeneration after IMS actions with the status of that
    /// request. Each call runs one session transaction: start, request, scan, decrypt, log once.
    /// </summary>
    public class GSTR2BAPI
    {
        /// <summary>Form name used for the endpoint path and the transaction log entries.</summary>
        private static string FormNo = "GSTR2B";

        /// <summary>
        /// Get GSTR-2B: the statement of a GSTIN for a return period. FileNum is empty for the first
        /// call; when that reply reports fc files, each file 1..fc is asked for with its number.
        /// When FileName is given and the reply is complete (no further files), the decrypted JSON
        /// is written to that file.
        /// </summary>
        /// <param name="APITitle">Title for the transaction log</param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period (MMYYYY)</param>
        /// <param name="FileNum">File number, empty for the first call</param>
        /// <param name="LogResponseJson">true to log the Json received</param>
        /// <param name="FileName">File to save the statement to (optional)</param>
        /// <returns>TxnRespWithObj&lt;GSTR2BJson&gt; : An object with response status and GSTR2BJson.</returns>
        public async static Task<TxnRespWithObj<GSTR2BJson>> GetAllDetails(APISession ApiSession, string APITitle, string Gstin, string Period, string FileNum, bool LogResponseJson = false, string FileName = "")
        {
            bool Flag = false;
            string strOutcome = "";
            string TokenNo = "";
            string EstTime = "";
            string APIAction = "GET2B";
            GSTR2BJson gstr2BJSonobj = null;
            ApiSession.ReturnPeriod = Period;

            TxnResp txnRes = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            APITxnLogArgs txnerrargs;

            if (!(Flag = txnRes.IsSuccess))
            {
                strOutcome = txnRes.TxnOutcome;
                txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo, Period, APITitle, strOutcome, "", "");
            }
            else
            {
                var client = new RestClient(ApiSession.ApiSetting.UrlReturn + "/" + FormNo.ToLower());
                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);
                request.AddParameter("rtnprd", Period, ParameterType.QueryString);
                if (!String.IsNullOrEmpty(FileNum)) request.AddParameter("file_num", FileNum, ParameterType.QueryString);

                var response = await client.ExecuteTaskAsync(request);
                respStatusCode = response.StatusCode;

                txnerrargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, APIAction, response);

                if (Flag = txnerrargs.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign RespWithRek = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);

                        var skey = TPCrypto.AesDecryptBase64(RespWithRek.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var strpayload = TPCrypto.AesDecryptData(RespWithRek.data, skey);

                        if (LogResponseJson == true)
                        {
                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json"))
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json");
                            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"DownloadData_Json\" + ApiSession.TxnID + "_" + FormNo +
                                "_" + Gstin + "_" + APIAction + "_" + Period + (String.IsNullOrEmpty(FileNum) ? "" : "_" + FileNum) + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strpayload);
                        }

                        // Large statements can come back as a token to fetch later instead of data.
                        if (strpayload.Contains(@"""token"":"))
                        {
                            TxnTokenResp respTokenObj = JsonConvert.DeserializeObject<TxnTokenResp>(strpayload, APITools.jsonSettings);
                            TokenNo = respTokenObj.token;
                            EstTime = respTokenObj.est;
                            strOutcome = "Use Token No. " + TokenNo + " to download file after " + EstTime + " min.";
                        }
                        else
                        {
                            gstr2BJSonobj = JsonConvert.DeserializeObject<GSTR2BJson>(strpayload, APITools.jsonSettings);
                            // The complete statement is saved as received; a statement that
                            // still has files to fetch is saved by the caller once merged.
                            if (!String.IsNullOrEmpty(FileName) && !(gstr2BJSonobj?.data != null && gstr2BJSonobj.data.docdata == null && gstr2BJSonobj.data.fc > 0))
                            {
                                File.WriteAllText(FileName, JsonConvert.SerializeObject(gstr2BJSonobj, Formatting.Indented, APITools.jsonSettings));
                            }
                            strOutcome = "GET GSTR2B for GSTIN " + Gstin + " for " + Period + (String.IsNullOrEmpty(FileNum) ? "" : " File " + FileNum) + " Successful.";
                        }
                    }
                    catch
                    {
                        Flag = false;
                        strOutcome = Resources.DecryptionError;
                    }

                    txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo, Period, APITitle, strOutcome, TokenNo, EstTime);
                }
            }

            ApiSession.LogAPITxn(txnerrargs);

            return new TxnRespWithObj<GSTR2BJson>()
            {
                IsSuccess = Flag,
                TxnOutcome = txnerrargs.ErrCode + " " + txnerrargs.OutcomeMsg,
                RespObj = gstr2BJSonobj,
                TokenNumber = TokenNo,
                EstimatedTime = EstTime,
                ErrorCode = txnerrargs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }

        /// <summary>
        /// Generate GSTR-2B: asks the portal to compute the statement again for the ITC period
        /// (after IMS actions). The reply carries a reference whose status Get2BGenStatusAsync reads.
        /// </summary>
        /// <param name="ReturnPeriod">ITC period (MMYYYY)</param>
        /// <param name="jGenerate2B">Recipient GSTIN and ITC period</param>
        /// <returns>TxnRespWithRefID : response status with the reference id.</returns>
        public async static Task<TxnRespWithRefID> Generate2BAsync(APISession ApiSession, string ReturnPeriod, GenerateGstr2BJson jGenerate2B)
        {
            bool Flag;
            string RefID = "";
            string APIAction = "GEN2B";
            string APITitle = "Generate GSTR-2B";
            APITxnLogArgs txnerrargs;
            ApiSession.ReturnPeriod = ReturnPeriod;

            TxnResp txnRes = await ApiSession.StartAPITxn();
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            if (!(Flag = txnRes.IsSuccess))
            {
                txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo, ReturnPeriod, APITitle, txnRes.TxnOutcome, "", "");
            }
            else
            {
                var client = new RestClient(ApiSession.ApiSetting.UrlReturn + "/" + FormNo.ToLower());
                var request = new RestRequest(Method.POST);
                ApiSession.AddApiHeaders(request);

                string jsonPayload = JsonConvert.SerializeObject(jGenerate2B, Formatting.Indented, APITools.jsonSettings);
                string EncodedPayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonPayload))));
                request.AddBody(new ReqPlWoSign
                {
                    action = APIAction,
                    hmac = TPCrypto.GetHMAC(EncodedPayload, ApiSession.ApiLoginDetails.SessionEK),
                    data = TPCrypto.AesEncryptBase64(EncodedPayload, ApiSession.ApiLoginDetails.SessionEK)
                });

                var response = await client.ExecuteTaskAsync(request);
                respStatusCode = response.StatusCode;
                txnerrargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, ReturnPeriod, APITitle, APIAction, response);

                if (Flag = txnerrargs.IsSuccess)
                {
                    string strOutcome;
                    try
                    {
                        RespPlWoSign RespWithRek = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);
                        var skey = TPCrypto.AesDecryptBase64(RespWithRek.rek, ApiSession.ApiLoginDetails.SessionEK);
                        var strpayload = TPCrypto.AesDecryptData(RespWithRek.data, skey);
                        var respRef = JsonConvert.DeserializeObject<RespSavePlDataOther>(strpayload);
                        RefID = respRef?.ref_id ?? JsonConvert.DeserializeObject<RespSavePlData>(strpayload)?.reference_id ?? "";
                        strOutcome = APITitle + " for " + ReturnPeriod + " Successful.";
                    }
                    catch
                    {
                        Flag = false;
                        strOutcome = Resources.DecryptionError;
                    }
                    txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, APIAction, Flag, FormNo, ReturnPeriod, APITitle, strOutcome, "", RefID);
                }
            }

            ApiSession.LogAPITxn(txnerrargs);
            return new TxnRespWithRefID { IsSuccess = Flag, TxnOutcome = txnerrargs.ErrCode + " " + txnerrargs.OutcomeMsg, ReferenceID = RefID, ErrorCode = txnerrargs.ErrCode, RestResponseStatusCode = respStatusCode };
        }

        /// <summary>
        /// Status of a GSTR-2B generation request (status_cd NOT / IP / GN / ER with the error).
        /// </summary>
        public async static Task<TxnRespWithObj<T>> Get2BGenStatusAsync<T>(APISession ApiSession, string Gstin, string ReturnPeriod, string RefID, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnStatusAsync<T>(ApiSession, FormNo, Gstin, ReturnPeriod, RefID, LogResponseJson);
        }
    }

    /// <summary>
    /// Request to (re)generate GSTR-2B after IMS actions: recipient GSTIN and ITC period. A wire
    /// DTO of this API (its caller, the IMS dashboard, reads it from EvviTo.API).
    /// </summary>
    public class GenerateGstr2BJson
    {
        public string rtin { get; set; }
        public string itcprd { get; set; }
    }
}
