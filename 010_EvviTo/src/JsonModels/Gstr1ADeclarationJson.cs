/*
 * Models a declaration payload under one root: a liability block, a balance block, and the scalars
 * ret_period, gstin and chksum. Members marked NullValueHandling.Ignore are left out of Json.NET
 * output when they are null, so a caller can send only the blocks it fills. The unmarked string
 * members are still written when they are null. declared_tmstmp can be filled from incoming JSON
 * but is never written back, because its ShouldSerialize method returns false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{

    public class Gstr1ADeclarationJson
    {

        #region

        /// <summary>
        /// The three liability shapes share the same totals and chksum. Only IFFLiability adds
        /// iff_ret_period, and it alone is held as a list (iffLiab), while gstr1Liab and gstr1aLiab
        /// are single objects.
        /// </summary>
        public class LiabilityDetail
        {
            public class Gstr1Liability
            {
                public double ttl_igst { get; set; }
                public string sec_nm { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_cess { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_val { get; set; }
                public string chksum { get; set; }
                public double ttl_sgst { get; set; }
            }
            public class IFFLiability
            {
                public double ttl_igst { get; set; }
                public string iff_ret_period { get; set; }
                public string sec_nm { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_cess { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_val { get; set; }
                public string chksum { get; set; }
                public double ttl_sgst { get; set; }
            }
            public class Gstr1ALiability
            {
                public double ttl_igst { get; set; }
                public string sec_nm { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_cess { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_val { get; set; }
                public string chksum { get; set; }
                public double ttl_sgst { get; set; }
            }

            /// <summary>
            /// When null, this is dropped from output, so a declaration with only IFF or only
            /// gstr1a liability sends no empty gstr1Liab key.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr1Liability gstr1Liab { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<IFFLiability> iffLiab { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr1ALiability gstr1aLiab { get; set; }

        }
        #endregion

        #region

        /// <summary>
        /// One BalanceDetail shape is reused for cash_bal, itc_bal and gstr2b_itc_bal, so a field
        /// added to it appears in all three balances.
        /// </summary>
        public class ItcCashBalanceDdetail
        {
            public class BalanceDetail
            {
                public double cgst_bal { get; set; }
                public double igst_bal { get; set; }
                public double sgst_bal { get; set; }
                public double cess_bal { get; set; }
                public double ttl_bal { get; set; }
                public string chksum { get; set; }
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public BalanceDetail cash_bal { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public BalanceDetail itc_bal { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public BalanceDetail gstr2b_itc_bal { get; set; }

        }
        #endregion

        #region
        public string ret_period { get; set; }  
        public string r2bStaleStatus { get; set; }
        public string declared_tmstmp { get; set; }

        /// <summary>
        /// Json.NET looks for a method named ShouldSerialize plus the property name. Returning
        /// false keeps declared_tmstmp out of every serialized payload, while deserialization can
        /// still fill it.
        /// </summary>
        public bool ShouldSerializedeclared_tmstmp()
        {
            return false;
        }

        /// <summary>
        /// liab and bal are skipped when null. ret_period, r2bStaleStatus, gstin and chksum have no
        /// such setting and are emitted as null when unset.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public LiabilityDetail liab { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ItcCashBalanceDdetail bal { get; set; }
        public string gstin { get; set; }
        public string chksum { get; set; }
        #endregion

    }
}
