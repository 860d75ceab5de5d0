/*
 * Models a cash ledger for Json.NET: a top-level record with gstin and a from/to date pair, an
 * optional list of Transaction rows, and optional opening and closing Balance blocks. Each tax
 * head on a row or balance is a shared GST object. Those references and the list carry
 * NullValueHandling.Ignore, so nulls are left out when writing, and a JSON null leaves the
 * property null when reading. The long totals are always written, so an unset amount goes out as
 * 0.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class CashLedgerDetailJson
    {
        /// <summary>
        /// One ledger row. The date and reference are kept as raw strings with no parsing, so their
        /// format is whatever the JSON carries.
        /// </summary>
        public class Transaction
        {
            public string dpt_dt { get; set; }
            public string desc { get; set; }
            public string refNo { get; set; }
            public long tot_rng_bal { get; set; }
            public long tot_tr_amt { get; set; }
            public string tr_typ { get; set; }
            /// <summary>
            /// The eight GST references split into per-head movements (igst, cgst, sgst, cess) and
            /// running per-head balances (the bal set). Any of them can be absent.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST igst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cgst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST sgst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cess { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST igstbal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cgstbal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST sgstbal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cessbal { get; set; }
        }

        public class Balance
        {
            public string desc { get; set; }
            public long tot_rng_bal { get; set; }            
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
        public string fr_dt { get; set; }
        public string to_dt { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Transaction> tr { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Balance op_bal { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Balance cl_bal { get; set; }
    }
}
