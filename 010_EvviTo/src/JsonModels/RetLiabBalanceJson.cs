/*
 * Models opening liabilities for one gstin, ret_period and ret_type as a list of OpeningLiab rows.
 * Each row is tagged with liab_id, a transaction code and a description, and carries per-head GST
 * amounts.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class RetLiabBalanceJson
    {
        public class OpeningLiab
        {
            public int liab_id { get; set; }
            public string tran_desc { get; set; }
            public string tran_cd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST sgst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cgst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cess { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST igst { get; set; }
        }

        public string gstin { get; set; }
        public string ret_period { get; set; }
        public string ret_type { get; set; }
        /// <summary>
        /// Starts empty, so an instance with no rows serializes op_liab as [] rather than dropping
        /// it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<OpeningLiab> op_liab { get; set; } = new List<OpeningLiab>();
    }
}
