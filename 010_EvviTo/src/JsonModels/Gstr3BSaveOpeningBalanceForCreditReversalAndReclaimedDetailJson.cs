using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// The request body for saving the opening balance of reversed and reclaimed credits.
    /// </summary>
    public class Gstr3BSaveOpeningBalanceForCreditReversalAndReclaimedDetailJson
    {
        public string gstin { get; set; }

        public string action { get; set; }

        /// <summary>
        /// opnbal is omitted from the output when it is null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Gstr3BBalanceDetail opnbal { get; set; }
    }
}
