/*
 * Maps JSON made of a gstin and an optional list tr, where each entry carries three strings and
 * one Gstr3BBalanceDetail. A null tr or null opnbal is left out when writing, and is skipped when
 * reading, so either can be null after parsing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr3BGetOpeningBalanceForCreditReversalAndReclaimedDetailJson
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
