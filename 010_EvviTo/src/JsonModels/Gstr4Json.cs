/*
 * Describes, as nested classes, the JSON document of a return: a header of gstin, fp and
 * ret_period, then eighteen optional sections. Seventeen of the sections are lists of records and
 * one, txos, is a single object. Newtonsoft.Json shapes the output in two ways.
 * NullValueHandling.Ignore drops any section left null. Public ShouldSerialize methods, which the
 * serializer finds by name and calls per object while writing, decide whether each guarded field
 * is written. Some guards always return false, so those fields can be read in but are never
 * written out; others pass flag, a date or sibling tax amounts to APITools helpers, so the output
 * depends on each object's values at the moment it is serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using EvviTo.API;

namespace EvviTo.JsonModels
{
#pragma warning disable CS1591
#pragma warning disable CS0660

    /// <summary>
    /// Root object of the document. Build one per return, fill the header fields and assign only
    /// the sections that have records. Any section left null is dropped by its JsonProperty
    /// attribute, so a return with only b2b records produces the header plus a single b2b array.
    /// </summary>
    public class Gstr4Json
    {
        /// <summary>
        /// gstin and fp have neither a guard method nor a JsonProperty attribute. Whether a null
        /// value appears as a JSON null or is skipped therefore depends only on the serializer
        /// settings the caller uses.
        /// </summary>
        public string gstin
        {
            get; set;
        }
        public string fp
        {
            get; set;
        }
        /// <summary>
        /// ret_period is the only header field with a guard. Each guard method in these classes
        /// must be named ShouldSerialize followed by the exact property name, because
        /// Newtonsoft.Json matches them by name. Renaming a property without renaming its method
        /// silently removes the guard.
        /// </summary>
        public string ret_period
        {
            get; set;
        }
        /// <summary>
        /// Returns false for null or an empty string, so the key is left out entirely rather than
        /// written as an empty value. Any other text is written, including a string of spaces,
        /// since IsNullOrEmpty does not treat whitespace as empty.
        /// </summary>
        public bool ShouldSerializeret_period()
        {
            if (!string.IsNullOrEmpty(ret_period))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// NullValueHandling.Ignore drops only a null reference. A section assigned an empty list
        /// is still written as an empty array, so leave a section null when it should not appear at
        /// all. Every section below uses the same attribute.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2B> b2b
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2BA> b2ba
        {
            get; set;
        }
        /// <summary>
        /// b2b, b2ba, cdnr and cdnra hold groups keyed by ctin, with the entries inside inv or nt.
        /// The other list sections hold flat records that carry their own flag and amounts
        /// directly.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2BUR> b2bur
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2BURA> b2bura
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<IMPS> imp_s
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<IMPSA> imp_sa
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDNR> cdnr
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDNRA> cdnra
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDNUR> cdnur
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDNURA> cdnura
        {
            get; set;
        }
        /// <summary>
        /// txos is a single object rather than a list, unlike its amendment section txosa. When
        /// null it is dropped like the list sections; when set, its own flag and chksum guards
        /// apply to the object as a whole.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TXOS txos
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TXOSA> txosa
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<AT> at
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ATA> ata
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TXPD> txpd
        {
            get; set;
        }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TXPDA> txpda
        {
            get; set;
        }
        /// <summary>
        /// tds entries use TDS, the only section whose records have a flag but no chksum field.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TDS> tds
        {
            get; set;
        }
        /// <summary>
        /// op_liab entries use OpLiab, which defines no guard methods. Once the list is non-null,
        /// every field of each entry is written, including amounts that are still zero.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<OpLiab> op_liab
        {
            get; set;
        }
        /// <summary>
        /// Groups invoices under a ctin value. error_msg, error_cd and cfs have guards that always
        /// return false, so they never appear in written output. They are still filled when JSON
        /// containing them is deserialized, because ShouldSerialize methods take no part in
        /// reading.
        /// </summary>
        public class B2B
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            /// <summary>
            /// ctin and inv have no guards and are written on every serialization. Only the entries
            /// inside inv decide, field by field, what appears.
            /// </summary>
            public string ctin
            {
                get; set;
            }
            public string cfs
            {
                get; set;
            }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            public List<Inv> inv
            {
                get;
                set;
            }
            /// <summary>
            /// Invoice entry of the b2b section. Its guards read sibling properties when the
            /// serializer runs, so the order in which fields are set does not matter, only their
            /// final values.
            /// </summary>
            public class Inv
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public string flag
                {
                    get; set;
                }
                /// <summary>
                /// flag is written only when it is non-null and non-empty. The same flag value is
                /// also passed to the helper that decides chksum.
                /// </summary>
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum
                {
                    get; set;
                }
                /// <summary>
                /// Whether chksum appears depends on flag, not on chksum itself: the result of
                /// APITools.CheckARFlag for the current flag is returned unchanged. Changing flag
                /// after setting chksum therefore also changes whether chksum is written.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    return APITools.CheckARFlag(flag);
                }
                public string inum
                {
                    get; set;
                }
                public DateTime idt
                {
                    get; set;
                }
                /// <summary>
                /// idt is a non-nullable DateTime, so an unset value holds DateTime.MinValue.
                /// Whether it is written, in that case as in any other, is left to
                /// APITools.CheckDate.
                /// </summary>
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                /// <summary>
                /// val is a double with no guard, so it is always written and reads 0 if never set.
                /// </summary>
                public double val
                {
                    get; set;
                }
                public string pos
                {
                    get; set;
                }
                /// <summary>
                /// pos is left out when null or empty and written otherwise. rchrg and inv_typ
                /// below have no such guard and are always written.
                /// </summary>
                public bool ShouldSerializepos()
                {
                    if (!string.IsNullOrEmpty(pos))
                    {
                        return true;
                    }
                    return false;
                }
                public string rchrg
                {
                    get; set;
                }
                public string inv_typ
                {
                    get; set;
                }

                /// <summary>
                /// updby, cflag and opd each have a guard that always returns false. They can be
                /// populated from incoming JSON but are never written from this class.
                /// </summary>
                public string updby
                {
                    get;set;
                }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }

                public string cflag
                {
                    get; set;
                }
                public bool ShouldSerializecflag()
                {
                    return false;
                }

                public string opd
                {
                    get;set;
                }
                public bool ShouldSerializeopd()
                {
                    return false;
                }

                /// <summary>
                /// itms has no guard. Each element pairs a num with one itm_det holding the rate,
                /// taxable value and tax amounts.
                /// </summary>
                public List<Itm> itms
                {
                    get; set;
                }
                public class Itm
                {
                    public int num
                    {
                        get; set;
                    }
                    public ItmDet itm_det
                    {
                        get; set;
                    }
                    /// <summary>
                    /// Amount block of an item. iamt on one side and camt with samt on the other
                    /// are guarded against each other through APITools; rt, txval and csamt are
                    /// always written.
                    /// </summary>
                    public class ItmDet
                    {
                        public double rt
                        {
                            get; set;
                        }
                        public double txval
                        {
                            get; set;
                        }
                        public double iamt
                        {
                            get; set;
                        }
                        /// <summary>
                        /// APITools.CheckCgstSgstForIgst decides iamt from the current camt and
                        /// samt, while the camt and samt guards below test iamt. No guard calls
                        /// another, so there is no loop, but all three amounts should hold their
                        /// final values before serialization starts.
                        /// </summary>
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt
                        {
                            get; set;
                        }
                        /// <summary>
                        /// camt and samt use the same test on iamt, so for a given iamt they are
                        /// either both written or both omitted.
                        /// </summary>
                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt
                        {
                            get; set;
                        }
                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        /// <summary>
                        /// csamt has no guard and is always written, as 0 when unset.
                        /// </summary>
                        public double csamt
                        {
                            get; set;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Amendment counterpart of B2B. Records are again grouped under ctin, but there is no cfs
        /// field. Each entry carries both the oinum and oidt pair and the current inum and idt.
        /// </summary>
        public class B2BA
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string ctin
            {
                get; set;
            }
            public List<B2BAInv> inv
            {
                get; set;
            }
            /// <summary>
            /// Amended invoice entry. Unlike B2B.Inv, its chksum guard looks only at chksum and
            /// does not consult flag.
            /// </summary>
            public class B2BAInv
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public string flag
                {
                    get; set;
                }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    return true;
                }
                public string chksum
                {
                    get; set;
                }
                /// <summary>
                /// chksum is written whenever it is non-null and non-empty, whatever flag holds.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return true;
                }
                public string oinum
                {
                    get; set;
                }
                public DateTime oidt
                {
                    get; set;
                }
                /// <summary>
                /// oidt and idt are each passed to APITools.CheckDate on their own, so either date
                /// can be written without the other.
                /// </summary>
                public bool ShouldSerializeoidt()
                {
                    return APITools.CheckDate(oidt);
                }
                public string inum
                {
                    get; set;
                }
                public DateTime idt
                {
                    get; set;
                }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public double val
                {
                    get; set;
                }
                public string pos
                {
                    get; set;
                }
                /// <summary>
                /// pos is dropped when null or empty. rchrg, inv_typ and val have no guards and are
                /// always written.
                /// </summary>
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    return true;
                }
                public string rchrg
                {
                    get; set;
                }
                public string inv_typ
                {
                    get; set;
                }
                public List<B2BAItm> itms
                {
                    get; set;
                }
                public class B2BAItm
                {
                    public int num
                    {
                        get; set;
                    }
                    public B2BAItmDet itm_det
                    {
                        get; set;
                    }
                    /// <summary>
                    /// Same three-way guard as B2B's ItmDet: iamt depends on camt and samt, and
                    /// camt and samt both depend on iamt.
                    /// </summary>
                    public class B2BAItmDet
                    {
                        public double rt
                        {
                            get; set;
                        }
                        public double txval
                        {
                            get; set;
                        }
                        public double iamt
                        {
                            get; set;
                        }
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt
                        {
                            get; set;
                        }
                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt
                        {
                            get; set;
                        }
                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt
                        {
                            get; set;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Flat record with no ctin grouping. val, flag, chksum, the invoice number and date, pos
        /// and sply_ty sit directly on the record. The reference field is on each item rather than
        /// on the record.
        /// </summary>
        public class B2BUR
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public double val
            {
                get; set;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            /// <summary>
            /// chksum is written only if it is non-empty and APITools.CheckDFlag accepts the
            /// current flag. The emptiness test runs first, so the helper is never called for a
            /// null or empty chksum. For example, an empty chksum gives false whatever flag holds.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                {
                    return false;
                }
                return APITools.CheckDFlag(flag);
            }
            public string inum
            {
                get; set;
            }
            public DateTime idt
            {
                get; set;
            }
            public bool ShouldSerializeidt()
            {
                return APITools.CheckDate(idt);
            }
            public string pos
            {
                get; set;
            }
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// sply_ty has no guard and is always written.
            /// </summary>
            public string sply_ty
            {
                get; set;
            }
            public List<Itm2> itms
            {
                get; set;
            }
            /// <summary>
            /// Item of a B2BUR record. Unlike the items of B2B, it carries the reference field
            /// itself, next to num and itm_det.
            /// </summary>
            public class Itm2
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public int num
                {
                    get; set;
                }
                public ItmDet2 itm_det
                {
                    get; set;
                }
                /// <summary>
                /// Amount block with the same guard trio as the other item-detail classes. Each
                /// guard reads the other amounts of this same object.
                /// </summary>
                public class ItmDet2
                {
                    public double rt
                    {
                        get; set;
                    }
                    public double txval
                    {
                        get; set;
                    }
                    public double iamt
                    {
                        get; set;
                    }
                    public bool ShouldSerializeiamt()
                    {
                        return APITools.CheckCgstSgstForIgst(camt, samt);
                    }
                    public double camt
                    {
                        get; set;
                    }
                    public bool ShouldSerializecamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double samt
                    {
                        get; set;
                    }
                    public bool ShouldSerializesamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double csamt
                    {
                        get; set;
                    }
                }
            }
        }
        /// <summary>
        /// Amendment counterpart of B2BUR with the same flag and chksum rules. The original and
        /// current invoice numbers and dates are plain fields here.
        /// </summary>
        public class B2BURA
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            /// <summary>
            /// Same rule as in B2BUR: a non-empty chksum and a flag accepted by APITools.CheckDFlag
            /// are both required.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (string.IsNullOrEmpty(chksum))
                {
                    return false;
                }
                return APITools.CheckDFlag(flag);
            }
            public string oinum
            {
                get; set;
            }
            /// <summary>
            /// oidt, and idt below, have no CheckDate guard in this class. Both are written on
            /// every serialization and hold DateTime.MinValue if never set. B2BUR, by contrast,
            /// passes its idt through APITools.CheckDate.
            /// </summary>
            public DateTime oidt
            {
                get; set;
            }
            public string inum
            {
                get; set;
            }
            public DateTime idt
            {
                get; set;
            }
            public double val
            {
                get; set;
            }
            public string pos
            {
                get; set;
            }
            /// <summary>
            /// pos is omitted when null or empty; sply_ty and val are always written.
            /// </summary>
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }
                return false;
            }
            public string sply_ty
            {
                get; set;
            }
            public List<B2BURAItm> itms
            {
                get; set;
            }
            public class B2BURAItm
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public int num
                {
                    get; set;
                }
                public B2BURAItmDet itm_det
                {
                    get; set;
                }
                /// <summary>
                /// Amount block with the same iamt versus camt and samt guards as the other
                /// item-detail classes.
                /// </summary>
                public class B2BURAItmDet
                {
                    public double rt
                    {
                        get; set;
                    }
                    public double txval
                    {
                        get; set;
                    }
                    public double iamt
                    {
                        get; set;
                    }
                    public bool ShouldSerializeiamt()
                    {
                        return APITools.CheckCgstSgstForIgst(camt, samt);
                    }
                    public double camt
                    {
                        get; set;
                    }
                    public bool ShouldSerializecamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double samt
                    {
                        get; set;
                    }
                    public bool ShouldSerializesamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double csamt
                    {
                        get; set;
                    }
                }
            }
        }
        /// <summary>
        /// Flat record with the reference field on the record itself and no ctin. Its items hold
        /// only txval, rt, iamt and csamt, so none of the tax-split guards used elsewhere apply.
        /// </summary>
        public class IMPS
        {
            /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
            public long? api_ref_id { get; set; }
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string inum
            {
                get; set;
            }
            public DateTime idt
            {
                get; set;
            }
            /// <summary>
            /// idt goes through APITools.CheckDate, like the other invoice dates in this document.
            /// </summary>
            public bool ShouldSerializeidt()
            {
                return APITools.CheckDate(idt);
            }
            public double val
            {
                get; set;
            }
            public string pos
            {
                get; set;
            }
            /// <summary>
            /// pos is dropped when null or empty; val is always written, as 0 when unset.
            /// </summary>
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }
                return false;
            }
            public List<Itm5> itms
            {
                get; set;
            }
            public class Itm5
            {
                public int num
                {
                    get; set;
                }
                public itmdet5 itm_det
                {
                    get; set;
                }
                /// <summary>
                /// All four amounts are plain doubles with no guard, so each is written, as 0 when
                /// unset.
                /// </summary>
                public class itmdet5
                {
                    public double txval
                    {
                        get; set;
                    }
                    public double rt
                    {
                        get; set;
                    }
                    public double iamt
                    {
                        get; set;
                    }
                    public double csamt
                    {
                        get; set;
                    }
                }
            }
        }
        /// <summary>
        /// Amendment counterpart of IMPS with original and current invoice numbers and dates. The
        /// two dates are checked separately through APITools.CheckDate.
        /// </summary>
        public class IMPSA
        {
            /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
            public long? api_ref_id { get; set; }
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string oinum
            {
                get; set;
            }
            public DateTime oidt
            {
                get; set;
            }
            public bool ShouldSerializeoidt()
            {
                return APITools.CheckDate(oidt);
            }
            public string inum
            {
                get; set;
            }
            public DateTime idt
            {
                get; set;
            }
            public bool ShouldSerializeidt()
            {
                return APITools.CheckDate(idt);
            }
            public double val
            {
                get; set;
            }
            /// <summary>
            /// pos has no guard here, unlike in IMPS. It is written even when empty, and when null
            /// it follows the serializer's null settings.
            /// </summary>
            public string pos
            {
                get; set;
            }
            public List<IMPSAItm> itms
            {
                get; set;
            }
            public class IMPSAItm
            {
                public int num
                {
                    get; set;
                }
                public itmdet6 itm_det
                {
                    get; set;
                }
                /// <summary>
                /// The same four unguarded amounts as itmdet5 in IMPS, in a separate type, so
                /// changing one class does not change the other.
                /// </summary>
                public class itmdet6
                {
                    public double txval
                    {
                        get; set;
                    }
                    public double rt
                    {
                        get; set;
                    }
                    public double iamt
                    {
                        get; set;
                    }
                    public double csamt
                    {
                        get; set;
                    }
                }
            }
        }
        /// <summary>
        /// Groups notes under ctin. error_msg, error_cd and cfs are never written here, as in B2B.
        /// </summary>
        public class CDNR
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string ctin
            {
                get; set;
            }
            public string cfs
            {
                get; set;
            }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            public List<Nt> nt
            {
                get; set;
            }
            /// <summary>
            /// Note entry. flag and p_gst are written only when non-empty, nt_dt goes through
            /// APITools.CheckDate, and chksum, updby, cflag and opd are never written.
            /// </summary>
            public class Nt
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public string flag
                {
                    get; set;
                }
                public bool ShouldSerializeflag()
                {
                    if (!string.IsNullOrEmpty(flag))
                    {
                        return true;
                    }
                    return false;
                }
                public string chksum
                {
                    get; set;
                }
                /// <summary>
                /// chksum in this class is never written, whatever it holds. In B2B.Inv and
                /// CDNRA.CDNRANT, by contrast, it can appear.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string nt_num
                {
                    get; set;
                }
                public DateTime nt_dt
                {
                    get; set;
                }
                public bool ShouldSerializent_dt()
                {
                    return APITools.CheckDate(nt_dt);
                }
                public string inum
                {
                    get; set;
                }
                /// <summary>
                /// idt has no guard here, so it is always written, as DateTime.MinValue when unset.
                /// CDNRA checks its idt through APITools.CheckDate instead.
                /// </summary>
                public DateTime idt
                {
                    get; set;
                }
                public string p_gst
                {
                    get; set;
                }
                /// <summary>
                /// p_gst is written only when non-null and non-empty; any other text, including
                /// spaces, is written.
                /// </summary>
                public bool ShouldSerializep_gst()
                {
                    if (!string.IsNullOrEmpty(p_gst))
                    {
                        return true;
                    }
                    return false;
                }
                /// <summary>
                /// ntty, sply_ty, rchrg and val have no guards and are always written.
                /// </summary>
                public string ntty
                {
                    get; set;
                }
                public string sply_ty
                {
                    get; set;
                }
                public string rchrg
                {
                    get; set;
                }
                public double val
                {
                    get; set;
                }

                public string updby
                {
                    get; set;
                }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }

                public string cflag
                {
                    get;set;
                }
                public bool ShouldSerializecflag()
                {
                    return false;
                }

                public string opd
                {
                    get;set;
                }
                public bool ShouldSerializeopd()
                {
                    return false;
                }

                public List<Itm3> itms
                {
                    get; set;
                }
                /// <summary>
                /// Item of a note. Its itm_det type, ItmDet3, is declared next to it inside Nt
                /// rather than inside it. Where a class is nested changes only its C# name, not the
                /// JSON shape, which follows the property names.
                /// </summary>
                public class Itm3
                {
                    public int num
                    {
                        get; set;
                    }
                    public ItmDet3 itm_det
                    {
                        get; set;
                    }
                }
                public class ItmDet3
                {
                    public double rt
                    {
                        get; set;
                    }
                    public double txval
                    {
                        get; set;
                    }
                    public double iamt
                    {
                        get; set;
                    }
                    /// <summary>
                    /// Same dependency as the other item-detail guards: iamt is decided from camt
                    /// and samt, and camt and samt from iamt.
                    /// </summary>
                    public bool ShouldSerializeiamt()
                    {
                        return APITools.CheckCgstSgstForIgst(camt, samt);
                    }
                    public double camt
                    {
                        get; set;
                    }
                    public bool ShouldSerializecamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double samt
                    {
                        get; set;
                    }
                    public bool ShouldSerializesamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double csamt
                    {
                        get; set;
                    }
                }
            }
        }
        /// <summary>
        /// Amendment counterpart of CDNR, grouped under ctin. It adds the ont_num and ont_dt pair
        /// and a guarded idt, and has cflag and opd but no updby.
        /// </summary>
        public class CDNRA
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string ctin
            {
                get; set;
            }
            public string cfs
            {
                get; set;
            }
            public bool ShouldSerializecfs()
            {
                return false;
            }
            public List<CDNRANT> nt
            {
                get; set;
            }
            public class CDNRANT
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public string flag
                {
                    get; set;
                }
                public bool ShouldSerializeflag()
                {
                    if (!string.IsNullOrEmpty(flag))
                    {
                        return true;
                    }
                    return false;
                }
                public string chksum
                {
                    get; set;
                }
                public bool ShouldSerializechksum()
                {
                    if (!string.IsNullOrEmpty(flag))
                    {
                        return true;
                    }
                    return false;
                }
                public string ont_num
                {
                    get; set;
                }
                public DateTime ont_dt
                {
                    get; set;
                }
                /// <summary>
                /// ont_dt, nt_dt and idt are each checked by APITools.CheckDate on their own, so
                /// any of the three dates can be omitted independently.
                /// </summary>
                public bool ShouldSerializeont_dt()
                {
                    return APITools.CheckDate(ont_dt);
                }
                public string nt_num
                {
                    get; set;
                }
                public DateTime nt_dt
                {
                    get; set;
                }
                public bool ShouldSerializent_dt()
                {
                    return APITools.CheckDate(nt_dt);
                }
                public string inum
                {
                    get; set;
                }
                public DateTime idt
                {
                    get; set;
                }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }
                public string p_gst
                {
                    get; set;
                }
                /// <summary>
                /// p_gst is written only when non-empty. ntty, sply_ty, rchrg and val, which
                /// follow, are always written.
                /// </summary>
                public bool ShouldSerializep_gst()
                {
                    if (!string.IsNullOrEmpty(p_gst))
                    {
                        return true;
                    }
                    return false;
                }
                public string ntty
                {
                    get; set;
                }
                public string sply_ty
                {
                    get; set;
                }
                public string rchrg
                {
                    get; set;
                }
                public double val
                {
                    get; set;
                }
                /// <summary>
                /// cflag and opd, like the same fields in CDNR, can be read in but their guards
                /// always return false.
                /// </summary>
                public string cflag
                {
                    get; set;
                }
                public bool ShouldSerializecflag()
                {
                    return false;
                }

                public string opd
                {
                    get; set;
                }
                public bool ShouldSerializeopd()
                {
                    return false;
                }

                public List<CDNRAItm> itms
                {
                    get; set;
                }
                public class CDNRAItm
                {
                    public int num
                    {
                        get; set;
                    }
                    public CDNRAItmDet itm_det
                    {
                        get; set;
                    }
                }
                /// <summary>
                /// Amount block declared beside CDNRAItm, with the same iamt versus camt and samt
                /// guards.
                /// </summary>
                public class CDNRAItmDet
                {
                    public double rt
                    {
                        get; set;
                    }
                    public double txval
                    {
                        get; set;
                    }
                    public double iamt
                    {
                        get; set;
                    }
                    public bool ShouldSerializeiamt()
                    {
                        return APITools.CheckCgstSgstForIgst(camt, samt);
                    }
                    public double camt
                    {
                        get; set;
                    }
                    public bool ShouldSerializecamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double samt
                    {
                        get; set;
                    }
                    public bool ShouldSerializesamt()
                    {
                        return APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double csamt
                    {
                        get; set;
                    }
                }
            }
        }
        /// <summary>
        /// Flat note record with no ctin. It adds typ, keeps the reference field on each item and
        /// guards nt_dt and idt through APITools.CheckDate.
        /// </summary>
        public class CDNUR
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            /// <summary>
            /// chksum is written when non-empty; flag is not consulted.
            /// </summary>
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public string nt_num
            {
                get; set;
            }
            public DateTime nt_dt
            {
                get; set;
            }
            public bool ShouldSerializent_dt()
            {
                return APITools.CheckDate(nt_dt);
            }
            public string inum
            {
                get; set;
            }
            public DateTime idt
            {
                get; set;
            }
            public bool ShouldSerializeidt()
            {
                return APITools.CheckDate(idt);
            }
            public string p_gst
            {
                get; set;
            }
            public bool ShouldSerializep_gst()
            {
                if (!string.IsNullOrEmpty(p_gst))
                {
                    return true;
                }
                return false;
            }
            public string ntty
            {
                get; set;
            }
            public string sply_ty
            {
                get; set;
            }
            /// <summary>
            /// typ has no guard and is always written. It appears in CDNUR and CDNURA but not in
            /// the ctin-grouped note classes.
            /// </summary>
            public string typ
            {
                get; set;
            }
            public double val
            {
                get; set;
            }
            public List<Itm8> itms
            {
                get; set;
            }
            public class Itm8
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public int num
                {
                    get; set;
                }
                public ItmDet4 itm_det
                {
                    get; set;
                }
            }
            /// <summary>
            /// ItmDet4 is declared beside Itm8 directly inside CDNUR, so its C# name is
            /// Gstr4Json.CDNUR.ItmDet4. Its guards match the other item-detail classes.
            /// </summary>
            public class ItmDet4
            {
                public double rt
                {
                    get; set;
                }
                public double txval
                {
                    get; set;
                }
                public double iamt
                {
                    get; set;
                }
                public bool ShouldSerializeiamt()
                {
                    return APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt
                {
                    get; set;
                }
                public bool ShouldSerializecamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt
                {
                    get; set;
                }
                public bool ShouldSerializesamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Amendment counterpart of CDNUR that adds ont_num and ont_dt. All three of its dates go
        /// through APITools.CheckDate, each on its own.
        /// </summary>
        public class CDNURA
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public string ont_num
            {
                get; set;
            }
            public DateTime ont_dt
            {
                get; set;
            }
            public bool ShouldSerializeont_dt()
            {
                return APITools.CheckDate(ont_dt);
            }
            public string nt_num
            {
                get; set;
            }
            public DateTime nt_dt
            {
                get; set;
            }
            public bool ShouldSerializent_dt()
            {
                return APITools.CheckDate(nt_dt);
            }
            public string inum
            {
                get; set;
            }
            public DateTime idt
            {
                get; set;
            }
            public bool ShouldSerializeidt()
            {
                return APITools.CheckDate(idt);
            }
            public string p_gst
            {
                get; set;
            }
            public bool ShouldSerializep_gst()
            {
                if (!string.IsNullOrEmpty(p_gst))
                {
                    return true;
                }
                return false;
            }
            public string ntty
            {
                get; set;
            }
            public string sply_ty
            {
                get; set;
            }
            public string typ
            {
                get; set;
            }
            public double val
            {
                get; set;
            }
            public List<CDNURAItm> itms
            {
                get; set;
            }
            public class CDNURAItm
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public int num
                {
                    get; set;
                }
                public CDNURAItmDet itm_det
                {
                    get; set;
                }
            }
            /// <summary>
            /// Amount block declared beside CDNURAItm, with the usual iamt versus camt and samt
            /// guards.
            /// </summary>
            public class CDNURAItmDet
            {
                public double rt
                {
                    get; set;
                }
                public double txval
                {
                    get; set;
                }
                public double iamt
                {
                    get; set;
                }
                public bool ShouldSerializeiamt()
                {
                    return APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt
                {
                    get; set;
                }
                public bool ShouldSerializecamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt
                {
                    get; set;
                }
                public bool ShouldSerializesamt()
                {
                    return APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Single object rather than a list entry. flag and chksum are each written only when
        /// non-empty, and its items list has no guard.
        /// </summary>
        public class TXOS
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public List<Itm> itms
            {
                get; set;
            }
            /// <summary>
            /// Item with rt, trnovr and two amounts, camt and samt, and no iamt. There are no
            /// guards here, so both amounts are always written, unlike the item-detail classes
            /// where camt and samt depend on iamt.
            /// </summary>
            public class Itm
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public double rt
                {
                    get; set;
                }
                public double trnovr
                {
                    get; set;
                }
                public double camt
                {
                    get; set;
                }
                public double samt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Amendment entries for txos. Each is a full object with its own flag, chksum, omon and
        /// items; omon has no guard and is always written.
        /// </summary>
        public class TXOSA
        {
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public string omon
            {
                get; set;
            }
            public List<Itm> itms
            {
                get; set;
            }
            /// <summary>
            /// Same fields and the same lack of guards as TXOS.Itm. The two are separate types even
            /// though their shape matches, so a change to one is not picked up by the other.
            /// </summary>
            public class Itm
            {
                /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
                public long? api_ref_id { get; set; }
                public double rt
                {
                    get; set;
                }
                public double trnovr
                {
                    get; set;
                }
                public double camt
                {
                    get; set;
                }
                public double samt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Flat record with the reference field on the record. flag, chksum and pos are written
        /// only when non-empty, while sply_ty is always written.
        /// </summary>
        public class AT
        {
            /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
            public long? api_ref_id { get; set; }
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public string pos
            {
                get; set;
            }
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }
                return false;
            }
            public string sply_ty
            {
                get; set;
            }
            public List<Itm6> itms
            {
                get; set;
            }
            /// <summary>
            /// Item holding rt, ad_amt and all four tax amounts with no guards. iamt, camt, samt
            /// and csamt are written together, as 0 when unset, unlike the item-detail classes that
            /// drop one side.
            /// </summary>
            public class Itm6
            {
                public double rt
                {
                    get; set;
                }
                public double ad_amt
                {
                    get; set;
                }
                public double iamt
                {
                    get; set;
                }
                public double camt
                {
                    get; set;
                }
                public double samt
                {
                    get; set;
                }
                public double csamt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Amendment counterpart of AT with an omon field that is always written. flag, chksum and
        /// pos are dropped when null or empty.
        /// </summary>
        public class ATA
        {
            /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
            public long? api_ref_id { get; set; }
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public string omon
            {
                get; set;
            }
            public string pos
            {
                get; set;
            }
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }
                return false;
            }
            public string sply_ty
            {
                get; set;
            }
            public List<ATAItm> itms
            {
                get; set;
            }
            /// <summary>
            /// Same unguarded fields as AT's Itm6, in a separate type.
            /// </summary>
            public class ATAItm
            {
                public double rt
                {
                    get; set;
                }
                public double ad_amt
                {
                    get; set;
                }
                public double iamt
                {
                    get; set;
                }
                public double camt
                {
                    get; set;
                }
                public double samt
                {
                    get; set;
                }
                public double csamt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Like AT, but with the guards swapped. sply_ty is dropped when null or empty, while pos
        /// has no guard and is always written.
        /// </summary>
        public class TXPD
        {
            /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
            public long? api_ref_id { get; set; }
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public string pos
            {
                get; set;
            }
            public string sply_ty
            {
                get; set;
            }
            /// <summary>
            /// Returns false for null or empty sply_ty, so an empty value leaves the key out rather
            /// than writing an empty string.
            /// </summary>
            public bool ShouldSerializesply_ty()
            {
                if (!string.IsNullOrEmpty(sply_ty))
                {
                    return true;
                }
                return false;
            }
            public List<Itm7> itms
            {
                get; set;
            }
            public class Itm7
            {
                public double rt
                {
                    get; set;
                }
                public double ad_amt
                {
                    get; set;
                }
                public double iamt
                {
                    get; set;
                }
                public double camt
                {
                    get; set;
                }
                public double samt
                {
                    get; set;
                }
                public double csamt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Amendment counterpart of TXPD. Its guards follow AT rather than TXPD: pos is guarded,
        /// while sply_ty and omon are not.
        /// </summary>
        public class TXPDA
        {
            /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
            public long? api_ref_id { get; set; }
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (!string.IsNullOrEmpty(flag))
                {
                    return true;
                }
                return false;
            }
            public string chksum
            {
                get; set;
            }
            public bool ShouldSerializechksum()
            {
                if (!string.IsNullOrEmpty(chksum))
                {
                    return true;
                }
                return false;
            }
            public string pos
            {
                get; set;
            }
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }
                return false;
            }
            public string sply_ty
            {
                get; set;
            }
            public string omon
            {
                get; set;
            }
            public List<TXPDAItm> itms
            {
                get; set;
            }
            public class TXPDAItm
            {
                public double rt
                {
                    get; set;
                }
                public double ad_amt
                {
                    get; set;
                }
                public double iamt
                {
                    get; set;
                }
                public double camt
                {
                    get; set;
                }
                public double samt
                {
                    get; set;
                }
                public double csamt
                {
                    get; set;
                }
            }
        }
        /// <summary>
        /// Flat record with no chksum and no items. flag is its only guard that can return true;
        /// gstin_ded, amt_ded, camt and samt are always written.
        /// </summary>
        public class TDS
        {
            /// <summary>Reference of the record sent with it, echoed in the portal's error report.</summary>
            public long? api_ref_id { get; set; }
            public string error_msg
            {
                get; set;
            }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            public string error_cd
            {
                get; set;
            }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public string flag
            {
                get; set;
            }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string gstin_ded
            {
                get; set;
            }
            /// <summary>
            /// amt_ded, camt and samt are independent values; nothing in this class derives one
            /// from another.
            /// </summary>
            public double amt_ded
            {
                get; set;
            }
            public double camt
            {
                get; set;
            }
            public double samt
            {
                get; set;
            }
        }
        /// <summary>
        /// Entry of the op_liab section with no guard methods. liab_id, tran_cd, tran_desc and all
        /// four amount groups are written every time: ints and doubles as 0 when unset, and unset
        /// groups according to the serializer's null settings.
        /// </summary>
        public class OpLiab
        {
            public int liab_id
            {
                get;set;
            }
            public int tran_cd
            {
                get; set;
            }
            public string tran_desc
            {
                get; set;
            }
            public GST igst
            {
                get; set;
            }
            public GST cgst
            {
                get; set;
            }
            public GST sgst
            {
                get; set;
            }
            public GST cess
            {
                get; set;
            }
            /// <summary>
            /// Amount breakdown shared by igst, cgst, sgst and cess. tot is an ordinary settable
            /// value that nothing here computes: with tx 100, intr 5 and pen 0, the written tot is
            /// whatever was assigned, and 0 if never set.
            /// </summary>
            public class GST
            {
                public double tx
                {
                    get; set;
                }
                public double intr
                {
                    get; set;
                }
                public double pen
                {
                    get; set;
                }
                public double oth
                {
                    get; set;
                }
                public double fee
                {
                    get; set;
                }
                public double tot
                {
                    get; set;
                }
            }
        }
    }


#pragma warning restore CS1591
#pragma warning restore CS0660
}
