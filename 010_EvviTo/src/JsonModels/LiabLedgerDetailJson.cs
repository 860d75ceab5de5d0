/*
 * Models a liability ledger for one gstin and ret_period: an optional closing balance of per-head
 * GST objects and a transaction list that starts empty. Each Transaction carries per-head
 * movements and running balances plus dschrg_typ.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class LiabLedgerDetailJson
    {
        /// <summary>
        /// Only the bal heads are kept here. Unlike Transaction, there are no movement fields.
        /// </summary>
        public class ClosingBal
        {
            public string desc { get; set; }
            public long tot_rng_bal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST igstbal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST sgstbal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cgstbal { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cessbal { get; set; }
        }

        public class Transaction
        {
            public string dt { get; set; }
            public string ref_no { get; set; }
            public long tot_rng_bal { get; set; }
            public long tot_tr_amt { get; set; }
            public string tr_typ { get; set; }
            public string desc { get; set; }
            public string dschrg_typ { get; set; }
            /// <summary>
            /// igst and cgst lack NullValueHandling.Ignore, so when null they are written as JSON
            /// null. sgst, cess and the balance fields are left out instead.
            /// </summary>
            public GST igst { get; set; }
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
        public string gstin { get; set; }
        public string ret_period { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ClosingBal cl_bal { get; set; }
        /// <summary>
        /// Starts empty, and Json.NET adds parsed rows into this instance. Because a JSON null is
        /// skipped, tr is not null after reading unless a caller sets it to null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Transaction> tr { get; set; } = new List<Transaction>();
    }
}
