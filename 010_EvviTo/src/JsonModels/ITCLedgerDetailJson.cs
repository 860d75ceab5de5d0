/*
 * Wraps an ITC ledger in a single itcLdgDtls object. That object holds the period (gstin, fr_dt,
 * to_dt), an optional opening and closing Balance, the Transaction list, and provisional credit
 * rows per ret_period. Unlike the cash and liability ledgers, per-head amounts here are flat long
 * fields rather than GST objects.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class ITCLedgerDetailJson
    {
        public class ITCLedgerDetail
        {
            public class Transaction
            {
                public string dt { get; set; }
                public string desc { get; set; }
                public string ref_no { get; set; }
                public string ret_period { get; set; }
                public long sgstTaxAmt { get; set; }
                public long cgstTaxAmt { get; set; }
                public long igstTaxAmt { get; set; }
                public long cessTaxAmt { get; set; }
                public long igstTaxBal { get; set; }
                public long cgstTaxBal { get; set; }
                public long sgstTaxBal { get; set; }
                public long cessTaxBal { get; set; }
                public long tot_rng_bal { get; set; }
                public long tot_tr_amt { get; set; }
                public string tr_typ { get; set; }
            }
            public class Balance
            {
                public string desc { get; set; }
                public long igstTaxBal { get; set; }
                public long cgstTaxBal { get; set; }
                public long sgstTaxBal { get; set; }
                public long cessTaxBal { get; set; }
                public long tot_rng_bal { get; set; }
            }
            /// <summary>
            /// One row per ret_period. totProCrBal is a stored field, not computed from the four
            /// heads, so it keeps whatever value the JSON or the caller set.
            /// </summary>
            public class provCrBalItem
            {
                public string ret_period { get; set; }
                public long cgstProCrBal { get; set; }
                public long sgstProCrBal { get; set; }
                public long igstProCrBal { get; set; }
                public long cessProCrBal { get; set; }
                public long totProCrBal { get; set; }
            }
            public string gstin { get; set; }
            public string fr_dt { get; set; }
            public string to_dt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Balance op_bal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Balance cl_bal { get; set; }
            /// <summary>
            /// Both lists start empty, and Json.NET by default adds parsed items into the existing
            /// instance. A JSON null is skipped because of Ignore, which keeps the empty list. An
            /// empty list still serializes as [] because Ignore drops only nulls.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Transaction> tr { get; set; } = new List<Transaction>();
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<provCrBalItem> provCrdBal { get; set; } = new List<provCrBalItem>();
        }       
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ITCLedgerDetail itcLdgDtls { get; set; }
    }
}
