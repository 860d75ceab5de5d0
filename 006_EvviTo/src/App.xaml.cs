/*
 * Holds the process-wide static state every screen reads: settings deserialized from JSON files
 * under the relative Settings folder, licence fields, the column schema table, and server facts
 * derived from the MASTER database entry. The constructor loads the app and WhatsApp settings,
 * pushes optional URL overrides into HSNTools and APITools, then calls LoadDBSetting. Any failure
 * there is only logged, and the defaults remain. SaveAPPSetting and SaveWhatsAppSetting write the
 * same files back as indented JSON. CheckWAProServiceInstalled sets IsWhatsAppEnabled from the
 * installed Windows services.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls;
using Newtonsoft.Json;
using WAProAPI;

namespace EvviTo
{
    /// <summary>
    /// The program's start and the state every screen shares: the settings read from the files
    /// under Settings\ (AppSetting.json, DbSetting.json, WhatsAppSetting.json), the licence state the
    /// licence check fills, and the schema of the databases. The ShellBootstrapper in the resources
    /// shows the shell.
    /// </summary>
    public partial class App : Application
    {
        private static NLogLogger Logger = new NLogLogger(typeof(App));

        /// <summary>
        /// A relative path, so every settings file is resolved against the process's current
        /// directory, which need not be the executable's folder.
        /// </summary>
        private const string SettingsFolder = "Settings";

        public enum LicenseTypes
        {
            Demo,
            DemoExpired,
            Free,
            SingleUser,
            Multiuser,
            OnlyDesktopUser,
            Singleuser_AD
        }

        /// <summary>
        /// Starts as an empty object so readers never get null, even when the file is absent.
        /// </summary>
        public static APPSetting AppSetting { get; set; } = new APPSetting();
        /// <summary>
        /// Stays null until LoadDBSetting finds DbSetting.json, so readers must allow for null.
        /// </summary>
        public static DBSetting DbSetting { get; set; }
        public static APISetting ApiSetting { get; set; }
        public static WhatsAppSetting WASetting { get; set; } = new WhatsAppSetting();

        /// <summary>Columns of every database table (TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME).</summary>
        public static DataTable dtTableSchemaInfo { get; set; } = new DataTable();
        public static string CurrentDBVersion { get; set; }
        public static bool IsDatabaseCloudHosted { get; set; }
        /// <summary>The database server is this machine.</summary>
        public static bool blnServerInstallation { get; set; }
        /// <summary>Machine holding the database server.</summary>
        public static string ServerName { get; set; } = "";

        /// <summary>Until the licence check finds a licence, none is held.</summary>
        public static LicenseTypes LicenseVersion { get; set; } = LicenseTypes.DemoExpired;
        public static string LicenseFY { get; set; } = "";
        public static string LicenseLocation { get; set; } = "";
        public static string LicensePWD { get; set; } = "";
        public static string LicensePayload { get; set; } = "";
        public static string LicenseProduct { get; set; } = "";
        public static string LicenseSiteKey { get; set; } = "";
        public static string LicenseSiteKeyComputerName { get; set; } = "";
        public static string LicenseTPCRN { get; set; } = "";
        public static string LicenseUserId { get; set; } = "";
        public static bool IsLicenseBlocked { get; set; }
        public static bool IsLicenseMultiuser { get; set; }
        public static bool IsCorporateVersion { get; set; }
        public static bool FreeAPIValidity { get; set; }
        public static bool blnRequireToCheckOnlineLicense { get; set; }
        public static int NumberOfTransactionsSupported { get; set; }
        public static string AspDSCPfxB64 { get; set; } = "";

        public static string strOperatorID { get; set; } = "";
        public static string strRegisteredEmailID { get; set; } = "";
        public static string strRegisteredMobileNo { get; set; } = "";
        public static string strLastOTPReceived { get; set; } = "";
        public static ClientAddressDetails clientAddrDetail { get; set; } = new ClientAddressDetails();
        public static string PopupMsg { get; set; } = "";
        public static string PopupLink { get; set; } = "";
        public static bool IsWhatsAppEnabled { get; set; }

        public App()
        {
            try
            {
                string strAppSetting = Path.Combine(SettingsFolder, "AppSetting.json");
                if (File.Exists(strAppSetting))
                    AppSetting = JsonConvert.DeserializeObject<APPSetting>(File.ReadAllText(strAppSetting)) ?? new APPSetting();
                // Each override is applied only when its text is non-empty. Otherwise the default
                // already held by HSNTools or APITools stands.
                if (!String.IsNullOrEmpty(AppSetting.HsnSacSearchURL))
                    EvviTo.Core.HSNTools.HsnSacSearchUrl = AppSetting.HsnSacSearchURL;
                if (!String.IsNullOrEmpty(AppSetting.PublicAPIUrl)) EvviTo.API.APITools.PublicAPIUrl = AppSetting.PublicAPIUrl;
                if (!String.IsNullOrEmpty(AppSetting.PublicReturnAPIUrl)) EvviTo.API.APITools.PublicReturnAPIUrl = AppSetting.PublicReturnAPIUrl;

                string strWASetting = Path.Combine(SettingsFolder, "WhatsAppSetting.json");
                if (File.Exists(strWASetting))
                    WASetting = JsonConvert.DeserializeObject<WhatsAppSetting>(File.ReadAllText(strWASetting)) ?? new WhatsAppSetting();

                // Runs last inside the same try, so an error reading either earlier file also
                // skips loading the database settings.
                LoadDBSetting();
            }
            catch (Exception ex)
            {
                // Startup continues after any settings error; the log is the only record of it.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads Settings\DbSetting.json; the MASTER entry tells where the server is.
        /// </summary>
        public static void LoadDBSetting()
        {
            string strDbSetting = Path.Combine(SettingsFolder, "DbSetting.json");
            // With no file, DbSetting and the server fields keep whatever values they already had.
            if (!File.Exists(strDbSetting))
                return;

            DbSetting = JsonConvert.DeserializeObject<DBSetting>(File.ReadAllText(strDbSetting));
            // The null-conditional chain copes with a null DbSetting or a missing list. DBFor is
            // upper-cased before comparing, so "master" and "Master" also match, and a null DBFor
            // counts as empty text.
            var master = DbSetting?.dbConfigs?.FirstOrDefault(x => (x.DBFor ?? "").ToUpper() == "MASTER");
            if (master != null)
            {
                IsDatabaseCloudHosted = master.IsCloudHosted;
                ServerName = master.DBHost ?? "";
                string host = ServerName.ToUpper();
                blnServerInstallation = host == "LOCALHOST" || host == "127.0.0.1" || host == "." || host == Environment.MachineName.ToUpper();
            }
        }

        public static void SaveAPPSetting()
        {
            SaveSetting("AppSetting.json", AppSetting);
        }

        public static void SaveWhatsAppSetting()
        {
            SaveSetting("WhatsAppSetting.json", WASetting);
        }

        private static void SaveSetting(string FileName, object Setting)
        {
            // Creates the folder on first save so WriteAllText has somewhere to write. The file is
            // replaced whole each time.
            if (!Directory.Exists(SettingsFolder))
                Directory.CreateDirectory(SettingsFolder);
            File.WriteAllText(Path.Combine(SettingsFolder, FileName), JsonConvert.SerializeObject(Setting, Formatting.Indented));
        }

        /// <summary>
        /// WhatsApp works through the local gateway service (WAPro-API, see WAProAPI.APIMethods).
        /// </summary>
        public static void CheckWAProServiceInstalled()
        {
            try
            {
                // GetServices lists installed services whatever their state, so a stopped service
                // still enables WhatsApp. The name must match exactly.
                IsWhatsAppEnabled = ServiceController.GetServices().Any(s => s.ServiceName == "WAPro-API");
            }
            catch (Exception ex)
            {
                // Any error while listing services leaves WhatsApp switched off.
                IsWhatsAppEnabled = false;
                Logger.Error(ex);
            }
        }
    }
}
