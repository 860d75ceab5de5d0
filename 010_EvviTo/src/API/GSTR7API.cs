/*
 * Static GSTR7 calls, each passing its arguments straight to SharedAPI with the form number
 * "GSTR7": save, section download, the summary either parsed or as text, and filing with a summary
 * payload.
 */
using System.Threading.Tasks;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for the GSTR7 (TDS deductor) return: save, download of TDS / TDSA,
    /// summary and filing.
    /// </summary>
    public class GSTR7API
    {
        /// <summary>
        /// Names the form in SharedAPI calls and, lowercased, ends the download URL ("gstr7").
        /// </summary>
        static string FormNo = "GSTR7";

        /// <summary>Save GSTR7 as draft.</summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr7Async(APISession ApiSession, string returnPeriod, GSTR7Json jGSTR7, bool LogJsonFile = false)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR7, LogJsonFile);
        }

        /// <summary>
        /// Downloads one section (TDS, TDSA). Empty optional values are not sent. A large result
        /// answers a token instead of data.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR7Json>> GetGstr7DataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, string CGstin, string statecode, bool LogResponseJson = false)
        {
            // Six name/value pairs in a fixed order. A caller with no counterparty or state code
            // passes empty strings for them.
            var Query = new[] { new[] { "action", APIAction }, new[] { "gstin", Gstin }, new[] { "ret_period", Period }, new[] { "action_required", Action_Req }, new[] { "ctin", CGstin }, new[] { "state_cd", statecode } };
            // The setting's return URL is used as it stands, with only "/gstr7" appended; a null
            // session or setting makes it just "/gstr7".
            return await SharedAPI.GetDataAsync<GSTR7Json>(ApiSession, APIAction, APITitle, FormNo, Period, Gstin, ApiSession?.ApiSetting?.UrlReturn + "/" + FormNo.ToLower(), Query, LogResponseJson);
        }

        /// <summary>
        /// This generic overload returns the summary parsed into GSTR7ReturnJson, while the
        /// non-generic one after it returns the same reply as text.
        /// </summary>
        public static async Task<TxnRespWithObj<GSTR7ReturnJson>> GetGstr7SummaryAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR7ReturnJson>(ApiSession, FormNo, Gstin, Period, LogResponseJson);
        }

        public static async Task<TxnRespWithPayload> GetGstr7SummaryPayloadAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson);
        }

        /// <summary>
        /// The summary is passed as text, and GSTR7ReturnJson is the type argument that SharedAPI
        /// gets for the filing.
        /// </summary>
        public static async Task<TxnRespWithRefAck> FileGstr7WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr7SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            return await SharedAPI.FileReturnAsync<GSTR7ReturnJson>(ApiSession, FormNo, RetPeriod, gstr7SummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }
    }
}
