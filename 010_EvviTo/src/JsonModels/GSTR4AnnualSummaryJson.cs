/*
 * Defines the JSON shape of a tax summary document for Newtonsoft.Json to read and write. The root
 * object holds identity fields and turnover, then optional sections for supply summaries, a
 * composition summary, inward and outward supply totals, TDS/TCS totals, payment lists and offset
 * payments, each as nested classes. No logic runs beyond the serializer's hooks. The
 * ShouldSerialize methods keep some members out of output while they can still be read in, and
 * NullValueHandling.Ignore drops null sections. With the default contract resolver, property names
 * are the JSON keys exactly as written, so renaming a property, even by case, changes the key on
 * the wire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;


namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object of the document. A fresh instance has every section null, so with the attributes
    /// below it serializes to the plain fields, agg_turnover as 0 and offset as null.
    /// </summary>
    public class GSTR4AnnualSummaryJson
    {
        /// <summary>
        /// These strings carry no attribute, so under default serializer settings an unset value is
        /// written as null rather than omitted.
        /// </summary>
        public string gstin { get; set; }
        public string fp { get; set; }
        public string chksum { get; set; }
        public string isnil { get; set; }
        /// <summary>
        /// agg_turnover is a non-nullable double with no attribute. It is always written, 0 when
        /// unset, and a JSON null here fails conversion on input instead of reading as 0.
        /// </summary>
        public double agg_turnover { get; set; }
        public string arn { get; set; }

        /// <summary>
        /// Json.NET finds a public bool method named ShouldSerialize plus the exact property name.
        /// Returning false keeps arn out of every output, while deserialization still fills it from
        /// incoming JSON. Renaming arn without renaming this method brings the key back into
        /// output.
        /// </summary>
        public bool ShouldSerializearn() { return false; }
        /// <summary>
        /// arn_dt is not nullable, so when input lacks it the value stays default(DateTime). Paired
        /// with the method below, it is read-only as far as JSON goes.
        /// </summary>
        public DateTime arn_dt { get; set; }

        public bool ShouldSerializearn_dt() { return false; }

        /// <summary>
        /// A null section is skipped on output and a JSON null on input leaves it null. Assigning
        /// an empty instance instead emits the section with all its amounts as 0.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ImpSupSmryJson impsupsmry { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public CmpSmryJson cmpsmry { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InOutSup inoutsup { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TdsTcsSmryJson tdstcssmry { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public PaymentTaxJson paymenttax { get; set; }
 
        /// <summary>
        /// offset is the only top-level section without the ignore attribute, so under default
        /// settings a null offset is written as "offset": null instead of being left out.
        /// </summary>
        public OffsetDetail offset { get; set; }

        /// <summary>
        /// Four sub-summaries. The three b2b classes have identical fields but are separate types,
        /// so a change to one does not carry over to the others and an instance of one cannot be
        /// assigned to another's property.
        /// </summary>
        public class ImpSupSmryJson
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public b2borJson b2bor { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public b2brJson b2br { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public b2burJson b2bur { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ImpsJson imps { get; set; }

            public class b2borJson
            {
                /// <summary>
                /// chksum has no attribute, so a null checksum is written out as null.
                /// </summary>
                public string chksum { get; set; }

                /// <summary>
                /// An int can never be null, so on output this attribute never drops the field and
                /// 0 is written. On input it makes a JSON null leave ttlrec at 0 instead of failing
                /// conversion. The same holds for every double marked this way below.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int ttlrec { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlval { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttligst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlcgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlsgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlcess { get; set; }
            }
            public class b2brJson
            {
                public string chksum { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int ttlrec { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlval { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttligst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlcgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlsgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlcess { get; set; }
            }
            public class b2burJson
            {
                public string chksum { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int ttlrec { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlval { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttligst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlcgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlsgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlcess { get; set; }
            }
            /// <summary>
            /// Unlike the b2b classes, ImpsJson has no CGST or SGST totals. Under default
            /// MissingMemberHandling, ttlcgst or ttlsgst keys in input are dropped silently.
            /// </summary>
            public class ImpsJson
            {
                public string chksum { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public int ttlrec { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlval { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttligst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ttlcess { get; set; }
            }
        }

        /// <summary>
        /// Composition summary with its own isnil and checksum plus four blocks of tax amounts,
        /// each optional on output.
        /// </summary>
        public class CmpSmryJson
        {
            public string isnil { get; set; }
            public string chksum { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OutwardSupply out_sup { get; set; }

            /// <summary>
            /// Insup here resolves to CmpSmryJson.Insup, the nested type of the enclosing class,
            /// not InOutSup.Insup. The two are distinct types even though their fields match.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Insup in_sup { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Intrpay intr_pay { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Taxpay tax_pay { get; set; }

            public class OutwardSupply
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

            public class Insup
            {
                /// <summary>
                /// tax_val lacks the attribute its siblings have. On output nothing changes, since
                /// a double is always written, but a JSON null here fails conversion rather than
                /// reading as 0.
                /// </summary>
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
            /// Interest block with the four tax heads only. There is no tax_val, so such a key in
            /// input is dropped.
            /// </summary>
            public class Intrpay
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

            public class Taxpay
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

        /// <summary>
        /// Outward and inward totals. Both nested classes have the same five fields as the
        /// composition summary's blocks but are separate types, so values have to be moved between
        /// them field by field.
        /// </summary>
        public class InOutSup
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Outsupply outsupply { get; set; }

            /// <summary>
            /// Insup here binds to InOutSup.Insup, declared below, because the enclosing class's
            /// own nested type takes precedence.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Insup insupply { get; set; }

            public class Outsupply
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
            public class Insup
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

        /// <summary>
        /// TDS/TCS totals carry only a record count, a gross value and the central and state
        /// amounts. There is no IGST or cess field, so those keys are ignored on input.
        /// </summary>
        public class TdsTcsSmryJson
        {
            public string chksum { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public int ttlrec { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double gross_val { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double camt { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double samt { get; set; }
        }

        /// <summary>
        /// Payment lists. A null list is omitted on output, while an empty list is written as [].
        /// </summary>
        public class PaymentTaxJson
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<TaxPayJson> tx_py { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CmppdJson> cmp_pd { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<NegliabJson> neg_liab { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<BalPayJson> bal_pay { get; set; }

            /// <summary>
            /// bal_paid is read from input but never written, whatever it holds. Paid offsets go
            /// out instead through OffsetDetail.bal_paid, which uses its own BalancePaid type.
            /// </summary>
            public bool ShouldSerializebal_paid() { return false; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<BalPaidJson> bal_paid { get; set; }

            /// <summary>
            /// TaxPayJson, CmppdJson and NegliabJson share one shape: an int code, a description
            /// and four tax amounts.
            /// </summary>
            public class TaxPayJson
            {
                /// <summary>
                /// transcd has no attribute. It is always written, 0 when unset, and a JSON null
                /// for it fails conversion.
                /// </summary>
                public int transcd { get; set; }

                public string trans_desc { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double igst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double sgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cess { get; set; }
            }

            public class CmppdJson
            {
                public int transcd { get; set; }
                public string trans_desc { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double igst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double sgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cess { get; set; }
            }

            public class NegliabJson
            {
                public int transcd { get; set; }
                public string trans_desc { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double igst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double sgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cess { get; set; }
            }

            /// <summary>
            /// BalPayJson keys its code as "transcd", while BalPaidJson and BalancePaid use
            /// "trancd". Input using the other spelling leaves this property at 0.
            /// </summary>
            public class BalPayJson
            {
                public int transcd { get; set; }
                /// <summary>
                /// trandate is a non-nullable DateTime. It is always written, and when unset it
                /// goes out as default(DateTime).
                /// </summary>
                public DateTime trandate { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ipd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cpd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double spd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cspd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double s_lfeepd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double c_lfeepd { get; set; }
            }

            /// <summary>
            /// Beyond BalPayJson's amounts, this adds interest paid per tax head and a debit_id.
            /// Through PaymentTaxJson.bal_paid it is only ever read, never written.
            /// </summary>
            public class BalPaidJson
            {
                public int trancd { get; set; }

                public DateTime trandate { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double ipd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cpd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double spd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cspd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double i_intrpd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double s_intrpd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double c_intrpd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double cs_intrpd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double s_lfeepd { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public double c_lfeepd { get; set; }

                /// <summary>
                /// debit_id is the only string in these payment classes marked to be skipped when
                /// null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public string debit_id { get; set; }

            }
        }

        /// <summary>
        /// Offset payments to be written out. The list is omitted when null.
        /// </summary>
        public class OffsetDetail
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<BalancePaid> bal_paid { get; set; }

            /// <summary>
            /// BalancePaid mirrors BalPaidJson's amounts without debit_id and without attributes,
            /// so every amount and trandate is written even when zero or default.
            /// </summary>
            public class BalancePaid
            {
                /// <summary>
                /// The code is keyed "trancd", matching BalPaidJson, so an entry read through
                /// PaymentTaxJson.bal_paid maps onto this class field by field.
                /// </summary>
                public int trancd { get; set; }
                public DateTime trandate { get; set; }
                public double ipd { get; set; }
                public double cpd { get; set; }
                public double spd { get; set; }
                public double cspd { get; set; }
                public double i_intrpd { get; set; }
                public double c_intrpd { get; set; }
                public double s_intrpd { get; set; }
                public double cs_intrpd { get; set; }
                public double s_lfeepd { get; set; }
                public double c_lfeepd { get; set; }
            }
        }
    }
}
