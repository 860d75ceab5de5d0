/*
 * Models a JSON document for Json.NET: a root object keyed by gstin and ret_period that nests
 * table3 and table4 amount groups, taxpay and tax_paid lists of per-head breakdowns, offset
 * entries and errors. The reusable amount shapes, such as TaxWithIgstCgstSgstCess, are nested
 * inside CMP08Json and shared by the tables. The ShouldSerialize methods and the
 * NullValueHandling.Ignore attributes decide which members reach the output. Json.NET reads arn,
 * arn_dt and both errors lists from incoming JSON but never writes them. Sections left null are
 * dropped from the output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class CMP08Json
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
        /// <summary>
        /// isnil is a string with no Ignore attribute, so whatever text is set is written as is,
        /// and a null value is written as null.
        /// </summary>
        public string isnil { get; set; }

        public string arn { get; set; }
        /// <summary>
        /// Json.NET calls ShouldSerializearn before writing arn, and returning false drops arn from
        /// every serialized output while deserialization still fills it from incoming JSON.
        /// </summary>
        public bool ShouldSerializearn()
        {
            return false;
        }
        public string arn_dt { get; set; }
        /// <summary>
        /// Same rule as for arn: arn_dt is read but never written.
        /// </summary>
        public bool ShouldSerializearn_dt()
        {
            return false;
        }

        /// <summary>
        /// Null sections are skipped on output, so an object with only table3 set writes no table4,
        /// taxpay, tax_paid or offset keys.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table3 table3 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table4 table4 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TaxPay> taxpay { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPaid tax_paid { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Offset> offset { get; set; }

        /// <summary>
        /// errors carries both the Ignore attribute and a ShouldSerialize method returning false,
        /// so it is left out even when the list is non-null and only comes in from responses.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Errors> errors { get; set; }
        public bool ShouldSerializeerrors()
        {
            return false;
        }

        public class Errors
        {
            public string err_attr { get; set; }
            public string err_msg { get; set; }
            public string err_cd { get; set; }
        }

        /// <summary>
        /// Shared four-amount shape whose doubles are value types, so all of them are written even
        /// at zero; an empty instance serializes as iamt 0, camt 0, samt 0, csamt 0.
        /// </summary>
        public class TaxWithIgstCgstSgstCess
        {
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }

        public class TaxValWithIgstCgstSgstCess
        {
            public double tax_val { get; set; }
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }

        public class TaxValWithCgstSgst
        {
            public double tax_val { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
        }

        /// <summary>
        /// Per-head breakdown used by TaxPay and PaidByCash; tot is a plain settable value and is
        /// not computed here from tx, intr, pen, fee and oth, so whoever builds the object must
        /// fill it.
        /// </summary>
        public class TaxInterestPenaltyFeeOtherTotal
        {
            public double tx { get; set; }
            public double intr { get; set; }
            public double pen { get; set; }
            public double fee { get; set; }
            public double oth { get; set; }
            public double tot { get; set; }
        }

        /// <summary>
        /// Shorter breakdown used by Offset, without the pen and oth members of
        /// TaxInterestPenaltyFeeOtherTotal.
        /// </summary>
        public class TaxInterestFeesTotal
        {
            public double tx { get; set; }
            public double intr { get; set; }
            public double fee { get; set; }
            public double tot { get; set; }
        }

        /// <summary>
        /// The three out_ rows use the three-member TaxValWithCgstSgst shape, while in_sup and
        /// tax_pay use the five-member shape, so those rows produce different keys in the JSON.
        /// </summary>
        public class Table3
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithCgstSgst out_sup { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithCgstSgst out_ser { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithCgstSgst out_ecom { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstCess in_sup { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCess intr_pay { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstCess tax_pay { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Errors> errors { get; set; }
            public bool ShouldSerializeerrors()
            {
                return false;
            }
        }

        public class Table4
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCess rchrg { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCess otr_rchrg { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCess intr_pay { get; set; }

            /// <summary>
            /// neg_liab nests a second rchrg and otr_rchrg pair under its own key, so the same
            /// names appear at two depths of table4.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public negliab neg_liab { get; set; }

            public class negliab
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxWithIgstCgstSgstCess rchrg { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxWithIgstCgstSgstCess otr_rchrg { get; set; }
            }
        }

        /// <summary>
        /// One taxpay entry holds four optional head breakdowns plus liab_id and trancd, which are
        /// ints and so are always written, as 0 when unset.
        /// </summary>
        public class TaxPay
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestPenaltyFeeOtherTotal igst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestPenaltyFeeOtherTotal cgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestPenaltyFeeOtherTotal sgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestPenaltyFeeOtherTotal cess { get; set; }

            public int liab_id { get; set; }
            public int trancd { get; set; }
            public string trandate { get; set; }
            /// <summary>
            /// trandate is left out when it is null or empty; trandate = "" writes no key at all
            /// rather than an empty string, and any other text is written as is.
            /// </summary>
            public bool ShouldSerializetrandate()
            {
                if (string.IsNullOrEmpty(trandate))
                {
                    return false;
                }
                return true;
            }
        }

        public class TaxPaid
        {
            /// <summary>
            /// pd_by_cash has no Ignore attribute, so with default serializer settings a null list
            /// is written as null instead of being omitted.
            /// </summary>
            public List<PaidByCash> pd_by_cash { get; set; }

            public class PaidByCash
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxInterestPenaltyFeeOtherTotal sgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxInterestPenaltyFeeOtherTotal cgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxInterestPenaltyFeeOtherTotal igst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxInterestPenaltyFeeOtherTotal cess { get; set; }

                public int liab_id { get; set; }
                /// <summary>
                /// debit_id is a string, while liab_id and trancd beside it are ints.
                /// </summary>
                public string debit_id { get; set; }
                public int trancd { get; set; }
                public string trandate { get; set; }
                /// <summary>
                /// Same rule as TaxPay.ShouldSerializetrandate: a null or empty trandate is
                /// omitted.
                /// </summary>
                public bool ShouldSerializetrandate()
                {
                    if (string.IsNullOrEmpty(trandate))
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// trancd has no ShouldSerialize method, so it is written even at 0, while each head
        /// breakdown is dropped when null.
        /// </summary>
        public class Offset
        {
            public int trancd { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestFeesTotal sgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestFeesTotal cgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestFeesTotal igst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxInterestFeesTotal cess { get; set; }
        }
    }
}
