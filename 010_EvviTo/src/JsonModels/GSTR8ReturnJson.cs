/*
 * Shapes a GSTR8 return summary for Json.NET. It holds a default amount, a checksum, original and
 * amended TCS totals, tax payable and paid rows, and offsets. Most numbers are nullable, so a
 * value absent from the JSON deserializes as null instead of 0, and top-level members marked
 * NullValueHandling.Ignore are omitted when null. Nested nullable members have no attribute and
 * follow the serializer's own null setting. Payable and paid rows cover only the iamt, samt and
 * camt heads, with no cess head.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class GSTR8ReturnJson
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? dflt_amt { get; set; }
        /// <summary>
        /// chksum carries no null attribute, unlike the sections around it, so its output when null
        /// depends on the serializer settings.
        /// </summary>
        public string chksum { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TCS tcs { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TCSA tcsa { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxPay tax_pay { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxPaid tax_paid { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public virtual List<Offset> offset { get; set; }



        /// <summary>
        /// TCS and TCSA declare the same eight members but are separate types, so values cannot be
        /// assigned from one to the other without copying each member.
        /// </summary>
        public class TCS
        {
            public double? gSuppMade { get; set; }
            public double? gSuppRtn { get; set; }
            public double? ttl_iamt { get; set; }
            public double? ttl_camt { get; set; }
            public double? ttl_samt { get; set; }
            public double? ttl_amtcol { get; set; }
            /// <summary>
            /// no_rec is int? here, where the GSTR7 return summary uses a plain int.
            /// </summary>
            public int? no_rec { get; set; }
            public string chksum { get; set; }
        }

        public class TCSA
        {
            public double? gSuppMade { get; set; }
            public double? gSuppRtn { get; set; }
            public double? ttl_iamt { get; set; }
            public double? ttl_camt { get; set; }
            public double? ttl_samt { get; set; }
            public double? ttl_amtcol { get; set; }
            public int? no_rec { get; set; }
            public string chksum { get; set; }
        }

        public class TaxPay
        {
            public int liab_id { get; set; }
            /// <summary>
            /// This TaxPay carries a debit_id, which the GSTR7 return's TaxPay does not.
            /// </summary>
            public string debit_id { get; set; }
            public int trancd { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string trandate { get; set; }
            public MinorHead iamt { get; set; }
            public MinorHead samt { get; set; }
            public MinorHead camt { get; set; }

            public class MinorHead
            {
                /// <summary>
                /// Every head is nullable, and C# lifted arithmetic propagates null: with tx = 10
                /// and intr = null, tx + intr is null, not 10.
                /// </summary>
                public double? tx { get; set; }
                public double? intr { get; set; }
                public double? pen { get; set; }
                public double? fee { get; set; }
                public double? oth { get; set; }
                public double? tot { get; set; }
            }
        }

        public class TaxPaid
        {
            /// <summary>
            /// pd_by_cash has no attribute, so whether a null list is written or skipped is up to
            /// the serializer's settings.
            /// </summary>
            public List<PaidByCash> pd_by_cash { get; set; }
            public class PaidByCash
            {
                public int liab_id { get; set; }
                public string debit_id { get; set; }
                public int trancd { get; set; }
                public string trandate { get; set; }
                public MinorHead iamt { get; set; }
                public MinorHead samt { get; set; }
                public MinorHead camt { get; set; }
                public class MinorHead
                {
                    public double? tx { get; set; }
                    public double? intr { get; set; }
                    public double? pen { get; set; }
                    public double? fee { get; set; }
                    public double? oth { get; set; }
                    public double? tot { get; set; }
                }
            }
        }
        /// <summary>
        /// Same shape as the GSTR7 return's Offset, but a distinct type; igst again has no fee.
        /// </summary>
        public class Offset
        {
            public int tran_cd { get; set; }
            public GSTWithoutFee igst { get; set; }
            public GST cgst { get; set; }
            public GST sgst { get; set; }
            public class GST
            {
                public double tx { get; set; }
                public double intr { get; set; }
                public double fee { get; set; }
                public double tot { get; set; }
            }
            public class GSTWithoutFee
            {
                public double tx { get; set; }
                public double intr { get; set; }
                public double tot { get; set; }
            }
        }

    }

}
