namespace EvviTo.API.Properties
{
    /// <summary>
    /// The outcome messages the API calls report.
    /// </summary>
    internal static class Resources
    {
        internal static string DecryptionError => "Error in decrypting the response received from GSTN.";
        internal static string DecodingError => "Error in decoding the response received.";
    }
}
