/*
 * Holds one license key string in a public, writable static field.
 */
namespace EvviTo.Controls
{
    public static class SFLicense
    {
        public static string SFLicenseKey = "YOUR_SYNCFUSION_LICENSE_KEY";

    }
}
