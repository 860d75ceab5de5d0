/*
 * Describes the shape of the Gstr1Json payload as nested classes that Newtonsoft.Json reads and
 * writes by reflection. The root holds header values and one property per section. Each section is
 * a list or a single wrapper, and its rows nest item lists and per-item detail objects. Which keys
 * appear in written JSON is decided field by field: NullValueHandling.Ignore drops null sections,
 * and ShouldSerialize methods drop empty strings and fields that are only received. Most remaining
 * conditional fields defer to APITools checks on the row's flag, on a date or on sibling amounts.
 * None of these methods affects reading, so every property can still be filled by deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.API;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object of the payload. Json.NET pairs each ShouldSerialize method with a property by
    /// appending the exact property name, so renaming a property without renaming its method
    /// silently makes that property unconditional. The header strings gstin and fp carry no
    /// condition in this class. Every section property is a reference type, so a section can be
    /// left out of the output entirely by leaving it null.
    /// </summary>
    public class Gstr1Json
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        /// <summary>
        /// gt and cur_gt are doubles with no ShouldSerialize method, so this class places no
        /// condition on them. An unassigned value is simply 0 and is written as 0.
        /// </summary>
        public double gt { get; set; }
        public double cur_gt { get; set; }
        /// <summary>
        /// version, hash and mode are written only when they hold at least one character.
        /// string.IsNullOrEmpty treats null and empty the same, so both are dropped alike. Reading
        /// is unaffected, so a value received in JSON still lands in the property.
        /// </summary>
        public string version { get; set; }
        public bool ShouldSerializeversion() { if (string.IsNullOrEmpty(version)) { return false; } else return true;  }
        public string hash { get; set; }
        public bool ShouldSerializehash() { if (string.IsNullOrEmpty(hash)) { return false; } else return true; }
        public string mode { get; set; }
        public bool ShouldSerializemode() { if (string.IsNullOrEmpty(mode)) { return false; } else return true; }
        /// <summary>
        /// NullValueHandling.Ignore drops a section's key only when the reference is null. An empty
        /// list is still written as an empty JSON array, so to keep a section out, set it to null
        /// rather than clearing it. A payload read without the key leaves the property null, and
        /// the same rule omits it again on a round trip.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<B2b> b2b { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<B2ba> b2ba { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<B2cl> b2cl { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<B2cla> b2cla { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<B2cs> b2cs { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<B2csa> b2csa { get; set; }
        /// <summary>
        /// nil, hsn, doc_issue, supeco, supecoa, ecom and ecoma are single wrapper objects rather
        /// than lists. Once a wrapper is non-null, its own fields and inner lists decide what
        /// appears inside it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Nil nil { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Exp> exp { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Expa> expa { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<At> at { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Ata> ata { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Txpd> txpd { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Txpda> txpda { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Hsn hsn { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Cdnr> cdnr { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Cdnra> cdnra { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Cdnur> cdnur { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<Cdnura> cdnura { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DocIssue doc_issue { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SupEcoDetail supeco { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SupEcoaDetail supecoa { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EcomDetail ecom { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EcomaDetail ecoma { get; set; }

        /// <summary>
        /// A group of rows keyed by ctin, which carries no condition. error_msg, error_cd and cfs
        /// return false from their ShouldSerialize methods, so they are dropped on every write.
        /// Json.NET still fills them when reading, so values that arrive in a response can be
        /// inspected without being echoed back. This receive-only pattern recurs in most classes
        /// below.
        /// </summary>
        public class B2b
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string ctin { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs() { return false; }

            /// <summary>
            /// inv has neither a ShouldSerialize method nor a NullValueHandling attribute. A null
            /// list is therefore handled by the null handling of whatever serializer is used, not
            /// dropped by this class.
            /// </summary>
            public List<Inv> inv { get; set; }

            /// <summary>
            /// One row inside a B2b group, with flag as the hinge. val, pos, rchrg, inv_typ and
            /// itms all ask APITools.CheckARPDFlag(flag), chksum asks APITools.CheckARFlag(flag),
            /// and etin passes flag to APITools.CheckNonEmpty. Changing flag can therefore strip
            /// most of the row's body from the written JSON while inum stays.
            /// </summary>
            public class Inv
            {
                /// <summary>
                /// flag is written only when non-empty. It is still passed to every APITools check
                /// below, even when it is null or empty.
                /// </summary>
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                /// <summary>
                /// chksum passes two gates in order. A null or empty chksum is dropped before
                /// APITools.CheckARFlag is consulted, and a non-empty one is written only if that
                /// check returns true for the current flag.
                /// </summary>
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { if (string.IsNullOrEmpty(chksum)) { return false; } else return APITools.CheckARFlag(flag) == true; }
                /// <summary>
                /// inum has no ShouldSerialize method, so it is the one row value this class never
                /// holds back. Example: when CheckARPDFlag returns false, val, pos, rchrg, inv_typ
                /// and itms all drop. The row then shrinks to inum plus whichever of flag, chksum,
                /// idt, diff_percent and etin pass their own checks.
                /// </summary>
                public string inum { get; set; }
                /// <summary>
                /// idt is a non-nullable DateTime, so a row built without setting it holds
                /// DateTime.MinValue. Whether it is written is left to APITools.CheckDate, which
                /// sees only the date and never the flag.
                /// </summary>
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                /// <summary>
                /// val, rchrg, inv_typ and itms make the same APITools.CheckARPDFlag(flag) call, so
                /// they appear or vanish together. Keep them on one check when editing, or a row
                /// could carry itms without val, or the reverse.
                /// </summary>
                public double val { get; set; }
                public bool ShouldSerializeval() { return APITools.CheckARPDFlag(flag) == true; }
                /// <summary>
                /// pos needs both a non-empty value and a true result from CheckARPDFlag. When pos
                /// is empty, &amp;&amp; stops at the first operand and the flag check is not made
                /// at all.
                /// </summary>
                public string pos { get; set; }
                public bool ShouldSerializepos() { if (!string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag) == true) { return true; } else return false; }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg() { return APITools.CheckARPDFlag(flag) == true; }
                /// <summary>
                /// diff_percent is a double and is 0 when unset. APITools.CheckDifferentialPercent
                /// decides from the number alone, independent of flag.
                /// </summary>
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
                /// <summary>
                /// etin is the only field in this row whose check takes both its own value and
                /// flag, through APITools.CheckNonEmpty(etin, flag).
                /// </summary>
                public string etin { get; set; }
                public bool ShouldSerializeetin() { return APITools.CheckNonEmpty(etin, flag) == true; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ() { return APITools.CheckARPDFlag(flag) == true; }
                /// <summary>
                /// updby, cflag, opd, srctyp, irn and irngendate all return false, so they are
                /// receive-only. A row read from JSON keeps them, and writing the same row drops
                /// them, so a read-modify-write cycle never sends them back.
                /// </summary>
                public string updby { get; set; }
                public bool ShouldSerializeupdby() { return false; }
                public string cflag { get; set; }
                public bool ShouldSerializecflag() { return false; }
                public string opd { get; set; }
                public bool ShouldSerializeopd() { return false; }
                public string srctyp { get; set; }
                public bool ShouldSerializesrctyp() { return false; }
                public string irn { get; set; }
                public bool ShouldSerializeirn() { return false; }
                public DateTime irngendate { get; set; }
                public bool ShouldSerializeirngendate() { return false; }

                /// <summary>
                /// itms follows CheckARPDFlag(flag) like val. When the check passes and the list is
                /// null, what is written depends on the serializer's null handling, because this
                /// property has no attribute.
                /// </summary>
                public List<Itm> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
                /// <summary>
                /// A numbered item wrapping one detail object. num carries no condition, and an
                /// unassigned num is 0.
                /// </summary>
                public class Itm
                {
                    public int num { get; set; }

                    public ItmDet itm_det { get; set; }

                    /// <summary>
                    /// Detail amounts whose presence depends on each other. iamt is checked through
                    /// CheckCgstSgstForIgst(camt, samt), while camt and samt are both checked
                    /// through CheckIgstForSgstCgst(iamt). Each check reads raw property values
                    /// rather than the other fields' decisions, so the order in which Json.NET
                    /// evaluates the properties does not matter. camt and samt make the identical
                    /// call on the same iamt, so they stand or fall together. rt, txval and csamt
                    /// carry no condition.
                    /// </summary>
                    public class ItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as B2b, with these differences: the row adds oinum and oidt and has no
        /// srctyp, irn or irngendate. Its row, item and detail classes are separate types, so a
        /// change to B2b's Inv, Itm or ItmDet does not reach them and must be repeated here.
        /// </summary>
        public class B2ba
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string ctin { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs() { return false; }
            public List<B2baInv> inv { get; set; }

            public class B2baInv
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { if (string.IsNullOrEmpty(chksum)) { return false; } else return APITools.CheckARFlag(flag) == true; }
                /// <summary>
                /// oinum and oidt follow CheckARPDFlag(flag) like val, whereas idt below goes
                /// through CheckDate. A row can therefore keep idt while its oidt is dropped, or
                /// the reverse.
                /// </summary>
                public string oinum { get; set; }
                public bool ShouldSerializeoinum() { return APITools.CheckARPDFlag(flag) == true; }
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt() { return APITools.CheckARPDFlag(flag) == true; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                public double val { get; set; }
                public bool ShouldSerializeval() { return APITools.CheckARPDFlag(flag) == true; }
                public string pos { get; set; }
                public bool ShouldSerializepos() { if (!string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag) == true) { return true; } else return false; }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg() { return APITools.CheckARPDFlag(flag) == true; }
                public string etin { get; set; }
                public bool ShouldSerializeetin() { return APITools.CheckNonEmpty(etin, flag) == true; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ() { return APITools.CheckARPDFlag(flag) == true; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
                /// <summary>
                /// updby, cflag and opd are receive-only as in B2b. This row has no irn fields to
                /// drop.
                /// </summary>
                public string updby { get; set; }
                public bool ShouldSerializeupdby() { return false; }
                public string cflag { get; set; }
                public bool ShouldSerializecflag() { return false; }
                public string opd { get; set; }
                public bool ShouldSerializeopd() { return false; }
                public List<B2baItm> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
                public class B2baItm
                {
                    public int num { get; set; }

                    public B2baItemDet itm_det { get; set; }

                    /// <summary>
                    /// Mirrors B2b's ItmDet. iamt hinges on the values of camt and samt, and camt
                    /// and samt both hinge on iamt. rt, txval and csamt are unconditional, as is
                    /// num on the wrapper above.
                    /// </summary>
                    public class B2baItemDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Groups rows by pos, which sits on the group here and carries no condition, unlike B2b,
        /// where pos is per row and gated. Rows in this section are gated by APITools.CheckDFlag
        /// instead of CheckARPDFlag, so for a given flag this section's behaviour follows
        /// CheckDFlag.
        /// </summary>
        public class B2cl
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string pos { get; set; }
            public List<Inv2> inv { get; set; }

            /// <summary>
            /// A row in a B2cl group. chksum and inv_typ are dropped on every write. val and itms
            /// stand together on CheckDFlag(flag). idt, etin and diff_percent keep the same checks
            /// as in B2b, and inum carries no condition.
            /// </summary>
            public class Inv2
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                public double val { get; set; }
                public bool ShouldSerializeval() { return APITools.CheckDFlag(flag) == true; }
                public string etin { get; set; }
                public bool ShouldSerializeetin() { return APITools.CheckNonEmpty(etin, flag) == true; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ() { return false; }
                public List<Itm2> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }
                public class Itm2
                {
                    public int num { get; set; }

                    public ItmDet2 itm_det { get; set; }

                    /// <summary>
                    /// Holds only rt, txval, iamt and csamt, with no ShouldSerialize methods.
                    /// Unlike B2b's ItmDet, no amount here depends on another.
                    /// </summary>
                    public class ItmDet2
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// B2cl plus oinum and oidt. Both follow CheckDFlag(flag), the same check as val and itms,
        /// so all four share one outcome.
        /// </summary>
        public class B2cla
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string pos { get; set; }
            public List<B2claInv> inv { get; set; }

            public class B2claInv
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }
                /// <summary>
                /// Unlike B2ba, where the same pair follows CheckARPDFlag, here oinum and oidt
                /// depend on CheckDFlag. A flag value can therefore treat the two sections
                /// differently.
                /// </summary>
                public string oinum { get; set; }
                public bool ShouldSerializeoinum() { return APITools.CheckDFlag(flag) == true; }
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt() { return APITools.CheckDFlag(flag) == true; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                public double val { get; set; }
                public bool ShouldSerializeval() { return APITools.CheckDFlag(flag) == true; }
                public string etin { get; set; }
                public bool ShouldSerializeetin() { return APITools.CheckNonEmpty(etin, flag) == true; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ() { return false; }
                public List<B2claItm> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }

                public class B2claItm
                {
                    public int num { get; set; }

                    public B2claItmDet itm_det { get; set; }

                    /// <summary>
                    /// Four values with no conditions, matching B2cl's ItmDet2 but declared as a
                    /// separate type.
                    /// </summary>
                    public class B2claItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// A flat row: the amounts sit directly on the row, not in an item list, so flag gates them
        /// itself. txval and csamt follow CheckDFlag(flag), while iamt, camt and samt use combined
        /// APITools methods that take flag together with the other amounts. sply_ty, typ, pos and
        /// rt carry no condition.
        /// </summary>
        public class B2cs
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string sply_ty { get; set; }
            public double txval { get; set; }
            public bool ShouldSerializetxval() { return APITools.CheckDFlag(flag) == true; }
            public string typ { get; set; }
            public string etin { get; set; }
            public bool ShouldSerializeetin() { return APITools.CheckNonEmpty(etin, flag) == true; }
            public string pos { get; set; }
            public double rt { get; set; }
            /// <summary>
            /// iamt is decided by CheckDFlagAndCgstSgstForIgst(flag, camt, samt), and camt and samt
            /// by CheckDFlagAndIgstForCgstAndSgst(flag, iamt). Only values are read, so evaluation
            /// order is irrelevant. Example: a row with camt 9, samt 9 and iamt 0 passes flag, 9, 9
            /// to the iamt check and flag, 0 to each of the other two.
            /// </summary>
            public double iamt { get; set; }
            public bool ShouldSerializeiamt() { return APITools.CheckDFlagAndCgstSgstForIgst(flag, camt, samt) == true; }
            public double camt { get; set; }
            public bool ShouldSerializecamt() { return APITools.CheckDFlagAndIgstForCgstAndSgst(flag, iamt) == true; }
            public double samt { get; set; }
            public bool ShouldSerializesamt() { return APITools.CheckDFlagAndIgstForCgstAndSgst(flag, iamt) == true; }
            public double csamt { get; set; }
            public bool ShouldSerializecsamt() { return APITools.CheckDFlag(flag) == true; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
        }

        /// <summary>
        /// Differs from B2cs in two ways: the amounts move into itms, gated as a whole by
        /// CheckDFlag(flag), and omon is added. There is no txval at row level; each B2csaItm
        /// carries its own.
        /// </summary>
        public class B2csa
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string sply_ty { get; set; }

            /// <summary>
            /// omon is written only when non-empty, with no APITools check involved.
            /// </summary>
            public string omon { get; set; }
            public bool ShouldSerializeomon() { if (string.IsNullOrEmpty(omon)) { return false; } else return true; }
            public string typ { get; set; }
            public string etin { get; set; }
            public bool ShouldSerializeetin() { return APITools.CheckNonEmpty(etin, flag) == true; }
            public string pos { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
            public List<B2csaItm> itms { get; set; }
            public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }
            /// <summary>
            /// Item amounts here use the plain cross checks with no flag argument. The parent's
            /// CheckDFlag on itms already decides whether any item is written at all.
            /// </summary>
            public class B2csaItm
            {
                public double txval { get; set; }
                public double rt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                public double camt { get; set; }
                public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double samt { get; set; }
                public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// A single wrapper whose own flag decides, through CheckDFlag, whether the inv list is
        /// written at all. flag is written only when non-empty, and chksum never is.
        /// </summary>
        public class Nil
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public List<Inv4> inv { get; set; }
            public bool ShouldSerializeinv() { return APITools.CheckDFlag(flag) == true; }
            /// <summary>
            /// Four plain values with no conditions. An unassigned double is written as 0.
            /// </summary>
            public class Inv4
            {
                public double nil_amt { get; set; }
                public double expt_amt { get; set; }
                public double ngsup_amt { get; set; }
                public string sply_ty { get; set; }
            }
        }

        /// <summary>
        /// Groups rows by exp_typ, which carries no condition. Rows here gate on CheckDFlag and
        /// never send diff_percent.
        /// </summary>
        public class Exp
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string exp_typ { get; set; }
            public List<Inv3> inv { get; set; }

            public class Inv3
            {
                /// <summary>
                /// chksum is dropped on every write here, unlike B2b, where a non-empty chksum can
                /// pass CheckARFlag and be written.
                /// </summary>
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                public double val { get; set; }
                public bool ShouldSerializeval() { return APITools.CheckDFlag(flag) == true; }
                /// <summary>
                /// sbpcode and sbnum use the same two-step test as B2b's chksum, but with
                /// CheckDFlag. A null or empty value is dropped first, so only a non-empty value
                /// reaches the flag check. Example: a null sbnum is dropped whatever flag holds.
                /// </summary>
                public string sbpcode { get; set; }
                public bool ShouldSerializesbpcode() { if (string.IsNullOrEmpty(sbpcode)) { return false; } else return APITools.CheckDFlag(flag) == true; }
                public string sbnum { get; set; }
                public bool ShouldSerializesbnum() { if (string.IsNullOrEmpty(sbnum)) { return false; } else return APITools.CheckDFlag(flag) == true; }
                /// <summary>
                /// sbdt, like idt, goes to APITools.CheckDate on its own. The two DateTimes are
                /// judged independently, so either can be dropped while the other remains.
                /// </summary>
                public DateTime sbdt { get; set; }
                public bool ShouldSerializesbdt() { return APITools.CheckDate(sbdt) == true; }
                /// <summary>
                /// diff_percent returns false here, as do srctyp, irn and irngendate below. In this
                /// section the percentage is never sent, even though most other sections pass it to
                /// CheckDifferentialPercent.
                /// </summary>
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return false; }
                public string srctyp { get; set; }
                public bool ShouldSerializesrctyp() { return false; }
                public string irn { get; set; }
                public bool ShouldSerializeirn() { return false; }
                public DateTime irngendate { get; set; }
                public bool ShouldSerializeirngendate() { return false; }

                public List<Itm4> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }
                /// <summary>
                /// Items here have no num and no detail wrapper. The four values sit directly on
                /// the item and carry no conditions.
                /// </summary>
                public class Itm4
                {
                    public double txval { get; set; }
                    public double rt { get; set; }
                    public double iamt { get; set; }
                    public double csamt { get; set; }
                }
            }
        }

        /// <summary>
        /// Mirrors Exp, with oinum and oidt added under CheckDFlag(flag) and without srctyp, irn
        /// and irngendate. Its row and item types are separate from Exp's, so a change to one does
        /// not reach the other.
        /// </summary>
        public class Expa
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string exp_typ { get; set; }
            public List<ExpaInv> inv { get; set; }

            public class ExpaInv
            {
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string oinum { get; set; }
                public bool ShouldSerializeoinum() { return APITools.CheckDFlag(flag) == true; }
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt() { return APITools.CheckDFlag(flag) == true; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                public double val { get; set; }
                public bool ShouldSerializeval() { return APITools.CheckDFlag(flag) == true; }
                public string sbpcode { get; set; }
                public bool ShouldSerializesbpcode() { if (string.IsNullOrEmpty(sbpcode)) { return false; } else return APITools.CheckDFlag(flag) == true; }
                public string sbnum { get; set; }
                public bool ShouldSerializesbnum() { if (string.IsNullOrEmpty(sbnum)) { return false; } else return APITools.CheckDFlag(flag) == true; }
                public DateTime sbdt { get; set; }
                public bool ShouldSerializesbdt() { return APITools.CheckDate(sbdt) == true; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return false; }
                public List<ExpaItm> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }
                public class ExpaItm
                {
                    public double txval { get; set; }
                    public double rt { get; set; }
                    public double iamt { get; set; }
                    public double csamt { get; set; }
                }
            }
        }

        /// <summary>
        /// flag and pos sit on the row, and the amounts sit in itms, which CheckDFlag(flag) gates
        /// as a whole. pos and sply_ty carry no condition.
        /// </summary>
        public class At
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
            public List<Itm6> itms { get; set; }
            public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }
            /// <summary>
            /// ad_amt takes the place that txval holds in other item details. ad_amt and rt carry
            /// no condition, and csamt is unconditional. iamt, camt and samt use the same flag-free
            /// cross checks as B2csaItm.
            /// </summary>
            public class Itm6
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                public double camt { get; set; }
                public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double samt { get; set; }
                public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// At plus omon, which is written only when non-empty. Otherwise the row and item checks
        /// match At's, in separate types.
        /// </summary>
        public class Ata
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string omon { get; set; }
            public bool ShouldSerializeomon() { if (string.IsNullOrEmpty(omon)) { return false; } else return true; }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
            public List<AtaItm> itms { get; set; }
            public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }
            public class AtaItm
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                public double camt { get; set; }
                public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double samt { get; set; }
                public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// A wrapper with three lists, data, hsn_b2b and hsn_b2c, all of the same Data type and
        /// each dropped when null. Unlike most wrappers, flag here gates nothing but itself: no
        /// list consults CheckDFlag.
        /// </summary>
        public class Hsn
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<Data> data { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<Data> hsn_b2b { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<Data> hsn_b2c { get; set; }

            /// <summary>
            /// One row, whose fp drives three other decisions. fp itself is dropped on write but
            /// read on input. Once fp passes the threshold test below, desc and val are dropped and
            /// rt is forced on. The test is written out three times, so any change to it must be
            /// made in all three methods.
            /// </summary>
            public class Data
            {
                public string fp { get; set; }
                public bool ShouldSerializefp() { return false; }
                public int num { get; set; }
                public string hsn_sc { get; set; }
                public bool ShouldSerializehsn_sc() { if (string.IsNullOrEmpty(hsn_sc)) { return false; } else return true; }
                public string desc { get; set; }
                /// <summary>
                /// desc is dropped when it is empty. Otherwise it is dropped when fp passes the
                /// threshold test. In every other case it is written, including when fp is null or
                /// empty.
                /// </summary>
                public bool ShouldSerializedesc()
                {
                    if (string.IsNullOrEmpty(desc))
                    {
                        return false;
                    }
                    if (!string.IsNullOrEmpty(fp))
                    {
                        // fp is split into its first two characters and the remainder, and
                        // Convert.ToInt16 parses each. The test passes when the first part exceeds
                        // 4 and the remainder equals 2021, or when the remainder exceeds 2021.
                        // Example: "042021" fails and desc is written; "052021" passes and desc is
                        // dropped; "012022" passes by the second branch. An fp shorter than two
                        // characters, non-digit text, or a number outside the Int16 range throws
                        // during serialization.
                        if ((Convert.ToInt16(fp.Substring(0, 2)) > 4 && Convert.ToInt16(fp.Substring(2)) == 2021) || Convert.ToInt16(fp.Substring(2)) > 2021)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                /// <summary>
                /// user_desc and uqc are written only when non-empty. They never depend on fp, so
                /// they stay in the output after desc drops out.
                /// </summary>
                public string user_desc { get; set; }
                public bool ShouldSerializeuser_desc() { if (string.IsNullOrEmpty(user_desc)) { return false; } else return true; }
                public string uqc { get; set; }
                public bool ShouldSerializeuqc() { if (string.IsNullOrEmpty(uqc)) { return false; } else return true; }
                /// <summary>
                /// qty carries no condition and is written as held, 0 when unset.
                /// </summary>
                public double qty { get; set; }
                public double val { get; set; }
                /// <summary>
                /// val uses the same threshold test as desc but without an emptiness check, because
                /// a double cannot be empty. It is written when fp is null or empty or fails the
                /// test, and dropped otherwise. Example: fp "052021" drops val, while "042021"
                /// keeps it even when it is 0.
                /// </summary>
                public bool ShouldSerializeval()
                {
                    if (!string.IsNullOrEmpty(fp))
                    {
                        if ((Convert.ToInt16(fp.Substring(0, 2)) > 4 && Convert.ToInt16(fp.Substring(2)) == 2021) || Convert.ToInt16(fp.Substring(2)) > 2021)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                /// <summary>
                /// txval, iamt, camt, samt and csamt have no ShouldSerialize methods here and no
                /// cross checks, so this class writes all five on every row.
                /// </summary>
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                /// <summary>
                /// rt works in reverse of desc and val, with an extra path: it is written when
                /// above zero, or when fp passes the threshold test even if rt is 0. Example: rt 0
                /// with fp "042021" is dropped, rt 0 with fp "052021" is written, and rt 5 is
                /// written for any fp. Because || stops at rt &gt; 0, fp is parsed here only when
                /// rt is not positive.
                /// </summary>
                public double rt { get; set; }
                public bool ShouldSerializert() { if (rt > 0 || (!string.IsNullOrEmpty(fp) && ((Convert.ToInt16(fp.Substring(0, 2)) > 4 && Convert.ToInt16(fp.Substring(2)) == 2021) || Convert.ToInt16(fp.Substring(2)) > 2021))) { return true; } return false; }
            }
        }



        /// <summary>
        /// Same structure and checks as At: the row-level flag gates itms through CheckDFlag, and
        /// items use ad_amt with the flag-free cross checks. It is a separate type, so changes to
        /// At are not shared.
        /// </summary>
        public class Txpd
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
            public List<Itm5> itms { get; set; }
            public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }
            public class Itm5
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                public double camt { get; set; }
                public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double samt { get; set; }
                public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Txpd plus omon, which is written only when non-empty. It mirrors Ata in its own types.
        /// </summary>
        public class Txpda
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string omon { get; set; }
            public bool ShouldSerializeomon() { if (string.IsNullOrEmpty(omon)) { return false; } else return true; }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
            public List<TxpdaItm> itms { get; set; }
            public bool ShouldSerializeitms() { return APITools.CheckDFlag(flag) == true; }

            public class TxpdaItm
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                public double camt { get; set; }
                public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double samt { get; set; }
                public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Groups nt rows by ctin. nt is dropped when null, and cfs and the error fields are
        /// receive-only as in B2b.
        /// </summary>
        public class Cdnr
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string ctin { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<Nt> nt { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs() { return false; }

            /// <summary>
            /// One row. Most optional strings here are written whenever they are non-empty, with no
            /// check against flag. Only chksum and itms consult flag, through CheckARFlag and
            /// CheckARPDFlag respectively.
            /// </summary>
            public class Nt
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { if (string.IsNullOrEmpty(chksum)) { return false; } else return APITools.CheckARFlag(flag) == true; }
                public string ntty { get; set; }
                public bool ShouldSerializentty() { if (string.IsNullOrEmpty(ntty)) { return false; } else return true; }
                /// <summary>
                /// nt_num and nt_dt carry no condition here, so an unset nt_dt goes out as
                /// DateTime.MinValue. In Cdnra, by contrast, nt_num is written only when non-empty.
                /// </summary>
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                /// <summary>
                /// p_gst, inum and idt are receive-only: filled from JSON on read and dropped on
                /// write.
                /// </summary>
                public string p_gst { get; set; }
                public bool ShouldSerializep_gst() { return false; }
                public string inum { get; set; }
                public bool ShouldSerializeinum() { return false; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return false; }
                /// <summary>
                /// pos, rchrg, inv_typ and etin each depend only on being non-empty. etin is not
                /// passed with flag to CheckNonEmpty here, as it is in B2b's rows.
                /// </summary>
                public string pos { get; set; }
                public bool ShouldSerializepos() { if (string.IsNullOrEmpty(pos)) { return false; } else return true; }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg() { if (string.IsNullOrEmpty(rchrg)) { return false; } else return true; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ() { if (string.IsNullOrEmpty(inv_typ)) { return false; } else return true; }
                public string d_flag { get; set; }
                public bool ShouldSerialized_flag() { return false; }
                public string etin { get; set; }
                public bool ShouldSerializeetin() { if (string.IsNullOrEmpty(etin)) { return false; } else return true; }
                /// <summary>
                /// val has no ShouldSerialize method, so it is written whatever flag holds. In
                /// Cdnra the same field is gated by CheckARPDFlag.
                /// </summary>
                public double val { get; set; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
                /// <summary>
                /// cflag, opd, srctyp, irn, irngendate and updby are receive-only, as is d_flag
                /// above.
                /// </summary>
                public string cflag { get; set; }
                public bool ShouldSerializecflag() { return false; }
                public string opd { get; set; }
                public bool ShouldSerializeopd() { return false; }
                public string srctyp { get; set; }
                public bool ShouldSerializesrctyp() { return false; }
                public string irn { get; set; }
                public bool ShouldSerializeirn() { return false; }
                public DateTime irngendate { get; set; }
                public bool ShouldSerializeirngendate() { return false; }
                public string updby { get; set; }
                public bool ShouldSerializeupdby() { return false; }

                public List<Itm3> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
                public class Itm3
                {
                    public int num { get; set; }

                    public ItmDet3 itm_det { get; set; }

                    /// <summary>
                    /// Uses the same mutual amount checks as the other item details: iamt depends
                    /// on camt and samt, and camt and samt depend on iamt. txval, rt and csamt are
                    /// unconditional.
                    /// </summary>
                    public class ItmDet3
                    {
                        public double txval { get; set; }
                        public double rt { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double csamt { get; set; }
                    }

                }
            }

        }

        /// <summary>
        /// Cdnr with ont_num and ont_dt added and val gated. Its row, item and detail classes are
        /// its own types.
        /// </summary>
        public class Cdnra
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string ctin { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<CdnraNt> nt { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs() { return false; }

            public class CdnraNt
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { if (string.IsNullOrEmpty(chksum)) { return false; } else return APITools.CheckARFlag(flag) == true; }
                /// <summary>
                /// ont_num and ont_dt follow CheckARPDFlag(flag), the same call made for val and
                /// itms in this row, so the four share one outcome for a given flag.
                /// </summary>
                public string ont_num { get; set; }
                public bool ShouldSerializeont_num() { return APITools.CheckARPDFlag(flag) == true; }
                public DateTime ont_dt { get; set; }
                public bool ShouldSerializeont_dt() { return APITools.CheckARPDFlag(flag) == true; }
                public string ntty { get; set; }
                public bool ShouldSerializentty() { if (string.IsNullOrEmpty(ntty)) { return false; } else return true; }
                /// <summary>
                /// nt_num is written only when non-empty, while nt_dt beside it carries no
                /// condition.
                /// </summary>
                public string nt_num { get; set; }
                public bool ShouldSerializent_num() { if (string.IsNullOrEmpty(nt_num)) { return false; } else return true; }
                public DateTime nt_dt { get; set; }
                public string p_gst { get; set; }
                public bool ShouldSerializep_gst() { return false; }
                public string inum { get; set; }
                public bool ShouldSerializeinum() { return false; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt() { return false; }
                public string pos { get; set; }
                public bool ShouldSerializepos() { if (string.IsNullOrEmpty(pos)) { return false; } else return true; }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg() { if (string.IsNullOrEmpty(rchrg)) { return false; } else return true; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ() { if (string.IsNullOrEmpty(inv_typ)) { return false; } else return true; }
                public string d_flag { get; set; }
                public bool ShouldSerialized_flag() { return false; }
                public double val { get; set; }
                public bool ShouldSerializeval() { return APITools.CheckARPDFlag(flag) == true; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
                public string cflag { get; set; }
                public bool ShouldSerializecflag() { return false; }
                public string opd { get; set; }
                public bool ShouldSerializeopd() { return false; }
                public string updby { get; set; }
                public bool ShouldSerializeupdby() { return false; }
                public List<CdnraItm> itms { get; set; }
                public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
                public class CdnraItm
                {
                    public int num { get; set; }

                    public CdnraItmDet itm_det { get; set; }

                    public class CdnraItmDet
                    {
                        public double txval { get; set; }
                        public double rt { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// A flat row with no grouping key: flag, typ and the other fields sit on the row, and
        /// items hang from it. typ carries no condition, ntty and pos are written when non-empty,
        /// and val and itms follow CheckARPDFlag(flag).
        /// </summary>
        public class Cdnur
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string typ { get; set; }
            public string ntty { get; set; }
            public bool ShouldSerializentty() { if (string.IsNullOrEmpty(ntty)) { return false; } else return true; }
            /// <summary>
            /// nt_num and nt_dt carry no condition. p_gst, inum, idt, d_flag, srctyp, irn and
            /// irngendate are receive-only.
            /// </summary>
            public string nt_num { get; set; }
            public DateTime nt_dt { get; set; }
            public string p_gst { get; set; }
            public bool ShouldSerializep_gst() { return false; }
            public string inum { get; set; }
            public bool ShouldSerializeinum() { return false; }
            public DateTime idt { get; set; }
            public bool ShouldSerializeidt() { return false; }
            public string pos { get; set; }
            public bool ShouldSerializepos() { if (string.IsNullOrEmpty(pos)) { return false; } else return true; }
            public string d_flag { get; set; }
            public bool ShouldSerialized_flag() { return false; }
            public double val { get; set; }
            public bool ShouldSerializeval() { return APITools.CheckARPDFlag(flag) == true; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }
            public string srctyp { get; set; }
            public bool ShouldSerializesrctyp() { return false; }
            public string irn { get; set; }
            public bool ShouldSerializeirn() { return false; }
            public DateTime irngendate { get; set; }
            public bool ShouldSerializeirngendate() { return false; }

            public List<Itm7> itms { get; set; }
            public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
            public class Itm7
            {
                public int num { get; set; }

                public ItmDet4 itm_det { get; set; }

                /// <summary>
                /// Only camt has a ShouldSerialize method here, checked through
                /// CheckIgstForSgstCgst(iamt). rt, txval, iamt, samt and csamt have none, so samt
                /// does not follow camt as it does in the other item details.
                /// </summary>
                public class ItmDet4
                {
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }
            }
        }

        /// <summary>
        /// Cdnur plus ont_num and ont_dt, without srctyp, irn and irngendate. Two flag checks meet
        /// in this row: ont_num, ont_dt and val use CheckDFlag(flag), while itms uses
        /// CheckARPDFlag(flag). For one flag value, the items and the row value are therefore
        /// decided separately.
        /// </summary>
        public class Cdnura
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string typ { get; set; }
            public string ntty { get; set; }
            public bool ShouldSerializentty() { if (string.IsNullOrEmpty(ntty)) { return false; } else return true; }
            public string ont_num { get; set; }
            public bool ShouldSerializeont_num() { return APITools.CheckDFlag(flag) == true; }
            public DateTime ont_dt { get; set; }
            public bool ShouldSerializeont_dt() { return APITools.CheckDFlag(flag) == true; }
            public string nt_num { get; set; }
            public DateTime nt_dt { get; set; }
            public string p_gst { get; set; }
            public bool ShouldSerializep_gst() { return false; }
            public string inum { get; set; }
            public bool ShouldSerializeinum() { return false; }
            public DateTime idt { get; set; }
            public bool ShouldSerializeidt() { return false; }
            public string pos { get; set; }
            public bool ShouldSerializepos() { if (string.IsNullOrEmpty(pos)) { return false; } else return true; }
            public string d_flag { get; set; }
            public bool ShouldSerialized_flag() { return false; }
            public double val { get; set; }
            public bool ShouldSerializeval() { return APITools.CheckDFlag(flag) == true; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent() { return APITools.CheckDifferentialPercent(diff_percent) == true; }

            public List<CdnuraItm> itms { get; set; }
            public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
            public class CdnuraItm
            {
                public int num { get; set; }

                public CnduraItmDet itm_det { get; set; }

                /// <summary>
                /// Four values with no conditions, like B2cl's item detail.
                /// </summary>
                public class CnduraItmDet
                {
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double csamt { get; set; }
                }
            }
        }

        /// <summary>
        /// A single wrapper. flag is written only when non-empty and is passed to CheckDFlag to
        /// decide whether doc_det is written. chksum is dropped on every write.
        /// </summary>
        public class DocIssue
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            public string flag { get; set; }
            public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
            public string chksum { get; set; }
            public bool ShouldSerializechksum() { return false; }
            public List<Doc_Det> doc_det { get; set; }
            public bool ShouldSerializedoc_det() { return APITools.CheckDFlag(flag) == true; }
            /// <summary>
            /// doc_num carries no condition, and doc_typ is written only when non-empty. docs has
            /// neither a ShouldSerialize method nor an attribute.
            /// </summary>
            public class Doc_Det
            {
                public int doc_num { get; set; }
                public string doc_typ { get; set; }
                public bool ShouldSerializedoc_typ() { if (string.IsNullOrEmpty(doc_typ)) { return false; } else return true; }

                public List<Doc> docs { get; set; }
                /// <summary>
                /// Integer counts and string bounds with no conditions; an unassigned int is 0.
                /// This class neither computes nor checks net_issue from totnum and cancel; it
                /// carries whatever value is assigned.
                /// </summary>
                public class Doc
                {
                    public int num { get; set; }
                    public string from { get; set; }
                    public string to { get; set; }
                    public int totnum { get; set; }
                    public int cancel { get; set; }
                    public int net_issue { get; set; }
                }
            }
        }

        /// <summary>
        /// A wrapper with two lists, clttx and paytx, that share the nested InvoiceDetail type and
        /// are each dropped when null. Error fields exist both here and on each InvoiceDetail, so a
        /// response can attach them at either level.
        /// </summary>
        public class SupEcoDetail
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<InvoiceDetail> clttx { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<InvoiceDetail> paytx { get; set; }
            /// <summary>
            /// Only flag is conditional, written when non-empty. etin and the five amounts carry no
            /// condition and no cross checks.
            /// </summary>
            public class InvoiceDetail
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                public string etin { get; set; }
                public double suppval { get; set; }
                public double igst { get; set; }
                public double cgst { get; set; }
                public double sgst { get; set; }
                public double cess { get; set; }
            }
        }

        /// <summary>
        /// Counterpart of SupEcoDetail with the lists clttxa and paytxa and its own InvoiceDetail
        /// type, which shares only its name with SupEcoDetail.InvoiceDetail. error_cd has no
        /// ShouldSerialize method at either level here, so this class does not drop it the way it
        /// drops error_msg.
        /// </summary>
        public class SupEcoaDetail
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<InvoiceDetail> clttxa { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<InvoiceDetail> paytxa { get; set; }
            public class InvoiceDetail
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public string flag { get; set; }
                public bool ShouldSerializeflag() { if (string.IsNullOrEmpty(flag)) { return false; } else return true; }
                /// <summary>
                /// oetin and omon join etin and the amounts as unconditional fields. Only flag is
                /// tested, and only for emptiness.
                /// </summary>
                public string oetin { get; set; }
                public string omon { get; set; }
                public string etin { get; set; }
                public double suppval { get; set; }
                public double igst { get; set; }
                public double cgst { get; set; }
                public double sgst { get; set; }
                public double cess { get; set; }
            }
        }

        /// <summary>
        /// A wrapper with four lists, b2b, b2c, urp2b and urp2c, each dropped when null. Its b2b
        /// list holds EcomB2b, a type unrelated to the root's B2b.
        /// </summary>
        public class EcomDetail
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomB2b> b2b { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomB2c> b2c { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomURP2B> urp2b { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomURP2C> urp2c { get; set; }

            /// <summary>
            /// A group keyed by rtin and stin, both unconditional. inv has neither a condition nor
            /// an attribute.
            /// </summary>
            public class EcomB2b
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public string rtin { get; set; }
                public string stin { get; set; }

                public List<Inv> inv { get; set; }

                /// <summary>
                /// Gated much like B2b's Inv, with these differences: flag has no ShouldSerialize
                /// method, so this class does not drop an empty or null flag. sply_ty joins val,
                /// inv_typ, pos and itms on CheckARPDFlag(flag). inum is unconditional, and chksum
                /// is dropped on every write.
                /// </summary>
                public class Inv
                {
                    public double val { get; set; }
                    public bool ShouldSerializeval() { return APITools.CheckARPDFlag(flag) == true; }
                    public string inv_typ { get; set; }
                    public bool ShouldSerializeinv_typ() { return APITools.CheckARPDFlag(flag) == true; }
                    public string sply_ty { get; set; }
                    public bool ShouldSerializesply_ty() { return APITools.CheckARPDFlag(flag) == true; }
                    public string flag { get; set; }
                    public string pos { get; set; }
                    public bool ShouldSerializepos() { if (!string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag) == true) { return true; } else return false; }
                    public DateTime idt { get; set; }
                    public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                    public string inum { get; set; }
                    public string chksum { get; set; }
                    public bool ShouldSerializechksum() { return false; }

                    public List<Itm> itms { get; set; }
                    public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
                    /// <summary>
                    /// Item and detail follow the same rules as B2b's Itm and ItmDet, but as their
                    /// own types.
                    /// </summary>
                    public class Itm
                    {
                        public int num { get; set; }
                        public ItmDet itm_det { get; set; }

                        public class ItmDet
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; }
                            public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                            public double camt { get; set; }
                            public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double samt { get; set; }
                            public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double csamt { get; set; }
                        }
                    }
                }
            }

            /// <summary>
            /// A flat row with no conditions beyond dropping chksum and the error fields. flag,
            /// pos, sply_ty, rt, txval and all four amounts are written as held, without the cross
            /// checks used elsewhere.
            /// </summary>
            public class EcomB2c
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public string stin { get; set; }
                public double csamt { get; set; }
                public double samt { get; set; }
                public double rt { get; set; }
                public string flag { get; set; }
                public string pos { get; set; }
                public double txval { get; set; }
                public double camt { get; set; }
                public double iamt { get; set; }
                public string sply_ty { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }

            }

            /// <summary>
            /// A group keyed by rtin alone, with no stin.
            /// </summary>
            public class EcomURP2B
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public string rtin { get; set; }

                public List<URP2BInvDetail> inv { get; set; }
                /// <summary>
                /// A row with no conditions except chksum. Unlike EcomB2b.Inv, val, pos, inv_typ,
                /// sply_ty, idt and itms consult neither flag nor CheckDate.
                /// </summary>
                public class URP2BInvDetail
                {
                    public double val { get; set; }
                    public string flag { get; set; }
                    public string pos { get; set; }
                    public DateTime idt { get; set; }
                    public string inum { get; set; }
                    public string sply_ty { get; set; }
                    public string inv_typ { get; set; }
                    public string chksum { get; set; }
                    public bool ShouldSerializechksum() { return false; }

                    public List<InvItems> itms { get; set; }

                    public class InvItems
                    {
                        public int num { get; set; }

                        public ItemDetail itm_det { get; set; }

                        /// <summary>
                        /// Unlike the row above, this detail keeps the cross checks: iamt depends
                        /// on camt and samt, and camt and samt depend on iamt.
                        /// </summary>
                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; }
                            public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                            public double camt { get; set; }
                            public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double samt { get; set; }
                            public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double csamt { get; set; }

                        }
                    }
                }
            }

            /// <summary>
            /// The same unconditional shape as EcomB2c, without stin.
            /// </summary>
            public class EcomURP2C
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public double csamt { get; set; }
                public double samt { get; set; }
                public double rt { get; set; }
                public string flag { get; set; }
                public string pos { get; set; }
                public double txval { get; set; }
                public double camt { get; set; }
                public double iamt { get; set; }
                public string sply_ty { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }
            }
        }

        /// <summary>
        /// Counterpart of EcomDetail with the lists b2ba, b2ca, urp2ba and urp2ca, each dropped
        /// when null.
        /// </summary>
        public class EcomaDetail
        {
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg() { return false; }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd() { return false; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomB2ba> b2ba { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomB2ca> b2ca { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomURP2BA> urp2ba { get; set; }
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<EcomURP2CA> urp2ca { get; set; }

            /// <summary>
            /// A group keyed by rtin and stin, both unconditional.
            /// </summary>
            public class EcomB2ba
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public string rtin { get; set; }
                public string stin { get; set; }
                public List<Inv> inv { get; set; }

                /// <summary>
                /// Like EcomB2b.Inv, except that oinum, oidt and sply_ty carry no condition here.
                /// val, inv_typ, pos and itms use CheckARPDFlag(flag), and idt uses CheckDate.
                /// </summary>
                public class Inv
                {
                    public double val { get; set; }
                    public bool ShouldSerializeval() { return APITools.CheckARPDFlag(flag) == true; }
                    public string inv_typ { get; set; }
                    public bool ShouldSerializeinv_typ() { return APITools.CheckARPDFlag(flag) == true; }
                    public string flag { get; set; }
                    public string pos { get; set; }
                    public bool ShouldSerializepos() { if (!string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag) == true) { return true; } else return false; }
                    public DateTime idt { get; set; }
                    public bool ShouldSerializeidt() { return APITools.CheckDate(idt) == true; }
                    public string inum { get; set; }
                    public string oinum { get; set; }
                    public DateTime oidt { get; set; }
                    public string chksum { get; set; }
                    public bool ShouldSerializechksum() { return false; }
                    public string sply_ty { get; set; }
                    public List<Itm> itms { get; set; }
                    public bool ShouldSerializeitms() { return APITools.CheckARPDFlag(flag) == true; }
                    public class Itm
                    {
                        public int num { get; set; }
                        public ItmDet itm_det { get; set; }
                        public class ItmDet
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; }
                            public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                            public double camt { get; set; }
                            public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double samt { get; set; }
                            public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double csamt { get; set; }
                        }
                    }
                }
            }

            /// <summary>
            /// A flat row whose stin, flag, pos, sply_ty, omon and ostin carry no condition. itms
            /// is dropped when null.
            /// </summary>
            public class EcomB2ca
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public string stin { get; set; }
                public string flag { get; set; }
                public string pos { get; set; }
                public string sply_ty { get; set; }
                public string omon { get; set; }
                public string ostin { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }
                [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
                public List<ItemDetail> itms { get; set; }

                /// <summary>
                /// The tax amount fields here other than csamt call the APITools cross checks, so
                /// which amounts appear depends on the values of the others in the same row.
                /// </summary>
                public class ItemDetail
                {
                    /// <summary>
                    /// Returning true has the same effect as having no ShouldSerialize method, so
                    /// csamt is written regardless of the other amounts.
                    /// </summary>
                    public double csamt { get; set; }
                    public bool ShouldSerializecsamt() { return true; }
                    public double samt { get; set; }
                    public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double camt { get; set; }
                    public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                    public double iamt { get; set; }
                    public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                }
            }

            /// <summary>
            /// A group keyed by rtin and ortin, both unconditional.
            /// </summary>
            public class EcomURP2BA
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }

                public string rtin { get; set; }
                public string ortin { get; set; }

                public List<URP2BAInvDetail> inv { get; set; }

                /// <summary>
                /// A row with no conditions except chksum, including oinum and oidt. itms has
                /// neither a condition nor an attribute.
                /// </summary>
                public class URP2BAInvDetail
                {
                    public double val { get; set; }
                    public string flag { get; set; }
                    public string pos { get; set; }
                    public DateTime idt { get; set; }
                    public string inum { get; set; }
                    public string oinum { get; set; }
                    public DateTime oidt { get; set; }
                    public string sply_ty { get; set; }
                    public string inv_typ { get; set; }
                    public string chksum { get; set; }
                    public bool ShouldSerializechksum() { return false; }

                    public List<InvItems> itms { get; set; }
                    public class InvItems
                    {
                        public int num { get; set; }

                        public ItemDetail itm_det { get; set; }
                        /// <summary>
                        /// Keeps the cross checks on iamt, camt and samt; rt, txval and csamt are
                        /// unconditional.
                        /// </summary>
                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; }
                            public bool ShouldSerializeiamt() { return APITools.CheckCgstSgstForIgst(camt, samt) == true; }
                            public double camt { get; set; }
                            public bool ShouldSerializecamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double samt { get; set; }
                            public bool ShouldSerializesamt() { return APITools.CheckIgstForSgstCgst(iamt) == true; }
                            public double csamt { get; set; }

                        }
                    }
                }
            }

            /// <summary>
            /// A flat row: flag, pos, sply_ty and omon carry no condition. itms has no attribute,
            /// so this class does not drop a null list, unlike EcomB2ca's.
            /// </summary>
            public class EcomURP2CA
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg() { return false; }
                public string error_cd { get; set; }
                public bool ShouldSerializeerror_cd() { return false; }
                public string flag { get; set; }
                public string pos { get; set; }
                public string sply_ty { get; set; }
                public string omon { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum() { return false; }
                public List<ItemDetail> itms { get; set; }

                /// <summary>
                /// No conditions at all, unlike EcomB2ca's item detail: every amount is written as
                /// held.
                /// </summary>
                public class ItemDetail
                {
                    public double csamt { get; set; }
                    public double samt { get; set; }
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double camt { get; set; }
                    public double iamt { get; set; }
                }
            }
        }
    }
}
