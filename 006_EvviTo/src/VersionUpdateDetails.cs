/*
 * Carries version, alert, change and popup texts plus several links and API version strings, all
 * plain settable strings with no checks or change notification.
 */
namespace EvviTo
{
    public class VersionUpdateDetails
    {
        public string CurrentSoftwareVersion { get; set; }
        public string AlertMsg { get; set; }
        public string ChangesInVersion { get; set; }
        public string DownloadUpdateLink { get; set; }
        public string WhatsNewLink { get; set; }
        public string NotificationLink { get; set; }
        public string NotificationMsg { get; set; }
        public string APIAuthVer { get; set; }
        public string APIReturnVer { get; set; }
        public string APILedgerVer { get; set; }
        public string PopupMsg { get; set; }
        public string PopupLink { get; set; }
    }
}
