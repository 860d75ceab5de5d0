using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace EvviTo.API
{
    public static partial class SharedAPI
    {
        /// <summary>
        /// GET of a form's data with the query given. A large result is answered with a token:
        /// RespObj then stays null, TokenNumber / EstimatedTime are set and the outcome names the
        /// token (the controls look for "TOKEN" in it).
        /// </summary>
        internal static async Task<TxnRespWithObj<T>> GetDataAsync<T>(APISession ApiSession, string APIAction, string APITitle, string FormNo, string ReturnPeriod, string Gstin, string Url, string[][] Query, bool LogResponseJson = false, string LogFileName = "")
        {
            var Resp = await GetDecryptedAsync(ApiSession, APIAction, APITitle, FormNo, ReturnPeriod, Gstin, Url, Query, LogResponseJson, LogFileName, APITitle + " for " + ReturnPeriod + " Successful.");
            var Result = new TxnRespWithObj<T> { IsSuccess = Resp.IsSuccess, TxnOutcome = Resp.TxnOutcome, ErrorCode = Resp.ErrorCode, RestResponseStatusCode = Resp.RestResponseStatusCode };
            if (!Resp.IsSuccess) return Result;
            try
            {
                if (Resp.RespObj.Contains("\"token\":"))
                {
                    TxnTokenResp Token = JsonConvert.DeserializeObject<TxnTokenResp>(Resp.RespObj, APITools.jsonSettings);
                    Result.TokenNumber = Token.token;
                    Result.EstimatedTime = Token.est;
                    Result.TxnOutcome = "Use Token No. " + Token.token + " to download file after " + Token.est + " min.";
                }
                else
                {
                    Result.RespObj = JsonConvert.DeserializeObject<T>(Resp.RespObj, APITools.jsonSettings);
                }
            }
            catch
            {
                Result.IsSuccess = false;
                Result.TxnOutcome = Properties.Resources.DecodingError;
            }
            return Result;
        }

        /// <summary>
        /// Sends the object as the encrypted payload of the action to the form's URL; the reply's
        /// trans_id and reference come back.
        /// </summary>
        internal static async Task<TxnRespWithTransAndRefID> SendAsync<T>(APISession ApiSession, Method HttpMethod, string APIAction, string APITitle, string FormNo, string ReturnPeriod, T jPayload, bool LogJsonFile = false)
        {
            string jsonPayload = JsonConvert.SerializeObject(jPayload, Formatting.Indented, APITools.jsonSettings);
            if (LogJsonFile) LogJson("UploadData_Json", ApiSession, FormNo, APIAction, ReturnPeriod, jsonPayload);
            return await SendWithRefAsync(ApiSession, HttpMethod, APIAction, APITitle, FormNo, ReturnPeriod, FormUrl(ApiSession, FormNo), jsonPayload, LogJsonFile);
        }
    }
}
