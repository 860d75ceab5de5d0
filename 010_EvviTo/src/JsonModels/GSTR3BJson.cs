/*
 * Describes a nested JSON document for Newtonsoft.Json, with GSTR3BJson as the root and every
 * section type nested inside it. Within these classes, two things decide what is written:
 * NullValueHandling.Ignore drops null objects and lists, and ShouldSerialize methods drop empty
 * strings or, for ltfee_details, the whole property. Numeric amounts and ids are non-nullable, so
 * they are always written, as 0 when never set. Tx_Py, pdCash, pdItc and pdNLS appear both at the
 * root and inside TxPmt, so the same shape can be carried in either place.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class GSTR3BJson
    {
        public string gstin { get; set; }
        /// <summary>
        /// Newtonsoft calls ShouldSerializegstin by name before writing gstin. Null and "" both
        /// return false, so the key is left out instead of being written as null or an empty
        /// string. Reading JSON is not affected.
        /// </summary>
        public bool ShouldSerializegstin() { if (!string.IsNullOrEmpty(this.gstin)) { return true; } return false; }

        public string ret_period { get; set; }
        /// <summary>
        /// Uses the same null-or-empty rule as gstin, so an unset ret_period is left out of the
        /// output.
        /// </summary>
        public bool ShouldSerializeret_period() { if (!string.IsNullOrEmpty(this.ret_period)) { return true; } return false; }

        public string isnil { get; set; }
        public bool ShouldSerializeisnil() { if (!string.IsNullOrEmpty(this.isnil)) { return true; } return false; }

        /// <summary>
        /// Each section below is a reference type marked NullValueHandling.Ignore, so leaving it
        /// null omits the whole key. An instance whose amounts are all zero is still written in
        /// full.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SupDetails sup_details { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InterSup inter_sup { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public EcomDetails eco_dtls { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ItcElg itc_elg { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InwardSup inward_sup { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]

        public IntrLtfee intr_ltfee { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TxPmt tx_pmt { get; set; }


        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<pdCash> pdcash { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public pdItc pditc { get; set; }

        /// <summary>
        /// Root-level tx_py reuses TxPmt.Tx_Py, so changing that nested class alters both this list
        /// and TxPmt.tx_py.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TxPmt.Tx_Py> tx_py { get; set; }

        /// <summary>
        /// The element type belongs to Gstr3BPastLiabilityJson, so this list follows whatever shape
        /// that class defines.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Gstr3BPastLiabilityJson.LiabilityBreakupDetail> liab_breakup { get; set; }

        /// <summary>
        /// obnevio_pay and nettaxpay are separate properties with different element types;
        /// Net_TaxPay always carries fee on every head, while ObneVioPay drops fee for cess and
        /// igst.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Net_TaxPay> obnevio_pay { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ObneVioPay> nettaxpay { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<pdNLS> pdnls { get; set; }

        public class SupDetails
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OsupDet osup_det { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OsupZero osup_zero { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OsupNilExmp osup_nil_exmp { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public IsupRev isup_rev { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OsupNongst osup_nongst { get; set; }

            /// <summary>
            /// OsupDet and IsupRev have identical fields but are separate types, so values move
            /// between them only by copying each field.
            /// </summary>
            public class OsupDet
            {
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }

            /// <summary>
            /// Only txval, iamt and csamt exist here. Under default settings, camt or samt sent
            /// under osup_zero are silently dropped when the JSON is read.
            /// </summary>
            public class OsupZero
            {
                public double txval { get; set; }
                public double iamt { get; set; }
                public double csamt { get; set; }
            }

            /// <summary>
            /// OsupNilExmp and OsupNongst hold only txval, which is written as 0 when unset.
            /// </summary>
            public class OsupNilExmp
            {
                public double txval { get; set; }
            }

            public class IsupRev
            {
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }

            public class OsupNongst
            {
                public double txval { get; set; }
            }
        }

        public class InterSup
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InterStateDetail> unreg_details { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InterStateDetail> comp_details { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InterStateDetail> uin_details { get; set; }

            /// <summary>
            /// unreg_details, comp_details and uin_details all share this type. pos is kept as a
            /// plain string and passed through as given.
            /// </summary>
            public class InterStateDetail
            {
                public string pos { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
            }
        }

        public class EcomDetails
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public EcomSupply eco_sup { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public EcomRegSupply eco_reg_sup { get; set; }

            public class EcomSupply
            {
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }

            public class EcomRegSupply
            {
                public double txval { get; set; }
            }
        }

        public class ItcElg
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ItcDetails> itc_avl { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ItcDetails> itc_rev { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ItcNet itc_net { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ItcDetails> itc_inelg { get; set; }

            /// <summary>
            /// itc_avl, itc_rev and itc_inelg all use this one element type. ty tells entries apart
            /// within a list, and nothing here checks its value.
            /// </summary>
            public class ItcDetails
            {
                public string ty { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }

            /// <summary>
            /// ItcNet is a single object, not a list, and has no ty field.
            /// </summary>
            public class ItcNet
            {
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }

        public class InwardSup
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<IsupDetail> isup_details { get; set; }

            /// <summary>
            /// ty has no ShouldSerialize method, so a null ty is written as null unless serializer
            /// settings drop nulls.
            /// </summary>
            public class IsupDetail
            {
                public string ty { get; set; }
                public double inter { get; set; }
                public double intra { get; set; }
            }
        }

        public class IntrLtfee
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public IntrDetails intr_details { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public LtfeeDetails ltfee_details { get; set; }

            /// <summary>
            /// This always returns false, so ltfee_details is never written, even when set, though
            /// it is still filled when JSON is read. Only intr_details reaches the output.
            /// </summary>
            public bool ShouldSerializeltfee_details() { return false; }

            public class IntrDetails
            {
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }

            public class LtfeeDetails
            {
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }

        public class TxPmt
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Tx_Py> tx_py { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Tx_Py> adjnegliab { get; set; }

            /// <summary>
            /// TxPmt.obnevio_pay holds Tx_Py elements, while the root obnevio_pay holds Net_TaxPay
            /// elements.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Tx_Py> obnevio_pay { get; set; }
            /// <summary>
            /// pdCash and pdItc differ in case from the root's pdcash and pditc. Newtonsoft writes
            /// names as declared, so the output keys differ, while its default reading also matches
            /// keys case-insensitively.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<pdCash> pdCash { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public pdItc pdItc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<pdNLS> pdnls { get; set; }

            /// <summary>
            /// liab_ldg_id and trans_typ are ints with no ignore rule, so they are written as 0
            /// when unset.
            /// </summary>
            public class Tx_Py
            {
                public int liab_ldg_id { get; set; }
                public int trans_typ { get; set; }
                /// <summary>
                /// Unlike tran_desc in pdNLS and ObneVioPay, this has no ShouldSerialize method, so
                /// a null value is written as null.
                /// </summary>
                public string tran_desc { get; set; }

                /// <summary>
                /// Sgst, Igst, Cgst and Cess are capitalised here, while ObneVioPay and Net_TaxPay
                /// use lower case, so the two families produce different keys.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GST Sgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GST Igst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GST Cgst { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public GST Cess { get; set; }

                public class GST
                {
                    public double intr { get; set; }
                    public double tx { get; set; }
                    public double fee { get; set; }
                }
            }
        }

        /// <summary>
        /// pdCash has pd and intrpd fields for all four prefixes but lfeepd fields for c and s
        /// only. Every amount is written, whether zero or not.
        /// </summary>
        public class pdCash
        {
            public int liab_ldg_id { get; set; }
            public int trans_typ { get; set; }
            public double ipd { get; set; }
            public double cpd { get; set; }
            public double spd { get; set; }
            public double cspd { get; set; }
            public double i_intrpd { get; set; }
            public double c_intrpd { get; set; }
            public double s_intrpd { get; set; }
            public double cs_intrpd { get; set; }
            public double c_lfeepd { get; set; }
            public double s_lfeepd { get; set; }

        }

        /// <summary>
        /// pdItc is a single object both at the root and in TxPmt, unlike pdCash and pdNLS, which
        /// are lists. All eight of its amount fields are always written.
        /// </summary>
        public class pdItc
        {
            public int liab_ldg_id { get; set; }
            public int trans_typ { get; set; }
            public double i_pdi { get; set; }
            public double i_pdc { get; set; }
            public double i_pds { get; set; }

            public double c_pdi { get; set; }
            public double c_pdc { get; set; }
            public double s_pdi { get; set; }
            public double s_pds { get; set; }
            public double cs_pdcs { get; set; }
        }


        public class pdNLS
        {
            public int liab_ldg_id { get; set; }
            public int trans_typ { get; set; }

            public string tran_desc { get; set; }
            /// <summary>
            /// tran_desc is left out when null or empty, matching the root-level string properties.
            /// </summary>
            public bool ShouldSerializetran_desc() { if (!string.IsNullOrEmpty(this.tran_desc)) { return true; } return false; }


            public double ipd { get; set; }
            public double cpd { get; set; }
            public double spd { get; set; }
            public double cspd { get; set; }
        }
        /// <summary>
        /// ObneVioPay.GST and GSTWithoutFee are their own nested types, distinct from Tx_Py.GST and
        /// Net_TaxPay.GST even where the fields match.
        /// </summary>
        public class ObneVioPay
        {
            public int trans_typ { get; set; }

            public string trans_desc { get; set; }
            /// <summary>
            /// ObneVioPay carries both trans_desc and tran_desc; each is written only when
            /// non-empty, so one, both or neither may appear.
            /// </summary>
            public bool ShouldSerializetrans_desc() { if (!string.IsNullOrEmpty(this.trans_desc)) { return true; } return false; }

            public string tran_desc { get; set; }
            public bool ShouldSerializetran_desc() { if (!string.IsNullOrEmpty(this.tran_desc)) { return true; } return false; }


            public int liab_ldg_id { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST sgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTWithoutFee cess { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GSTWithoutFee igst { get; set; }

            public class GST
            {
              public double intr { get; set; }
              public double tx { get; set; }
              public double fee { get; set; }
            }

            public class GSTWithoutFee
            {
                public double intr { get; set; }
                public double tx { get; set; }
            }
        }
        /// <summary>
        /// Net_TaxPay has no ShouldSerialize for tran_desc, so a null description is written as
        /// null unless serializer settings say otherwise.
        /// </summary>
        public class Net_TaxPay
        {
            public int liab_ldg_id { get; set; }
            public int trans_typ { get; set; }
            public string tran_desc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST sgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST igst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cgst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public GST cess { get; set; }

            public class GST
            {
                public double intr { get; set; }
                public double tx { get; set; }
                public double fee { get; set; }
            }

        }

    }
}
