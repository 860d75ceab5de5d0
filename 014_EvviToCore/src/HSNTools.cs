using System;
using System.Collections.Generic;
using EvviTo.API;
using Newtonsoft.Json.Linq;
using RestSharp;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Core
{
    /// <summary>
    /// Reply of an HSN/SAC lookup: the codes found (HSNMaster rows: code and description).
    /// </summary>
    public class TxnHsnToolResp : TxnResp
    {
        public List<HSNMaster> HsnSacCollection { get; set; } = new List<HSNMaster>();
    }

    /// <summary>
    /// The online HSN/SAC lookup that the "Find HSN or SAC" screen offers beside its local code
    /// tables: asks the GST API's public HSN/SAC search by code number, by chapter or by words of
    /// the description. The calls are synchronous, as the screen makes them.
    /// </summary>
    public static class HSNTools
    {
        /// <summary>Public HSN/SAC search API; a setting.</summary>
        public static string HsnSacSearchUrl { get; set; } = "https://api.gsp-provider.example/commonapi/v1.0/hsnsac";

        /// <summary>Codes beginning with the number given, or only that code when ExactMatch.</summary>
        public static TxnHsnToolResp GetHsnSacDetailFromHsnSacNumber(string HsnSacNumber, bool ExactMatch)
        {
            return Search("HSNNO", HsnSacNumber, ExactMatch);
        }

        /// <summary>Codes of the chapter (the first two digits of the code).</summary>
        public static TxnHsnToolResp GetHsnSacDetailFromChapterNumber(string ChapterNumber)
        {
            return Search("CHAPTER", ChapterNumber, false);
        }

        /// <summary>Codes whose description holds every word given.</summary>
        public static TxnHsnToolResp GetHsnSacDetailFromDescription(string Description)
        {
            return Search("DESC", Description, false);
        }

        private static TxnHsnToolResp Search(string ApiAction, string SearchText, bool ExactMatch)
        {
            var client = new RestClient(HsnSacSearchUrl);
            var Request = new RestRequest(Method.GET);
            Request.AddParameter("action", ApiAction, ParameterType.GetOrPost);
            Request.AddParameter("search", (SearchText ?? "").Trim(), ParameterType.GetOrPost);
            Request.AddParameter("exact", ExactMatch ? "Y" : "N", ParameterType.GetOrPost);

            var queryResult = client.Execute(Request);
            APITxnLogArgs CurAPITxnArgs = APITools.ScanAPIResponse("", "HSN", "", "HSN/SAC Search", ApiAction, queryResult);

            var resp = new TxnHsnToolResp
            {
                IsSuccess = CurAPITxnArgs.IsSuccess,
                TxnOutcome = CurAPITxnArgs.ErrCode + " " + CurAPITxnArgs.OutcomeMsg,
                ErrorCode = CurAPITxnArgs.ErrCode,
                RestResponseStatusCode = queryResult.StatusCode
            };
            if (resp.IsSuccess)
            {
                try
                {
                    resp.HsnSacCollection = JObject.Parse(queryResult.Content)["data"]?.ToObject<List<HSNMaster>>() ?? new List<HSNMaster>();
                    resp.TxnOutcome = resp.HsnSacCollection.Count + " HSN/SAC code(s) found.";
                }
                catch (Exception)
                {
                    resp.IsSuccess = false;
                    resp.TxnOutcome = "Unable to read the HSN/SAC search reply.";
                }
            }
            return resp;
        }
    }
}
