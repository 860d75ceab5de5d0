/*
 * Describes a GSTR9A JSON document as a tree of Newtonsoft.Json model classes: a root with gstin
 * and fp, one object per table, and the tax_pay, tax_paid and offset lists. Two Json.NET
 * mechanisms control what gets written. NullValueHandling.Ignore drops a property whose value is
 * null. A public bool method named ShouldSerialize plus the property name is called by Json.NET
 * before that property is written. Properties whose ShouldSerialize method returns false can still
 * be filled when JSON is read, because the method only governs writing, but they never appear in
 * serialized output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class GSTR9AJson
    {
        /// <summary>
        /// Used by Table6.exmp and tot and by Table10's txosa_dn, txosa_cn and tot_trnovr. Its
        /// amounts are nullable and have no per-property null handling, so whether an unset amount
        /// is written as null depends on the serializer settings the caller uses.
        /// </summary>
        public class TurnoverWithCgstAndSgst
        {
            public double? trnovr { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
        }

        /// <summary>
        /// Used by Table10's b2b_dn and b2b_cn. It is the shape above with iamt and csamt added.
        /// </summary>
        public class TurnoverWithIgstCgstSgstAndCess
        {
            public double? trnovr { get; set; }
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
        }
        /// <summary>
        /// These amounts are plain doubles, unlike the nullable shapes. An unset field therefore
        /// serializes as 0 rather than null, and NullValueHandling cannot drop it; only the whole
        /// object can be left out, by leaving the owning property null. Used by Table7's b2b, b2bur
        /// and tot and by Table8.b2b.
        /// </summary>
        public class TaxValWithIgstCgstSgstAndCess
        {
            public double txval { get; set; }
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }

        /// <summary>
        /// Non-nullable like the shape above but without camt and samt. Used for Table7.imps and
        /// Table8.impg.
        /// </summary>
        public class TaxValWithIgstAndCess
        {
            public double txval { get; set; }
            public double iamt { get; set; }
            public double csamt { get; set; }
        }

        /// <summary>
        /// Used for Table9.tx_pay and Table9.txpd.
        /// </summary>
        public class TaxWithIgstCgstSgstCessInterestAndFee
        {
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
            public double? intr { get; set; }
            public double? fee { get; set; }
        }

        /// <summary>
        /// Used for both Table14.pay and Table14.paid.
        /// </summary>
        public class TaxWithIgstCgstSgstCessAndInterest
        {
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
            public double? intr { get; set; }
        }

        /// <summary>
        /// Used for Table15's four rfd_ entries and for Table16's debit and credit.
        /// </summary>
        public class TaxWithIgstCgstSgstAndCess
        {
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
        }

        /// <summary>
        /// The widest amount shape, adding pen. Used for Table15's tax_dmnd, txpd and dmnd_pend.
        /// </summary>
        public class TaxWithIgstCgstSgstCessInterestFeeAndPenalty
        {
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
            public double? intr { get; set; }
            public double? fee { get; set; }
            public double? pen { get; set; }
        }

        /// <summary>
        /// gstin and fp have neither null handling nor a ShouldSerialize method, so they are
        /// written whenever the root is serialized. Under Json.NET's default settings an unset
        /// value is written as null.
        /// </summary>
        public string gstin { get; set; }
        public string fp { get; set; }

        /// <summary>
        /// cmp_frmdt and cmp_todt are kept out of output by ShouldSerialize methods that always
        /// return false. Json.NET still fills them from incoming JSON.
        /// </summary>
        public string cmp_frmdt { get; set; }

        public bool ShouldSerializecmp_frmdt()
        {
            return false;
        }

        public string cmp_todt { get; set; }
        public bool ShouldSerializecmp_todt()
        {
            return false;
        }

        /// <summary>
        /// Each table property is skipped when null, so output holds only the tables the caller has
        /// set. A table object whose own fields are all null or suppressed is still written, as an
        /// empty JSON object.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table5 table5 { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table6 table6 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table7 table7 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table8 table8 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table9 table9 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table10 table10 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table14 table14 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table15 table15 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table16 table16 { get; set; }

        /// <summary>
        /// tax_pay, tax_paid and offset are also skipped when null. An empty list is not null and
        /// is written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TaxPay> tax_pay { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPaid tax_paid { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public virtual List<Offset> offset { get; set; }

        /// <summary>
        /// isnil has two guards. The attribute drops null, and ShouldSerializeisnil also drops the
        /// empty string, so "" is left out as well. Any non-empty value is written unchanged.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string isnil { get; set; }
        public bool ShouldSerializeisnil()
        {
            if (string.IsNullOrEmpty(isnil))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Table5 has no flag property, unlike the later tables. Besides the read-only error fields
        /// it carries only chksum and gt, so with both unset it serializes as {}.
        /// </summary>
        public class Table5
        {
            /// <summary>
            /// error_msg and error_cd follow the same pattern in every table and in TaxPay and
            /// Offset: they can be read from a response but are never written.
            /// </summary>
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            /// <summary>
            /// chksum is written only when it holds at least one character. Both null and "" leave
            /// the key out entirely, so no empty value is sent.
            /// </summary>
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            /// <summary>
            /// gt is dropped only when null. A value of 0 is still written, but an unset value is
            /// not.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public double? gt { get; set; }
        }

        /// <summary>
        /// Table6 adds a flag that, like chksum, is written only when non-empty.
        /// </summary>
        public class Table6
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            public string flag { get; set; }

            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }

            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            /// <summary>
            /// tx_trnovr is a list of TaxableOutwardSupplies entries, each carrying its own rt. The
            /// list is written in the order given, and nothing here merges or checks entries that
            /// share an rt.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<TaxableOutwardSupplies> tx_trnovr { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TurnoverWithCgstAndSgst exmp { get; set; }

            /// <summary>
            /// tot can be read from a response, but ShouldSerializetot always returns false, so a
            /// value assigned here is never sent. The null-handling attribute therefore has no
            /// effect on output.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TurnoverWithCgstAndSgst tot { get; set; }
            public bool ShouldSerializetot()
            {
                return false;
            }

            /// <summary>
            /// Row shape of tx_trnovr: rt, trnovr, camt and samt, all nullable with no per-property
            /// null handling.
            /// </summary>
            public class TaxableOutwardSupplies
            {
                public double? rt { get; set; }
                public double? trnovr { get; set; }
                public double? camt { get; set; }
                public double? samt { get; set; }
            }
        }

        /// <summary>
        /// Table7 groups b2b, b2bur and imps. Its tot is read-only in the same way as Table6.tot.
        /// </summary>
        public class Table7
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            public string flag { get; set; }

            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }

            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            /// <summary>
            /// A set b2b object writes all five amounts, with 0 for any never assigned. For
            /// example, an object with only txval set to 100 writes txval 100 and iamt, camt, samt
            /// and csamt as 0.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess b2b { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess b2bur { get; set; }

            /// <summary>
            /// imps uses the narrower shape, so it carries no camt or samt keys.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstAndCess imps { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess tot { get; set; }
            public bool ShouldSerializetot()
            {
                return false;
            }
        }

        /// <summary>
        /// Table8 has no read-only total, so both b2b and impg are written when set.
        /// </summary>
        public class Table8
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }


            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }

            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess b2b { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstAndCess impg { get; set; }

        }

        /// <summary>
        /// In Table9 only tx_pay is sent. txpd is read-only through ShouldSerializetxpd, so an
        /// amount read from a response into txpd is not echoed on the next write.
        /// </summary>
        public class Table9
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }


            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }

            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestAndFee tx_pay { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestAndFee txpd { get; set; }
            public bool ShouldSerializetxpd()
            {
                return false;
            }
        }

        /// <summary>
        /// Table10 has four writable entries, two in the CGST/SGST turnover shape and two in the
        /// wider shape, plus a read-only tot_trnovr.
        /// </summary>
        public class Table10
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }


            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TurnoverWithCgstAndSgst txosa_dn { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TurnoverWithIgstCgstSgstAndCess b2b_dn { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TurnoverWithCgstAndSgst txosa_cn { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TurnoverWithIgstCgstSgstAndCess b2b_cn { get; set; }

            /// <summary>
            /// Suppressed on output like the totals of Table6 and Table7.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TurnoverWithCgstAndSgst tot_trnovr { get; set; }
            public bool ShouldSerializetot_trnovr()
            {
                return false;
            }
        }

        /// <summary>
        /// Table14 has no read-only member beyond the error fields. pay and paid share one shape
        /// and each is dropped only when null.
        /// </summary>
        public class Table14
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }


            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }

            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessAndInterest pay { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessAndInterest paid { get; set; }

        }

        /// <summary>
        /// Table15 writes all seven entries when they are set. Its txpd, unlike Table9.txpd, has no
        /// ShouldSerialize method and is therefore sent.
        /// </summary>
        public class Table15
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }

            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_clmd { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_sanc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_rejt { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_pend { get; set; }


            /// <summary>
            /// tax_dmnd, txpd and dmnd_pend use the shape that includes intr, fee and pen. The four
            /// rfd_ entries above use a shape without them.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestFeeAndPenalty tax_dmnd { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestFeeAndPenalty txpd { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestFeeAndPenalty dmnd_pend { get; set; }
        }
        /// <summary>
        /// Table16 carries debit and credit in the same four-amount shape.
        /// </summary>
        public class Table16
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }

            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                    return false;
                else
                    return true;
            }


            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess debit { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess credit { get; set; }
        }


        /// <summary>
        /// cgst and sgst have no null handling, so under default settings an entry written with
        /// either unset carries an explicit null.
        /// </summary>
        public class TaxPay
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public GST cgst { get; set; }

            public GST sgst { get; set; }

            /// <summary>
            /// liab_id and trancd are non-nullable ints, so they are always written, as 0 when
            /// never assigned.
            /// </summary>
            public int liab_id { get; set; }
            public int trancd { get; set; }

            /// <summary>
            /// trandate is written only when non-empty, the same rule used for chksum.
            /// </summary>
            public string trandate { get; set; }

            public bool ShouldSerializetrandate()
            {
                if (string.IsNullOrEmpty(trandate))
                    return false;
                else
                    return true;
            }
            /// <summary>
            /// This GST type belongs to TaxPay. It is a separate type from TaxPaid.PaidByCash.GST
            /// and Offset.GST, even though it has the same six fields as the first, so values
            /// cannot be assigned across them without copying field by field.
            /// </summary>
            public class GST
            {
                public double tx { get; set; }
                public double intr { get; set; }
                public double pen { get; set; }
                public double fee { get; set; }
                public double oth { get; set; }
                /// <summary>
                /// tot is a plain stored value. Nothing here sums tx, intr, pen, fee and oth into
                /// it, so it holds whatever the caller assigns.
                /// </summary>
                public double tot { get; set; }
            }
        }

        /// <summary>
        /// TaxPaid has no error fields or ShouldSerialize methods. pd_by_cash has no null handling,
        /// so under default settings an unset list is written as null.
        /// </summary>
        public class TaxPaid
        {
            public List<PaidByCash> pd_by_cash { get; set; }

            public class PaidByCash
            {
                /// <summary>
                /// The GST-typed members here are named camt and samt, while TaxPay and Offset name
                /// theirs cgst and sgst, so the JSON keys differ between these classes.
                /// </summary>
                public GST camt { get; set; }

                public GST samt { get; set; }

                /// <summary>
                /// debit_id has no guard and is written even when null or empty. trandate below, by
                /// contrast, is left out when empty.
                /// </summary>
                public string debit_id { get; set; }

                public int liab_id { get; set; }
                public int trancd { get; set; }

                public string trandate { get; set; }

                public bool ShouldSerializetrandate()
                {
                    if (string.IsNullOrEmpty(trandate))
                        return false;
                    else
                        return true;
                }

                public class GST
                {
                    public double tx { get; set; }
                    public double intr { get; set; }
                    public double pen { get; set; }
                    public double fee { get; set; }
                    public double oth { get; set; }
                    public double tot { get; set; }
                }
            }
        }

        /// <summary>
        /// Element type of the root's offset list. Like TaxPay it hides its error fields on output.
        /// </summary>
        public class Offset
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            public GST cgst { get; set; }

            public GST sgst { get; set; }

            /// <summary>
            /// tran_cd is written as 0 when unset. Its key has an underscore, while TaxPay and
            /// PaidByCash use trancd, so the JSON names differ between these classes.
            /// </summary>
            public int tran_cd { get; set; }

            /// <summary>
            /// Offset.GST has only tx, intr, fee and tot, with no pen or oth, so those keys never
            /// appear in offset entries.
            /// </summary>
            public class GST
            {
                public double tx { get; set; }
                public double intr { get; set; }
                public double fee { get; set; }
                public double tot { get; set; }
            }
        }
    }
}
