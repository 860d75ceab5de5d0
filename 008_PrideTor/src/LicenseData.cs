/*
 * Plain data contracts for licensing, filled by Newtonsoft.Json from server payloads or built by
 * callers; they have no behaviour of their own. RegistrationDetails is what the license calls
 * return, and its UserPassword is overwritten on the client after a successful lookup.
 * TPCRNDetails is the intermediate record that maps a TPCRN to a registered user ID and password.
 * The remaining classes describe license details and per-product feature entitlements.
 */
using System;

namespace PrideTor
{
    public class LicenseResponse
    {
        public Boolean IsSuccess { get; set; }

        /// <summary>
        /// JSON deserialization matches on this exact spelling, so renaming the property changes
        /// which field is read.
        /// </summary>
        public RegistrationDetails RegistraionDetailsWithLicense { get; set; }

        public string Error { get; set; }
    }

    public class RegistrationDetails
    {
        public string UserId { get; set; }
        public string UserPassword { get; set; }
        /// <summary>
        /// Nullable, so a payload without a start date deserializes to null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? LicValidFrom { get; set; }
        /// <summary>
        /// Kept as the string received from the server; the code shown does not decode it.
        /// </summary>
        public string EncLicDetail { get; set; }

    }

    public class TPCRNDetails
    {
        public string TPCRN { get; set; }
        public string RegisteredUserID { get; set; }
        public string RegisteredMobileNo { get; set; }
        /// <summary>
        /// When this is null or empty, GetLicenseByTPCRN stops and reports failure instead of
        /// requesting a license.
        /// </summary>
        public string OldCRMPassword { get; set; }
    }

    public class LicenseDetails
    {
        /// <summary>
        /// The short property names are the JSON keys, so they must match the payload exactly.
        /// </summary>
        public string PN { get; set; } //ProductName
        public string LO { get; set; } //Location
        public DateTime? Exp { get; set; } //Expiary Date
        public string Ver { get; set; } //Product Version
        public string FE { get; set; } //FeatureDetails
    }
    /// <summary>
    /// Carries the same fields as LicenseDetails plus two flags that stay false when the payload
    /// omits them.
    /// </summary>
    public class LicenseDetailsV2
    {
        public string PN { get; set; } //ProductName
        public string LO { get; set; } //Location
        public DateTime? Exp { get; set; } //Expiary Date
        public string Ver { get; set; } //Product Version
        public string FE { get; set; } //FeatureDetails
        public Boolean IsMultiuser { get; set; } = false;
        public Boolean IsLicenseBlocked { get; set; } = false;
    }
    public class SDLicFeatures
    {
        public int NoOfSign { get; set; }
        public Boolean EmailPwd { get; set; }
        public Boolean HSM { get; set; }
        public Boolean Remote { get; set; }
        public Boolean MT { get; set; }
        public Boolean Split { get; set; }
        public Boolean Merge { get; set; }
        public Boolean SASP { get; set; }
        public Boolean FileSigner { get; set; }
        public Boolean TokPfx { get; set; }
        public Boolean Barcode { get; set; }
        public Boolean FTP { get; set; }
    }
    public class TaxProDigitalSignerFeatures
    {
        public Boolean AutoSigningFeatureWithMultifolderSetting { get; set; }
        public Boolean PageSplliting { get; set; }
        public Boolean EmailSupport { get; set; }
        public Boolean PasswordProtection { get; set; }
        public Boolean CreateSignedFolder { get; set; }
        public Boolean CreateProcessedFolder { get; set; }
        public Boolean CreateOriginDuplicateTriplicateExtraFolder { get; set; }
        public int NoOfSignature { get; set; }
        /// <summary>
        /// A 64-bit size threshold; its unit is stated only by the property name.
        /// </summary>
        public Int64 DoNotSignFileBelowKB { get; set; }
        public Boolean AdvanceSignatureDisplayOption { get; set; }
    }
    public class TDSLicenseFeatures
    {
        public Int64 NoOfTransaction { get; set; }
    }
    public class EnterPrizeLicenseFeatures
    {
        public string LicenseModules { get; set; }
        public string EmployeeStrength { get; set; }
    }
}
