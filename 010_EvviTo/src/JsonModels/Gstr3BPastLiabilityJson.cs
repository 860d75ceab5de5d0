/*
 * Models a gstin and ret_period followed by a breakup list, where each entry has its own
 * ret_period and a group of four double amounts. The outer ret_period and the per-entry ones are
 * separate fields, and nothing here ties them together.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr3BPastLiabilityJson
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<LiabilityBreakupDetail> breakup { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "breakup"
        /// </summary>
        public class LiabilityBreakupDetail
        {
            public string ret_period { get; set; }
            /// <summary>
            /// A null liability is omitted on write, and on read it stays null when missing, so
            /// null-check it before reading the amounts.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public LiabilityDetail liability { get; set; }

            public class LiabilityDetail
            {
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }
    }
}
