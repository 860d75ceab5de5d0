using System.Threading.Tasks;
using RestSharp;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for the GSTR6 (input service distributor) return: download of the
    /// sections and the late fee, save, ITC calculation, cross-ITC save, summary and filing.
    /// </summary>
    public class GSTR6API
    {
        static string FormNo = "GSTR6";

        /// <summary>
        /// Downloads one section (B2B, B2BA, CDN, CDNA, ISD, ISDA, ITC ...). Empty optional values
        /// are not sent. A large result answers a token instead of data.
        /// </summary>
        public static async Task<TxnRespWithObj<Gstr6Json>> GetGstr6DataScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, string CGstin, string statecode, bool LogResponseJson = false)
        {
            var Query = new[] { new[] { "action", APIAction }, new[] { "gstin", Gstin }, new[] { "ret_period", Period }, new[] { "action_required", Action_Req }, new[] { "ctin", CGstin }, new[] { "state_cd", statecode } };
            return await SharedAPI.GetDataAsync<Gstr6Json>(ApiSession, APIAction, APITitle, FormNo, Period, Gstin, ApiSession?.ApiSetting?.UrlReturn + "/" + FormNo.ToLower(), Query, LogResponseJson);
        }

        /// <summary>
        /// Downloads the late fee of the period (action LATEFEE); it comes in the same shape as the
        /// section data.
        /// </summary>
        public static async Task<TxnRespWithObj<Gstr6Json>> GetGstr6LateFeeScheduleAsync(APISession ApiSession, string APIAction, string APITitle, string Gstin, string Period, string Action_Req, bool LogResponseJson = false)
        {
            return await GetGstr6DataScheduleAsync(ApiSession, APIAction, APITitle, Gstin, Period, Action_Req, "", "", LogResponseJson);
        }

        /// <summary>Save GSTR6 as draft.</summary>
        public static async Task<TxnRespWithTransAndRefID> SaveGstr6sync(APISession ApiSession, string returnPeriod, Gstr6Json jGSTR6, bool LogJsonFile = false)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jGSTR6, LogJsonFile);
        }

        /// <summary>Asks the portal to calculate the ITC to distribute for the period.</summary>
        public static async Task<TxnRespWithTransAndRefID> CalculateGstr6ToGenerateITC(APISession ApiSession, string returnPeriod, GenerateITCJson jGenerateITC, bool LogJsonFile = false)
        {
            return await SharedAPI.SendAsync(ApiSession, Method.POST, "GENITC", "Generate " + FormNo + " ITC", FormNo, returnPeriod, jGenerateITC, LogJsonFile);
        }

        /// <summary>Saves the cross-ITC details of the period.</summary>
        public static async Task<TxnRespWithTransAndRefID> SaveCrossITCDetailsAsync(APISession ApiSession, string returnPeriod, Gstr6SaveCrossItcDetailsJson jCrossItc, bool LogJsonFile = false)
        {
            return await SharedAPI.SendAsync(ApiSession, Method.PUT, "CROSSITC", "Save " + FormNo + " Cross ITC Details", FormNo, returnPeriod, jCrossItc, LogJsonFile);
        }

        public static async Task<TxnRespWithObj<GSTR6ReturnJson>> GetGstr6SummaryAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnSummaryAsync<GSTR6ReturnJson>(ApiSession, FormNo, Gstin, Period, LogResponseJson);
        }

        public static async Task<TxnRespWithPayload> GetGstr6SummaryPayloadAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson);
        }

        public static async Task<TxnRespWithRefAck> FileGstr6WithPayloadAsync(APISession ApiSession, string RetPeriod, string gstr6SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            return await SharedAPI.FileReturnAsync<GSTR6ReturnJson>(ApiSession, FormNo, RetPeriod, gstr6SummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }
    }
}
