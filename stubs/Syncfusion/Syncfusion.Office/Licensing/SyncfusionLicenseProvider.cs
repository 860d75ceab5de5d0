// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider: the controls here need no licence,
// so registration accepts any key.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
