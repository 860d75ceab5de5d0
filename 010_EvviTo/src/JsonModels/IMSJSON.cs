/*
 * Defines the shape Json.NET reads into and writes from for one JSON document. An IMSJson root
 * holds two plain strings and one of two optional sections: invoice lists under invdata, or
 * bill-of-entry lists under boedata. Output is trimmed in two ways. Section and list properties
 * marked NullValueHandling.Ignore are dropped when null. Detail classes also pair properties with
 * ShouldSerialize methods that Json.NET calls by naming convention. Fields whose method always
 * returns false are still filled when JSON is read but never written back, and the decl amounts
 * are written only when itcRedReq is exactly "Y".
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object of the document. Only invdata and boedata carry the NullValueHandling.Ignore
    /// attribute at this level, so a caller fills whichever section applies and leaves the other
    /// null to keep it out of the output.
    /// </summary>
    public class IMSJson
    {
        /// <summary>
        /// rtin and reqtyp have no attribute and no ShouldSerialize method. They are written on
        /// every serialization, and a null value is written as a JSON null under Json.NET's default
        /// null handling unless the serializer settings change it.
        /// </summary>
        public string rtin { get; set; }
        public string reqtyp { get; set; }
        /// <summary>
        /// Left null, invdata produces no key at all, so a document holding only boedata carries
        /// just rtin, reqtyp and boedata. Reading JSON without this key leaves the property null,
        /// so code that walks the lists must check it first.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InvoiceData invdata { get; set; }
        /// <summary>
        /// Same null rule as invdata. When JSON is read, either section, both or neither may come
        /// back populated, depending on which keys the input held.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public BillOfEntryData boedata { get; set; }

        /// <summary>
        /// Groups the invoice-side record lists by JSON key. b2bdn and b2bcn share the
        /// B2BCdnrDetail shape, and b2bdna and b2bcna share B2BCdnraDetail, so one record class
        /// serves two keys and only the list a record sits in tells them apart.
        /// </summary>
        public class InvoiceData
        {
            /// <summary>
            /// Ignore applies only to null. A null list is left out, but an empty list is still
            /// written as [], so a caller that wants the key gone must set it to null rather than
            /// clear it.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BInvDetail> b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BAInvDetail> b2ba { get; set; }
            /// <summary>
            /// Holds B2BCdnrDetail records, the same class used by b2bcn below.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BCdnrDetail> b2bdn { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BCdnraDetail> b2bdna { get; set; }
            /// <summary>
            /// Same element type as b2bdn. Moving a record between the two lists changes only the
            /// key it is written under, not its fields.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BCdnrDetail> b2bcn { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BCdnraDetail> b2bcna { get; set; }
            /// <summary>
            /// EcomDetail records differ from B2BInvDetail by having no inv_typ field. ecoma holds
            /// the EcomADetail shape, which adds the o-prefixed fields and the itcRedReq group.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomDetail> ecom { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<EcomADetail> ecoma { get; set; }

            /// <summary>
            /// Shape of one b2b record. The output is decided field by field. error_msg, error_cd,
            /// isRemarksBlocked, ispendactblocked, srcfilstatus, hash, supFilingDt and
            /// supFilingPref are input-only. action and remarks appear only when non-empty, and
            /// every other property is always written.
            /// </summary>
            public class B2BInvDetail
            {
                /// <summary>
                /// ShouldSerializeerror_msg below returns false unconditionally. A value read from
                /// incoming JSON stays on the object but is dropped when the object is serialized
                /// again.
                /// </summary>
                public string error_msg { get; set; }
                /// <summary>
                /// Json.NET finds this method by the exact name "ShouldSerialize" plus the property
                /// name. Renaming either side without the other breaks the pairing quietly, and the
                /// property then starts being written.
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
                /// <summary>
                /// The properties from stin through cess have no ShouldSerialize partner, so each
                /// is written on every serialization whatever its value.
                /// </summary>
                public string stin { get; set; }
                public string rtnprd { get; set; }
                public string srcform { get; set; }
                public string inum { get; set; }
                /// <summary>
                /// idt is a DateTime value type, so it can never be null. If the JSON lacks the key
                /// it keeps DateTime.MinValue, and that value is still written out because nothing
                /// suppresses it.
                /// </summary>
                public DateTime idt { get; set; }
                public string inv_typ { get; set; }
                public string pos { get; set; }
                /// <summary>
                /// The amount fields are doubles that default to 0. An absent key and an explicit 0
                /// read the same, and both are written back as 0.
                /// </summary>
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double cess { get; set; }
                public string action { get; set; }
                /// <summary>
                /// String.IsNullOrEmpty treats null and "" alike, so either one omits action. A
                /// whitespace value such as " " is not empty, so it returns true and is written.
                /// </summary>
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// prev_status has no ShouldSerialize method, unlike action and remarks around it,
                /// so it is written even when null or empty.
                /// </summary>
                public string prev_status { get; set; }
                public string remarks { get; set; }
                /// <summary>
                /// Same test as ShouldSerializeaction. A remarks value of "" is omitted, while "x"
                /// is written as "remarks":"x".
                /// </summary>
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// The four fields from isRemarksBlocked through hash all return false below. They
                /// can be inspected after reading JSON but never reach the output.
                /// </summary>
                public string isRemarksBlocked { get; set; }
                public bool ShouldSerializeisRemarksBlocked()
                {
                    return false;
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string srcfilstatus { get; set; }
                public bool ShouldSerializesrcfilstatus()
                {
                    return false;
                }
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                /// <summary>
                /// Suppressing supFilingDt also keeps its DateTime.MinValue default out of the
                /// output when the input lacked the key.
                /// </summary>
                public DateTime supFilingDt { get; set; }
                public bool ShouldSerializesupFilingDt()
                {
                    return false;
                }
                public string supFilingPref { get; set; }
                public bool ShouldSerializesupFilingPref()
                {
                    return false;
                }
            }

            /// <summary>
            /// Same base fields as B2BInvDetail plus oinum and oidt. It also carries the itcRedReq
            /// group, which gates the four decl amounts.
            /// </summary>
            public class B2BAInvDetail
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
                public string rtnprd { get; set; }
                public string srcform { get; set; }
                public string inum { get; set; }
                /// <summary>
                /// oinum is an ordinary string with no ShouldSerialize method, so it is always
                /// written, as is the DateTime oidt below.
                /// </summary>
                public string oinum { get; set; }
                public DateTime idt { get; set; }
                public DateTime oidt { get; set; }
                public string inv_typ { get; set; }
                public string pos { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double cess { get; set; }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string prev_status { get; set; }
                /// <summary>
                /// isItcRedReqBlocked is read but never written. Only itcRedReq and the decl values
                /// can appear in the output from this group.
                /// </summary>
                public string isItcRedReqBlocked { get; set; }
                public bool ShouldSerializeisItcRedReqBlocked()
                {
                    return false;
                }
                /// <summary>
                /// itcRedReq controls two things. Its own presence needs only a non-empty value,
                /// but the decl amounts need the exact value "Y".
                /// </summary>
                public string itcRedReq { get; set; }
                public bool ShouldSerializeitcRedReq()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double declIgst { get; set; }
                /// <summary>
                /// Worked cases: itcRedReq null or "" gives false, "Y" gives true, and "N" gives
                /// false. "y" also gives false because == on strings is an ordinal, case-sensitive
                /// comparison. With "N", itcRedReq itself is written but no decl field is.
                /// </summary>
                public bool ShouldSerializedeclIgst()
                {
                    // For null, the equality test alone would also return false. The two branches
                    // together mean only the exact string "Y" returns true.
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                /// <summary>
                /// declSgst follows the same "Y" rule as declIgst, so the four decl amounts are
                /// always written or omitted as a group.
                /// </summary>
                public double declSgst { get; set; }
                public bool ShouldSerializedeclSgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                /// <summary>
                /// Same gate as declIgst. Changing the test in one of these methods but not the
                /// others would let the group split in the output.
                /// </summary>
                public double declCgst { get; set; }
                public bool ShouldSerializedeclCgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                /// <summary>
                /// Same gate again. When itcRedReq is "Y", declCess is written even if it was never
                /// set, giving 0.
                /// </summary>
                public double declCess { get; set; }
                public bool ShouldSerializedeclCess()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                /// <summary>
                /// remarks is written only when non-empty, the same as in every other detail class
                /// in this file.
                /// </summary>
                public string remarks { get; set; }
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// The remaining flags and hash here are input-only, exactly as in B2BInvDetail.
                /// </summary>
                public string isRemarksBlocked { get; set; }
                public bool ShouldSerializeisRemarksBlocked()
                {
                    return false;
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string srcfilstatus { get; set; }
                public bool ShouldSerializesrcfilstatus()
                {
                    return false;
                }
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                /// <summary>
                /// supFilingDt is a DateTime that is never written, so its MinValue default has no
                /// effect on the output.
                /// </summary>
                public DateTime supFilingDt { get; set; }
                public bool ShouldSerializesupFilingDt()
                {
                    return false;
                }
                public string supFilingPref { get; set; }
                public bool ShouldSerializesupFilingPref()
                {
                    return false;
                }
            }

            /// <summary>
            /// Used by both b2bdn and b2bcn. It uses nt_num and nt_dt where the invoice shapes use
            /// inum and idt, and unlike B2BInvDetail it carries the itcRedReq group.
            /// </summary>
            public class B2BCdnrDetail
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
                public string rtnprd { get; set; }
                public string srcform { get; set; }
                /// <summary>
                /// nt_num and nt_dt are always written. nt_dt is a value type and comes out as
                /// DateTime.MinValue if the input never set it.
                /// </summary>
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string inv_typ { get; set; }
                public string pos { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double cess { get; set; }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string prev_status { get; set; }
                /// <summary>
                /// isItcRedReqBlocked is input-only here, the same as in the amendment shapes.
                /// </summary>
                public string isItcRedReqBlocked { get; set; }
                public bool ShouldSerializeisItcRedReqBlocked()
                {
                    return false;
                }
                /// <summary>
                /// A non-empty itcRedReq is written. Only "Y" also releases the four decl amounts
                /// below.
                /// </summary>
                public string itcRedReq { get; set; }
                public bool ShouldSerializeitcRedReq()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double declIgst { get; set; }
                /// <summary>
                /// Same rule as in B2BAInvDetail: only an exact "Y" in itcRedReq returns true.
                /// </summary>
                public bool ShouldSerializedeclIgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declSgst { get; set; }
                /// <summary>
                /// declSgst shares the "Y" gate with declIgst.
                /// </summary>
                public bool ShouldSerializedeclSgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCgst { get; set; }
                /// <summary>
                /// declCgst shares the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclCgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCess { get; set; }
                /// <summary>
                /// declCess shares the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclCess()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                /// <summary>
                /// Non-empty remarks are written and empty ones are omitted.
                /// </summary>
                public string remarks { get; set; }
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string isRemarksBlocked { get; set; }
                public bool ShouldSerializeisRemarksBlocked()
                {
                    return false;
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string srcfilstatus { get; set; }
                public bool ShouldSerializesrcfilstatus()
                {
                    return false;
                }
                /// <summary>
                /// hash is read from JSON but never written back.
                /// </summary>
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public DateTime supFilingDt { get; set; }
                public bool ShouldSerializesupFilingDt()
                {
                    return false;
                }
                public string supFilingPref { get; set; }
                public bool ShouldSerializesupFilingPref()
                {
                    return false;
                }
            }

            /// <summary>
            /// Used by both b2bdna and b2bcna. It adds ont_num and ont_dt beside nt_num and nt_dt,
            /// alongside the same itcRedReq gating as B2BCdnrDetail.
            /// </summary>
            public class B2BCdnraDetail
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
                public string rtnprd { get; set; }
                public string srcform { get; set; }
                public string nt_num { get; set; }
                /// <summary>
                /// ont_num and ont_dt have no ShouldSerialize partner, so they are always written.
                /// </summary>
                public string ont_num { get; set; }
                public DateTime nt_dt { get; set; }
                public DateTime ont_dt { get; set; }
                public string inv_typ { get; set; }
                public string pos { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double cess { get; set; }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string prev_status { get; set; }
                public string isItcRedReqBlocked { get; set; }
                public bool ShouldSerializeisItcRedReqBlocked()
                {
                    return false;
                }
                /// <summary>
                /// itcRedReq is written when non-empty, and the exact value "Y" also turns on the
                /// four decl fields below.
                /// </summary>
                public string itcRedReq { get; set; }
                public bool ShouldSerializeitcRedReq()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double declIgst { get; set; }
                /// <summary>
                /// Worked case: itcRedReq "Y" with declIgst 5.0 writes "declIgst":5.0, while any
                /// other non-empty value writes itcRedReq alone.
                /// </summary>
                public bool ShouldSerializedeclIgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declSgst { get; set; }
                /// <summary>
                /// declSgst uses the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclSgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCgst { get; set; }
                /// <summary>
                /// declCgst uses the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclCgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCess { get; set; }
                /// <summary>
                /// declCess uses the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclCess()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                /// <summary>
                /// remarks is omitted when null or empty.
                /// </summary>
                public string remarks { get; set; }
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string isRemarksBlocked { get; set; }
                public bool ShouldSerializeisRemarksBlocked()
                {
                    return false;
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string srcfilstatus { get; set; }
                public bool ShouldSerializesrcfilstatus()
                {
                    return false;
                }
                /// <summary>
                /// hash is read from JSON but never written back.
                /// </summary>
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public DateTime supFilingDt { get; set; }
                public bool ShouldSerializesupFilingDt()
                {
                    return false;
                }
                public string supFilingPref { get; set; }
                public bool ShouldSerializesupFilingPref()
                {
                    return false;
                }
            }

            /// <summary>
            /// Ecom record shape. Compared with B2BInvDetail it has no inv_typ property, and like
            /// that class it has no itcRedReq group, so no decl amounts exist here.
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
                public string stin { get; set; }
                public string rtnprd { get; set; }
                public string srcform { get; set; }
                /// <summary>
                /// inum, idt, pos and the amounts are written unconditionally. idt falls back to
                /// DateTime.MinValue when unset.
                /// </summary>
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public string pos { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double cess { get; set; }
                public string action { get; set; }
                /// <summary>
                /// action is omitted for null or "" and written for any other string.
                /// </summary>
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string prev_status { get; set; }
                public string remarks { get; set; }
                /// <summary>
                /// remarks follows the same non-empty rule as action.
                /// </summary>
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string isRemarksBlocked { get; set; }
                public bool ShouldSerializeisRemarksBlocked()
                {
                    return false;
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string srcfilstatus { get; set; }
                public bool ShouldSerializesrcfilstatus()
                {
                    return false;
                }
                /// <summary>
                /// hash, like the other fields paired with a constant false, survives
                /// deserialization only.
                /// </summary>
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public DateTime supFilingDt { get; set; }
                public bool ShouldSerializesupFilingDt()
                {
                    return false;
                }
                public string supFilingPref { get; set; }
                public bool ShouldSerializesupFilingPref()
                {
                    return false;
                }
            }

            /// <summary>
            /// Ecom amendment shape. It adds oinum and oidt to EcomDetail's fields plus the
            /// itcRedReq group with all four decl amounts.
            /// </summary>
            public class EcomADetail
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
                public string rtnprd { get; set; }
                public string srcform { get; set; }
                public string inum { get; set; }
                /// <summary>
                /// oinum and oidt are always written, and oidt is DateTime.MinValue when unset.
                /// </summary>
                public string oinum { get; set; }
                public DateTime idt { get; set; }
                public DateTime oidt { get; set; }
                public string pos { get; set; }
                public double val { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double cess { get; set; }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string prev_status { get; set; }
                public string isItcRedReqBlocked { get; set; }
                public bool ShouldSerializeisItcRedReqBlocked()
                {
                    return false;
                }
                public string itcRedReq { get; set; }
                /// <summary>
                /// An itcRedReq value of "Y" or "N" is written, while null or "" leaves the key
                /// out.
                /// </summary>
                public bool ShouldSerializeitcRedReq()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double declIgst { get; set; }
                /// <summary>
                /// Only an exact "Y" writes declIgst. Lowercase or padded values such as " Y" do
                /// not match.
                /// </summary>
                public bool ShouldSerializedeclIgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declSgst { get; set; }
                /// <summary>
                /// declSgst uses the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclSgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCgst { get; set; }
                /// <summary>
                /// declCgst uses the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclCgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCess { get; set; }
                /// <summary>
                /// declCess uses the same "Y" gate.
                /// </summary>
                public bool ShouldSerializedeclCess()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public string remarks { get; set; }
                /// <summary>
                /// remarks is written only when non-empty.
                /// </summary>
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string isRemarksBlocked { get; set; }
                public bool ShouldSerializeisRemarksBlocked()
                {
                    return false;
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string srcfilstatus { get; set; }
                public bool ShouldSerializesrcfilstatus()
                {
                    return false;
                }
                /// <summary>
                /// hash is read from JSON but never written back.
                /// </summary>
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public DateTime supFilingDt { get; set; }
                public bool ShouldSerializesupFilingDt()
                {
                    return false;
                }
                public string supFilingPref { get; set; }
                public bool ShouldSerializesupFilingPref()
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Groups the bill-of-entry lists. Like InvoiceData's lists, each is dropped when null but
        /// written as [] when empty.
        /// </summary>
        public class BillOfEntryData
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<IMPGDetail> impg { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<IMPGADetail> impga { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<IMPGSezDetail> impgsez { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<IMPGSezaDetail> impgseza { get; set; }

            /// <summary>
            /// Bill-of-entry record with its own field set. It has a single igst amount instead of
            /// iamt, camt and samt, and no itcRedReq group.
            /// </summary>
            public class IMPGDetail
            {
                public string error_msg { get; set; }
                public bool ShouldSerializeerror_msg()
                {
                    return false;
                }
                public string error_cd { get; set; }
                /// <summary>
                /// ShouldSerializeerror_cd sits after hash rather than next to error_cd. Json.NET
                /// pairs these methods by name, so the declaration order makes no difference to the
                /// output.
                /// </summary>
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public bool ShouldSerializeerror_cd()
                {
                    return false;
                }
                public string rgstinrefId { get; set; }
                public string referenceId { get; set; }
                /// <summary>
                /// irefdt and boedt are DateTime values that are always written, so an unset one
                /// appears as DateTime.MinValue.
                /// </summary>
                public DateTime irefdt { get; set; }
                public string portcd { get; set; }
                public string boenum { get; set; }
                public DateTime boedt { get; set; }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// txval, igst and cess are doubles that are always written, with 0 when unset.
                /// </summary>
                public double txval { get; set; }
                public double igst { get; set; }
                public double cess { get; set; }
                /// <summary>
                /// srtinprd has no ShouldSerialize partner, so it is written even when null.
                /// </summary>
                public string srtinprd { get; set; }
                public string remarks { get; set; }
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// ispendactblocked is input-only, as in every detail class in this file.
                /// </summary>
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                /// <summary>
                /// prev_status is always written, including as null.
                /// </summary>
                public string prev_status { get; set; }
            }

            /// <summary>
            /// Amendment form of IMPGDetail. It adds amendType, isReversal and an itcRedReq group
            /// that gates only declIgst and declCess, since this shape has no declSgst or declCgst.
            /// </summary>
            public class IMPGADetail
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
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public string rgstinrefId { get; set; }
                public string referenceId { get; set; }
                public DateTime irefdt { get; set; }
                public string portcd { get; set; }
                public string boenum { get; set; }
                public DateTime boedt { get; set; }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double txval { get; set; }
                public double igst { get; set; }
                public double cess { get; set; }
                public string srtinprd { get; set; }
                /// <summary>
                /// amendType has no ShouldSerialize method, so it is written unconditionally, null
                /// included.
                /// </summary>
                public string amendType { get; set; }
                public string remarks { get; set; }
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string isReversal { get; set; }
                /// <summary>
                /// isReversal is written when non-empty. It does not affect any other field's
                /// output.
                /// </summary>
                public bool ShouldSerializeisReversal()
                {
                    if (String.IsNullOrEmpty(isReversal))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string itcRedReq { get; set; }
                /// <summary>
                /// A non-empty itcRedReq is written, and only "Y" also writes the two decl amounts
                /// below.
                /// </summary>
                public bool ShouldSerializeitcRedReq()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                public double declIgst { get; set; }
                /// <summary>
                /// declIgst returns true only for an exact "Y" in itcRedReq.
                /// </summary>
                public bool ShouldSerializedeclIgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCess { get; set; }
                /// <summary>
                /// declCess shares the "Y" gate with declIgst, so the two appear together or not at
                /// all.
                /// </summary>
                public bool ShouldSerializedeclCess()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string prev_status { get; set; }
            }

            /// <summary>
            /// Bill-of-entry shape that adds legalnm and sezGstnRefId to IMPGDetail's fields. It
            /// has no itcRedReq group.
            /// </summary>
            public class IMPGSezDetail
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
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public string rgstinrefId { get; set; }
                /// <summary>
                /// legalnm and sezGstnRefId below are plain strings with no ShouldSerialize method,
                /// so they are always written.
                /// </summary>
                public string legalnm { get; set; }
                public string referenceId { get; set; }
                public DateTime irefdt { get; set; }
                public string portcd { get; set; }
                public string boenum { get; set; }
                public DateTime boedt { get; set; }
                public string action { get; set; }
                /// <summary>
                /// action is dropped for null or "" and kept for any other string.
                /// </summary>
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double txval { get; set; }
                public double igst { get; set; }
                public double cess { get; set; }
                public string srtinprd { get; set; }
                public string sezGstnRefId { get; set; }
                public string remarks { get; set; }
                /// <summary>
                /// remarks is dropped for null or "" and kept for any other string.
                /// </summary>
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string prev_status { get; set; }
            }

            /// <summary>
            /// Amendment form of IMPGSezDetail. It combines legalnm and sezGstnRefId with
            /// amendType, isReversal and the two-field itcRedReq group found in IMPGADetail.
            /// </summary>
            public class IMPGSezaDetail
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
                public string hash { get; set; }
                public bool ShouldSerializehash()
                {
                    return false;
                }
                public string rgstinrefId { get; set; }
                public string legalnm { get; set; }
                public string referenceId { get; set; }
                public DateTime irefdt { get; set; }
                public string portcd { get; set; }
                public string boenum { get; set; }
                public DateTime boedt { get; set; }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    if (String.IsNullOrEmpty(action))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double txval { get; set; }
                public double igst { get; set; }
                public double cess { get; set; }
                public string srtinprd { get; set; }
                public string sezGstnRefId { get; set; }
                /// <summary>
                /// amendType is always written, as in IMPGADetail.
                /// </summary>
                public string amendType { get; set; }
                public string remarks { get; set; }
                public bool ShouldSerializeremarks()
                {
                    if (String.IsNullOrEmpty(remarks))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string ispendactblocked { get; set; }
                public bool ShouldSerializeispendactblocked()
                {
                    return false;
                }
                public string isReversal { get; set; }
                /// <summary>
                /// isReversal is written only when non-empty.
                /// </summary>
                public bool ShouldSerializeisReversal()
                {
                    if (String.IsNullOrEmpty(isReversal))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string itcRedReq { get; set; }
                /// <summary>
                /// A non-empty itcRedReq is written, and the exact value "Y" also writes declIgst
                /// and declCess.
                /// </summary>
                public bool ShouldSerializeitcRedReq()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                public double declIgst { get; set; }
                /// <summary>
                /// Worked case: itcRedReq "Y" with declIgst unset writes "declIgst":0, because the
                /// double defaults to 0 and the gate checks only itcRedReq.
                /// </summary>
                public bool ShouldSerializedeclIgst()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                public double declCess { get; set; }
                /// <summary>
                /// declCess shares the "Y" gate with declIgst.
                /// </summary>
                public bool ShouldSerializedeclCess()
                {
                    if (String.IsNullOrEmpty(itcRedReq))
                    {
                        return false;
                    }
                    else if (itcRedReq == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                /// <summary>
                /// prev_status closes the class as a plain property and is always written.
                /// </summary>
                public string prev_status { get; set; }
            }
        }
    }
}
