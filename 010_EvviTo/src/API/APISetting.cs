using System;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.API
{
    /// <summary>
    /// One ASP/GSP API setting row (006 MainContext.dbApiSetting, 007 Shared.LoadAPISetting).
    /// The Url* values hold the placeholder versions ("0.2" auth, "0.3" returns) that each call swaps.
    /// </summary>
    public class APISetting
    {
        [Key]
        public int Id { get; set; }
        public string ASPName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public string AspWebsite { get; set; }
        public string UrlAuth { get; set; }
        public string AuthVer { get; set; }
        public string UrlReturn { get; set; }
        public string ReturnVer { get; set; }
        public string UrlLedger { get; set; }
        public string LedgerVer { get; set; }
        public string UrlAspUtil { get; set; }
        public string AspUserId { get; set; }
        public string AspPassword { get; set; }
        public string AspAccountPassword { get; set; }
        public byte[] AspDscPfx { get; set; }
        public string AspDscPassword { get; set; }
        public string AspSessionID { get; set; }
        public DateTime? AspSessionExp { get; set; }
        public int AspSessionValidityMins { get; set; }
        public string AspEK { get; set; }
    }

    /// <summary>
    /// The taxpayer's portal login: user, GSTIN, the app key of the last OTP request, and the auth
    /// token with its decrypted session key (SessionEK).
    /// </summary>
    public class APILoginDetails
    {
        public string GstPortalUserID { get; set; }
        public string GSTIN { get; set; }
        public string AppKey { get; set; }
        public string AuthToken { get; set; }
        public DateTime TokenExp { get; set; }
        public string SessionEK { get; set; }
    }

    /// <summary>
    /// One API transaction log entry, built by APITools and handed to APISession.LogAPITxn.
    /// 014 maps it (APITxnItem) to the ApiTransactions table.
    /// </summary>
    public class APITxnLogArgs : EventArgs
    {
        [Key]
        public int Id { get; set; }
        public string TxnID { get; set; }
        public bool IsSuccess { get; set; }
        public string FormNo { get; set; }
        public string FilingPeriod { get; set; }
        public string ApiAction { get; set; }
        public string ApiTitle { get; set; }
        public string OutcomeMsg { get; set; }
        public string ErrCode { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public DateTime TxnDateTime { get; set; }
        public string ASPName { get; set; }
        public string AppUserName { get; set; }
    }

    /// <summary>
    /// Form tags used in the transaction log for calls that are not tied to one return.
    /// </summary>
    public static class APIType
    {
        public const string Ledger = "LEDGER";
    }
}
