using EvviTo.API;

namespace EvviTo.Controls
{
    /// <summary>
    /// The API session a screen holds (ApiUCBase.GstSession): the APISession with the filing year,
    /// the licence and access flags the screens read, and the OTP settings. Screens create one with
    /// the API setting and login details read from ApiSetting.json / ApiLoginDetails.json; the
    /// program replaces it with its own session (TPSession) for the taxpayer it opens.
    /// </summary>
    public class GSTSession : APISession
    {
        public GSTSession() : base()
        {
        }

        /// <param name="loadApiSetting">Read ApiSetting from ApiSetting.json.</param>
        /// <param name="loadApiLoginDetails">Read ApiLoginDetails from ApiLoginDetails.json.</param>
        public GSTSession(bool loadApiSetting, bool loadApiLoginDetails) : this()
        {
            if (loadApiSetting)
                ApiSetting = Shared.LoadAPISetting();
            if (loadApiLoginDetails)
                ApiLoginDetails = Shared.LoadAPILoginDetails();
        }

        public GSTSession(ApiUCBase uc) : this()
        {
        }

        public GSTSession(ApiUCBase uc, bool loadApiSetting, bool loadApiLoginDetails) : this(loadApiSetting, loadApiLoginDetails)
        {
        }

        /// <summary>
        /// The financial year ("yyyy-yyyy") of the return being worked on.
        /// </summary>
        public string ReturnFilingFY { get; set; }

        /// <summary>
        /// Set when the taxpayer is already covered by a licence.
        /// </summary>
        public bool AlreadyLicenseUser { get; set; }

        /// <summary>
        /// Whether the public (search / track) API may be called; PublicAPIMsg says why not.
        /// </summary>
        public bool IsPublicAPIAccessEnabled { get; set; } = true;
        public string PublicAPIMsg { get; set; }

        /// <summary>
        /// Whether the taxpayer API may be called; GSTAPIMsg says why not.
        /// </summary>
        public bool IsGSTAPIAccessEnabled { get; set; } = true;
        public string GSTAPIMsg { get; set; }

        /// <summary>
        /// When set, an expired auth token prompts for a new one through the OTP popup.
        /// </summary>
        public bool EnableAutoOTPAuth { get; set; }

        /// <summary>
        /// Set when the taxpayer's OTP emails are forwarded, so the OTP can be fetched by mail.
        /// </summary>
        public bool IsOTPEmailForwarded { get; set; }

        /// <summary>
        /// How often a forwarded OTP is looked for.
        /// </summary>
        public int TryFetchOTPEverySeconds { get; set; }
    }
}
