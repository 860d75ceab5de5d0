using System.Threading.Tasks;
using RestSharp;
using EvviTo.JsonModels;

namespace EvviTo.API
{
    /// <summary>
    /// Static entry points for the invoice management system (IMS): the recipient's invoices and
    /// their counts, the supplier's view, save / reset of the recipient's actions, request status
    /// and the files of a large download.
    /// </summary>
    public class IMSAPI
    {
        static string FormNo = "IMS";

        static string ImsUrl(APISession ApiSession)
        {
            return ApiSession?.ApiSetting?.UrlReturn + "/" + FormNo.ToLower();
        }

        /// <summary>
        /// The recipient's invoices of one type (B2B, B2BA, CN, DN, CNA, DNA, ECOM, ECOMA, IMPG,
        /// IMPGA, IMPGSEZ, IMPGSEZA); a large result answers a token. Empty optional values are
        /// not sent.
        /// </summary>
        public static async Task<TxnRespWithObj<IMSJson>> GetIMSInvoicesAsync(APISession ApiSession, string Gstin, string InvType, string Action_Req = "", bool LogResponseJson = false, string LogFileName = "", string Stin = "")
        {
            var Query = new[] { new[] { "action", InvType }, new[] { "gstin", Gstin }, new[] { "action_required", Action_Req }, new[] { "stin", Stin } };
            return await SharedAPI.GetDataAsync<IMSJson>(ApiSession, InvType, "Get IMS " + InvType + " Invoices", FormNo, "", Gstin, ImsUrl(ApiSession), Query, LogResponseJson, LogFileName);
        }

        /// <summary>Counts of the recipient's invoices of a section (ALL_OTH, IMPG ...).</summary>
        public static async Task<TxnRespWithObj<IMSCountJson>> GetIMSInvoiceCountAsync(APISession ApiSession, string Gstin, string SectionType, bool LogResponseJson = false, string LogFileName = "")
        {
            var Query = new[] { new[] { "action", "GETCNT" }, new[] { "gstin", Gstin }, new[] { "sectyp", SectionType } };
            return await SharedAPI.GetDataAsync<IMSCountJson>(ApiSession, "GETCNT", "Get IMS Invoice Count", FormNo, "", Gstin, ImsUrl(ApiSession), Query, LogResponseJson, LogFileName);
        }

        /// <summary>The supplier's view of one type of its invoices as acted on in the recipients' IMS.</summary>
        public static async Task<TxnRespWithObj<IMSSupplierViewJson>> GetIMSSupplierInvoicesAsync(APISession ApiSession, string Gstin, string ReturnPeriod, string InvType, string ReturnForm, bool LogResponseJson = false, string LogFileName = "")
        {
            var Query = new[] { new[] { "action", "SUP" + InvType }, new[] { "gstin", Gstin }, new[] { "ret_period", ReturnPeriod }, new[] { "rtnfrm", ReturnForm } };
            return await SharedAPI.GetDataAsync<IMSSupplierViewJson>(ApiSession, "SUP" + InvType, "Get IMS Supplier " + InvType + " Invoices", FormNo, ReturnPeriod, Gstin, ImsUrl(ApiSession), Query, LogResponseJson, LogFileName);
        }

        /// <summary>The supplier's rejected records whose liability was added back in the period.</summary>
        public static async Task<TxnRespWithObj<IMSSupplierViewRejInvAddBackLiabJson>> GetIMSSupplierAddedBackLiabilityRecordsAsync(APISession ApiSession, string Gstin, string ReturnPeriod, string InvType, bool LogResponseJson = false, string LogFileName = "")
        {
            var Query = new[] { new[] { "action", "SUPADDBK" }, new[] { "gstin", Gstin }, new[] { "ret_period", ReturnPeriod }, new[] { "section", InvType } };
            return await SharedAPI.GetDataAsync<IMSSupplierViewRejInvAddBackLiabJson>(ApiSession, "SUPADDBK", "Get IMS Added Back Liability Records", FormNo, ReturnPeriod, Gstin, ImsUrl(ApiSession), Query, LogResponseJson, LogFileName);
        }

        /// <summary>Saves the recipient's actions (accept / reject / pending) on the invoices.</summary>
        public static async Task<TxnRespWithTransAndRefID> SaveIMSAsync(APISession ApiSession, string ReturnPeriod, IMSJson jIMS, bool LogJsonFile = false)
        {
            return await SharedAPI.SendAsync(ApiSession, Method.PUT, "SAVE", "Save IMS", FormNo, ReturnPeriod, jIMS, LogJsonFile);
        }

        /// <summary>Resets the recipient's actions on the invoices to no action.</summary>
        public static async Task<TxnRespWithTransAndRefID> ResetIMSAsync(APISession ApiSession, IMSJson jIMS, bool LogJsonFile = false)
        {
            return await SharedAPI.SendAsync(ApiSession, Method.POST, "RESET", "Reset IMS", FormNo, "", jIMS, LogJsonFile);
        }

        /// <summary>Status of a save / reset request by its reference id.</summary>
        public static async Task<TxnRespWithObj<T>> GetIMSRequestStatusAsync<T>(APISession ApiSession, string Gstin, string RefID, bool LogResponseJson = false)
        {
            return await SharedAPI.GetReturnStatusAsync<T>(ApiSession, FormNo, Gstin, "", RefID, LogResponseJson);
        }

        /// <summary>The file details (key and urls) of a large IMS download's token.</summary>
        public static async Task<TxnRespWithObj<FileDetailResponse>> GetIMSFileDetailsFromToken(APISession ApiSession, string Gstin, string TokenNo, bool LogResponseJson = false)
        {
            return await SharedAPI.GetAllFileDetailsFromToken(ApiSession, Gstin, "", TokenNo, LogResponseJson);
        }
    }
}
