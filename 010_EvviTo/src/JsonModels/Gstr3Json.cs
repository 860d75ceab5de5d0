/*
 * Maps one Gstr3 JSON document onto nested classes that Newtonsoft.Json reads and writes, using
 * each C# property name unchanged as the JSON key. The root carries gstin and ret_period plus nine
 * optional sections (tod, osup, isup, ttxl, tcs_cr, tds_cr, itc_cr, tpm, rf_clm), and each section
 * is omitted from output when null. No member inside a section is marked to ignore nulls. Under
 * default settings, any unset nested object, list or string is written as JSON null, and every
 * double is written even at 0. Several sections wrap a list in an object whose property repeats a
 * parent key, so the JSON nests one level deeper than the class names suggest.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr3Json
    {
        /// <summary>
        /// gstin and ret_period are not marked to ignore nulls, so both keys are always present in
        /// the output, as null when unset.
        /// </summary>
        public string gstin { get; set; }
        public string ret_period { get; set; }
        /// <summary>
        /// tod is skipped when null. A section that is set but empty still appears with all its
        /// doubles at 0: a new Tod() writes gr_to, exp_to, nil_to, non_to and net_to, each as 0.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Tod tod { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Osup osup { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Isup isup { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Ttxl ttxl { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TcsCr tcs_cr { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TdsCr tds_cr { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ItcCr itc_cr { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Tpm tpm { get; set; }
        /// <summary>
        /// The property is named rf_clm while its type is Ref_clm. The JSON key comes from the
        /// property, so the document uses "rf_clm".
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Ref_clm rf_clm { get; set; }
        public class Tod
        {
            public double gr_to { get; set; }
            public double exp_to { get; set; }
            public double nil_to { get; set; }
            public double non_to { get; set; }
            public double net_to { get; set; }
        }
        /// <summary>
        /// Osup groups seven parts: inter, intra, inter_c and intra_c, each an object wrapping one
        /// list; exp and ttxliab, which also wrap lists; and revsup, which is a list directly. None
        /// of them ignores nulls. An Osup with only inter set therefore still writes the other six
        /// keys as null.
        /// </summary>
        public class Osup
        {
            public Inter inter { get; set; }
            public Intra intra { get; set; }
            public InterC inter_c { get; set; }
            public IntraC intra_c { get; set; }
            public Exp exp { get; set; }
            public List<Revsup> revsup { get; set; }
            public Ttxliab ttxliab { get; set; }
            public class Inter
            {
                /// <summary>
                /// The list key is in_det, not the class name Inter_Det, so entries sit at
                /// osup.inter.in_det[...] in the JSON.
                /// </summary>
                public List<Inter_Det> in_det { get; set; }
                public class Inter_Det
                {
                    /// <summary>
                    /// String and string are the same type; the capital form changes nothing in
                    /// serialization.
                    /// </summary>
                    public String ty { get; set; }
                    public String state_cd { get; set; }
                    public double tx_r { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double cess { get; set; }
                }
            }
            /// <summary>
            /// Intra entries carry camt and samt instead of iamt and have no state_cd, which sets
            /// them apart from Inter entries.
            /// </summary>
            public class Intra
            {
                public List<Intra_Det> intra_det { get; set; }
                public class Intra_Det
                {
                    public String ty { get; set; }
                    public double tx_r { get; set; }
                    public double camt { get; set; }
                    public double txval { get; set; }
                    public double samt { get; set; }
                    public double cess { get; set; }
                }
            }
            /// <summary>
            /// InterC and IntraC repeat the shapes of Inter and Intra under the keys inter_c and
            /// intra_c, with list keys interc_det and intrac_det.
            /// </summary>
            public class InterC
            {
                public List<Interc_Det> interc_det { get; set; }
                public class Interc_Det
                {
                    public String ty { get; set; }
                    public String state_cd { get; set; }
                    public double tx_r { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double cess { get; set; }
                }
            }
            public class IntraC
            {
                public List<Intrac_Det> intrac_det { get; set; }
                public class Intrac_Det
                {
                    public String ty { get; set; }
                    public double tx_r { get; set; }
                    public double txval { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double cess { get; set; }
                }
            }
            /// <summary>
            /// Exp_Det is the only detail in Osup that holds iamt, camt and samt together, plus a
            /// string ex_tp next to its amounts.
            /// </summary>
            public class Exp
            {
                public List<Exp_Det> exp_det { get; set; }
                public class Exp_Det
                {
                    public String ty { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public string ex_tp { get; set; }
                    public double cess { get; set; }
                }
            }
            /// <summary>
            /// Each revsup entry groups its dt list under one state_cd. The dt entries use csamt
            /// where the other Osup details use cess.
            /// </summary>
            public class Revsup
            {
                public String state_cd { get; set; }
                public List<Dt> dt { get; set; }
                public class Dt
                {
                    public String ty { get; set; }
                    public string docty { get; set; }
                    public double val { get; set; }
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }
            }
            /// <summary>
            /// Here the list key is tottx_det while the wrapping property is ttxliab, so entries
            /// sit at osup.ttxliab.tottx_det[...].
            /// </summary>
            public class Ttxliab
            {
                public List<Tottx_Det> tottx_det { get; set; }
                public class Tottx_Det
                {
                    public String ty { get; set; }
                    public String mon { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double cess { get; set; }
                }
            }
        }
        /// <summary>
        /// Isup follows the layout of Osup with different class names. Inter2 and Intra2 wrap lists
        /// whose keys repeat the wrapper's own key, so the paths are isup.inter.inter[...] and
        /// isup.intra.intra[...]. The nested Inter and Intra here are separate types from
        /// Osup.Inter and Osup.Intra.
        /// </summary>
        public class Isup
        {
            public Inter2 inter { get; set; }
            public Intra2 intra { get; set; }
            public Imp imp { get; set; }
            /// <summary>
            /// The property revrec has type RevInv, whose list key dt matches Osup.Revsup. Its
            /// entries add tc_i, tc_c, tc_s and tc_cs, so the two entry types cannot be swapped.
            /// </summary>
            public List<RevInv> revrec { get; set; }
            public TxLiab tx_liab { get; set; }
            public ItcRev itc_rev { get; set; }
            public JbWrk jb_wrk { get; set; }
            public class Inter2
            {
                public List<Inter> inter { get; set; }
                public class Inter
                {
                    public String ty { get; set; }
                    public String state_cd { get; set; }
                    public double txrt { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double itc_i { get; set; }
                    public double cess { get; set; }
                    public double itc_cs { get; set; }
                }
            }
            public class Intra2
            {
                public List<Intra> intra { get; set; }
                public class Intra
                {
                    public String ty { get; set; }
                    public double txrt { get; set; }
                    public double txval { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double itc_c { get; set; }
                    public double itc_s { get; set; }
                    public double cess { get; set; }
                    public double itc_cs { get; set; }
                }
            }
            /// <summary>
            /// Imp entries use aval where the other details use txval, and pair iamt with itc_i and
            /// csamt with itc_cs.
            /// </summary>
            public class Imp
            {
                public List<ImpDet> imp_det { get; set; }
                public class ImpDet
                {
                    public String ty { get; set; }
                    public double aval { get; set; }
                    public double iamt { get; set; }
                    public double itc_i { get; set; }
                    public double csamt { get; set; }
                    public double itc_cs { get; set; }
                }
            }
            public class RevInv
            {
                public String state_cd { get; set; }
                public List<Rev_Inv> dt { get; set; }
                public class Rev_Inv
                {
                    public String ty { get; set; }
                    public string docty { get; set; }
                    public double val { get; set; }
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double csamt { get; set; }
                    public double samt { get; set; }
                    public double tc_i { get; set; }
                    public double tc_c { get; set; }
                    public double tc_s { get; set; }
                    public double tc_cs { get; set; }
                }
            }
            public class TxLiab
            {
                public List<TxliabDet> txliab_det { get; set; }
                public class TxliabDet
                {
                    public String ty { get; set; }
                    public String mon { get; set; }
                    public double txval { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double iamt { get; set; }
                    public double csamt { get; set; }
                }
            }
            /// <summary>
            /// Each ItcRvsl amount sits beside an i-prefixed double: iamt with iigst, camt with
            /// icgst, csamt with icess and samt with isgst. They are independent fields, and
            /// nothing here derives one from the other.
            /// </summary>
            public class ItcRev
            {
                public List<ItcRvsl> itc_rvsl { get; set; }
                public class ItcRvsl
                {
                    public String ty { get; set; }
                    public string docty { get; set; }
                    public double val { get; set; }
                    public double iamt { get; set; }
                    public double iigst { get; set; }
                    public double camt { get; set; }
                    public double icgst { get; set; }
                    public double csamt { get; set; }
                    public double icess { get; set; }
                    public double samt { get; set; }
                    public double isgst { get; set; }
                }
            }
            /// <summary>
            /// Each job_det entry has a desc string and four amounts, each followed by its *_int
            /// counterpart, for example iamt then i_int.
            /// </summary>
            public class JbWrk
            {
                public List<JobDet> job_det { get; set; }
                public class JobDet
                {
                    public String desc { get; set; }
                    public double iamt { get; set; }
                    public double i_int { get; set; }
                    public double camt { get; set; }
                    public double c_int { get; set; }
                    public double samt { get; set; }
                    public double s_int { get; set; }
                    public double csamt { get; set; }
                    public double cs_int { get; set; }
                }
            }
        }
        /// <summary>
        /// TtltxDet has exactly the members of Isup.TxLiab.TxliabDet, in the same order, yet the
        /// two remain separate types. It differs from Osup's Tottx_Det only by using csamt instead
        /// of cess.
        /// </summary>
        public class Ttxl
        {
            public List<TtltxDet> ttltx_det { get; set; }
            public class TtltxDet
            {
                public String ty { get; set; }
                public String mon { get; set; }
                public double txval { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double iamt { get; set; }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// ItcCr, TcsCr and TdsCr share the rate and amount pairs irt/itx, crt/ctx, srt/stx and
        /// csrt/cstx. They differ in the key field (ty, gstin_ec or gstin) and in their list keys.
        /// </summary>
        public class ItcCr
        {
            public List<ItcDet> itc_det { get; set; }
            public class ItcDet
            {
                public String ty { get; set; }
                public double irt { get; set; }
                public double itx { get; set; }
                public double crt { get; set; }
                public double ctx { get; set; }
                public double srt { get; set; }
                public double stx { get; set; }
                public double csrt { get; set; }
                public double cstx { get; set; }
            }
        }

        /// <summary>
        /// The list key is tcs_det, giving tcs_cr.tcs_det[...] in the JSON.
        /// </summary>
        public class TcsCr
        {
            public List<TcsDet> tcs_det { get; set; }
            public class TcsDet
            {
                public String gstin_ec { get; set; }
                public double irt { get; set; }
                public double itx { get; set; }
                public double crt { get; set; }
                public double ctx { get; set; }
                public double srt { get; set; }
                public double stx { get; set; }
                public double csrt { get; set; }
                public double cstx { get; set; }
            }
        }
        public class TdsCr
        {
            /// <summary>
            /// The list property is named tds_cr, the same name as the root property that holds
            /// this object. The JSON therefore reads tds_cr.tds_cr[...], whereas the other credit
            /// sections use *_det keys.
            /// </summary>
            public List<TdsDet> tds_cr { get; set; }
            public class TdsDet
            {
                public string gstin { get; set; }
                public double irt { get; set; }
                public double itx { get; set; }
                public double crt { get; set; }
                public double ctx { get; set; }
                public double srt { get; set; }
                public double stx { get; set; }
                public double csrt { get; set; }
                public double cstx { get; set; }
            }
        }
        /// <summary>
        /// Tpm has two fixed parts, tx_pb_a and tx_pb_b. Each holds totals plus a pdcash list, and
        /// tx_pb_a also has a pdcr list.
        /// </summary>
        public class Tpm
        {
            public TxPbA tx_pb_a { get; set; }
            public TxPbB tx_pb_b { get; set; }
            /// <summary>
            /// i_py, c_py, s_py and cs_py are single totals. The pdcash and pdcr lists hold entries
            /// keyed by debitno.
            /// </summary>
            public class TxPbA
            {
                public double i_py { get; set; }
                public double c_py { get; set; }
                public double s_py { get; set; }
                public double cs_py { get; set; }
                public List<Pdcash> pdcash { get; set; }
                public List<Pdcr> pdcr { get; set; }
                public class Pdcash
                {
                    public string debitno { get; set; }
                    public double ipd { get; set; }
                    public double cpd { get; set; }
                    public double spd { get; set; }
                    public double cspd { get; set; }
                }
                /// <summary>
                /// Each Pdcr entry lists eight amounts per debitno: three i_ fields, two c_ fields,
                /// two s_ fields and one cs_ field. Each has its own name, so a new one has to be
                /// added here by name.
                /// </summary>
                public class Pdcr
                {
                    public string debitno { get; set; }
                    public double i_pdi { get; set; }
                    public double i_pdc { get; set; }
                    public double i_ds { get; set; }
                    public double c_pdi { get; set; }
                    public double c_pdc { get; set; }
                    public double s_pdi { get; set; }
                    public double s_pds { get; set; }
                    public double cs_pdcs { get; set; }
                }
            }
            /// <summary>
            /// TxPbB holds twelve totals, one for each pairing of a prefix (i, c, s, cs) with a
            /// suffix (int, lfee, ors). Pdcash2 repeats that same four-by-three grid per debitno
            /// with a pd prefix, so i_int matches i_pdint and cs_ors matches cs_pdors.
            /// </summary>
            public class TxPbB
            {
                public double i_int { get; set; }
                public double c_int { get; set; }
                public double s_int { get; set; }
                public double cs_int { get; set; }
                public double i_lfee { get; set; }
                public double c_lfee { get; set; }
                public double s_lfee { get; set; }
                public double cs_lfee { get; set; }
                public double i_ors { get; set; }
                public double c_ors { get; set; }
                public double s_ors { get; set; }
                public double cs_ors { get; set; }
                public List<Pdcash2> pdcash { get; set; }
                /// <summary>
                /// Pdcash2 is a different type from TxPbA.Pdcash, although both sit under the JSON
                /// key pdcash. The pdcash entries of the two parts therefore carry different
                /// fields.
                /// </summary>
                public class Pdcash2
                {
                    public string debitno { get; set; }
                    public double i_pdint { get; set; }
                    public double c_pdint { get; set; }
                    public double s_pdint { get; set; }
                    public double cs_pdint { get; set; }
                    public double i_pdlfee { get; set; }
                    public double c_pdlfee { get; set; }
                    public double s_pdlfee { get; set; }
                    public double cs_pdlfee { get; set; }
                    public double i_pdors { get; set; }
                    public double c_pdors { get; set; }
                    public double s_pdors { get; set; }
                    public double cs_pdors { get; set; }
                }
            }
        }
        /// <summary>
        /// Ref_clm repeats gstin and ret_period from the root as separate properties, and nothing
        /// here keeps the two copies equal. Its details sit one level down under refclm, giving
        /// paths such as rf_clm.refclm.igrfclm.tax.
        /// </summary>
        public class Ref_clm
        {
            public string gstin { get; set; }
            public string ret_period { get; set; }
            public Refclm refclm { get; set; }
            public class Refclm
            {
                public string bankacc { get; set; }
                public string debitno { get; set; }
                /// <summary>
                /// The four claim slots share one RefundClaimDet type, and any slot left null is
                /// written as JSON null under default settings.
                /// </summary>
                public RefundClaimDet igrfclm { get; set; }
                public RefundClaimDet cgrfclm { get; set; }
                public RefundClaimDet sgrfclm { get; set; }
                public RefundClaimDet csrfclm { get; set; }
            }
            public class RefundClaimDet
            {
                public double tax { get; set; }
                public double pen { get; set; }
                public double @int { get; set; }
                public double fee { get; set; }
                public double oth { get; set; }
            }
        }
    }
}
