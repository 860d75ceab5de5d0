/*
 * Wraps the shared return calls for ITC-04 by passing the fixed form number "ITC04" to SharedAPI.
 * Saving, the summary and filing therefore follow the shared session pattern: start a transaction,
 * send an encrypted body, then decrypt the {rek, data} reply. The summary has two versions, one
 * decoded into Itc04Summary and one kept as the raw decrypted JSON string.
 */
using System.Threading.Tasks;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for ITC-04 (goods sent to / received from job workers): save, download,
    /// summary and filing.
    /// </summary>
    public class ITC04API
    {
        /// <summary>
        /// Lower-cased to "itc04", this becomes the last path segment of every URL built here. On
        /// saves, SharedAPI's SendWithRefAsync also sends it as the userrole and rtn_typ header
        /// values.
        /// </summary>
        static string FormNo = "ITC04";

        /// <summary>Save ITC-04 as draft.</summary>
        public static async Task<TxnRespWithTransAndRefID> SaveItc04Async(APISession ApiSession, string returnPeriod, Itc04Json jITC04, bool LogJsonFile = false)
        {
            return await SharedAPI.RetSaveAsync(ApiSession, FormNo, returnPeriod, jITC04, LogJsonFile);
        }

        /// <summary>Downloads the saved ITC-04 data of the period; a large result answers a token.</summary>
        public static async Task<TxnRespWithObj<Itc04Json>> GetItc04DataScheduleAsync(APISession ApiSession, string APITitle, string Gstin, string Period, bool LogResponseJson = false)
        {
            var Query = new[] { new[] { "action", "GET" }, new[] { "gstin", Gstin }, new[] { "ret_period", Period } };
            // The URL is built the same way as SharedAPI's FormUrl. With a null session or
            // setting, the null-conditionals leave just "/itc04".
            return await SharedAPI.GetDataAsync<Itc04Json>(ApiSession, "GET", APITitle, FormNo, Period, Gstin, ApiSession?.ApiSetting?.UrlReturn + "/" + FormNo.ToLower(), Query, LogResponseJson);
        }

        public static async Task<TxnRespWithObj<Itc04SummaryJson.Itc04Summary>> GetItc04SummaryAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // The decrypted summary is decoded into Itc04Summary. A JSON mismatch turns the result
            // into a failure carrying the decoding-error message, while keeping the fetch's error
            // code and status.
            return await SharedAPI.GetReturnSummaryAsync<Itc04SummaryJson.Itc04Summary>(ApiSession, FormNo, Gstin, Period, LogResponseJson);
        }

        public static async Task<TxnRespWithPayload> GetItc04SummaryPayloadAsync(APISession ApiSession, string Gstin, string Period, bool LogResponseJson = false)
        {
            // The decrypted summary JSON is kept as a string in ResponsePayload instead of being
            // decoded. It is null when the fetch or decryption failed.
            return await SharedAPI.GetReturnSummaryAsync(ApiSession, FormNo, Gstin, Period, LogResponseJson);
        }

        public static async Task<TxnRespWithRefAck> FileItc04WithPayloadAsync(APISession ApiSession, string RetPeriod, string itc04SummaryPayload, string SignType, string SignID, bool LogJsonFile = false, string EvcOTP = "")
        {
            // Signing follows SharedAPI.FileReturnAsync: an EVC SignType uses EvcOTP, and any
            // other SignType uses the DSC whose thumbprint is SignID.
            return await SharedAPI.FileReturnAsync<Itc04SummaryJson.Itc04Summary>(ApiSession, FormNo, RetPeriod, itc04SummaryPayload, SignType, SignID, LogJsonFile, EvcOTP);
        }
    }
}
