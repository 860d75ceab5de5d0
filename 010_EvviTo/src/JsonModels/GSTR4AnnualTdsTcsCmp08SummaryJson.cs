/*
 * Models a summary document with a composition-scheme summary and a list of counterparty rows, for
 * Newtonsoft.Json to read and write. Both cmpsmry and tdstcs have ShouldSerialize methods that
 * always return false. They are therefore filled when JSON is read but never emitted, and writing
 * the root produces only gstin and fp. The nested summary splits into four optional blocks of tax
 * amounts, each dropped when null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class GSTR4AnnualTdsTcsCmp08SummaryJson
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public CmpSummaryJson cmpsmry { get; set; }
        /// <summary>
        /// Returning false means the summary is never written, even when set. Reading JSON still
        /// fills it, because Json.NET consults ShouldSerialize methods only when writing.
        /// </summary>
        public bool ShouldSerializecmpsmry() { return false; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TdsTcsJson> tdstcs { get; set; }
        public bool ShouldSerializetdstcs() { return false; }

        #region CMP-08
        /// <summary>
        /// error_msg and error_cd are never written, whereas isnil and chksum have no rule and are
        /// written whenever this object is serialized.
        /// </summary>
        public class CmpSummaryJson
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string isnil { get; set; }
            public string chksum { get; set; }


            /// <summary>
            /// Each block is omitted when null, so a summary with only out_sup set writes out_sup
            /// and no in_sup, intr_pay or tax_pay keys.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OutwardSupply out_sup { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InwardSupply in_sup { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InterestPayment intr_pay { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPayment tax_pay { get; set; }

            /// <summary>
            /// The attributes on these double fields skip only null values, which a double never
            /// holds. Every amount, zero included, is therefore written whenever its block is, and
            /// the same holds for the other three blocks.
            /// </summary>
            public class OutwardSupply
            {
                public double tax_val { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double iamt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double camt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double samt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double csamt { get; set; }
            }
            public class InwardSupply
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double tax_val { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double iamt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double camt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double samt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double csamt { get; set; }
            }
            /// <summary>
            /// Carries only the four tax amounts, with no tax_val field, unlike the other three
            /// blocks.
            /// </summary>
            public class InterestPayment
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double iamt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double camt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double samt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double csamt { get; set; }
            }
            public class TaxPayment
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double tax_val { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double iamt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double camt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double samt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double csamt { get; set; }
            }
        }
        #endregion

        #region TDS
        /// <summary>
        /// Counterparty row with a gross value and two tax amounts. It has no iamt or csamt field,
        /// so Json.NET's default reading drops such keys from incoming JSON.
        /// </summary>
        public class TdsTcsJson
        {
            public string ctin { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double gross_val { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double camt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double samt { get; set; }
        }
        #endregion
    }
}
