/*
 * Models a JSON document exchanged through Newtonsoft.Json, as nested classes. A root holds
 * identity fields and one optional member per section, and each section holds invoices, notes or
 * flat rows that in turn hold items with rates and amounts. Json.NET's ShouldSerialize convention
 * decides per instance what reaches the output: before writing a property it calls the public bool
 * method named ShouldSerialize plus that property's name. Many gates pass flag to APITools
 * helpers, others test emptiness, CheckDate or sibling amounts, and error and bookkeeping fields
 * are read in but never written. Members without a gate follow the serializer's own settings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EvviTo.API;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object handed to the serializer. Its four leading scalars carry no gate, the next three
    /// strings are written only when non-empty, and every section member carries
    /// NullValueHandling.Ignore. An unset section therefore disappears from the output, while an
    /// empty list is still written as [].
    /// </summary>
    public class Gstr1AJson
    {
        /// <summary>
        /// gstin and fp have no gate; when null they are written as null unless the serializer
        /// settings drop nulls.
        /// </summary>
        public string gstin { get; set; }
        public string fp { get; set; }
        /// <summary>
        /// gt and cur_gt are non-nullable doubles, so an unassigned total is 0, not null, and no
        /// gate here hides a zero.
        /// </summary>
        public double gt { get; set; }
        public double cur_gt { get; set; }
        public string version { get; set; }
        /// <summary>
        /// Json.NET calls this before writing version; false skips the property on output only, so
        /// deserialization still fills version from incoming JSON. Null and the empty string are
        /// both treated as absent.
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
        /// hash is written only when it has content; the empty string is not sent as "".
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
        /// mode follows the same emptiness rule as version and hash. Each of the three gates reads
        /// only its own property.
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
        /// The attribute overrides the serializer's null handling for this member alone: a null b2b
        /// list is left out of the output, and on read a JSON null leaves the property untouched.
        /// Every section below repeats the pattern.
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
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Hsn hsn { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnr> cdnr { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnra> cdnra { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnur> cdnur { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnura> cdnura { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DocIssue doc_issue { get; set; }
        /// <summary>
        /// supeco and supecoa each have their own nested InvoiceDetail class, so the two are not
        /// interchangeable even though the class names match.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SupEcoDetail supeco { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SupEcoaDetail supecoa { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public EcomDetail ecom { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public EcomaDetail ecoma { get; set; }

        /// <summary>
        /// Groups invoices under one counterparty value, ctin. error_msg, error_cd and cfs have
        /// gates that return false unconditionally, so whatever deserialization put there never
        /// goes back out.
        /// </summary>
        public class B2b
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
            /// ctin has no gate; a group with a null ctin is still written, as null unless settings
            /// drop nulls.
            /// </summary>
            public string ctin { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            public List<Inv> inv { get; set; }
            /// <summary>
            /// Most of the invoice body is gated by APITools.CheckARPDFlag(flag): val, pos, rchrg,
            /// inv_typ and itms all follow it. inum is the only member with no gate, and idt
            /// depends on CheckDate alone, independent of flag.
            /// </summary>
            public class Inv
            {
                /// <summary>
                /// flag is omitted when empty, and several sibling gates read it too, so changing
                /// flag can switch a whole set of properties on or off at once.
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
                public string chksum { get; set; }
                /// <summary>
                /// Two conditions apply: chksum must be non-empty, and CheckARFlag(flag) must
                /// return true. A present checksum with a flag that fails that check is dropped.
                /// This is a different helper from the CheckARPDFlag used for the body.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    else
                    {
                        return APITools.CheckARFlag(flag);
                    }
                }
                public string inum { get; set; }
                /// <summary>
                /// idt is a non-nullable DateTime, so an unassigned date is DateTime.MinValue
                /// rather than null; CheckDate(idt) alone decides whether it goes out.
                /// </summary>
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    // pos needs both a non-empty string and a passing flag test; &&
                    // short-circuits, so CheckARPDFlag is not even called when pos is empty.
                    return !string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag);
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                /// <summary>
                /// diff_percent defaults to 0 as a double. Its gate looks only at the value itself
                /// through CheckDifferentialPercent, never at flag.
                /// </summary>
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return APITools.CheckDifferentialPercent(diff_percent);
                }
                public string etin { get; set; }
                /// <summary>
                /// etin is decided by CheckNonEmpty, which receives both the value and flag, so
                /// flag can influence it as well as emptiness.
                /// </summary>
                public bool ShouldSerializeetin()
                {
                    return APITools.CheckNonEmpty(etin, flag);
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public string updby { get; set; }
                /// <summary>
                /// updby, cflag, opd, srctyp, irn and irngendate all return false here: they can be
                /// populated from incoming JSON but are never emitted from this class.
                /// </summary>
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
                public string srctyp { get; set; }
                public bool ShouldSerializesrctyp()
                {
                    return false;
                }
                public string irn { get; set; }
                public bool ShouldSerializeirn()
                {
                    return false;
                }
                public DateTime irngendate { get; set; }
                public bool ShouldSerializeirngendate()
                {
                    return false;
                }
                public List<Itm> itms { get; set; }
                /// <summary>
                /// Line items share the flag test with val, so an invoice whose flag fails
                /// CheckARPDFlag is written with its header members, each as its own gate allows,
                /// but with no itms.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                /// <summary>
                /// One numbered line of an invoice. num and itm_det have no gates, so each item
                /// carries its number and a detail object.
                /// </summary>
                public class Itm
                {
                    public int num { get; set; }
                    public ItmDet itm_det { get; set; }
                    /// <summary>
                    /// rt, txval and csamt have no gates. The other three amounts are cross-gated:
                    /// iamt's presence is decided from camt and samt, and camt and samt share one
                    /// test on iamt, so those two appear or vanish as a pair. The gates read the
                    /// sibling values at serialization time, so the order of assignment does not
                    /// matter.
                    /// </summary>
                    public class ItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        /// <summary>
                        /// The = 0d initializer equals the double default; it only makes explicit
                        /// the zero the sibling gates see when this amount is never assigned.
                        /// </summary>
                        public double iamt { get; set; } = 0d;
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; } = 0d;
                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; } = 0d;
                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        /// <summary>
                        /// csamt has no gate and sits outside the cross-test between iamt and
                        /// camt/samt.
                        /// </summary>
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// Same layout as B2b, with one addition: each invoice also carries the earlier number and
        /// date, oinum and oidt. Counterparty, error and cfs handling match B2b.
        /// </summary>
        public class B2ba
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
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            /// <summary>
            /// The nested types have distinct names (B2baInv, B2baItm, B2baItemDet), so they can
            /// change independently of B2b's Inv and Itm.
            /// </summary>
            public List<B2baInv> inv { get; set; }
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
                /// <summary>
                /// Same two-step rule as B2b: a non-empty checksum goes out only when
                /// CheckARFlag(flag) passes.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    else
                    {
                        return APITools.CheckARFlag(flag);
                    }
                }
                /// <summary>
                /// oinum and oidt vanish together whenever CheckARPDFlag(flag) fails, while inum,
                /// which has no gate, stays in.
                /// </summary>
                public string oinum { get; set; }
                public bool ShouldSerializeoinum()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                /// <summary>
                /// Unlike idt below, oidt is gated by the flag helper rather than CheckDate, so a
                /// DateTime.MinValue oidt is still written when the flag test passes.
                /// </summary>
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    // As in B2b, pos needs both content and a passing CheckARPDFlag.
                    return !string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag);
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public string etin { get; set; }
                public bool ShouldSerializeetin()
                {
                    // etin again passes through CheckNonEmpty with flag, matching B2b.
                    return APITools.CheckNonEmpty(etin, flag);
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return APITools.CheckDifferentialPercent(diff_percent);
                }
                /// <summary>
                /// updby, cflag and opd are input-only here; B2ba has no srctyp, irn or irngendate
                /// members at all.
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
                public List<B2baItm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                /// <summary>
                /// Item wrapper whose detail mirrors B2b's, including the cross-gating of iamt
                /// against camt and samt.
                /// </summary>
                public class B2baItm
                {
                    public int num { get; set; }
                    public B2baItemDet itm_det { get; set; }
                    public class B2baItemDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; } = 0d;
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; } = 0d;
                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; } = 0d;
                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Invoices grouped by pos, which sits on the group and has no gate. Unlike B2b, the
        /// invoice body is gated by CheckDFlag rather than CheckARPDFlag, and there is no
        /// counterparty or cfs member.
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
            public string pos { get; set; }
            public List<Inv2> inv { get; set; }
            /// <summary>
            /// Inv2 keeps flag, idt, etin and diff_percent gates like B2b but has no pos, rchrg or
            /// other flag-gated header beyond val.
            /// </summary>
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
                /// <summary>
                /// chksum returns false unconditionally here, so even a non-empty checksum never
                /// goes out, unlike in B2b and B2ba.
                /// </summary>
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public double val { get; set; }
                /// <summary>
                /// val and itms both depend on CheckDFlag(flag), so they appear or disappear
                /// together.
                /// </summary>
                public bool ShouldSerializeval()
                {
                    return APITools.CheckDFlag(flag);
                }
                public string etin { get; set; }
                public bool ShouldSerializeetin()
                {
                    // etin uses the same CheckNonEmpty(etin, flag) call as the B2b sections.
                    return APITools.CheckNonEmpty(etin, flag);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return APITools.CheckDifferentialPercent(diff_percent);
                }
                /// <summary>
                /// inv_typ can be read but is never written for this section.
                /// </summary>
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    return false;
                }
                public List<Itm2> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckDFlag(flag);
                }
                /// <summary>
                /// Numbered item whose detail has no camt or samt members.
                /// </summary>
                public class Itm2
                {
                    public int num { get; set; }
                    public ItmDet2 itm_det { get; set; }
                    /// <summary>
                    /// With no camt or samt here, iamt has nothing to be cross-checked against and
                    /// has no gate, so it goes out even at 0.
                    /// </summary>
                    public class ItmDet2
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; } = 0d;
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// Amended counterpart of B2cl. oinum, oidt, val and itms all hang on CheckDFlag(flag);
        /// when it fails, only inum, idt, flag, etin and diff_percent can remain, each subject to
        /// its own gate.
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
            /// The invoice type has its own name, B2claInv, so it does not share code with Inv2.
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
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string oinum { get; set; }
                /// <summary>
                /// oinum and oidt use CheckDFlag, matching this section's body gate rather than the
                /// CheckARPDFlag used for oinum in B2ba.
                /// </summary>
                public bool ShouldSerializeoinum()
                {
                    return APITools.CheckDFlag(flag);
                }
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt()
                {
                    return APITools.CheckDFlag(flag);
                }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return APITools.CheckDFlag(flag);
                }
                public string etin { get; set; }
                public bool ShouldSerializeetin()
                {
                    return APITools.CheckNonEmpty(etin, flag);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return APITools.CheckDifferentialPercent(diff_percent);
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    return false;
                }
                public List<B2claItm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckDFlag(flag);
                }
                /// <summary>
                /// Item and detail mirror B2cl: no camt or samt, and iamt has no gate.
                /// </summary>
                public class B2claItm
                {
                    public int num { get; set; }
                    public B2claItmDet itm_det { get; set; }
                    public class B2claItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; } = 0d;
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// Flat rows with no invoice list: rate and amounts sit directly on the row. sply_ty, typ,
        /// pos and rt have no gates, txval and csamt follow CheckDFlag(flag), and iamt, camt and
        /// samt use helpers that combine the flag test with the sibling-amount check.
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
            /// <summary>
            /// chksum is input-only for these rows.
            /// </summary>
            public string chksum { get; set; }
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
            /// txval is gated by CheckDFlag, so a row whose flag fails that test is written without
            /// its taxable value.
            /// </summary>
            public double txval { get; set; }
            public bool ShouldSerializetxval()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// typ has no gate, unlike etin on the next line.
            /// </summary>
            public string typ { get; set; }
            public string etin { get; set; }
            public bool ShouldSerializeetin()
            {
                return APITools.CheckNonEmpty(etin, flag);
            }
            public string pos { get; set; }
            public double rt { get; set; }
            public double iamt { get; set; }
            /// <summary>
            /// iamt goes through CheckDFlagAndCgstSgstForIgst(flag, camt, samt), one call given the
            /// flag and both other amounts. camt and samt share
            /// CheckDFlagAndIgstForCgstAndSgst(flag, iamt), so they still appear as a pair.
            /// </summary>
            public bool ShouldSerializeiamt()
            {
                return APITools.CheckDFlagAndCgstSgstForIgst(flag, camt, samt);
            }
            public double camt { get; set; }
            public bool ShouldSerializecamt()
            {
                return APITools.CheckDFlagAndIgstForCgstAndSgst(flag, iamt);
            }
            public double samt { get; set; }
            public bool ShouldSerializesamt()
            {
                return APITools.CheckDFlagAndIgstForCgstAndSgst(flag, iamt);
            }
            /// <summary>
            /// csamt, ungated inside item details elsewhere, is here tied to CheckDFlag.
            /// </summary>
            public double csamt { get; set; }
            public bool ShouldSerializecsamt()
            {
                return APITools.CheckDFlag(flag);
            }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return APITools.CheckDifferentialPercent(diff_percent);
            }
        }
        /// <summary>
        /// Amended rows that, unlike B2cs, move rate and amounts into an itms list gated by
        /// CheckDFlag(flag) and add omon. sply_ty, typ and pos have no gates.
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
            /// omon is written only when it has content.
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
            public string typ { get; set; }
            public string etin { get; set; }
            public bool ShouldSerializeetin()
            {
                return APITools.CheckNonEmpty(etin, flag);
            }
            public string pos { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return APITools.CheckDifferentialPercent(diff_percent);
            }
            /// <summary>
            /// The whole item list drops out when CheckDFlag(flag) fails; the row header still goes
            /// out.
            /// </summary>
            public List<B2csaItm> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// Item with no num and no detail wrapper. txval, rt and csamt have no gates, and
            /// iamt/camt/samt use the same cross-gates as item details elsewhere, without the flag
            /// term of B2cs.
            /// </summary>
            public class B2csaItm
            {
                public double txval { get; set; }
                public double rt { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt()
                {
                    return APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Single object rather than a list. Its inv rows hold four fields with no gates, but the
        /// whole inv list is dropped when CheckDFlag(flag) fails.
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
            /// inv is the only gated member besides flag, error fields and chksum.
            /// </summary>
            public List<Inv4> inv { get; set; }
            public bool ShouldSerializeinv()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// Every member here lacks a gate; the three amounts are doubles and read 0 when
            /// unassigned.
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
        /// Group keyed by exp_typ, which has no gate. Invoice bodies depend on CheckDFlag. sbpcode
        /// and sbnum need both a non-empty value and a passing flag, and sbdt depends on CheckDate
        /// only.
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
            /// Inv3 has no pos, rchrg, etin or inv_typ; diff_percent, srctyp, irn and irngendate
            /// are input-only.
            /// </summary>
            public class Inv3
            {
                public string chksum { get; set; }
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
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                /// <summary>
                /// val and itms share CheckDFlag, as in B2cl.
                /// </summary>
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return APITools.CheckDFlag(flag);
                }
                public string sbpcode { get; set; }
                /// <summary>
                /// Two early returns: an empty sbpcode is dropped before the flag is consulted,
                /// then a failing CheckDFlag drops it too. Only a non-empty code with a passing
                /// flag is written.
                /// </summary>
                public bool ShouldSerializesbpcode()
                {
                    if (string.IsNullOrEmpty(sbpcode))
                    {
                        return false;
                    }
                    if (!APITools.CheckDFlag(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string sbnum { get; set; }
                /// <summary>
                /// sbnum follows the identical two-step rule as sbpcode, so both are dropped under
                /// a failing flag.
                /// </summary>
                public bool ShouldSerializesbnum()
                {
                    if (string.IsNullOrEmpty(sbnum))
                    {
                        return false;
                    }
                    if (!APITools.CheckDFlag(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public DateTime sbdt { get; set; }
                /// <summary>
                /// sbdt looks at the date only, so it can still be written when a failing flag has
                /// removed sbpcode and sbnum.
                /// </summary>
                public bool ShouldSerializesbdt()
                {
                    return APITools.CheckDate(sbdt);
                }
                public double diff_percent { get; set; }
                /// <summary>
                /// Unlike B2b, B2cl and the other sections that use CheckDifferentialPercent,
                /// export invoices never write diff_percent.
                /// </summary>
                public bool ShouldSerializediff_percent()
                {
                    return false;
                }
                public string srctyp { get; set; }
                public bool ShouldSerializesrctyp()
                {
                    return false;
                }
                public string irn { get; set; }
                public bool ShouldSerializeirn()
                {
                    return false;
                }
                public DateTime irngendate { get; set; }
                public bool ShouldSerializeirngendate()
                {
                    return false;
                }
                /// <summary>
                /// Items drop out with val when CheckDFlag(flag) fails.
                /// </summary>
                public List<Itm4> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckDFlag(flag);
                }
                /// <summary>
                /// Flat item with no num and no camt/samt; none of its four amounts has a gate.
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
        /// Amended counterpart of Exp. It adds oinum and oidt under CheckDFlag and has no srctyp,
        /// irn or irngendate members.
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
            /// Same gating as Inv3 for val, sbpcode, sbnum, sbdt and itms.
            /// </summary>
            public class ExpaInv
            {
                public string chksum { get; set; }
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
                /// oinum and oidt follow the same CheckDFlag test as val, so the earlier reference
                /// disappears together with the amounts.
                /// </summary>
                public string oinum { get; set; }
                public bool ShouldSerializeoinum()
                {
                    return APITools.CheckDFlag(flag);
                }
                public DateTime oidt { get; set; }
                public bool ShouldSerializeoidt()
                {
                    return APITools.CheckDFlag(flag);
                }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return APITools.CheckDFlag(flag);
                }
                public string sbpcode { get; set; }
                public bool ShouldSerializesbpcode()
                {
                    if (string.IsNullOrEmpty(sbpcode))
                    {
                        return false;
                    }
                    if (!APITools.CheckDFlag(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string sbnum { get; set; }
                public bool ShouldSerializesbnum()
                {
                    if (string.IsNullOrEmpty(sbnum))
                    {
                        return false;
                    }
                    if (!APITools.CheckDFlag(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public DateTime sbdt { get; set; }
                public bool ShouldSerializesbdt()
                {
                    return APITools.CheckDate(sbdt);
                }
                /// <summary>
                /// diff_percent is input-only here, as in Exp.
                /// </summary>
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return false;
                }
                public List<ExpaItm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckDFlag(flag);
                }
                /// <summary>
                /// Item mirrors Itm4, with four amounts and no gates.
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
        /// Rows keyed by pos and sply_ty, neither of which has a gate. Items carry ad_amt instead
        /// of txval, and the item list is dropped when CheckDFlag(flag) fails.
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
            /// <summary>
            /// diff_percent sits on the row here, not inside each item.
            /// </summary>
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return APITools.CheckDifferentialPercent(diff_percent);
            }
            /// <summary>
            /// Only the list is flag-gated; the row header with pos and sply_ty is still written.
            /// </summary>
            public List<Itm6> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// rt, ad_amt and csamt have no gates; iamt is cross-gated against camt and samt, and
            /// those two share one test on iamt.
            /// </summary>
            public class Itm6
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; } = 0d;
                public bool ShouldSerializeiamt()
                {
                    return APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; } = 0d;
                public bool ShouldSerializecamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; } = 0d;
                public bool ShouldSerializesamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// At plus omon, which is written only when non-empty. Everything else, including the item
        /// gating, matches At.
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
            /// omon uses a plain emptiness check rather than a flag helper.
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
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return APITools.CheckDifferentialPercent(diff_percent);
            }
            public List<AtaItm> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// Item mirrors At's Itm6 under its own name.
            /// </summary>
            public class AtaItm
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; } = 0d;
                public bool ShouldSerializeiamt()
                {
                    return APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; } = 0d;
                public bool ShouldSerializecamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; } = 0d;
                public bool ShouldSerializesamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Holds three lists of the same Data row type: data, hsn_b2b and hsn_b2c. Each null list
        /// is omitted, and flag is the only gated member of the container besides the error fields.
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
            /// The three lists share one row type, so any change to Data's gates affects all three.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Data> data { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Data> hsn_b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Data> hsn_b2c { get; set; }

            /// <summary>
            /// Each row carries its own fp, which is never written but steers desc, val and rt. For
            /// fp values that satisfy the comparison below, desc and val are dropped and rt is
            /// forced on; otherwise rt is written only when positive. hsn_sc, user_desc and uqc
            /// drop out when empty, and num, qty, txval and the four amounts have no gates.
            /// </summary>
            public class Data
            {
                public string fp { get; set; }
                /// <summary>
                /// fp exists on each row only to feed the gates below. A null or empty fp skips the
                /// comparison entirely, leaving desc and val in and rt only if positive.
                /// </summary>
                public bool ShouldSerializefp()
                {
                    return false;
                }
                public int num { get; set; }
                public string hsn_sc { get; set; }
                public bool ShouldSerializehsn_sc()
                {
                    if (string.IsNullOrEmpty(hsn_sc))
                    {
                        return false;
                    }
                    return true;
                }
                public string desc { get; set; }
                /// <summary>
                /// desc is dropped when empty, before fp is looked at.
                /// </summary>
                public bool ShouldSerializedesc()
                {
                    if (string.IsNullOrEmpty(desc))
                    {
                        return false;
                    }
                    if (!string.IsNullOrEmpty(fp))
                    {
                        // && binds tighter than ||, so the test is (first two chars > 4 && rest ==
                        // 2021) || rest > 2021. For fp "052021", 5 > 4 and 2021 == 2021, so desc
                        // is dropped. For "042021", 4 fails and 2021 is not > 2021, so desc is
                        // kept. For "012022", 2022 > 2021 alone drops it. An fp of fewer than
                        // three characters, or with non-digit parts, makes Substring or
                        // Convert.ToInt16 throw, and serialization stops.
                        if (Convert.ToInt16(fp.Substring(0, 2)) > 4 && Convert.ToInt16(fp.Substring(2)) == 2021 || (Convert.ToInt16(fp.Substring(2)) > 2021))
                        {
                            return false;
                        }
                    }                
                    return true;
                }
                /// <summary>
                /// user_desc has no fp condition, so it can still be written when desc is
                /// suppressed.
                /// </summary>
                public string user_desc { get; set; }
                public bool ShouldSerializeuser_desc()
                {
                    if (string.IsNullOrEmpty(user_desc))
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
                /// qty has no gate and reads 0 when unassigned.
                /// </summary>
                public double qty { get; set; }
                public double val { get; set; }
                /// <summary>
                /// val uses the same fp comparison as desc, so the two drop out together; only desc
                /// also drops when empty.
                /// </summary>
                public bool ShouldSerializeval()
                {
                    if (!string.IsNullOrEmpty(fp))
                    {
                        if (Convert.ToInt16(fp.Substring(0, 2)) > 4  && Convert.ToInt16(fp.Substring(2)) == 2021 || (Convert.ToInt16(fp.Substring(2)) > 2021))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                /// <summary>
                /// txval and the four amounts are written whatever their values, unlike the
                /// cross-gated amounts in item details.
                /// </summary>
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double rt { get; set; }
                /// <summary>
                /// rt inverts the same test: a positive rate is always written, and a zero or
                /// negative rate only when fp satisfies the comparison. With fp "042021" and rt 0,
                /// rt is omitted; with fp "052021" and rt 0, "rt":0 is written. The extra
                /// parentheses here do not change the meaning relative to desc and val.
                /// </summary>
                public bool ShouldSerializert()
                {
                    if (rt > 0)
                    {
                        return true;
                    }
                    if (!string.IsNullOrEmpty(fp))
                    {
                        if ((Convert.ToInt16(fp.Substring(0, 2)) > 4 && Convert.ToInt16(fp.Substring(2)) == 2021) || (Convert.ToInt16(fp.Substring(2)) > 2021))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// Same row layout as At (pos, sply_ty, items with ad_amt), without omon.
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
                return APITools.CheckDifferentialPercent(diff_percent);
            }
            /// <summary>
            /// Items depend on CheckDFlag(flag); pos and sply_ty have no gates.
            /// </summary>
            public List<Itm5> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// Item mirrors At's Itm6, including the iamt against camt/samt cross-gate.
            /// </summary>
            public class Itm5
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; } = 0d;
                public bool ShouldSerializeiamt()
                {
                    return APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; } = 0d;
                public bool ShouldSerializecamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; } = 0d;
                public bool ShouldSerializesamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Txpd plus omon, which is written only when non-empty.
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
            /// Same emptiness rule for omon as in Ata and B2csa.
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
            public string pos { get; set; }
            public string sply_ty { get; set; }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return APITools.CheckDifferentialPercent(diff_percent);
            }
            public List<TxpdaItm> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// Item mirrors Itm5 under its own name.
            /// </summary>
            public class TxpdaItm
            {
                public double rt { get; set; }
                public double ad_amt { get; set; }
                public double iamt { get; set; } = 0d;
                public bool ShouldSerializeiamt()
                {
                    return APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; } = 0d;
                public bool ShouldSerializecamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; } = 0d;
                public bool ShouldSerializesamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }
        /// <summary>
        /// Notes grouped by ctin. The nt list is omitted when null and cfs is input-only. Unlike
        /// B2b, most note headers are gated on emptiness rather than on flag.
        /// </summary>
        public class Cdnr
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
            /// <summary>
            /// The attribute applies only to this list; ctin has no gate.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Nt> nt { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            /// <summary>
            /// nt_num, nt_dt and val have no gates. ntty, pos, rchrg, inv_typ and etin go out only
            /// when non-empty, chksum follows B2b's rule, and itms follows CheckARPDFlag(flag).
            /// p_gst, inum, idt, d_flag, cflag, opd, srctyp, irn, irngendate and updby are
            /// input-only.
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
                /// The same rule as B2b: a non-empty checksum is written only when
                /// CheckARFlag(flag) passes.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    else
                    {
                        return APITools.CheckARFlag(flag);
                    }
                }
                /// <summary>
                /// ntty is dropped when empty instead of being written as null or "".
                /// </summary>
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
                /// nt_dt has no gate; as a DateTime it is written even at DateTime.MinValue,
                /// whereas idt in invoice sections goes through CheckDate.
                /// </summary>
                public DateTime nt_dt { get; set; }
                /// <summary>
                /// p_gst, inum and idt are input-only on notes.
                /// </summary>
                public string p_gst { get; set; }
                public bool ShouldSerializep_gst()
                {
                    return false;
                }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    return false;
                }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return false;
                }
                /// <summary>
                /// pos uses a plain emptiness check here, without the flag term used for invoice
                /// pos in B2b.
                /// </summary>
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    return true;
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    if (string.IsNullOrEmpty(rchrg))
                    {
                        return false;
                    }
                    return true;
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    if (string.IsNullOrEmpty(inv_typ))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// d_flag can be read but is never written.
                /// </summary>
                public string d_flag { get; set; }
                public bool ShouldSerialized_flag()
                {
                    return false;
                }
                /// <summary>
                /// etin is a plain emptiness check here, not CheckNonEmpty(etin, flag), so flag has
                /// no effect on it.
                /// </summary>
                public string etin { get; set; }
                public bool ShouldSerializeetin()
                {
                    if (string.IsNullOrEmpty(etin))
                    {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// val has no gate in Cdnr, whereas Cdnra and Cdnur gate val by
                /// CheckARPDFlag(flag).
                /// </summary>
                public double val { get; set; }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return APITools.CheckDifferentialPercent(diff_percent);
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
                public string srctyp { get; set; }
                public bool ShouldSerializesrctyp()
                {
                    return false;
                }
                public string irn { get; set; }
                public bool ShouldSerializeirn()
                {
                    return false;
                }
                public DateTime irngendate { get; set; }
                public bool ShouldSerializeirngendate()
                {
                    return false;
                }
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                /// <summary>
                /// Items follow CheckARPDFlag(flag), while the note header fields mostly follow
                /// emptiness alone.
                /// </summary>
                public List<Itm3> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public class Itm3
                {
                    public int num { get; set; }
                    public ItmDet3 itm_det { get; set; }
                    /// <summary>
                    /// txval, rt and csamt have no gates; iamt is decided from camt and samt, and
                    /// camt and samt share one test on iamt.
                    /// </summary>
                    public class ItmDet3
                    {
                        public double txval { get; set; }
                        public double rt { get; set; }                       
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Amended notes grouped by ctin. ont_num, ont_dt, val and itms follow CheckARPDFlag(flag),
        /// nt_num is dropped when empty, and nt_dt has no gate.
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
            /// <summary>
            /// A null nt list is omitted; cfs and the error fields are input-only.
            /// </summary>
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
                /// <summary>
                /// Checksum rule matches Cdnr and B2b: non-empty, and CheckARFlag(flag) must pass.
                /// </summary>
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    else
                    {
                        return APITools.CheckARFlag(flag);
                    }
                }
                /// <summary>
                /// ont_num and ont_dt share the flag test and so appear or vanish together.
                /// </summary>
                public string ont_num { get; set; }
                public bool ShouldSerializeont_num()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public DateTime ont_dt { get; set; }
                public bool ShouldSerializeont_dt()
                {
                    return APITools.CheckARPDFlag(flag);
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

                /// <summary>
                /// nt_num is omitted here when empty, whereas Cdnr.Nt writes it unconditionally.
                /// </summary>
                public string nt_num { get; set; }
                public bool ShouldSerializent_num()
                {
                    if (string.IsNullOrEmpty(nt_num))
                    {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// nt_dt, unlike nt_num, has no gate, so a MinValue date still goes out.
                /// </summary>
                public DateTime nt_dt { get; set; }
                public string p_gst { get; set; }
                public bool ShouldSerializep_gst()
                {
                    return false;
                }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    return false;
                }
                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return false;
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    return true;
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    if (string.IsNullOrEmpty(rchrg))
                    {
                        return false;
                    }
                    return true;
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    if (string.IsNullOrEmpty(inv_typ))
                    {
                        return false;
                    }
                    return true;
                }
                public string d_flag { get; set; }
                public bool ShouldSerialized_flag()
                {
                    return false;
                }
                /// <summary>
                /// val is flag-gated here, unlike in Cdnr.Nt.
                /// </summary>
                public double val { get; set; }
                public bool ShouldSerializeval()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public double diff_percent { get; set; }
                public bool ShouldSerializediff_percent()
                {
                    return APITools.CheckDifferentialPercent(diff_percent);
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
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                /// <summary>
                /// Items share val's CheckARPDFlag test.
                /// </summary>
                public List<CdnraItm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    return APITools.CheckARPDFlag(flag);
                }
                public class CdnraItm
                {
                    public int num { get; set; }
                    public CdnraItmDet itm_det { get; set; }
                    /// <summary>
                    /// Same cross-gating of iamt against camt and samt as in Cdnr's ItmDet3.
                    /// </summary>
                    public class CdnraItmDet
                    {
                        public double txval { get; set; }
                        public double rt { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }                       
                        public double csamt { get; set; }
                    }
                }
            }
        }
        /// <summary>
        /// One note per row, with no counterparty grouping. typ, nt_num and nt_dt have no gates;
        /// ntty and pos drop when empty, and val and itms follow CheckARPDFlag(flag).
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
            /// <summary>
            /// chksum is input-only here, unlike the grouped notes in Cdnr and Cdnra.
            /// </summary>
            public string chksum { get; set; }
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
            /// typ has no gate, as in B2cs.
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
            public string nt_num { get; set; }
            public DateTime nt_dt { get; set; }
            /// <summary>
            /// p_gst, inum, idt and d_flag are input-only, matching Cdnr.
            /// </summary>
            public string p_gst { get; set; }
            public bool ShouldSerializep_gst()
            {
                return false;
            }
            public string inum { get; set; }
            public bool ShouldSerializeinum()
            {
                return false;
            }
            public DateTime idt { get; set; }
            public bool ShouldSerializeidt()
            {
                return false;
            }
            public string pos { get; set; }
            public bool ShouldSerializepos()
            {
                if (string.IsNullOrEmpty(pos))
                {
                    return false;
                }
                return true;
            }
            public string d_flag { get; set; }
            public bool ShouldSerialized_flag()
            {
                return false;
            }
            /// <summary>
            /// val and itms share CheckARPDFlag.
            /// </summary>
            public double val { get; set; }
            public bool ShouldSerializeval()
            {
                return APITools.CheckARPDFlag(flag);
            }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return APITools.CheckDifferentialPercent(diff_percent);
            }
            /// <summary>
            /// srctyp, irn and irngendate are input-only, as in Cdnr.
            /// </summary>
            public string srctyp { get; set; }
            public bool ShouldSerializesrctyp()
            {
                return false;
            }
            public string irn { get; set; }
            public bool ShouldSerializeirn()
            {
                return false;
            }
            public DateTime irngendate { get; set; }
            public bool ShouldSerializeirngendate()
            {
                return false;
            }
            public List<Itm7> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return APITools.CheckARPDFlag(flag);
            }
            /// <summary>
            /// Numbered item with a detail object.
            /// </summary>
            public class Itm7
            {
                public int num { get; set; }
                public ItmDet4 itm_det { get; set; }
                /// <summary>
                /// Only camt is conditional here: it follows the iamt test, while iamt, samt,
                /// csamt, rt and txval are written whatever their values, so samt can appear
                /// without camt.
                /// </summary>
                public class ItmDet4
                {
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public bool ShouldSerializecamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }
            }
        }
        /// <summary>
        /// Amended counterpart of Cdnur. ont_num, ont_dt and val follow CheckDFlag(flag), while
        /// itms follows CheckARPDFlag(flag), so their outcomes come from different checks on the
        /// same flag.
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
            /// <summary>
            /// ont_num and ont_dt vanish together when CheckDFlag fails.
            /// </summary>
            public string ont_num { get; set; }
            public bool ShouldSerializeont_num()
            {
                return APITools.CheckDFlag(flag);
            }
            public DateTime ont_dt { get; set; }
            public bool ShouldSerializeont_dt()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// nt_num and nt_dt have no gates here.
            /// </summary>
            public string nt_num { get; set; }
            public DateTime nt_dt { get; set; }
            public string p_gst { get; set; }
            public bool ShouldSerializep_gst()
            {
                return false;
            }
            public string inum { get; set; }
            public bool ShouldSerializeinum()
            {
                return false;
            }
            public DateTime idt { get; set; }
            public bool ShouldSerializeidt()
            {
                return false;
            }
            public string pos { get; set; }
            public bool ShouldSerializepos()
            {
                if (string.IsNullOrEmpty(pos))
                {
                    return false;
                }
                return true;
            }
            public string d_flag { get; set; }
            public bool ShouldSerialized_flag()
            {
                return false;
            }
            /// <summary>
            /// val uses CheckDFlag, unlike Cdnur's val, which uses CheckARPDFlag.
            /// </summary>
            public double val { get; set; }
            public bool ShouldSerializeval()
            {
                return APITools.CheckDFlag(flag);
            }
            public double diff_percent { get; set; }
            public bool ShouldSerializediff_percent()
            {
                return APITools.CheckDifferentialPercent(diff_percent);
            }
            public List<CdnuraItm> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                return APITools.CheckARPDFlag(flag);
            }
            /// <summary>
            /// Item detail with four amounts and no gates, with no camt or samt members.
            /// </summary>
            public class CdnuraItm
            {
                public int num { get; set; }
                public CnduraItmDet itm_det { get; set; }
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
        /// doc_det is dropped when CheckDFlag fails; chksum and the error fields are input-only.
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
            public bool ShouldSerializechksum()
            {
                return false;
            }
            /// <summary>
            /// The whole detail list depends on flag; flag itself goes out only when non-empty.
            /// </summary>
            public List<Doc_Det> doc_det { get; set; }
            public bool ShouldSerializedoc_det()
            {
                return APITools.CheckDFlag(flag);
            }
            /// <summary>
            /// doc_num has no gate, doc_typ is written only when non-empty, and docs has no gate.
            /// </summary>
            public class Doc_Det
            {
                public int doc_num { get; set; }
                public string doc_typ { get; set; }
                public bool ShouldSerializedoc_typ()
                {
                    if (string.IsNullOrEmpty(doc_typ))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// docs has no attribute, so a null list is written as null unless settings drop
                /// nulls.
                /// </summary>
                public List<Doc> docs { get; set; }
                /// <summary>
                /// Six members with no gates. The ints read 0 when unassigned, and from and to are
                /// strings that may be null.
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
        /// Two lists, clttx and paytx, share InvoiceDetail and are each dropped when null.
        /// </summary>
        public class SupEcoDetail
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
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InvoiceDetail> clttx { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InvoiceDetail> paytx { get; set; }

            /// <summary>
            /// Only the error fields and flag have gates; etin and the five amounts have none.
            /// </summary>
            public class InvoiceDetail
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
                /// flag is dropped when empty, but no other member in this class reads it.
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
                public string etin { get; set; }
                public double suppval { get; set; }
                public double igst { get; set; }
                public double cgst { get; set; }
                public double sgst { get; set; }
                public double cess { get; set; }
            }
        }
        public class SupEcoaDetail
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
            /// clttxa and paytxa use this class's own InvoiceDetail, which has two more members
            /// than SupEcoDetail's.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InvoiceDetail> clttxa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<InvoiceDetail> paytxa { get; set; }

            public class InvoiceDetail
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
                /// <summary>
                /// oetin and omon have no gates, unlike omon in B2csa, Ata and Txpda, which is
                /// dropped when empty.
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
        /// Four optional lists: b2b and urp2b nest invoices with items, while b2c and urp2c are
        /// flat rows.
        /// </summary>
        public class EcomDetail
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
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomB2b> b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomB2c> b2c { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomURP2B> urp2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomURP2C> urp2c { get; set; }
            /// <summary>
            /// Grouped by rtin and stin, neither with a gate; inv has no attribute, so a null list
            /// is written as null unless settings drop nulls.
            /// </summary>
            public class EcomB2b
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
                public string rtin { get; set; }
                public string stin { get; set; }
                public List<Inv> inv { get; set; }
                /// <summary>
                /// Gating resembles B2b.Inv, but flag has no gate of its own, so it is written even
                /// when null or empty. sply_ty is also flag-gated here, and inum has no gate.
                /// </summary>
                public class Inv
                {
                    public double val { get; set; }
                    public bool ShouldSerializeval()
                    {
                        return APITools.CheckARPDFlag(flag);
                    }
                    public string inv_typ { get; set; }
                    public bool ShouldSerializeinv_typ()
                    {
                        return APITools.CheckARPDFlag(flag);
                    }
                    public string sply_ty { get; set; }
                    public bool ShouldSerializesply_ty()
                    {
                        return APITools.CheckARPDFlag(flag);
                    }
                    /// <summary>
                    /// flag feeds CheckARPDFlag for val, inv_typ, sply_ty, pos and itms.
                    /// </summary>
                    public string flag { get; set; }
                    public string pos { get; set; }
                    public bool ShouldSerializepos()
                    {
                        return !string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag);
                    }
                    public DateTime idt { get; set; }
                    public bool ShouldSerializeidt()
                    {
                        return APITools.CheckDate(idt);
                    }
                    public string inum { get; set; }
                    public string chksum { get; set; }
                    /// <summary>
                    /// chksum is input-only, even when non-empty.
                    /// </summary>
                    public bool ShouldSerializechksum()
                    {
                        return false;
                    }
                    public List<Itm> itms { get; set; }
                    public bool ShouldSerializeitms()
                    {
                        return APITools.CheckARPDFlag(flag);
                    }
                    /// <summary>
                    /// Item and detail mirror B2b's, including the cross-gates between iamt and
                    /// camt/samt.
                    /// </summary>
                    public class Itm
                    {
                        public int num { get; set; }
                        public ItmDet itm_det { get; set; }
                        public class ItmDet
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; } = 0d;
                            public bool ShouldSerializeiamt()
                            {
                                return APITools.CheckCgstSgstForIgst(camt, samt);
                            }
                            public double camt { get; set; } = 0d;
                            public bool ShouldSerializecamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double samt { get; set; } = 0d;
                            public bool ShouldSerializesamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double csamt { get; set; }
                        }
                    }
                }
            }
            /// <summary>
            /// Flat row with no gates apart from chksum and the error fields. pos and chksum are
            /// initialized to null, which matches the string default; pos therefore goes out as
            /// null when unset unless settings drop nulls.
            /// </summary>
            public class EcomB2c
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
                public string stin { get; set; }
                public double csamt { get; set; }
                public double samt { get; set; }
                public double rt { get; set; }
                public string flag { get; set; }
                public string pos { get; set; } = null;
                public double txval { get; set; }
                public double camt { get; set; }
                public double iamt { get; set; }
                public string sply_ty { get; set; }
                public string chksum { get; set; } = null;
                public bool ShouldSerializechksum()
                {
                    return false;
                }
            }

            /// <summary>
            /// Invoices grouped by rtin alone, with no stin.
            /// </summary>
            public class EcomURP2B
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
                public string rtin { get; set; }
                public List<URP2BInvDetail> inv { get; set; }
                /// <summary>
                /// No flag-based gating at all: val, flag, pos, idt, inum, sply_ty and inv_typ have
                /// no gates, so idt is written even at DateTime.MinValue. Only the item amounts are
                /// conditional.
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
                    public string chksum { get; set; } = null;
                    public bool ShouldSerializechksum()
                    {
                        return false;
                    }
                    public List<InvItems> itms { get; set; }
                    public class InvItems
                    {
                        public int num { get; set; }
                        public ItemDetail itm_det { get; set; }
                        /// <summary>
                        /// Same cross-gates as other item details.
                        /// </summary>
                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; } = 0d;
                            public bool ShouldSerializeiamt()
                            {
                                return APITools.CheckCgstSgstForIgst(camt, samt);
                            }
                            public double camt { get; set; } = 0d;
                            public bool ShouldSerializecamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double samt { get; set; } = 0d;
                            public bool ShouldSerializesamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double csamt { get; set; }
                        }
                    }
                }
            }
            /// <summary>
            /// Like EcomB2c but without stin; chksum is input-only and every other member has no
            /// gate.
            /// </summary>
            public class EcomURP2C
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
                public double csamt { get; set; }
                public double samt { get; set; }
                public double rt { get; set; }
                public string flag { get; set; }
                public string pos { get; set; } = null;
                public double txval { get; set; }
                public double camt { get; set; }
                public double iamt { get; set; }
                public string sply_ty { get; set; }
                public string chksum { get; set; } = null;
                public bool ShouldSerializechksum()
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Amended counterparts of the four EcomDetail lists, with the same nesting, each list
        /// dropped when null.
        /// </summary>
        public class EcomaDetail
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
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomB2ba> b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomB2ca> b2ca { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomURP2BA> urp2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomURP2CA> urp2ca { get; set; }
            /// <summary>
            /// Grouped by rtin and stin; the invoice adds oinum and oidt.
            /// </summary>
            public class EcomB2ba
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
                public string rtin { get; set; }
                public string stin { get; set; }
                public List<Inv> inv { get; set; }
                /// <summary>
                /// Like EcomDetail.EcomB2b.Inv, but oinum, oidt and sply_ty have no gates, whereas
                /// sply_ty is flag-gated there.
                /// </summary>
                public class Inv
                {
                    public double val { get; set; }
                    public bool ShouldSerializeval()
                    {
                        return APITools.CheckARPDFlag(flag);
                    }
                    public string inv_typ { get; set; }
                    public bool ShouldSerializeinv_typ()
                    {
                        return APITools.CheckARPDFlag(flag);
                    }
                    public string flag { get; set; }
                    public string pos { get; set; }
                    public bool ShouldSerializepos()
                    {
                        return !string.IsNullOrEmpty(pos) && APITools.CheckARPDFlag(flag);
                    }
                    public DateTime idt { get; set; }
                    public bool ShouldSerializeidt()
                    {
                        return APITools.CheckDate(idt);
                    }
                    public string inum { get; set; }
                    /// <summary>
                    /// oinum and oidt are written regardless of flag, unlike the earlier-reference
                    /// fields in B2ba, which follow CheckARPDFlag.
                    /// </summary>
                    public string oinum { get; set; }
                    public DateTime oidt { get; set; }
                    public string chksum { get; set; }
                    public bool ShouldSerializechksum()
                    {
                        return false;
                    }
                    public string sply_ty { get; set; }
                    public List<Itm> itms { get; set; }
                    public bool ShouldSerializeitms()
                    {
                        return APITools.CheckARPDFlag(flag);
                    }
                    public class Itm
                    {
                        public int num { get; set; }
                        public ItmDet itm_det { get; set; }
                        /// <summary>
                        /// Detail mirrors EcomB2b's, cross-gated the same way.
                        /// </summary>
                        public class ItmDet
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; } = 0d;
                            public bool ShouldSerializeiamt()
                            {
                                return APITools.CheckCgstSgstForIgst(camt, samt);
                            }
                            public double camt { get; set; } = 0d;
                            public bool ShouldSerializecamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double samt { get; set; } = 0d;
                            public bool ShouldSerializesamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double csamt { get; set; }
                        }
                    }
                }
            }
            /// <summary>
            /// Flat amended row with its own itms list. stin, flag, pos, sply_ty, omon and ostin
            /// have no gates, and chksum is input-only.
            /// </summary>
            public class EcomB2ca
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
                public string stin { get; set; }
                public string flag { get; set; }
                public string pos { get; set; }
                public string sply_ty { get; set; }
                public string omon { get; set; }
                public string ostin { get; set; }
                public string chksum { get; set; } = null;
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                /// <summary>
                /// Unlike inv and itms in the other e-commerce classes, this list carries
                /// NullValueHandling.Ignore, so a null one is omitted.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ItemDetail> itms { get; set; }
                /// <summary>
                /// Here iamt and camt/samt are switched by amount as elsewhere, and csamt is always
                /// written.
                /// </summary>
                public class ItemDetail
                {
                    public double csamt { get; set; }
                    public bool ShouldSerializecsamt()
                    {
                        return true;
                    }
                    public double samt { get; set; }
                    public bool ShouldSerializesamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double camt { get; set; }
                    public bool ShouldSerializecamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double iamt { get; set; }
                    public bool ShouldSerializeiamt()
                    {
                        return APITools.CheckCgstSgstForIgst(camt, samt);
                    }
                }
            }
            /// <summary>
            /// Like EcomURP2B plus ortin on the group and oinum/oidt on each invoice, all without
            /// gates.
            /// </summary>
            public class EcomURP2BA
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
                public string rtin { get; set; }
                public string ortin { get; set; }
                public List<URP2BAInvDetail> inv { get; set; }
                /// <summary>
                /// Header fields have no gates, as in URP2BInvDetail; oidt goes out even at
                /// DateTime.MinValue.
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
                    public string chksum { get; set; } = null;
                    public bool ShouldSerializechksum()
                    {
                        return false;
                    }
                    public List<InvItems> itms { get; set; }
                    public class InvItems
                    {
                        public int num { get; set; }
                        public ItemDetail itm_det { get; set; }
                        /// <summary>
                        /// Same cross-gates between iamt and camt/samt as the other item details.
                        /// </summary>
                        public class ItemDetail
                        {
                            public double rt { get; set; }
                            public double txval { get; set; }
                            public double iamt { get; set; } = 0d;
                            public bool ShouldSerializeiamt()
                            {
                                return APITools.CheckCgstSgstForIgst(camt, samt);
                            }
                            public double camt { get; set; } = 0d;
                            public bool ShouldSerializecamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double samt { get; set; } = 0d;
                            public bool ShouldSerializesamt()
                            {
                                return APITools.CheckIgstForSgstCgst(iamt);
                            }
                            public double csamt { get; set; }
                        }
                    }
                }
            }
            /// <summary>
            /// Flat amended row without stin; omon has no gate and chksum is input-only.
            /// </summary>
            public class EcomURP2CA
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
                public string pos { get; set; }
                public string sply_ty { get; set; }
                public string omon { get; set; }
                public string chksum { get; set; } = null;
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                /// <summary>
                /// itms has no attribute, so a null list is written as null unless settings drop
                /// nulls.
                /// </summary>
                public List<ItemDetail> itms { get; set; }
                /// <summary>
                /// Unlike EcomB2ca's ItemDetail, none of these six amounts has a gate, so iamt,
                /// camt and samt can appear together.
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
