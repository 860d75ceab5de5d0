/*
 * Models a JSON document that Json.NET both writes from and reads into: a root holding gstin and
 * fp, optional tables 4 to 10 and 14 to 18, and the tax_pay, tax_paid and offset sections. No
 * member renames its key, so each C# property name is the JSON key, and renaming a property
 * changes the wire format. What gets written is decided by two Json.NET conventions used
 * throughout. NullValueHandling.Ignore drops unset object and list members, and public
 * ShouldSerializeX methods, which the serializer calls per property while writing, drop scalars.
 * Every table carries error_msg and error_cd, which can be read in but are never written, plus a
 * flag and chksum whose output is gated by APITools.CheckDFlag and APITools.CheckARFlag. In table
 * 9 each nested object decides from its own fp whether two of its fields are written, so those
 * objects need fp set, not just the root.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EvviTo.API;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object and container for every nested type, so code outside refers to them as
    /// GSTR9Json.Table4, GSTR9Json.TaxPay and so on. gstin and fp carry no attribute, so under
    /// default serializer settings they are written even when null. Every table and section below
    /// is dropped when null. A bare new GSTR9Json() therefore serializes to just gstin, fp and
    /// nothing else.
    /// </summary>
    public class GSTR9Json
    {
        public string gstin { get; set; }
        /// <summary>
        /// This root fp has a plain auto-property with no side effects, so setting it does not
        /// reach the separate fp properties inside the table 9 and table 14 sub-objects that drive
        /// their own output rules.
        /// </summary>
        public string fp { get; set; }
        /// <summary>
        /// A table left null is absent from the output rather than written as null. An assigned but
        /// otherwise empty Table4 serializes as {}, because its error fields are suppressed, its
        /// empty flag and chksum fail their checks and all its sections are null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table4 table4 { get; set; }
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
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table17 table17 { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Table18 table18 { get; set; }
        /// <summary>
        /// NullValueHandling.Ignore only covers null, so a null list is omitted while an assigned
        /// empty list is still written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TaxPay> tax_pay { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPaid tax_paid { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Offset> offset { get; set; }
        /// <summary>
        /// isnil is guarded twice: the attribute drops null and ShouldSerializeisnil also drops the
        /// empty string, so "" never reaches the output while any other text is written as is.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string isnil { get; set; }
        /// <summary>
        /// Json.NET finds this method by its name, ShouldSerialize followed by the property name.
        /// Renaming isnil without renaming the method silently turns the check off and lets empty
        /// strings through.
        /// </summary>
        public bool ShouldSerializeisnil() {
            if (String.IsNullOrEmpty(this.isnil))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Shape with txval plus four amounts, shared by tables 4, 5, 10 and 16. The doubles are
        /// not nullable, so an assigned instance always writes all five keys, with 0 for any amount
        /// the caller did not set. Changing this class changes every one of those tables.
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
        /// Three-number shape without camt and samt, used only by Table4's exp and sez.
        /// </summary>
        public class TaxValWithIgstAndCess
        {
            public double txval { get; set; }
            public double iamt { get; set; }
            public double csamt { get; set; }
        }
        /// <summary>
        /// Value-only shape used throughout Table5 and by Table16.comp_supp. An assigned instance
        /// always writes txval, even when it is 0.
        /// </summary>
        public class TaxValWithoutTax
        {
            public double txval { get; set; }
        }

        /// <summary>
        /// Four amounts without a txval, used by tables 6, 7, 8, 10 and 15. As with the other
        /// shapes, unset amounts go out as 0.
        /// </summary>
        public class TaxWithIgstCgstSgstAndCess
        {
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }

        /// <summary>
        /// Two-amount shape, used only by tran1 and tran2 in Table6 and revsl_tran1 and revsl_tran2
        /// in Table7.
        /// </summary>
        public class TaxWithCgstAndSgst
        {
            public double camt { get; set; }
            public double samt { get; set; }
        }

        /// <summary>
        /// Used only by Table6.ios. It has no camt or samt keys at all, rather than writing them as
        /// 0.
        /// </summary>
        public class TaxWithIgstAndCess
        {
            public double iamt { get; set; }
            public double csamt { get; set; }
        }

        /// <summary>
        /// Each table repeats the same four header members (error_msg, error_cd, flag, chksum) with
        /// their own ShouldSerialize gates, followed by object members that drop out when null. A
        /// change to the header rules has to be made in each table separately, since nothing is
        /// shared between them.
        /// </summary>
        public class Table4
        {
            /// <summary>
            /// error_msg and error_cd are filled when JSON is read into this object, because
            /// ShouldSerialize only affects writing. Their ShouldSerialize methods always return
            /// false, so these values never go back out.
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
            public string  flag { get; set; }
            /// <summary>
            /// flag is written only when it is non-empty and APITools.CheckDFlag accepts it. A null
            /// or empty flag is dropped before the helper is ever called.
            /// </summary>
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            /// <summary>
            /// chksum must itself be non-empty, but the final decision is passed to
            /// APITools.CheckARFlag with flag as its argument, not chksum. So the same chksum can
            /// be written or dropped depending on flag, and the helper is called even when flag is
            /// null.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
            /// <summary>
            /// Each section is an independent optional object. b2c, b2b, ecom and most others use
            /// the five-number shape, while exp and sez use the three-number shape.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess b2c { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstAndCess exp { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstAndCess sez { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess ecom { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess deemed { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess at { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess rchrg { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess cr_nt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess dr_nt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess amd_pos { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess amd_neg { get; set; }
            /// <summary>
            /// The sub_total members are stored values only. Nothing in this class adds up the rows
            /// above, so the caller must supply totals that agree with them.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess sub_totalAG { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess sub_totalAG1 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess sub_totalIL { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess sup_adv { get; set; }  
        }

        /// <summary>
        /// Every member except total_tover holds only a txval, so this table carries no tax amounts
        /// apart from that final total.
        /// </summary>
        public class Table5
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
            /// <summary>
            /// Uses the same non-empty test and APITools.CheckDFlag gate as the other tables; an
            /// empty flag never reaches the helper.
            /// </summary>
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            /// <summary>
            /// Again keyed on flag through APITools.CheckARFlag once chksum is non-empty, so
            /// setting flag alone cannot make an empty chksum appear.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax zero_rtd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax sez { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax ecom_14 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax rchrg { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax exmt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax nil { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax non_gst { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax cr_nt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax dr_nt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax amd_pos { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax amd_neg { get; set; }
            /// <summary>
            /// sub_totalHK and sub_totalAF are plain properties set by the caller, not sums
            /// calculated here.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax sub_totalHK { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax sub_totalAF { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax tover_tax_np { get; set; }
            /// <summary>
            /// total_tover is the only five-number member of Table5, so it is the one place here
            /// where amounts other than txval are written.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess total_tover { get; set; }
        }

        /// <summary>
        /// Mixes single amount objects with lists of rows. The three supp_ lists use SupplySummary
        /// rows and iog uses the narrower Iog row, both tagged by itc_typ. tran1 and tran2 carry
        /// only camt and samt.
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_3b { get; set; }
            /// <summary>
            /// The three supply lists share the SupplySummary row type. A null list is left out; an
            /// empty list is written as [].
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SupplySummary> supp_non_rchrg { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SupplySummary> supp_rchrg_unreg { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SupplySummary> supp_rchrg_reg { get; set; }
            /// <summary>
            /// iog rows have no camt or samt, so these keys are absent rather than 0.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Iog> iog { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstAndCess ios { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess isd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_clmd { get; set; }
            /// <summary>
            /// tran1 and tran2 use the two-amount shape, so their output has no iamt or csamt keys.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithCgstAndSgst tran1 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithCgstAndSgst tran2 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess other { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess sub_totalBH { get; set; }
            /// <summary>
            /// difference and the sub_total and total members are caller-supplied values with no
            /// derivation in this class.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess difference { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess sub_totalKM { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess total_itc_availed { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_otr { get; set; } 
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_net { get; set; } 

            /// <summary>
            /// Row type for the supply lists. itc_typ has no attribute or gate, so under default
            /// settings it is written as null when unset, and all four amounts are always written.
            /// </summary>
            public class SupplySummary
            {
                public string itc_typ { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }

            /// <summary>
            /// Row type for iog, with only iamt and csamt beside itc_typ.
            /// </summary>
            public class Iog
            {
                public string itc_typ { get; set; }
                public double iamt { get; set; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Holds rule-keyed amount objects, two two-amount reversal members and a list of free-text
        /// Other rows, plus stored totals.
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            /// <summary>
            /// As in the other tables, chksum is written only when it is non-empty and
            /// APITools.CheckARFlag, given flag, agrees.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
           
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rule37 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rule39 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rule42 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rule43 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess sec17 { get; set; }
            /// <summary>
            /// revsl_tran1 and revsl_tran2 use the same two-amount shape as tran1 and tran2 in
            /// Table6.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithCgstAndSgst revsl_tran1 { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithCgstAndSgst revsl_tran2 { get; set; }
            /// <summary>
            /// other is a list so any number of described rows can be reported. Null drops the key,
            /// and an empty list writes [].
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Other> other { get; set; }
            /// <summary>
            /// tot_itc_revd and net_itc_aval are stored, not computed from the rule members here.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess tot_itc_revd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess net_itc_aval { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rule37A { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rule38 { get; set; }
            /// <summary>
            /// Row for the other list. desc is written as null under default settings when unset,
            /// and all four amounts are always written.
            /// </summary>
            public class Other
            {
                public string desc { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Every one of its thirteen data members uses the same four-amount shape, so any of them
        /// can be filled or left null independently.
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
            /// <summary>
            /// Same flag gate as elsewhere: empty is dropped, non-empty is decided by
            /// APITools.CheckDFlag.
            /// </summary>
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
           
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_2a  { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_2b { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_tot{ get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_inwd_supp { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_nt_availd { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_nt_eleg { get; set; } 
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess iog_taxpaid { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess iog_itc_availd { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess iog_itc_ntavaild { get; set; }
             /// <summary>
             /// differenceABC and differenceGH are plain stored values; this class does not derive
             /// them from itc_2a, itc_2b or the other members.
             /// </summary>
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess differenceABC { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess differenceGH { get; set; }
             [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess tot_itc_lapsed { get; set; }
            /// <summary>
            /// iog_nxt_yr is declared last but is optional like the rest, so leaving it null
            /// removes it from the output.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess iog_nxt_yr { get; set; }

        }

        /// <summary>
        /// Holds four tax-head objects, each with its own class, and four members of the shared
        /// InterestFeesPenaltyOtherPayableAndPaid type. Unlike other tables, its nested objects
        /// gate fields on their own fp. Several read-in amounts are never written back.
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
              /// <summary>
              /// Each of the four tax-head members has a distinct class, because each lists a
              /// different set of tax_paid_itc fields.
              /// </summary>
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Iamt iamt { get; set; } 
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Camt camt { get; set; }
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Samt samt { get; set; } 
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Csamt csamt { get; set; } 
              /// <summary>
              /// intr, fee, pen and other share one type, so a change to that class affects all
              /// four.
              /// </summary>
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InterestFeesPenaltyOtherPayableAndPaid intr { get; set; }
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InterestFeesPenaltyOtherPayableAndPaid fee { get; set; }
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InterestFeesPenaltyOtherPayableAndPaid pen { get; set; }
              [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InterestFeesPenaltyOtherPayableAndPaid other { get; set; }

            /// <summary>
            /// Only txpyble is always written. fp, txpaid_cash and the three tax_paid_itc fields
            /// can be read in but are never written. total_tax_paid and diff_tax_paid depend on fp.
            /// For example, with fp "032025" and txpyble 100, the output is
            /// {"txpyble":100,"total_tax_paid":0,"diff_tax_paid":0}.
            /// </summary>
            public class Iamt
            {
                /// <summary>
                /// fp is input only: it is never written and serves only as the switch for
                /// total_tax_paid and diff_tax_paid below.
                /// </summary>
                public string fp { get; set; }
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public double txpyble { get; set; }
                public double txpaid_cash { get; set; }
                public bool ShouldSerializetxpaid_cash()
                {
                    return false;
                }
                /// <summary>
                /// The tax_paid_itc fields always return false from their gates, so a round trip
                /// through this class loses them.
                /// </summary>
                public double tax_paid_itc_iamt { get; set; }
                public bool ShouldSerializetax_paid_itc_iamt()
                {
                    return false;
                }
                public double tax_paid_itc_camt { get; set; }
                public bool ShouldSerializetax_paid_itc_camt()
                {
                    return false;
                }
                public double tax_paid_itc_samt { get; set; }
                public bool ShouldSerializetax_paid_itc_samt()
                {
                    return false;
                }
                public double total_tax_paid { get; set; }
                /// <summary>
                /// Reads this object's own fp, drops its first two characters and parses the rest.
                /// "032025" gives 2025, so the field is written; "032024" gives 2024, so it is not.
                /// A null or empty fp returns false. A one-character fp makes Substring throw, and
                /// a two-character or non-numeric remainder makes Convert.ToInt32 throw a
                /// FormatException during serialization.
                /// </summary>
                public bool ShouldSerializetotal_tax_paid()
                {
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
                public double diff_tax_paid { get; set; }
                /// <summary>
                /// Uses the exact same test as total_tax_paid, so the two fields always appear or
                /// disappear together.
                /// </summary>
                public bool ShouldSerializediff_tax_paid()
                {
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
            }

            /// <summary>
            /// Same gating as Iamt. It differs only in listing tax_paid_itc_iamt and
            /// tax_paid_itc_camt, with no tax_paid_itc_samt.
            /// </summary>
            public class Camt
            {
                public string fp { get; set; }
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public double txpyble { get; set; }
                public double txpaid_cash { get; set; }
                public bool ShouldSerializetxpaid_cash()
                {
                    return false;
                }
                public double tax_paid_itc_iamt { get; set; }
                public bool ShouldSerializetax_paid_itc_iamt()
                {
                    return false;
                }
                public double tax_paid_itc_camt { get; set; }
                public bool ShouldSerializetax_paid_itc_camt()
                {
                    return false;
                }
                public double total_tax_paid { get; set; }
                public bool ShouldSerializetotal_tax_paid()
                {
                    // Parses fp from its third character as in Iamt. An fp remainder of at least
                    // 2025 writes the field, and a malformed fp throws instead of returning false.
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
                public double diff_tax_paid { get; set; }
                public bool ShouldSerializediff_tax_paid()
                {
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
            }

            /// <summary>
            /// Mirrors Camt, but with tax_paid_itc_samt in place of tax_paid_itc_camt. Those fields
            /// are still never written.
            /// </summary>
            public class Samt
            {
                public string fp { get; set; }
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public double txpyble { get; set; }
                public double txpaid_cash { get; set; }
                public bool ShouldSerializetxpaid_cash()
                {
                    return false;
                }
                public double tax_paid_itc_iamt { get; set; }
                public bool ShouldSerializetax_paid_itc_iamt()
                {
                    return false;
                }
                public double tax_paid_itc_samt { get; set; }
                public bool ShouldSerializetax_paid_itc_samt()
                {
                    return false;
                }
                public double total_tax_paid { get; set; }
                public bool ShouldSerializetotal_tax_paid()
                {
                    // The same fp threshold test; "0320250" would parse to 20250 and also pass,
                    // since only the numeric comparison matters.
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
                public double diff_tax_paid { get; set; }
                public bool ShouldSerializediff_tax_paid()
                {
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
            }

            /// <summary>
            /// Has a single tax_paid_itc_csamt field, which is never written. Otherwise it follows
            /// the same fp gating.
            /// </summary>
            public class Csamt
            {
                public string fp { get; set; }
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public double txpyble { get; set; }
                public double txpaid_cash { get; set; }
                public bool ShouldSerializetxpaid_cash()
                {
                    return false;
                }
                public double tax_paid_itc_csamt { get; set; }
                public bool ShouldSerializetax_paid_itc_csamt()
                {
                    return false;
                }
                public double total_tax_paid { get; set; }
                public bool ShouldSerializetotal_tax_paid()
                {
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
                public double diff_tax_paid { get; set; }
                public bool ShouldSerializediff_tax_paid()
                {
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
            }

            /// <summary>
            /// Shared by intr, fee, pen and other; it has no tax_paid_itc fields. Its txpaid_cash
            /// gate is declared after the others, which makes no difference because Json.NET
            /// matches these methods by name, not position.
            /// </summary>
            public class InterestFeesPenaltyOtherPayableAndPaid
            {
                public string fp { get; set; }
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public double txpyble { get; set; }
                public double txpaid_cash { get; set; }
                public double total_tax_paid { get; set; }
                public bool ShouldSerializetotal_tax_paid()
                {
                    // Same fp rule: for the written output to include total_tax_paid, this
                    // object's own fp must parse to at least 2025 from its third character.
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
                public double diff_tax_paid { get; set; }
                public bool ShouldSerializediff_tax_paid()
                {
                    if (!string.IsNullOrEmpty(this.fp) && Convert.ToInt32(this.fp.Substring(2)) >= 2025)
                        return true;
                    else
                        return false;
                }
                public bool ShouldSerializetxpaid_cash()
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Mixes members with a txval (dbn_amd, cdn_amd, total_turnover) and members with amounts
        /// only (itc_rvsl, itc_availd).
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            /// <summary>
            /// The chksum gate here also consults flag through APITools.CheckARFlag after checking
            /// chksum is non-empty.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess dbn_amd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess cdn_amd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_rvsl { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess itc_availd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess total_turnover { get; set; }
        }

        /// <summary>
        /// Header differs from the other tables: flag uses the same CheckDFlag gate, but chksum is
        /// never written. Its nested TaxPaid hides the root-level GSTR9Json.TaxPaid inside this
        /// class, so the name TaxPaid means different types in different places.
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
            public string  flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(this.flag))
                    return false;
                else
                    return EvviTo.API.APITools.CheckDFlag(this.flag);
            }
            public string chksum { get; set; }
            /// <summary>
            /// Always false, so unlike every other table a chksum set on table 14 is never output,
            /// whatever flag holds.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            /// <summary>
            /// Used for iamt, camt, samt and csamt. Only txpaid is written; fp and txpyble can be
            /// read in but are suppressed. A member with txpaid 50 therefore serializes as
            /// {"txpaid":50}.
            /// </summary>
            public class TaxPaid
            {
                public string fp { get; set; }
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public double txpyble { get; set; }
                public bool ShouldSerializetxpyble()
                {
                    return false;
                }
                public double txpaid { get; set; }
            }

            /// <summary>
            /// Used only by intr. It writes both txpyble and txpaid, while fp stays input only.
            /// </summary>
            public class TaxPayableAndPaid
            {
                public string fp { get; set; }
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public double txpyble { get; set; }
                public double txpaid { get; set; }
            }

            /// <summary>
            /// Within Table14, TaxPaid resolves to the nested class above, not the root section
            /// type of the same name.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPaid iamt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPaid camt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPaid samt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPaid csamt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxPayableAndPaid intr { get; set; }
        }

        /// <summary>
        /// Four refund members use the four-amount shape, and the three demand-related members use
        /// the wider nested shape with intr, fee and pen.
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            /// <summary>
            /// Only a non-empty chksum is considered, and then APITools.CheckARFlag on flag
            /// decides.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
            /// <summary>
            /// Seven-number shape local to Table15. All seven doubles are always written for an
            /// assigned instance.
            /// </summary>
            public class TaxWithIgstCgstSgstCessInterestFeesAndPenalty
            {
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double intr { get; set; }
                public double fee { get; set; }
                public double pen { get; set; }
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_clmd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_sanc { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_rejt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstAndCess rfd_pend { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestFeesAndPenalty tax_dmnd { get; set; }
            /// <summary>
            /// This tax_paid is a Table15 member of the nested seven-number type, unrelated to the
            /// root tax_paid section.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestFeesAndPenalty tax_paid { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxWithIgstCgstSgstCessInterestFeesAndPenalty dmnd_pend { get; set; }
        }

        /// <summary>
        /// comp_supp carries only txval, while deemed_supp and not_returned carry txval plus four
        /// amounts.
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithoutTax comp_supp { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess deemed_supp { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TaxValWithIgstCgstSgstAndCess not_returned { get; set; }
        }

        /// <summary>
        /// Holds a list of per-code rows, each with its own error fields and with output rules for
        /// uqc and qty keyed on the prefix of hsn_sc.
        /// </summary>
        public class Table17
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }

            /// <summary>
            /// A null items list is dropped. An empty list is written as [], and each row applies
            /// its own gates.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<HsnSummaryOutSupply> items { get; set; }
            /// <summary>
            /// Row-level error_msg and error_cd behave like the table-level ones: readable, never
            /// written.
            /// </summary>
            public class HsnSummaryOutSupply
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
                /// <summary>
                /// hsn_sc is dereferenced without a null check by ShouldSerializeuqc and
                /// ShouldSerializeqty, so a row with a null hsn_sc makes serialization throw
                /// NullReferenceException.
                /// </summary>
                public string hsn_sc { get; set; }
                public string isInvalidHsnSc { get; set; }
                /// <summary>
                /// isInvalidHsnSc can be read in but is never written.
                /// </summary>
                public bool ShouldSerializeisInvalidHsnSc()
                {
                    return false;
                }
                public string desc { get; set; }
                /// <summary>
                /// desc is written only when it is non-empty; both null and "" are dropped.
                /// </summary>
                public bool ShouldSerializedesc()
                {
                    if (string.IsNullOrEmpty(this.desc))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                /// <summary>
                /// isconcesstional has no gate or attribute, so under default settings it is
                /// written as null when unset.
                /// </summary>
                public string isconcesstional { get; set; }
                public string uqc { get; set; }
                /// <summary>
                /// Only codes starting with "99" can lose uqc. For hsn_sc "9954" with uqc "" the
                /// key is dropped. For hsn_sc "1234", uqc is written even when it is null or empty.
                /// </summary>
                public bool ShouldSerializeuqc()
                {
                    if (hsn_sc.StartsWith("99"))
                    {
                        if (string.IsNullOrEmpty(this.uqc))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }

                public double qty { get; set; }
                /// <summary>
                /// For codes starting with "99", qty is written only when it is above 0, so 0 or a
                /// negative value is dropped. For any other code qty is always written, including
                /// 0. For example, "9954" with qty 0 gives no qty key, and "1234" with qty 0 gives
                /// "qty":0.
                /// </summary>
                public bool ShouldSerializeqty()
                {
                    if (hsn_sc.StartsWith("99"))
                    {
                        if (qty > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else {
                        return true;
                    }
                }
                /// <summary>
                /// The remaining amounts and rate are ungated doubles, always written, with 0 when
                /// unset.
                /// </summary>
                public double txval { get; set; }
                public double rt { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Same row pattern as Table17, but its rows have no isInvalidHsnSc member.
        /// </summary>
        public class Table18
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
                if (string.IsNullOrEmpty(this.flag))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckDFlag(this.flag);
                }
            }
            public string chksum { get; set; }
            /// <summary>
            /// Uses the same chksum rule: non-empty chksum, then APITools.CheckARFlag on flag.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(this.chksum))
                {
                    return false;
                }
                else
                {
                    return APITools.CheckARFlag(this.flag);
                }
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<HsnSummaryInwardSupply> items { get; set; }
            /// <summary>
            /// Row type for table 18; its error fields are never written, the same as in other
            /// rows.
            /// </summary>
            public class HsnSummaryInwardSupply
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
                /// <summary>
                /// Like the outward rows, a null hsn_sc throws once the uqc or qty gate runs during
                /// serialization.
                /// </summary>
                public string hsn_sc { get; set; }
                public string desc { get; set; }
                public bool ShouldSerializedesc()
                {
                    if (string.IsNullOrEmpty(this.desc))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                public string isconcesstional { get; set; }
                public string uqc { get; set; }
                /// <summary>
                /// uqc is conditional only under the "99" prefix; any other prefix writes it
                /// unconditionally.
                /// </summary>
                public bool ShouldSerializeuqc()
                {
                    if (hsn_sc.StartsWith("99"))
                    {
                        if (string.IsNullOrEmpty(this.uqc))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }

                public double qty { get; set; }
                /// <summary>
                /// qty above 0 is required only for "99"-prefixed codes. For example, "9954" with
                /// qty 3 writes 3, and with qty 0 writes nothing.
                /// </summary>
                public bool ShouldSerializeqty()
                {
                    if (hsn_sc.StartsWith("99"))
                    {
                        if (qty > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    }
                    else {
                        return true;
                    }
                }
                public double txval { get; set; }
                public double rt { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// liab_id and trancd are ints, always written and 0 when unset. trandate appears only when
        /// non-empty. cgst and sgst have no attribute, so under default settings an unset one is
        /// written as null.
        /// </summary>
        public class TaxPay
        {
            public int liab_id { get; set; }
            public int trancd { get; set; }
            public string trandate { get; set; }
            /// <summary>
            /// Both null and the empty string drop trandate, so the serialized entry never carries
            /// an empty date.
            /// </summary>
            public bool ShouldSerializetrandate()
            {
                if (string.IsNullOrEmpty(this.trandate))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// Six-number breakdown written in full for each assigned cgst or sgst. tot is stored,
            /// not computed from the other five.
            /// </summary>
            public class GST
            {
                public double tx { get; set; }
                public double intr { get; set; }
                public double pen { get; set; }
                public double fee { get; set; }
                public double oth { get; set; }
                public double tot { get; set; }
            }
            public GST cgst { get; set; }
            public GST sgst { get; set; }
        }

        /// <summary>
        /// Root-level section type; its only member, pd_by_cash, has no attribute and is written as
        /// null under default settings when unset.
        /// </summary>
        public class TaxPaid
        {
            public List<PaidByCash> pd_by_cash { get; set; }

            /// <summary>
            /// Like TaxPay, but it adds a debit_id string and names its amount objects camt and
            /// samt instead of cgst and sgst. Those names become the JSON keys.
            /// </summary>
            public class PaidByCash
            {
                public string debit_id { get; set; }
                public int liab_id { get; set; }
                public int trancd { get; set; }
                public string trandate { get; set; }
                /// <summary>
                /// Same rule as TaxPay.trandate: null or "" leaves the key out.
                /// </summary>
                public bool ShouldSerializetrandate()
                {
                    if (string.IsNullOrEmpty(this.trandate))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// Same six members as TaxPay.GST but a separate type, so instances cannot be
                /// assigned across the two classes without copying.
                /// </summary>
                public class GST
                {
                    public double tx { get; set; }
                    public double intr { get; set; }
                    public double pen { get; set; }
                    public double fee { get; set; }
                    public double oth { get; set; }
                    public double tot { get; set; }
                }
                public GST camt { get; set; }
                public GST samt { get; set; }
            }
        }

        /// <summary>
        /// Uses tran_cd with an underscore, unlike trancd in TaxPay. Because property names are the
        /// JSON keys, this spelling difference is what gets written.
        /// </summary>
        public class Offset
        {
            public int tran_cd { get; set; }

            /// <summary>
            /// Narrower than the other GST types: it has no pen or oth. tot is again a stored
            /// value, not a sum.
            /// </summary>
            public class GST
            {
                public double tx { get; set; }
                public double intr { get; set; }
                public double fee { get; set; }
                public double tot { get; set; }
            }

            public GST cgst { get; set; }
            public GST sgst { get; set; }
        }
    }


}
