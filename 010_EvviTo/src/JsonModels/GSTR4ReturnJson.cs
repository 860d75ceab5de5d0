/*
 * Maps the GSTR4 summary JSON onto plain Newtonsoft-bound objects that hold values and do no work
 * of their own. The root carries the return identity and two optional parts. One is a list of
 * section totals, each with optional rows per counterparty and per place of supply. The other is a
 * payable / paid block of liability rows and cash debits. Property names are the JSON keys exactly
 * as written, so renaming a property changes the wire format.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// GSTR4 summary (RETSUM): section totals with counterparty and place-of-supply rows, and the
    /// tax payable / paid by cash entries.
    /// </summary>
    public class GSTR4ReturnJson
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
        public string chksum { get; set; }
        public string summ_typ { get; set; }

        /// <summary>
        /// With the ignore setting, a null list is left out of the output rather than written as
        /// null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SecSum> sec_sum { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPayPaid tax_py_pd { get; set; }

        /// <summary>
        /// The same nine total fields repeat in CptySum and POS, so a breakdown row can be compared
        /// field by field with its section row; nothing here sums or checks the rows.
        /// </summary>
        public class SecSum
        {
            public string sec_nm { get; set; }
            public string chksum { get; set; }
            /// <summary>
            /// Counts are int and totals are double, both non-nullable, so a missing key reads as 0
            /// and is always written back; an absent total cannot be told apart from a zero one.
            /// </summary>
            public int ttl_rec { get; set; }
            public double ttl_val { get; set; }
            public double ttl_tax { get; set; }
            public double ttl_igst { get; set; }
            public double ttl_cgst { get; set; }
            public double ttl_sgst { get; set; }
            public double ttl_cess { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CptySum> cpty_sum { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<POS> pos { get; set; }

            public class CptySum
            {
                public string ctin { get; set; }
                public string chksum { get; set; }
                public int ttl_rec { get; set; }
                public double ttl_val { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_igst { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_sgst { get; set; }
                public double ttl_cess { get; set; }
            }

            public class POS
            {
                public string state_cd { get; set; }
                public string chksum { get; set; }
                public int ttl_rec { get; set; }
                public double ttl_val { get; set; }
                public double ttl_tax { get; set; }
                public double ttl_igst { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_sgst { get; set; }
                public double ttl_cess { get; set; }
            }
        }

        public class TaxPayPaid
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<TaxPayable> tax_pay { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<PdByCash> pd_by_cash { get; set; }

            /// <summary>Amounts of one tax head: tax, interest, penalty, fee, other, total.</summary>
            public class TaxHead
            {
                /// <summary>
                /// Every head is nullable, unlike the section totals, so a head the JSON leaves out
                /// stays null rather than 0.
                /// </summary>
                public double? tx { get; set; }
                public double? intr { get; set; }
                public double? pen { get; set; }
                public double? fee { get; set; }
                public double? oth { get; set; }
                public double? tot { get; set; }
            }

            public class TaxPayable
            {
                public int liab_id { get; set; }
                public int tran_cd { get; set; }
                public string tran_desc { get; set; }
                public TaxHead igst { get; set; }
                public TaxHead cgst { get; set; }
                public TaxHead sgst { get; set; }
                public TaxHead cess { get; set; }
            }

            public class PdByCash
            {
                public int liab_id { get; set; }
                public string debit_id { get; set; }
                /// <summary>
                /// The key is spelled trancd here and tran_cd in TaxPayable; each must keep its own
                /// spelling because the property name is the JSON key.
                /// </summary>
                public int trancd { get; set; }
                /// <summary>
                /// Non-nullable, so a missing date reads as DateTime.MinValue; how a date string is
                /// parsed depends on the serializer settings the caller uses.
                /// </summary>
                public DateTime trandate { get; set; }
                public TaxHead igst { get; set; }
                public TaxHead cgst { get; set; }
                public TaxHead sgst { get; set; }
                public TaxHead cess { get; set; }
            }
        }
    }
}
