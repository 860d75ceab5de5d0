using LorlaBex;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo
{
    /// <summary>
    /// Application preferences. Defaults come from the property initializers; every other member
    /// starts at its type default.
    /// </summary>
    public class APPSetting
    {
        public bool ShowInstructions { get; set; }
        public string CoBanner { get; set; }
        public bool AutoBackupDBOnExit { get; set; }
        public string AutoBackupPath { get; set; }
        public string SiteKeyMachineName { get; set; }
        public int AppSettingState { get; set; }
        /// <summary>
        /// Row is the default grid selection unit. Because the type is nullable, a stored null can
        /// still replace it.
        /// </summary>
        public GridSelectionUnit? SheetSelectionUnit { get; set; } = GridSelectionUnit.Row;
        public bool EnableUserLoginWithPassword { get; set; }
        public bool LogUploadDownloadJson { get; set; }
        public bool TPListSearchByTradeName { get; set; }
        public bool TPListSortByTradeName { get; set; }

        /// <summary>
        /// Sets whether to use external ChromeDriver.
        /// </summary>
        public bool UseChromeDriverForExternalGSTPortalLogin { get; set; } = true;
        public SMSSettings SmsSettings { get; set; }
        public int TryFetchOTPEverySeconds { get; set; }

        /// <summary>
        /// The taxpayer list column widths are kept as strings, not numbers.
        /// </summary>
        public string TPListWidth { get; set; }


        public string TPListNameWidth { get; set; }

        public string TPListTradeNameWidth { get; set; }

        public string TPListBranchWidth { get; set; }
        public string LastOTPReceived { get; set; }
        public string RegisteredMobileNo { get; set; }
        public string RegisterEmailID { get; set; }
        public string RegisteredPassword { get; set; }
        public string Flag { get; set; }
        public string WhatsAppBaseURL { get; set; }
        public bool BackupEachDatabaseSeperately { get; set; }
        /// <summary>Address of the online HSN/SAC search (HSNTools), when not the default.</summary>
        public string HsnSacSearchURL { get; set; }
        /// <summary>Addresses of the public taxpayer search and of the public returns / preference calls (010 APITools), when not the default.</summary>
        public string PublicAPIUrl { get; set; }
        public string PublicReturnAPIUrl { get; set; }
    }
}
