/*
 * Holds the ITC and cash balance model for a gstin, plus the GST amount breakdown reused by the
 * ledger and liability models. ITCBalance keeps one long per head. CashBalance keeps a per-head
 * total and an optional GST breakdown per head.
 */
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class CashITCBalanceJson
    {
        public class ITCBalance
        {
            public long igst_bal { get; set; }
            public long sgst_bal { get; set; }
            public long cgst_bal { get; set; }
            public long cess_bal { get; set; }
        }

        public class CashBalance
        {
            /// <summary>
            /// The per-head totals are stored fields, separate from the tot inside the matching GST
            /// object, and nothing here keeps the two in step.
            /// </summary>
            public long igst_tot_bal { get; set; }
            public long cgst_tot_bal { get; set; }
            public long sgst_tot_bal { get; set; }
            public long cess_tot_bal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST igst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cgst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST sgst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cess { get; set; }
        }
        public string gstin { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ITCBalance itc_bal { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public CashBalance cash_bal { get; set; }
    }

    /// <summary>
    /// Used by the cash ledger, liability ledger, liability balance and cash balance models. tot is
    /// stored, not summed from tx, intr, pen, oth and fee. For example, tx 100 and fee 20 with tot
    /// unset still serialize tot as 0.
    /// </summary>
    public class GST
    {
        public long tx { get; set; }
        public long intr { get; set; }
        public long pen { get; set; }
        public long oth { get; set; }
        public long fee { get; set; }
        public long tot { get; set; }
    }
}
