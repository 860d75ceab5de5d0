/*
 * Exposes one publicly writable static string holding a license key, shared process-wide.
 */
namespace EvviTo.Controls.GSTR
{
    public static class SFLicense
    {
        public static string SFLicenseKey = @"YOUR_SYNCFUSION_LICENSE_KEY";
    }
}
