// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider: the controls here need no licence,
// so registration accepts any key and only keeps it.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>The key last registered.</summary>
        public static string LicenseKey { get; private set; }

        public static void RegisterLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
        }
    }
}
