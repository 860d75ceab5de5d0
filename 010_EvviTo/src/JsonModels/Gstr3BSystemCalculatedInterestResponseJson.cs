/*
 * Target for an interest response made of top-level identity fields and dates, five four-amount
 * totals and an interestbreakup list. Each breakup entry covers one ret_period and holds its due
 * date, amount groups, paid challans and a rates list. Each rate entry has a start and end date, a
 * rate, a delay and its own interest amounts. Several nested types repeat the same four double
 * fields. Members marked Ignore stay null when the JSON omits them or sends null, and doubles
 * default to 0.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr3BSystemCalculatedInterestResponseJson
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
        public string filed_period { get; set; }
        /// <summary>
        /// filingdt and computedt have no Ignore setting, so a JSON null in either makes
        /// deserialization throw. An absent key leaves DateTime.MinValue.
        /// </summary>
        public DateTime filingdt { get; set; }
        public DateTime computedt { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPayable txpay { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public PaidITCDetail pditc { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public PaidCashDetail pdcash { get; set; }
        /// <summary>
        /// pdnls reuses TaxPayable, as do txpay, nettaxpay, min_cashldg and liab_intrchrg, so a
        /// change to TaxPayable reshapes all five.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPayable pdnls { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPayable nettaxpay { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InterestDetails interest { get; set; }
        /// <summary>
        /// When interestbreakup is absent or null this stays null rather than empty, so check it
        /// before iterating.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<InterestBreakupDetails> interestbreakup { get; set; }

        public class TaxPayable
        {
            public double iamt { get; set; }
            public double camt { get; set; }            
            public double samt { get; set; }            
            public double csamt { get; set; }
        }
        /// <summary>
        /// PaidITCDetail, PaidCashDetail and InterestDetails repeat TaxPayable's fields as separate
        /// types. A value of one cannot be assigned to a property typed as another, so copy the
        /// fields instead.
        /// </summary>
        public class PaidITCDetail
        {
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }
        public class PaidCashDetail
        {
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }
        public class InterestDetails
        {
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }
        public class InterestBreakupDetails
        {
            public string ret_period { get; set; }
            public string profile { get; set; }
            public DateTime duedate { get; set; }
            public double aato { get; set; }
            public string aato_final_flag { get; set; }
            public string aato_fy { get; set; }
            public string not_name { get; set; }
            /// <summary>
            /// not_dt is the only date here with Ignore. A JSON null leaves it at DateTime.MinValue
            /// instead of throwing, whereas a null duedate would throw.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public DateTime not_dt { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public LiabilityCondiderDetail txpay { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public LiabilityDeclared txpay_declared { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPayable min_cashldg { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPayable liab_intrchrg { get; set; }
            /// <summary>
            /// challan and rates stay null when the JSON omits them or sends null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ChallanPaidDetails> challan { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InterestRateDetails> rates { get; set; }

            public class LiabilityCondiderDetail
            {
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
            public class LiabilityDeclared
            {
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
            /// <summary>
            /// Each challan entry keeps its own ret_period, independent of the enclosing breakup
            /// entry's ret_period.
            /// </summary>
            public class ChallanPaidDetails
            {
                public string ret_period { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public CashPaidDetails pdcash { get; set; }

                public class CashPaidDetails
                {
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }
            }
            public class InterestRateDetails
            {
                public DateTime start_dt { get; set; }
                public DateTime end_dt { get; set; }
                public double rate { get; set; }
                public double delay { get; set; }
                /// <summary>
                /// Inside InterestRateDetails, the name InterestDetails resolves to the nested
                /// class below and not to the outer class of the same name. The two cannot be
                /// interchanged despite having identical fields.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public InterestDetails interest { get; set; }

                public class InterestDetails
                {
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }
            }
        }
    }
}
