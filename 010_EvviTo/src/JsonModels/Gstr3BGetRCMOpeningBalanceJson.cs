/*
 * Matches Gstr3BGetOpeningBalanceForCreditReversalAndReclaimedDetailJson field for field. Its
 * nested TransDetails is a separate type, so entries from one model cannot be assigned to the
 * other. Newtonsoft skips a null tr or opnbal on both write and read.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{    
    public class Gstr3BGetRCMOpeningBalanceJson
    {
        public string gstin { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TransDetails> tr { get; set; }
        public class TransDetails
        {
            public string trandt { get; set; }

            public string action { get; set; }

            public string refno { get; set; }
            
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr3BBalanceDetail opnbal { get; set; }
        }
    }
}
