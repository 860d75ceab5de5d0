using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// GSTR1A summary (RETSUM) as the portal returns it and as it is filed.
    /// </summary>
    public class GSTR1AReturnJson
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
        public string chksum { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string smryTyp { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string isnil { get; set; }
        public int newSumFlag { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SecSum> sec_sum { get; set; }

        public class SecSum
        {
            public string sec_nm { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string typ { get; set; }
            public string chksum { get; set; }
            public int ttl_rec { get; set; }
            public double ttl_val { get; set; }
            public double ttl_tax { get; set; }
            public double ttl_igst { get; set; }
            public double ttl_cgst { get; set; }
            public double ttl_sgst { get; set; }
            public double ttl_cess { get; set; }
            public double act_val { get; set; }
            public double act_tax { get; set; }
            public double act_igst { get; set; }
            public double act_cgst { get; set; }
            public double act_sgst { get; set; }
            public double act_cess { get; set; }
            /// <summary>Totals of the NIL section.</summary>
            public double ttl_expt_amt { get; set; }
            public double ttl_nilsup_amt { get; set; }
            public double ttl_ngsup_amt { get; set; }
            /// <summary>Totals of the DOC_ISSUE section.</summary>
            public int ttl_doc_issued { get; set; }
            public int ttl_doc_cancelled { get; set; }
            public int net_doc_issued { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CptySum> cpty_sum { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<StateCode> state_code_summary { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SecSum> sub_sections { get; set; }

            public class CptySum
            {
                public string ctin { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public string state_cd { get; set; }
                public string chksum { get; set; }
                public int ttl_rec { get; set; }
                public double ttl_val { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_igst { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_sgst { get; set; }
                public double ttl_cess { get; set; }
                public double act_val { get; set; }
                public double act_tax { get; set; }
                public double act_igst { get; set; }
                public double act_cgst { get; set; }
                public double act_sgst { get; set; }
                public double act_cess { get; set; }
            }

            public class StateCode
            {
                public string state_cd { get; set; }
                public string chksum { get; set; }
                public int ttl_rec { get; set; }
                public double ttl_val { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_igst { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_sgst { get; set; }
                public double ttl_cess { get; set; }
                public double act_val { get; set; }
                public double act_tax { get; set; }
                public double act_igst { get; set; }
                public double act_cgst { get; set; }
                public double act_sgst { get; set; }
                public double act_cess { get; set; }
            }
        }
    }
}
