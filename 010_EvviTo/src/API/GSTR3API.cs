using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using RestSharp;
using Newtonsoft.Json;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for the monthly consolidated return: generate, save and fetch data.
    /// </summary>
    public class GSTR3API
    {
        private static string FormNo = "GSTR3";

        /// <summary>
        /// Generate GSTR3: API to generate Gstr3 for a gstin and month on GSTN
        /// </summary>
        /// <param name="ApiSession" ></param>
        /// <param name="returnPeriod">Return Period MMYYYY</param>
        /// <param name="Gstin" ></param>
        /// <returns>TxnResp → Response Status and errors </returns>
        public async static Task<TxnResp> GenerateGstr3Async(APISession ApiSession, string returnPeriod, string Gstin)
        {
            // Generation must succeed on the portal before saved or fetched data reflects the
            // period.
            return await SharedAPI.GenerateReturnAsync<Gstr3Json>(ApiSession, FormNo, returnPeriod, Gstin);
        }

        /// <summary>
        /// Save GSTR3: API to save Gstr 3 to GSTN from the data model [Gstr3Json], (U/S 37)
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="returnPeriod">Return Period MMYYYY</param>
        /// <param name="jGSTR3">Instance of Gstr3Json</param>
        /// <returns>TxnRespWithTransAndRefID → Response Status with Transaction ID of the API Call</returns>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr3Async(APISession ApiSession, string returnPeriod, Gstr3Json jGSTR3)
        {
            // Request logging is always off for the model-based save.
            return await SharedAPI.RetSaveAsync<Gstr3Json>(ApiSession, FormNo, returnPeriod, jGSTR3, false);
        }

        /// <summary>
        /// Save GSTR3: API to save Gstr 3 to GSTN from the supplied Gstr3 Json raw string payload, (U/S 37)
        /// </summary>
        /// <param name="ApiSession">The ApiSession</param>
        /// <param name="returnPeriod">Retrun Period MMYYYY</param>
        /// <param name="jsonPayload">Raw Gstr3Json string</param>
        /// <returns>TxnRespWithTransAndRefID → Response Status with Transaction ID of the API Call</returns>
        public async static Task<TxnRespWithTransAndRefID> SaveGstr3Async(APISession ApiSession, string returnPeriod, string jsonPayload)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jsonPayload);
        }

        /// <summary>
        /// Get GSTR3 Data: API to retrieve Gstr 3 data for a gstin and month from GSTN
        /// </summary>
        /// <param name="ApiSession">THe ApiSession</param>
        /// <param name="APIAction">GET_DATA</param>
        /// <param name="APITitle"></param>
        /// <param name="Gstin">Gstin</param>
        /// <param name="Period">Return Period MMYYYY </param>
        /// <param name="FinalParam">Specifices Gstr3 Section to retrieve</param>
        /// <returns></returns>
        public async static Task<TxnRespWithObj<Gstr3Json>> GetGstr3DataAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string FinalParam, string CGstin, string statecode)
        {
            bool Flag = false;
            string strOutcome = "";

            Gstr3Json gstr3JSonobj = null;
            ApiSession.ReturnPeriod = Period;

            TxnResp txnRes = await ApiSession.StartAPITxn(false, false);
            HttpStatusCode respStatusCode = txnRes.RestResponseStatusCode;
            APITxnLogArgs txnerrargs;

            if (!(Flag = txnRes.IsSuccess))
            {
                strOutcome = txnRes.TxnOutcome;
                // Here FinalParam, not APIAction, is used as the log action name, so log entries
                // are grouped by section.
                txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, FinalParam, Flag, FormNo, Period, APITitle, strOutcome, "", "");
            }

            else
            {
                var client = new RestClient(ApiSession.ApiSetting.UrlReturn + "/" + FormNo.ToLower());
                var request = new RestRequest(Method.GET);

                ApiSession.AddApiHeaders(request);
                request.AddParameter("action", APIAction, ParameterType.QueryString);
                // FinalParam selects the section. CGstin and statecode are accepted but never
                // sent.
                request.AddParameter("finalparam", FinalParam, ParameterType.QueryString);
                request.AddParameter("ret_period", Period, ParameterType.QueryString);
                request.AddParameter("gstin", Gstin, ParameterType.QueryString);

                var response = await client.ExecuteTaskAsync(request);
                respStatusCode = response.StatusCode;

                txnerrargs = APITools.ScanAPIResponse(ApiSession.TxnID, FormNo, Period, APITitle, FinalParam, response);

                if (Flag = txnerrargs.IsSuccess)
                {
                    try
                    {
                        RespPlWoSign RespWithRek = JsonConvert.DeserializeObject<RespPlWoSign>(response.Content);

                        var skey = TPCrypto.AesDecryptBase64(RespWithRek.rek, ApiSession.ApiLoginDetails.SessionEK);
                        // The same two-step decryption as the other downloads: first the rek with
                        // the session key, then the data with that key. There is no token branch
                        // here, so a token payload would deserialise into Gstr3Json.
                        var strpayload = TPCrypto.AesDecryptData(RespWithRek.data, skey);

                        gstr3JSonobj = JsonConvert.DeserializeObject<Gstr3Json>(strpayload, APITools.jsonSettings);
                        strOutcome = "Downloaded Summary for " + Period + " Successful.";
                    }
                    catch
                    {
                        Flag = false;
                        strOutcome = EvviTo.API.Properties.Resources.DecryptionError; // DL Error Msg, Local change only.
                    }

                    txnerrargs = APITools.SetAPITxnLogArgs(ApiSession.TxnID, FinalParam, Flag, FormNo, Period, APITitle, strOutcome, "", "");
                }
            }

            ApiSession.LogAPITxn(txnerrargs);

            // TxnOutcome is the plain outcome message here, without the error-code prefix that the
            // GSTR2 methods add.
            return new TxnRespWithObj<Gstr3Json>()
            {
                IsSuccess = Flag,
                TxnOutcome = txnerrargs.OutcomeMsg,
                RespObj = gstr3JSonobj,
                ErrorCode = txnerrargs.ErrCode,
                RestResponseStatusCode = respStatusCode
            };
        }

    }
}
