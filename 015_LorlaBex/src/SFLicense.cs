/*
 * Holds the key string the controls' constructors pass to Syncfusion license registration.
 */
namespace LorlaBex
{
      public static class SFLicense
      {
        public static string SFLicenseKey = "YOUR_SYNCFUSION_LICENSE_KEY";
       
  }
}
