using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// The request body for saving the reverse-charge opening balance.
    /// </summary>
    public class Gstr3BSaveRCMOpeningBalanceJson
    {
        public string gstin { get; set; }

        public string action { get; set; }

        /// <summary>
        /// Left out of the JSON when null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Gstr3BBalanceDetail opnbal { get; set; }
    }
}
