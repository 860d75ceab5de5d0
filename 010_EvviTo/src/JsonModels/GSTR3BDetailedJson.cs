/*
 * Three read models for ledger-style statements: credit reversal and reclaim, reverse-charge
 * liability, and negative liability. Each holds an opening balance, a list of transactions and a
 * closing balance, with amounts split into igst, cgst, sgst and cess. Every class declares its own
 * nested TransactionDetail and AmountDetails. Types with the same name from different ledgers are
 * therefore distinct, and values cannot be assigned across them without copying fields. Null
 * balances, lists and amount buckets are left out when serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class CreditReversalAndReclaimedDetailsJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AmountDetails opnbal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TransactionDetail> tr { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AmountDetails clsbal { get; set; }

        /// <summary>
        /// A transaction can carry its own closing balance next to the three amount buckets. Any
        /// bucket left null is dropped from the output, not written as null.
        /// </summary>
        public class TransactionDetail
        {
            public string trandt { get; set; }

            public string rtnprd { get; set; }

            public string desc { get; set; }

            public string refno { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails itc4a5 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails itc4b2 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails itc4d1 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails clsbal { get; set; }
        }

        /// <summary>
        /// The amounts are non-nullable doubles, so a component missing from the JSON reads as 0
        /// and is always written back, even when zero.
        /// </summary>
        public class AmountDetails
        {
            public Double igst { get; set; }

            public Double cgst { get; set; }

            public Double sgst { get; set; }

            public Double cess { get; set; }
        }

        /// <summary>
        /// These identity and date-range strings have no null-handling attribute, so a null value
        /// is written as an explicit null.
        /// </summary>
        public string gstin { get; set; }

        public string frdt { get; set; }

        public string todt { get; set; }
    }

    //RCM LIABILITY LEDGER

    public class RCMLiabilityLedgerJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AmountDetails opnbal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TransactionDetail> tr { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public AmountDetails clsbal { get; set; }

        /// <summary>
        /// This has the same shape as the credit-reversal ledger's AmountDetails but is a separate
        /// type.
        /// </summary>
        public class AmountDetails
        {
            public Double igst { get; set; }

            public Double cgst { get; set; }

            public Double sgst { get; set; }

            public Double cess { get; set; }
        }
        /// <summary>
        /// This uses different buckets from the credit-reversal ledger (itc4a2, inwardsup_3_1d,
        /// itc4a3), and each is omitted when null.
        /// </summary>
        public class TransactionDetail
        {
            public string trandt { get; set; }

            public string rtnprd { get; set; }

            public string desc { get; set; }

            public string refno { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails itc4a2 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails inwardsup_3_1d { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails itc4a3 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public AmountDetails clsbal { get; set; }
        }
        /// <summary>
        /// These strings are written as null when unset, unlike the attributed members above.
        /// </summary>
        public string gstin { get; set; }

        public string frdt { get; set; }

        public string todt { get; set; }
    }

    //NEGATIVE LIABILITY
    public class Gstr3BNegativeLiabilityDetailJson
    {
        /// <summary>
        /// Balances here are lists of LiabilityDetail rather than a single amount object. Each
        /// entry carries its own desc and trancd alongside the four amounts.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<LiabilityDetail> openbal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<LiabilityDetail> closebal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<NegativeLiabilityDetail> negliabdtls { get; set; }

        /// <summary>
        /// Each entry pairs the amounts of the negative-liability transaction (negliab) with the
        /// balance list (negliabal) under one return period and reference. Either list is dropped
        /// when null.
        /// </summary>
        public class NegativeLiabilityDetail
        {
            public string rtnprd { get; set; }

            public string refno { get; set; }

            public string trantyp { get; set; }

            public string trandate { get; set; }

            public string desc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<LiabilityDetail> negliab { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<LiabilityDetail> negliabal { get; set; }
        }

        /// <summary>
        /// The four amounts default to 0 when absent from the input.
        /// </summary>
        public class LiabilityDetail
        {
            public string desc { get; set; }

            public string trancd { get; set; }

            public Double igst { get; set; }

            public Double cgst { get; set; }

            public Double sgst { get; set; }

            public Double cess { get; set; }
        }
    }
}
