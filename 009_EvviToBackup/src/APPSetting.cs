/*
 * Holds the application settings that Form1 deserializes from AppSetting.json with Json.NET. The
 * backup run reads two of them: AutoBackupPath, the folder that receives the dated backups and is
 * required in automatic mode, and BackupEachDatabaseSeperately, which switches to one zip per
 * database.
 */
namespace EvviToBackup
{
    public class APPSetting
    {
        public bool ShowInstructions { get; set; }
        public string CoBanner { get; set; }
        public bool AutoBackupDBOnExit { get; set; }
        public string AutoBackupPath { get; set; }
        public string SiteKeyMachineName { get; set; }
        public int AppSettingState { get; set; }
        public bool EnableUserLoginWithPassword { get; set; }
        public bool LogUploadDownloadJson { get; set; }
        public bool TPListSearchByTradeName { get; set; }
        public bool TPListSortByTradeName { get; set; }
        public SMSSettings SmsSettings { get; set; }
        public int TryFetchOTPEverySeconds { get; set; }
        public string TPListWidth { get; set; }
        public string TPListNameWidth { get; set; }
        public string TPListTradeNameWidth { get; set; }
        public string TPListBranchWidth { get; set; }
        public string LastOTPReceived { get; set; }
        public string RegisteredMobileNo { get; set; }
        public string RegisterEmailID { get; set; }
        public string Flag { get; set; }
        public string WhatsAppBaseURL { get; set; }
        /// <summary>
        /// Json.NET keeps this initializer when the JSON omits the property, so a missing entry or
        /// a missing settings file means true.
        /// </summary>
        public bool UseChromeDriverForExternalGSTPortalLogin { get; set; } = true;
        public bool BackupEachDatabaseSeperately { get; set; }
    }
}
