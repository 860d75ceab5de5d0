/*
 * Holds one return document for writing to and reading from JSON with Newtonsoft.Json. The root
 * class carries the identifying fields plus one optional list or object per section, and each
 * section is a nested class whose items or invoices sit one or two levels below it. Output is
 * shaped almost entirely by ShouldSerialize methods, which Newtonsoft calls by name while writing
 * each object, so whether a field appears depends on the values set on that same object, above all
 * its flag string. Most gates call static helpers imported from APITools, so the exact rules for a
 * given flag or amount live there. Reading JSON ignores these methods, so fields that are never
 * written can still be filled from an incoming document.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EvviTo.API;
using static EvviTo.API.APITools;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object. Only the section properties below carry NullValueHandling.Ignore, so a section
    /// left null is omitted while an empty list is still written as an empty array. The
    /// ShouldSerialize methods throughout are a Newtonsoft convention; a different serializer would
    /// write every property.
    /// </summary>
    public class Gstr1JsonOld
    {
        /// <summary>
        /// gstin and fp have no gate and no null handling, so under default serializer settings a
        /// null value goes out as JSON null rather than being left out.
        /// </summary>
        public string gstin { get; set; }
        public string fp { get; set; }
        /// <summary>
        /// Both totals are plain doubles with no gate, so they are always written and appear as 0
        /// when never set.
        /// </summary>
        public double gt { get; set; }
        public double cur_gt { get; set; }
        public string version { get; set; }
        /// <summary>
        /// Newtonsoft pairs this method with its property by the exact name ShouldSerialize plus
        /// the property name. Renaming version without renaming the method silently removes the
        /// gate and the property is always written. Returning false for both null and empty means
        /// version is left out rather than written blank.
        /// </summary>
        public bool ShouldSerializeversion()
        {
            if (string.IsNullOrEmpty(version))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gated exactly like version: hash is written only when it holds at least one character.
        /// </summary>
        public string hash { get; set; }
        public bool ShouldSerializehash()
        {
            if (string.IsNullOrEmpty(hash))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same non-empty gate as version and hash, so an unset mode leaves no key in the output.
        /// </summary>
        public string mode { get; set; }
        public bool ShouldSerializemode()
        {
            if (string.IsNullOrEmpty(mode))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each section property uses NullValueHandling.Ignore, so leaving a section null is what
        /// keeps it out of the document. An empty list is not null and is still written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2b> b2b { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2ba> b2ba { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2cl> b2cl { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2cla> b2cla { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2cs> b2cs { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2csa> b2csa { get; set; }
        /// <summary>
        /// nil is a single object rather than a list, so at most one Nil block is written per
        /// document.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Nil nil { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Exp> exp { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Expa> expa { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<At> at { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Ata> ata { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Txpd> txpd { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Txpda> txpda { get; set; }
        /// <summary>
        /// hsn is also a single object; its rows live in the data list inside it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Hsn hsn { get; set; }
        /// <summary>
        /// Credit and debit note sections follow; cdnr and cdnra group notes under a ctin, while
        /// cdnur and cdnura are flat records.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnr> cdnr { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnra> cdnra { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnur> cdnur { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnura> cdnura { get; set; }
        /// <summary>
        /// doc_issue is a single object whose own flag decides whether its doc_det list is written.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DocIssue doc_issue { get; set; }

        /// <summary>
        /// One entry per ctin, with that party's invoices in inv. The error fields and cfs are
        /// always gated off, so they can be read in from JSON but are never written back out.
        /// </summary>
        public class B2b
        {
            /// <summary>
            /// error_msg and error_cd have a ShouldSerialize that returns false unconditionally:
            /// they are only ever filled by deserialization, and serializing the same object drops
            /// them.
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
            /// ctin has no gate, so it is written even when null under default settings.
            /// </summary>
            public string ctin { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            /// <summary>
            /// inv itself is ungated and lacks NullValueHandling.Ignore, so a null list is written
            /// as null rather than omitted.
            /// </summary>
            public List<Inv> inv { get; set; }
            /// <summary>
            /// Invoice entry whose output depends mostly on flag: CheckARPDFlag(flag) decides val,
            /// pos, rchrg, inv_typ and itms together, so a flag that fails it reduces the invoice
            /// to inum plus whatever the other, independent gates allow.
            /// </summary>
            public class Inv
            {
                public string flag { get; set; }
                /// <summary>
                /// flag is omitted when null or empty, but the other gates on this class still
                /// receive it as an argument, so the helpers see the same null or empty value.
                /// </summary>
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum { get; set; }
                /// <summary>
                /// Two checks in order: a null or empty chksum is dropped without the flag being
                /// looked at; otherwise CheckARFlag(flag) decides. A checksum is therefore written
                /// only when it is present and the flag passes that helper.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return CheckARFlag(flag);
                }
                /// <summary>
                /// inum is never gated, so it is the one identifying field always present on the
                /// invoice.
                /// </summary>
                public string inum { get; set; }
                /// <summary>
                /// idt is a DateTime, a value type, so it is never null; when the incoming JSON
                /// lacks it the property keeps DateTime's default value, and CheckDate alone
                /// decides whether it is written.
                /// </summary>
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return CheckDate(idt);
                }
                public double val { get; set; }
                /// <summary>
                /// val is written only when CheckARPDFlag(flag) passes; since it is a double, an
                /// unset value would otherwise go out as 0.
                /// </summary>
                public bool ShouldSerializeval()
                {
                    return CheckARPDFlag(flag);
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    // Short-circuit order matters here: a null or empty pos is dropped before
                    // CheckARPDFlag is called, and a non-empty pos still needs the flag to pass.
                    return !(string.IsNullOrEmpty(pos)) && CheckARPDFlag(flag);
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    return CheckARPDFlag(flag);
                }
                public double diff_percent { get; set; }
                /// <summary>
                /// This gate receives only the number and not the flag, so diff_percent appears or
                /// disappears based on its value alone, whatever the flag holds.
                /// </summary>
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public string etin { get; set; }
                /// <summary>
                /// CheckNonEmpty receives both etin and flag, so the decision can depend on either;
                /// only the helper defines how they combine.
                /// </summary>
                public bool ShouldSerializeetin()
                {
                    return CheckNonEmpty(etin, flag);
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    return CheckARPDFlag(flag);
                }
                /// <summary>
                /// updby, cflag and opd are gated off unconditionally, like the error fields, and
                /// so only travel from JSON into the object.
                /// </summary>
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                public string cflag { get; set; }
                public bool ShouldSerializecflag()
                {
                    return false;
                }
                public string opd { get; set; }
                public bool ShouldSerializeopd()
                {
                    return false;
                }
                public List<Itm> itms { get; set; }
                /// <summary>
                /// When CheckARPDFlag(flag) fails the whole itms list is left out, not just its
                /// amounts, so the invoice is written without any line items.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    return CheckARPDFlag(flag);
                }
                /// <summary>
                /// Line item with a number and a detail object; neither num nor itm_det is gated,
                /// so each item always carries both keys.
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
                        /// <summary>
                        /// The tax amounts gate each other: iamt depends on camt and samt, while
                        /// camt and samt depend on iamt. The gates read the current property values
                        /// when serialization runs, so all three must be set before serializing,
                        /// and changing one amount can change whether its siblings appear.
                        /// </summary>
                        public bool ShouldSerializeiamt()
                        {
                            return CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            // camt and samt share the same gate on iamt, so they are always
                            // written or dropped together.
                            return CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return CheckIgstForSgstCgst(iamt);
                        }
                        /// <summary>
                        /// csamt has no gate and is always written, including as 0.
                        /// </summary>
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// Same layout as B2b with the invoice class renamed B2baInv; the invoice adds oinum and
        /// oidt, which follow the invoice's flag.
        /// </summary>
        public class B2ba
        {
            public string error_msg { get; set; }
            /// <summary>
            /// As in every section class here, the error fields are input-only: returned false
            /// unconditionally so they never reach the output.
            /// </summary>
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string ctin { get; set; }
            public string cfs { get; set; }
            /// <summary>
            /// cfs is also never written, matching B2b.
            /// </summary>
            public bool ShouldSerializecfs()
            {
                return false;
            }
            public List<B2baInv> inv { get; set; }
            /// <summary>
            /// Gating matches the B2b invoice field for field, with oinum and oidt added under the
            /// same CheckARPDFlag rule as val and itms.
            /// </summary>
            public class B2baInv
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return CheckARFlag(flag);
                }
                public string oinum { get; set; }
                /// <summary>
                /// Unlike inum, which is always written, oinum appears only when
                /// CheckARPDFlag(flag) passes.
                /// </summary>
                public bool ShouldSerializeoinum()
                {
                    return CheckARPDFlag(flag);
                }
                public DateTime oidt { get; set; }
                /// <summary>
                /// oidt is a DateTime yet is gated by the flag rather than CheckDate, so an unset
                /// oidt can still be written with its default value when the flag passes.
                /// </summary>
                public bool ShouldSerializeoidt()
                {
                    return CheckARPDFlag(flag);
                }
                public string inum { get; set; }
                /// <summary>
                /// idt keeps the CheckDate gate, so the original and current dates follow different
                /// rules.
                /// </summary>
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return CheckARPDFlag(flag);
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    // Same short-circuit as in B2b: empty pos is dropped first, then the flag is
                    // consulted.
                    return !(string.IsNullOrEmpty(pos)) && CheckARPDFlag(flag);
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    return CheckARPDFlag(flag);
                }
                public string etin { get; set; }
                public bool ShouldSerializeetin()
                {
                    return CheckNonEmpty(etin, flag);
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    return CheckARPDFlag(flag);
                }
                public double diff_percent { get; set; }
                /// <summary>
                /// diff_percent depends on its own value only, as in every section of this
                /// document.
                /// </summary>
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                public string cflag { get; set; }
                public bool ShouldSerializecflag()
                {
                    return false;
                }
                public string opd { get; set; }
                public bool ShouldSerializeopd()
                {
                    return false;
                }
                public List<B2baItm> itms { get; set; }
                /// <summary>
                /// itms follows the flag exactly as in B2b, so the whole list and every amount in
                /// it disappear together.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    return CheckARPDFlag(flag);
                }
                public class B2baItm
                {
                    public int num { get; set; }
                    public B2baItemDet itm_det { get; set; }
                    /// <summary>
                    /// Detail amounts use the same mutual gates as B2b's ItmDet: set iamt, camt and
                    /// samt together before serializing.
                    /// </summary>
                    public class B2baItemDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// pos sits on the group, not on each invoice. Invoices in Inv2 use CheckDFlag instead of
        /// CheckARPDFlag and never write chksum.
        /// </summary>
        public class B2cl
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
            /// pos has no gate at this level, so it is written even when null under default
            /// settings.
            /// </summary>
            public string pos { get; set; }
            /// <summary>
            /// inv is ungated and lacks null handling, so a null list is written as null.
            /// </summary>
            public List<Inv2> inv { get; set; }
            public class Inv2
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum { get; set; }
                /// <summary>
                /// Unlike B2b, chksum is never written here, whatever its value or the flag.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    // val and itms both depend on CheckDFlag(flag), so they appear or vanish
                    // together.
                    return CheckDFlag(flag);
                }
                public string etin { get; set; }
                public bool ShouldSerializeetin()
                {
                    return CheckNonEmpty(etin, flag);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    // inv_typ is gated by CheckNonEmpty with the flag, not by CheckARPDFlag as in
                    // B2b, so the same inv_typ value can follow different rules across sections.
                    return CheckNonEmpty(inv_typ, flag);
                }
                public List<Itm2> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    // When CheckDFlag fails, the invoice goes out without items.
                    return CheckDFlag(flag);
                }
                public class Itm2
                {
                    public int num { get; set; }
                    public ItmDet2 itm_det { get; set; }
                    /// <summary>
                    /// The detail has no camt or samt and no gates at all, so all four amounts are
                    /// always written, zeros included.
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
        /// Same layout as B2cl with original invoice fields added to the invoice class.
        /// </summary>
        public class B2cla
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
            public string pos { get; set; }
            public List<B2claInv> inv { get; set; }
            /// <summary>
            /// Invoice gated like Inv2, with oinum and oidt under the same CheckDFlag rule as val
            /// and itms.
            /// </summary>
            public class B2claInv
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum { get; set; }
                /// <summary>
                /// chksum is never written, matching B2cl.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string oinum { get; set; }
                public bool ShouldSerializeoinum()
                {
                    // oinum and oidt follow CheckDFlag(flag), so they are written or omitted
                    // alongside val.
                    return CheckDFlag(flag);
                }
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt()
                {
                    return CheckDFlag(flag);
                }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    // idt keeps its own CheckDate gate, independent of the flag.
                    return CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return CheckDFlag(flag);
                }
                public string etin { get; set; }
                public bool ShouldSerializeetin()
                {
                    return CheckNonEmpty(etin, flag);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    // inv_typ again uses CheckNonEmpty with the flag rather than a flag-only
                    // helper.
                    return CheckNonEmpty(inv_typ, flag);
                }
                public List<B2claItm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return CheckDFlag(flag);
                }
                public class B2claItm
                {
                    public int num { get; set; }
                    public B2claItmDet itm_det { get; set; }
                    /// <summary>
                    /// All four detail amounts are ungated and always written.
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
        /// Flat record: amounts sit on the record itself, with no invoice or item list. Its flag,
        /// through CheckDFlag and two combined helpers, decides which amounts are written.
        /// </summary>
        public class B2cs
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is declared but never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            /// <summary>
            /// As elsewhere, the flag key is left out when null or empty, though the gates below
            /// still take flag as input.
            /// </summary>
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// sply_ty, typ, pos and rt have no gates and are written even when null or 0.
            /// </summary>
            public string sply_ty { get; set; }
            public double txval { get; set; }
            /// <summary>
            /// txval is written only when CheckDFlag(flag) passes.
            /// </summary>
            public bool ShouldSerializetxval()
            {
                return CheckDFlag(flag);
            }
            public string typ { get; set; }
            public string etin { get; set; }
            public bool ShouldSerializeetin()
            {
                return CheckNonEmpty(etin, flag);
            }
            public string pos { get; set; }
            public double rt { get; set; }
            public double iamt { get; set; }
            /// <summary>
            /// The helper receives the flag together with camt and samt, so a single call settles
            /// both the flag condition and the cross-amount condition for iamt.
            /// </summary>
            public bool ShouldSerializeiamt()
            {
                return CheckDFlagAndCgstSgstForIgst(flag, camt, samt);
            }
            public double camt { get; set; }
            /// <summary>
            /// camt and samt share one helper taking the flag and iamt, so they appear or vanish as
            /// a pair; set iamt before serializing, since the gate reads it at write time.
            /// </summary>
            public bool ShouldSerializecamt()
            {
                return CheckDFlagAndIgstForCgstAndSgst(flag, iamt);
            }
            public double samt { get; set; }
            public bool ShouldSerializesamt()
            {
                return CheckDFlagAndIgstForCgstAndSgst(flag, iamt);
            }
            public double csamt { get; set; }
            /// <summary>
            /// Unlike the item classes, where csamt is ungated, csamt here follows CheckDFlag(flag)
            /// like txval.
            /// </summary>
            public bool ShouldSerializecsamt()
            {
                return CheckDFlag(flag);
            }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
        }
        /// <summary>
        /// Record whose amounts move into the itms list; the list as a whole follows
        /// CheckDFlag(flag), while the amounts inside use gates that do not take the flag.
        /// </summary>
        public class B2csa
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string sply_ty { get; set; }
            /// <summary>
            /// omon is written only when non-empty; it takes no part in the flag logic.
            /// </summary>
            public string omon { get; set; }
            public bool ShouldSerializeomon()
            {
                if (string.IsNullOrEmpty(omon))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// typ and pos have no gates and are always written.
            /// </summary>
            public string typ { get; set; }
            public string etin { get; set; }
            public bool ShouldSerializeetin()
            {
                return CheckNonEmpty(etin, flag);
            }
            public string pos { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
            public List<B2csaItm> itms { get; set; }
            /// <summary>
            /// If CheckDFlag fails, the whole itms list is dropped regardless of its contents.
            /// </summary>
            public bool ShouldSerializeitms()
            {
                return CheckDFlag(flag);
            }
            /// <summary>
            /// Item without a num or itm_det wrapper: amounts sit directly on the item, and only
            /// iamt, camt and samt are gated, by each other.
            /// </summary>
            public class B2csaItm
            {
                public double txval { get; set; }
                public double rt { get; set; }
                public double iamt { get; set; }
                /// <summary>
                /// iamt depends on camt and samt, and they depend on iamt, so all three must hold
                /// their final values before serializing.
                /// </summary>
                public bool ShouldSerializeiamt()
                {
                    return CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                /// <summary>
                /// csamt, txval and rt are always written.
                /// </summary>
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// A single object, not a list, holding the rows in inv; the list is written only when
        /// CheckDFlag(flag) passes.
        /// </summary>
        public class Nil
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public List<Inv4> inv { get; set; }
            /// <summary>
            /// When CheckDFlag fails, the Nil object is written with its other properties but
            /// without its rows.
            /// </summary>
            public bool ShouldSerializeinv()
            {
                return CheckDFlag(flag);
            }
            /// <summary>
            /// Row with three amounts and a supply type; none is gated, so unset amounts go out as
            /// 0 and an unset sply_ty as null.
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
        /// exp_typ sits on the group and is always written; invoices are listed in inv.
        /// </summary>
        public class Exp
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
            public string exp_typ { get; set; }
            public List<Inv3> inv { get; set; }
            /// <summary>
            /// Invoice gated mostly by CheckDFlag(flag); shipping-bill fields also require a
            /// non-empty value, and sbdt is gated by CheckDate.
            /// </summary>
            public class Inv3
            {
                public string chksum { get; set; }
                /// <summary>
                /// chksum is never written.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// inum is ungated and always written.
                /// </summary>
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    // val follows CheckDFlag, so it can vanish while inum stays.
                    return CheckDFlag(flag);
                }
                public string sbpcode { get; set; }
                public bool ShouldSerializesbpcode()
                {
                    // Checks in order: an empty sbpcode is dropped without consulting the flag; a
                    // non-empty one still needs CheckDFlag to pass.
                    if (string.IsNullOrEmpty(sbpcode))
                    {
                        return false;
                    }
                    return CheckDFlag(flag);
                }
                public string sbnum { get; set; }
                public bool ShouldSerializesbnum()
                {
                    // sbnum follows the same two-step rule as sbpcode.
                    if (string.IsNullOrEmpty(sbnum))
                    {
                        return false;
                    }
                    return CheckDFlag(flag);
                }
                public DateTime sbdt { get; set; }
                public bool ShouldSerializesbdt()
                {
                    // sbdt uses only CheckDate and ignores the flag, unlike sbpcode and sbnum.
                    return CheckDate(sbdt);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public List<Itm4> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    // itms goes with val: both require CheckDFlag(flag).
                    return CheckDFlag(flag);
                }
                /// <summary>
                /// Items carry their amounts directly, with no num and no itm_det wrapper, and none
                /// of the four is gated.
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
        /// Same as Exp with oinum and oidt added to the invoice.
        /// </summary>
        public class Expa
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
            public string exp_typ { get; set; }
            public List<ExpaInv> inv { get; set; }
            /// <summary>
            /// Every gate matches Exp's Inv3; the added original fields follow CheckDFlag(flag).
            /// </summary>
            public class ExpaInv
            {
                public string chksum { get; set; }
                /// <summary>
                /// chksum is never written.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string oinum { get; set; }
                public bool ShouldSerializeoinum()
                {
                    // oinum and oidt are written only when CheckDFlag passes; oidt is not checked
                    // with CheckDate, unlike idt and sbdt.
                    return CheckDFlag(flag);
                }
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt()
                {
                    return CheckDFlag(flag);
                }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return CheckDFlag(flag);
                }
                public string sbpcode { get; set; }
                public bool ShouldSerializesbpcode()
                {
                    // Empty sbpcode is dropped first, then the flag decides, as in Exp.
                    if (string.IsNullOrEmpty(sbpcode))
                    {
                        return false;
                    }
                    return CheckDFlag(flag);
                }
                public string sbnum { get; set; }
                public bool ShouldSerializesbnum()
                {
                    if (string.IsNullOrEmpty(sbnum))
                    {
                        return false;
                    }
                    return CheckDFlag(flag);
                }
                public DateTime sbdt { get; set; }
                public bool ShouldSerializesbdt()
                {
                    // sbdt depends on CheckDate alone.
                    return CheckDate(sbdt);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public List<ExpaItm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return CheckDFlag(flag);
                }
                /// <summary>
                /// All four item amounts are ungated.
                /// </summary>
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
        /// Section record with ungated pos and sply_ty; its items hold ad_amt where other sections
        /// hold txval.
        /// </summary>
        public class At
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
            /// <summary>
            /// The whole items list follows CheckDFlag(flag).
            /// </summary>
            public List<Itm6> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return CheckDFlag(flag);
            }
            /// <summary>
            /// iamt, camt and samt gate each other as elsewhere; rt, ad_amt and csamt are always
            /// written.
            /// </summary>
            public class Itm6
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                /// <summary>
                /// The decision for iamt reads camt and samt at write time, so set all three
                /// amounts before serializing.
                /// </summary>
                public bool ShouldSerializeiamt()
                {
                    return CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Same as At with omon added; gating is otherwise identical.
        /// </summary>
        public class Ata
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string omon { get; set; }
            /// <summary>
            /// omon is written only when non-empty and takes no part in the flag logic.
            /// </summary>
            public bool ShouldSerializeomon()
            {
                if (string.IsNullOrEmpty(omon))
                {
                    return false;
                }
                return true;
            }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
            public List<AtaItm> itms { get; set; }
            /// <summary>
            /// The items list follows CheckDFlag(flag), as in At.
            /// </summary>
            public bool ShouldSerializeitms()
            {
                return CheckDFlag(flag);
            }
            /// <summary>
            /// Item amounts use the same mutual gates as At's Itm6.
            /// </summary>
            public class AtaItm
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt()
                {
                    return CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// No chksum property at all, and data has no gate, so rows are written whatever the flag
        /// holds.
        /// </summary>
        public class Hsn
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
            /// flag is written only when non-empty and, unlike other sections, no other member of
            /// Hsn consults it.
            /// </summary>
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// data has no null handling, so a null list is written as null under default settings.
            /// </summary>
            public List<Data> data { get; set; }
            /// <summary>
            /// Row whose only gates are non-empty checks on its three strings; every number is
            /// always written.
            /// </summary>
            public class Data
            {
                public int num { get; set; }
                public string hsn_sc { get; set; }
                /// <summary>
                /// hsn_sc, desc and uqc are each dropped independently when null or empty, so a row
                /// can carry any combination of them.
                /// </summary>
                public bool ShouldSerializehsn_sc()
                {
                    if (string.IsNullOrEmpty(hsn_sc))
                    {
                        return false;
                    }
                    return true;
                }
                public string desc { get; set; }
                public bool ShouldSerializedesc()
                {
                    if (string.IsNullOrEmpty(desc))
                    {
                        return false;
                    }
                    return true;
                }
                public string uqc { get; set; }
                public bool ShouldSerializeuqc()
                {
                    if (string.IsNullOrEmpty(uqc))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// All seven numbers, iamt, camt and samt included, are always written here; there
                /// is no cross-gating as in the item classes.
                /// </summary>
                public double qty { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Same shape and gating as At, with items in Itm5.
        /// </summary>
        public class Txpd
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
            public List<Itm5> itms { get; set; }
            /// <summary>
            /// The items list follows CheckDFlag(flag).
            /// </summary>
            public bool ShouldSerializeitms()
            {
                return CheckDFlag(flag);
            }
            public class Itm5
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                /// <summary>
                /// iamt depends on camt and samt, and camt and samt on iamt; all three are read at
                /// write time.
                /// </summary>
                public bool ShouldSerializeiamt()
                {
                    return CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Same as Txpd with omon added, matching how Ata extends At.
        /// </summary>
        public class Txpda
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string omon { get; set; }
            /// <summary>
            /// omon appears only when non-empty.
            /// </summary>
            public bool ShouldSerializeomon()
            {
                if (string.IsNullOrEmpty(omon))
                {
                    return false;
                }
                return true;
            }
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
            public List<TxpdaItm> itms { get; set; }
            /// <summary>
            /// The items list follows CheckDFlag(flag).
            /// </summary>
            public bool ShouldSerializeitms()
            {
                return CheckDFlag(flag);
            }
            /// <summary>
            /// Item gates mirror Itm5.
            /// </summary>
            public class TxpdaItm
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt()
                {
                    return CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Notes grouped under ctin in nt. Unlike the inv list in B2b, nt carries
        /// NullValueHandling.Ignore, so a null nt is omitted rather than written as null.
        /// </summary>
        public class Cdnr
        {
            public string error_msg { get; set; }
            /// <summary>
            /// Error fields and cfs are input-only, as in B2b.
            /// </summary>
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string ctin { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Nt> nt { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            /// <summary>
            /// Note entry gated by CheckARPDFlag(flag) for p_gst and itms and by CheckARFlag for
            /// chksum; several fields are gated only by being non-empty.
            /// </summary>
            public class Nt
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum { get; set; }
                /// <summary>
                /// A checksum is written only when non-empty and CheckARFlag(flag) passes; an empty
                /// one is dropped before the flag is consulted.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return CheckARFlag(flag);
                }
                public string ntty { get; set; }
                /// <summary>
                /// ntty is written only when non-empty and does not depend on the flag.
                /// </summary>
                public bool ShouldSerializentty()
                {
                    if (string.IsNullOrEmpty(ntty))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// nt_num and nt_dt have no gates: nt_num goes out as null when unset, and nt_dt, a
                /// DateTime, is always written, with its default value when never set.
                /// </summary>
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string p_gst { get; set; }
                /// <summary>
                /// p_gst follows CheckARPDFlag(flag), like itms.
                /// </summary>
                public bool ShouldSerializep_gst()
                {
                    return CheckARPDFlag(flag);
                }
                public string inum { get; set; }
                /// <summary>
                /// inum is written only when non-empty, unlike the invoice classes where it is
                /// always written.
                /// </summary>
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                    {
                        return false;
                    }
                    return true;
                }
                public DateTime idt { get; set; }
                /// <summary>
                /// The if/else returns exactly what CheckDate(idt) returns.
                /// </summary>
                public bool ShouldSerializeidt()
                {
                    if (CheckDate(idt))
                    {
                        return true;
                    }
                    return false;
                }
                /// <summary>
                /// val is not gated in this note class, so it is always written, even as 0.
                /// </summary>
                public double val { get; set; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public string cflag { get; set; }
                /// <summary>
                /// cflag, opd and updby are input-only.
                /// </summary>
                public bool ShouldSerializecflag()
                {
                    return false;
                }
                public string opd { get; set; }
                public bool ShouldSerializeopd()
                {
                    return false;
                }
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                public List<Itm3> itms { get; set; }
                /// <summary>
                /// The item list appears only when CheckARPDFlag(flag) passes.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    return CheckARPDFlag(flag);
                }
                public class Itm3
                {
                    public int num { get; set; }
                    public ItmDet3 itm_det { get; set; }
                    /// <summary>
                    /// Detail amounts use the mutual iamt/camt/samt gates; csamt, txval and rt are
                    /// always written.
                    /// </summary>
                    public class ItmDet3
                    {
                        public double txval { get; set; }
                        public double rt { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// Same as Cdnr with original note fields added; here nt_num and val are gated, while in
        /// Cdnr they are always written.
        /// </summary>
        public class Cdnra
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
            public string ctin { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<CdnraNt> nt { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            public class CdnraNt
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum { get; set; }
                /// <summary>
                /// chksum needs a non-empty value and CheckARFlag(flag), as in Cdnr.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return CheckARFlag(flag);
                }
                public string ont_num { get; set; }
                /// <summary>
                /// ont_num and ont_dt follow CheckARPDFlag(flag); ont_dt is not checked with
                /// CheckDate.
                /// </summary>
                public bool ShouldSerializeont_num()
                {
                    return CheckARPDFlag(flag);
                }
                public DateTime ont_dt { get; set; }
                public bool ShouldSerializeont_dt()
                {
                    return CheckARPDFlag(flag);
                }
                public string ntty { get; set; }
                public bool ShouldSerializentty()
                {
                    if (string.IsNullOrEmpty(ntty))
                    {
                        return false;
                    }
                    return true;
                }
                public string nt_num { get; set; }
                /// <summary>
                /// nt_num is written only when non-empty, unlike Cdnr where it has no gate.
                /// </summary>
                public bool ShouldSerializent_num()
                {
                    if (string.IsNullOrEmpty(nt_num))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// nt_dt has no gate and is always written, with DateTime's default value when
                /// unset.
                /// </summary>
                public DateTime nt_dt { get; set; }
                public string p_gst { get; set; }
                public bool ShouldSerializep_gst()
                {
                    return CheckARPDFlag(flag);
                }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                    {
                        return false;
                    }
                    return true;
                }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    if (CheckDate(idt))
                    {
                        return true;
                    }
                    return false;
                }
                public double val { get; set; }
                /// <summary>
                /// val follows CheckARPDFlag(flag) here, so it leaves the output together with
                /// p_gst and itms.
                /// </summary>
                public bool ShouldSerializeval()
                {
                    return CheckARPDFlag(flag);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return CheckDifferentialPercent(diff_percent);
                }
                public string cflag { get; set; }
                /// <summary>
                /// cflag, opd and updby are input-only.
                /// </summary>
                public bool ShouldSerializecflag()
                {
                    return false;
                }
                public string opd { get; set; }
                public bool ShouldSerializeopd()
                {
                    return false;
                }
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                public List<CdnraItm> itms { get; set; }
                /// <summary>
                /// Items follow CheckARPDFlag(flag).
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    return CheckARPDFlag(flag);
                }
                public class CdnraItm
                {
                    public int num { get; set; }
                    public CdnraItmDet itm_det { get; set; }
                    /// <summary>
                    /// Detail amounts gate each other exactly as in Cdnr's ItmDet3.
                    /// </summary>
                    public class CdnraItmDet
                    {
                        public double txval { get; set; }
                        public double rt { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// Flat note record with no ctin or nt wrapper; its flag feeds CheckARPDFlag for p_gst, val
        /// and itms.
        /// </summary>
        public class Cdnur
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written here, unlike the Cdnr note, where a checksum can be written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// typ has no gate and is always written.
            /// </summary>
            public string typ { get; set; }
            public string ntty { get; set; }
            public bool ShouldSerializentty()
            {
                if (string.IsNullOrEmpty(ntty))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// nt_num and nt_dt are ungated; nt_dt is always written as a DateTime.
            /// </summary>
            public string nt_num { get; set; }
            public DateTime nt_dt { get; set; }
            public string p_gst { get; set; }
            public bool ShouldSerializep_gst()
            {
                return CheckARPDFlag(flag);
            }
            public string inum { get; set; }
            /// <summary>
            /// inum is written only when non-empty.
            /// </summary>
            public bool ShouldSerializeinum()
            {
                if (string.IsNullOrEmpty(inum))
                {
                    return false;
                }
                return true;
            }
            public DateTime idt { get; set; }
            /// <summary>
            /// Equivalent to returning CheckDate(idt).
            /// </summary>
            public bool ShouldSerializeidt()
            {
                if (CheckDate(idt))
                {
                    return true;
                }
                return false;
            }
            public double val { get; set; }
            /// <summary>
            /// val follows CheckARPDFlag(flag).
            /// </summary>
            public bool ShouldSerializeval()
            {
                return CheckARPDFlag(flag);
            }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
            public List<Itm7> itms { get; set; }
            /// <summary>
            /// The item list follows CheckARPDFlag(flag) along with val and p_gst.
            /// </summary>
            public bool ShouldSerializeitms()
            {
                return CheckARPDFlag(flag);
            }
            public class Itm7
            {
                public int num { get; set; }
                public ItmDet4 itm_det { get; set; }
                /// <summary>
                /// The detail has no camt or samt and no gates, so all four amounts are always
                /// written.
                /// </summary>
                public class ItmDet4
                {
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double csamt { get; set; }
                }
            }
        }
        /// <summary>
        /// Cdnur with original note fields added. ont_num, ont_dt, p_gst and val use CheckDFlag,
        /// while itms uses CheckARPDFlag, so one flag value is tested by two different helpers
        /// within this record.
        /// </summary>
        public class Cdnura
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
            public string chksum { get; set; }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string typ { get; set; }
            public string ntty { get; set; }
            public bool ShouldSerializentty()
            {
                if (string.IsNullOrEmpty(ntty))
                {
                    return false;
                }
                return true;
            }
            public string ont_num { get; set; }
            /// <summary>
            /// ont_num and ont_dt follow CheckDFlag(flag); ont_dt has no CheckDate gate.
            /// </summary>
            public bool ShouldSerializeont_num()
            {
                return CheckDFlag(flag);
            }
            public DateTime ont_dt { get; set; }
            public bool ShouldSerializeont_dt()
            {
                return CheckDFlag(flag);
            }
            /// <summary>
            /// nt_num and nt_dt are always written, null or default when unset.
            /// </summary>
            public string nt_num { get; set; }
            public DateTime nt_dt { get; set; }
            public string p_gst { get; set; }
            /// <summary>
            /// p_gst uses CheckDFlag here, whereas Cdnur gates it with CheckARPDFlag.
            /// </summary>
            public bool ShouldSerializep_gst()
            {
                return CheckDFlag(flag);
            }
            public string inum { get; set; }
            public bool ShouldSerializeinum()
            {
                if (string.IsNullOrEmpty(inum))
                {
                    return false;
                }
                return true;
            }
            public DateTime idt { get; set; }
            /// <summary>
            /// Equivalent to returning CheckDate(idt).
            /// </summary>
            public bool ShouldSerializeidt()
            {
                if (CheckDate(idt))
                {
                    return true;
                }
                return false;
            }
            public double val { get; set; }
            /// <summary>
            /// val follows CheckDFlag(flag).
            /// </summary>
            public bool ShouldSerializeval()
            {
                return CheckDFlag(flag);
            }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return CheckDifferentialPercent(diff_percent);
            }
            public List<CdnuraItm> itms { get; set; }
            /// <summary>
            /// The item list uses CheckARPDFlag rather than the CheckDFlag used by this record's
            /// other flag-gated fields.
            /// </summary>
            public bool ShouldSerializeitms()
            {
                return CheckARPDFlag(flag);
            }
            public class CdnuraItm
            {
                public int num { get; set; }
                public CnduraItmDet itm_det { get; set; }
                /// <summary>
                /// All four detail amounts are ungated and always written.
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
        /// A single object whose doc_det list is written only when CheckDFlag(flag) passes; chksum
        /// is never written.
        /// </summary>
        public class DocIssue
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
                {
                    return false;
                }
                return true;
            }
            public string chksum { get; set; }
            /// <summary>
            /// chksum is input-only.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public List<Doc_Det> doc_det { get; set; }
            /// <summary>
            /// When CheckDFlag fails, DocIssue is written without doc_det.
            /// </summary>
            public bool ShouldSerializedoc_det()
            {
                return CheckDFlag(flag);
            }
            /// <summary>
            /// Group of document ranges; doc_num and docs have no gates, and a null docs list is
            /// written as null under default settings.
            /// </summary>
            public class Doc_Det
            {
                public int doc_num { get; set; }
                public List<Doc> docs { get; set; }
                /// <summary>
                /// Range row with all fields ungated: the ints always go out, 0 when unset, and
                /// from/to as null when unset. net_issue is stored as given; nothing here derives
                /// it from totnum and cancel.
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
    }
}
