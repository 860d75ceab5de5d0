/*
 * Shapes a GSTR7 return summary for Json.NET. It holds counts and totals for the original and
 * amended TDS sections, cash payments already made, offset entries and tax payable rows. The
 * top-level sections are left out when null, while nested members carry no such attribute and
 * follow whatever null handling the serializer is given. The amount groups repeat the heads tx,
 * intr, pen, oth, fee and tot under igst, cgst, sgst and cess, except in Offset, which uses
 * smaller groups.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class GSTR7ReturnJson
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TDS tds { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TDS tdsa { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TaxPaid tax_paid { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public virtual List<Offset> offset { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public virtual List<TaxPay> tax_pay { get; set; }

        /// <summary>
        /// Section summary. no_rec and no_gstin are ints, so an unset count is written as 0 and
        /// never omitted.
        /// </summary>
        public class TDS
        {
            public int no_rec { get; set; }
            public double ttl_igst { get; set; }
            public double ttl_cgst { get; set; }
            public double ttl_sgst { get; set; }
            public double ttl_amtDed { get; set; }
            public int no_gstin { get; set; }
        }

        public class TaxPaid
        {
            /// <summary>
            /// Unlike the top-level lists, pd_by_cash has no NullValueHandling attribute, so a null
            /// list follows the serializer's setting.
            /// </summary>
            public virtual List<PdByCash> pd_by_cash { get; set; }
            public class PdByCash
            {
                public string debit_id { get; set; }
                public int liab_id { get; set; }
                public int trancd { get; set; }
                public string trandate { get; set; }
                /// <summary>
                /// The nested type named Cess holds every head, including igst, cgst and sgst, not
                /// only cess.
                /// </summary>
                public Cess igst { get; set; }
                public Cess cgst { get; set; }
                public Cess sgst { get; set; }
                public Cess cess { get; set; }
                public class Cess
                {
                    public double tx { get; set; }
                    public double intr { get; set; }
                    public double pen { get; set; }
                    public double oth { get; set; }
                    public double fee { get; set; }
                    public double tot { get; set; }
                }
            }
        }

        public class TaxPay
        {
            public int liab_id { get; set; }
            public int trancd { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string trandate { get; set; }
            public MinorHeads igst { get; set; }
            public MinorHeads cgst { get; set; }
            public MinorHeads sgst { get; set; }
            public MinorHeads cess { get; set; }

            public class MinorHeads
            {
                public double tx { get; set; }
                public double intr { get; set; }
                public double pen { get; set; }
                public double oth { get; set; }
                public double fee { get; set; }
                public double tot { get; set; }
            }
        }

        public class Offset
        {
            public int tran_cd { get; set; }
            /// <summary>
            /// igst uses GSTWithoutFee, which has no fee member, while cgst and sgst carry fee.
            /// </summary>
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
