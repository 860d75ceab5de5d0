/*
 * Newtonsoft.Json model for one return: a root object holding gstin, rtnprd and up to seventeen
 * optional section lists. Json.NET walks from the root into each section entry. For most sections
 * it then goes into a docs list, then a doc or boe header, then an items list; a few sections keep
 * their header, items or amounts directly on the entry. Output is shaped in two ways.
 * NullValueHandling.Ignore drops null lists and sub-objects. ShouldSerialize methods hide empty
 * strings, non-positive diffprcnt, and members that are never sent. How igst, cgst and sgst are
 * emitted depends on APITools checks that read sibling tax fields, so all amounts must be set
 * before serializing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using EvviTo.API;



namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root payload type. Each section list is dropped from the output when it is null. An empty
    /// but non-null list still serializes as "[]", so leave a section null when it must not appear.
    /// No JsonProperty here sets a name, so every key in the JSON is the C# property name exactly
    /// as declared.
    /// </summary>
    public class ANX1Json
    {

        /// <summary>
        /// gstin and rtnprd have no attribute and no ShouldSerialize method. A null value here is
        /// governed by the serializer's own NullValueHandling setting, unlike the lists below,
        /// which are always dropped when null.
        /// </summary>
        public string gstin { get; set; }
        public string rtnprd { get; set; }

        //Optional sections
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2c> b2c { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2b> b2b { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2ba> b2ba { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ExpWp> expwp { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ExpWop> expwop { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SezWp> sezwp { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SezWpA> sezwpa { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SezWop> sezwop { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SezWopA> sezwopa { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DeemedExp> de { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DeemedExpA> dea { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ReverseCharge> rev { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Imps> imps { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Impg> impg { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Impgsez> impgsez { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Mis> mis { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Ecom> ecom { get; set; }

        /// <summary>
        /// B2c entries have no per-document level: pos and items sit directly on the entry. The
        /// optional strings chksum, flag, sec7act and rfndelg are written only when non-empty.
        /// diffprcnt is written only when positive, and error_msg and error_cd are never written.
        /// </summary>
        public class B2c
        {
            /// <summary>
            /// Json.NET consults ShouldSerialize methods only when writing. So error_msg can still
            /// be filled from an incoming response, but the constant false below keeps it out of
            /// any JSON produced from this object. An entry that is read and then written again
            /// therefore loses it.
            /// </summary>
            public string error_msg { get; set; }
            public bool ShouldSerializeerror_msg()
            {
                return false;
            }
            /// <summary>
            /// error_cd follows the same read-only pattern as error_msg. The two values only ever
            /// travel inward, from parsed JSON into this model.
            /// </summary>
            public string error_cd { get; set; }
            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            /// <summary>
            /// errorDetails is omitted whenever it is null. An entry built locally with no error
            /// information therefore produces no errorDetails key at all.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// This is the only chksum member in the model whose ShouldSerialize tests the value
            /// instead of returning false outright. A B2c entry echoes its chksum back out when one
            /// was read or assigned, while chksum in every other section is received but never
            /// sent.
            /// </summary>
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                // IsNullOrEmpty treats null and "" the same, so both omit chksum. A
                // whitespace-only string such as " " counts as non-empty and is written.
                if (string.IsNullOrEmpty(chksum))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// flag uses the same non-empty test, so a default or cleared flag disappears from the
            /// output rather than being sent as null or "".
            /// </summary>
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// A double cannot be null, so without this gate an unset diffprcnt would go out as 0.
            /// The strict greater-than test omits it in that case.
            /// </summary>
            public double diffprcnt { get; set; }
            public bool ShouldSerializediffprcnt()
            {
                // Worked cases: 0.65 passes and is written; 0 and -1 fail and are omitted. NaN
                // also fails, because any comparison with NaN is false.
                if (diffprcnt > 0)
                {
                    return true;
                }
                return false;

            }
            /// <summary>
            /// sec7act is written only when it holds text. A null or empty value yields no key, not
            /// an empty string.
            /// </summary>
            public string sec7act { get; set; }
            public bool ShouldSerializesec7act()
            {
                if (string.IsNullOrEmpty(sec7act))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// pos has no ShouldSerialize method in this type, so an empty or null pos is left to
            /// the serializer's settings. In B2BDoc, by contrast, pos is dropped when empty.
            /// </summary>
            public string pos { get; set; }
            /// <summary>
            /// rfndelg follows the same non-empty rule as flag and sec7act.
            /// </summary>
            public string rfndelg { get; set; }
            public bool ShouldSerializerfndelg()
            {
                if (string.IsNullOrEmpty(rfndelg))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// When items is null the key is omitted. An empty list is still written as an empty
            /// array.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2CItem> items { get; set; }

            /// <summary>
            /// Line item for a B2c entry. txval, rate and cess have no ShouldSerialize method, so a
            /// zero amount is written under default settings. Emission of the three split tax
            /// amounts is decided by the APITools checks below.
            /// </summary>
            public class B2CItem
            {
                public double txval { get; set; }
                public double rate { get; set; }
                public double igst { get; set; }
                /// <summary>
                /// Whether igst is written depends on cgst and sgst, not on igst itself. The result
                /// comes from APITools.CheckCgstSgstForIgst(cgst, sgst) at serialization time, so
                /// all three amounts must hold their final values before the object is serialized.
                /// </summary>
                public bool ShouldSerializeigst()
                {
                    return APITools.CheckCgstSgstForIgst(cgst, sgst);
                }
                public double sgst { get; set; }
                /// <summary>
                /// sgst and cgst both call APITools.CheckIgstForSgstCgst with igst. For any given
                /// item the two are therefore either written together or omitted together.
                /// </summary>
                public bool ShouldSerializesgst()
                {
                    return APITools.CheckIgstForSgstCgst(igst);
                }
                public double cgst { get; set; }
                public bool ShouldSerializecgst()
                {
                    return APITools.CheckIgstForSgstCgst(igst);
                }
                /// <summary>
                /// cess has no ShouldSerialize method; nothing in this type suppresses a zero cess.
                /// </summary>
                public double cess { get; set; }
                /// <summary>
                /// Item-level errorDetails is dropped when null, like the errorDetails on the
                /// entry.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }

            }
        }

        /// <summary>
        /// B2b groups documents under one ctin. The path runs entry, then docs, then each B2BDoc
        /// with its doc header and items. ctin is written per entry, not per document.
        /// </summary>
        public class B2b
        {
            /// <summary>
            /// Never written; populated only when JSON is read.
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
            /// Entry-level errorDetails is separate from the ones on each document, header and
            /// item, and each level is omitted independently when null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// ctin has no attribute or ShouldSerialize method, so a null ctin is handled by the
            /// serializer's null setting.
            /// </summary>
            public string ctin { get; set; }
            /// <summary>
            /// A null docs list removes the key. An entry with an empty list writes "docs": [].
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BDoc> docs { get; set; }

            /// <summary>
            /// Per-document record. doctyp is unconditional; flag, sec7act, rfndelg and pos are
            /// written only when non-empty; diffprcnt only when positive. action, chksum, amended,
            /// aprd and amdtyp are never written, so they survive only as values read in.
            /// </summary>
            public class B2BDoc
            {
                /// <summary>
                /// doctyp has no ShouldSerialize method and is written even when empty, subject to
                /// serializer settings.
                /// </summary>
                public string doctyp { get; set; }

                /// <summary>
                /// flag is written only when it holds text, so an unchanged document that never had
                /// a flag set produces no flag key.
                /// </summary>
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// Same positive-only rule as B2c.diffprcnt: 0.65 is written, while 0 (the default)
                /// is omitted.
                /// </summary>
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                /// <summary>
                /// sec7act and rfndelg use the IsNullOrEmpty test, so "" and null behave the same.
                /// </summary>
                public string sec7act { get; set; }
                public bool ShouldSerializesec7act()
                {
                    if (string.IsNullOrEmpty(sec7act))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// rfndelg is written only when non-empty.
                /// </summary>
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// Unlike B2c, pos at document level is conditional. An empty pos is omitted here
                /// but would be left to serializer settings on a B2c entry.
                /// </summary>
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// action is never written. Anything assigned here is lost on output and is visible
                /// only to code that reads this object in memory.
                /// </summary>
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                /// <summary>
                /// Here chksum is hidden unconditionally, in contrast to B2c where a non-empty
                /// chksum is written.
                /// </summary>
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                /// <summary>
                /// amended, aprd and amdtyp each have a ShouldSerialize method that returns false,
                /// so none of the three appears in serialized output.
                /// </summary>
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }
                /// <summary>
                /// aprd is hidden even when it holds text; the constant false ignores its value.
                /// </summary>
                public string aprd { get; set; }
                public bool ShouldSerializeaprd()
                {
                    return false;
                }
                /// <summary>
                /// amdtyp is another inbound-only member.
                /// </summary>
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }
                /// <summary>
                /// The doc header is omitted when null. A document can therefore be serialized with
                /// items but no doc key.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public B2bDocDetail doc { get; set; }
                /// <summary>
                /// Document-level errorDetails is independent of the header's and items'
                /// errorDetails.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
                /// <summary>
                /// items follows the same rule: omitted when null, "[]" when empty.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<B2BItem> items { get; set; }


                /// <summary>
                /// Header of a B2b document. num and val have no gates. dt is a non-nullable
                /// DateTime, so a header created without setting it still writes DateTime's default
                /// value instead of omitting the key.
                /// </summary>
                public class B2bDocDetail
                {
                    public string num { get; set; }
                    /// <summary>
                    /// Because dt cannot be null, NullValueHandling settings never remove it. Only
                    /// replacing or dropping the whole doc object changes whether it appears.
                    /// </summary>
                    public DateTime dt { get; set; }
                    public double val { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx1Errors errorDetails { get; set; }
                }

                /// <summary>
                /// Line item for a B2b document. It adds hsn, written only when non-empty, to the
                /// same APITools-driven tax split used by B2CItem.
                /// </summary>
                public class B2BItem
                {

                    /// <summary>
                    /// An empty hsn is omitted, so items without a code produce no hsn key.
                    /// </summary>
                    public string hsn { get; set; }
                    public bool ShouldSerializehsn()
                    {
                        if (string.IsNullOrEmpty(hsn))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                    /// <summary>
                    /// txval and rate are written as-is, including zero, under default settings.
                    /// </summary>
                    public double txval { get; set; }
                    public double rate { get; set; }
                    /// <summary>
                    /// igst visibility comes from APITools.CheckCgstSgstForIgst on cgst and sgst,
                    /// so changing cgst or sgst after the fact can change whether igst appears.
                    /// </summary>
                    public double igst { get; set; }
                    public bool ShouldSerializeigst()
                    {
                        return APITools.CheckCgstSgstForIgst(cgst, sgst);
                    }
                    /// <summary>
                    /// sgst and cgst share one check on igst, so they appear together or not at
                    /// all.
                    /// </summary>
                    public double sgst { get; set; }
                    public bool ShouldSerializesgst()
                    {
                        return APITools.CheckIgstForSgstCgst(igst);
                    }
                    public double cgst { get; set; }
                    public bool ShouldSerializecgst()
                    {
                        return APITools.CheckIgstForSgstCgst(igst);
                    }
                    /// <summary>
                    /// cess is unconditional.
                    /// </summary>
                    public double cess { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx1Errors errorDetails { get; set; }
                }
            }
        }

        /// <summary>
        /// B2ba has no ctin at entry level. Each B2BADoc carries both ctin and octin, together with
        /// doctyp and odoctyp, plus separate doc and odoc headers.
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
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// docs is omitted when null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BADoc> docs { get; set; }
            /// <summary>
            /// Per-document record in B2ba. ctin, octin, doctyp, odoctyp and invalid have no gates.
            /// diffprcnt, sec7act, rfndelg and pos are conditional; action, chksum, amended and
            /// amdtyp are never written.
            /// </summary>
            public class B2BADoc
            {
                /// <summary>
                /// ctin and octin are both written for every document, with no ShouldSerialize on
                /// either.
                /// </summary>
                public string ctin { get; set; }
                public string octin { get; set; }
                public string doctyp { get; set; }
                public string odoctyp { get; set; }
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                public string sec7act { get; set; }
                public bool ShouldSerializesec7act()
                {
                    if (string.IsNullOrEmpty(sec7act))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// invalid has no ShouldSerialize method, so it follows the serializer's null
                /// setting. The same holds for invalid in SezWpADoc, SezWopADoc and DeemedExpADoc.
                /// </summary>
                public string invalid { get; set; }
                /// <summary>
                /// pos is written only when non-empty.
                /// </summary>
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// action is never emitted.
                /// </summary>
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                /// <summary>
                /// chksum is never emitted from this type.
                /// </summary>
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }
                /// <summary>
                /// aprd here has no ShouldSerialize method. Unlike amended and amdtyp beside it,
                /// and unlike aprd in B2BDoc, it is written whenever the serializer's null handling
                /// allows.
                /// </summary>
                public string aprd { get; set; }
                /// <summary>
                /// amdtyp keeps its constant-false gate, so it is not written even though aprd next
                /// to it can be.
                /// </summary>
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }

                /// <summary>
                /// doc holds the header and is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public B2baDocDetail doc { get; set; }
                /// <summary>
                /// odoc uses B2baOrgDocDetail, which has only num and dt: it carries no val and no
                /// errorDetails key.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public B2baOrgDocDetail odoc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<B2BaItem> items { get; set; }

                /// <summary>
                /// num, val and the non-nullable dt are written whenever the header exists;
                /// errorDetails appears only when set.
                /// </summary>
                public class B2baDocDetail
                {
                    public string num { get; set; }
                    public DateTime dt { get; set; }
                    public double val { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx1Errors errorDetails { get; set; }
                }
                /// <summary>
                /// This header type carries no errorDetails, so errors against the original
                /// document have nowhere to go in this model.
                /// </summary>
                public class B2baOrgDocDetail
                {
                    public string num { get; set; }
                    public DateTime dt { get; set; }
                }

                /// <summary>
                /// Line item for a B2ba document, with the same conditional hsn and APITools-driven
                /// tax split as B2BItem.
                /// </summary>
                public class B2BaItem
                {
                    /// <summary>
                    /// An empty hsn produces no key.
                    /// </summary>
                    public string hsn { get; set; }
                    public bool ShouldSerializehsn()
                    {
                        if (string.IsNullOrEmpty(hsn))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    public double txval { get; set; }
                    public double rate { get; set; }
                    /// <summary>
                    /// igst appears according to CheckCgstSgstForIgst(cgst, sgst); sgst and cgst
                    /// appear according to CheckIgstForSgstCgst(igst).
                    /// </summary>
                    public double igst { get; set; }
                    public bool ShouldSerializeigst()
                    {
                        return APITools.CheckCgstSgstForIgst(cgst, sgst);
                    }
                    public double sgst { get; set; }
                    public bool ShouldSerializesgst()
                    {
                        return APITools.CheckIgstForSgstCgst(igst);
                    }
                    public double cgst { get; set; }
                    public bool ShouldSerializecgst()
                    {
                        return APITools.CheckIgstForSgstCgst(igst);
                    }
                    public double cess { get; set; }
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx1Errors errorDetails { get; set; }
                }
            }
        }

        /// <summary>
        /// ExpWp is flat, with one entry per document: doc, sb and items hang directly off the
        /// entry. There is no ctin, pos or diffprcnt. flag and rfndelg are conditional, chksum is
        /// never written and doctyp is unconditional.
        /// </summary>
        public class ExpWp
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
            /// flag is dropped when null or empty.
            /// </summary>
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// doctyp has no ShouldSerialize method.
            /// </summary>
            public string doctyp { get; set; }
            /// <summary>
            /// chksum is never written from this type, even when populated by a read.
            /// </summary>
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                return false;
            }
            /// <summary>
            /// rfndelg is written only when it holds text.
            /// </summary>
            public string rfndelg { get; set; }
            public bool ShouldSerializerfndelg()
            {
                if (string.IsNullOrEmpty(rfndelg))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// doc is omitted when null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ExpWpDoc doc { get; set; }
            /// <summary>
            /// The sb object is optional and omitted when null, separately from doc, so an entry
            /// may carry either one, both or neither.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ExpWpShippingBillDetail sb { get; set; }
            /// <summary>
            /// items is omitted when null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ExpWpItem> items { get; set; }

            /// <summary>
            /// num and val have no gates; dt, being a DateTime, always has a value to write.
            /// </summary>
            public class ExpWpDoc
            {
                public string num { get; set; }
                public DateTime dt { get; set; }
                public double val { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
            }
            /// <summary>
            /// Shipping-bill header with num, pcode and dt but no val. Its errorDetails is omitted
            /// when null.
            /// </summary>
            public class ExpWpShippingBillDetail
            {
                public string num { get; set; }
                /// <summary>
                /// pcode has no ShouldSerialize method, so a null pcode follows serializer
                /// settings.
                /// </summary>
                public string pcode { get; set; }
                public DateTime dt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
            }

            /// <summary>
            /// This item type has no ShouldSerialize methods. hsn, txval, rate, igst and cess are
            /// all written under default settings, so igst goes out even when zero, unlike the
            /// items that gate igst through APITools. There are no cgst or sgst members.
            /// </summary>
            public class ExpWpItem
            {
                public string hsn { get; set; }
                public double txval { get; set; }
                public double rate { get; set; }
                /// <summary>
                /// There is no APITools check here: igst is written regardless of any other amount.
                /// </summary>
                public double igst { get; set; }
                public double cess { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
            }
        }

        /// <summary>
        /// Same flat shape as ExpWp, with doc, sb and items on the entry. The item type is
        /// narrower: ExpWopItem has no tax amount fields at all.
        /// </summary>
        public class ExpWop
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
            /// Entry-level errorDetails is omitted when null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            public string doctyp { get; set; }
            /// <summary>
            /// chksum is never written; rfndelg below is conditional; doctyp is not gated.
            /// </summary>
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                return false;
            }
            public string rfndelg { get; set; }
            public bool ShouldSerializerfndelg()
            {
                if (string.IsNullOrEmpty(rfndelg))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// sb is omitted when null, independent of doc.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ExpWopShippingBillDetail sb { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ExpWopDocumentDetail doc { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ExpWopItem> items { get; set; }
            /// <summary>
            /// Same fields as ExpWpShippingBillDetail: num, pcode and dt, with no val.
            /// </summary>
            public class ExpWopShippingBillDetail
            {
                public string num { get; set; }
                public string pcode { get; set; }
                public DateTime dt { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
            }
            /// <summary>
            /// Document header with num, dt and val.
            /// </summary>
            public class ExpWopDocumentDetail
            {
                public string num { get; set; }
                public DateTime dt { get; set; }
                public double val { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
            }
            /// <summary>
            /// Only hsn, txval and rate are present, none of them gated. There are no igst, cgst,
            /// sgst or cess members, so such amounts cannot be carried for this section.
            /// </summary>
            public class ExpWopItem
            {
                public string hsn { get; set; }
                public double txval { get; set; }
                public double rate { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
            }
        }

        /// <summary>
        /// SezWp puts ctin at entry level and a docs list under it. The path runs entry, then
        /// SezWpDoc, then its doc header and items.
        /// </summary>
        public class SezWp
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
            /// ctin has no gate.
            /// </summary>
            public string ctin { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SezWpDoc> docs { get; set; }
            /// <summary>
            /// Per-document record for SezWp. There is no sec7act member. flag, diffprcnt, rfndelg
            /// and pos are conditional; clmrfnd and doctyp are not gated; amended, aprd, amdtyp,
            /// chksum and action are never written.
            /// </summary>
            public class SezWpDoc
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// A diffprcnt of zero or less is omitted; 0.65 is written.
                /// </summary>
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                /// <summary>
                /// doctyp is unconditional.
                /// </summary>
                public string doctyp { get; set; }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// clmrfnd has no ShouldSerialize method here, so null or empty values fall to
                /// serializer settings. In DeemedExpDoc, DeemedExpADoc and MisDocsDetail the same
                /// name is written only when non-empty.
                /// </summary>
                public string clmrfnd { get; set; }
                /// <summary>
                /// amended is never written, nor are the aprd, amdtyp, chksum and action that
                /// follow.
                /// </summary>
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }
                public string aprd { get; set; }
                public bool ShouldSerializeaprd()
                {
                    return false;
                }
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                /// <summary>
                /// Document-level errorDetails is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }      
               
                /// <summary>
                /// The doc header is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWpDocDetail doc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<SezWpItem> items { get; set; }

                /// <summary>
                /// Header with num, DateTime dt and val; only errorDetails is optional.
                /// </summary>
                public class SezWpDocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Item with hsn, txval, rate, igst and cess and no ShouldSerialize methods, so
                /// each is written as it stands. There are no cgst or sgst members.
                /// </summary>
                public class SezWpItem
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        /// <summary>
                        /// igst is not gated here, so a zero igst still appears under default
                        /// settings.
                        /// </summary>
                        public double igst { get; set; }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
               
            }
        }

        /// <summary>
        /// Amendment variant of SezWp. ctin moves down to each document alongside octin, and each
        /// document carries both doc and odoc headers.
        /// </summary>
        public class SezWpA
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
            public Anx1Errors errorDetails { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SezWpADoc> docs { get; set; }
            /// <summary>
            /// Per-document record. ctin, octin, doctyp, odoctyp, invalid and clmrfnd have no
            /// gates. diffprcnt, rfndelg and pos are conditional; chksum, action, amended, aprd and
            /// amdtyp are never written.
            /// </summary>
            public class SezWpADoc
            {
                /// <summary>
                /// ctin and octin are both written with no gate.
                /// </summary>
                public string ctin { get; set; }
                public string octin { get; set; }
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                public string doctyp { get; set; }
                public string odoctyp { get; set; }
                /// <summary>
                /// rfndelg is omitted when null or empty.
                /// </summary>
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// invalid and clmrfnd (below) have no ShouldSerialize methods.
                /// </summary>
                public string invalid { get; set; }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// clmrfnd is not gated in this type.
                /// </summary>
                public string clmrfnd { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }
                public string aprd { get; set; }
                public bool ShouldSerializeaprd()
                {
                    return false;
                }
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }
                /// <summary>
                /// doc is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWpADocDetail doc { get; set; }
                /// <summary>
                /// odoc is omitted when null, separately from doc.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWpAOrgDocDetail odoc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<SezWpAItem> items { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
                /// <summary>
                /// Header with num, dt, val and optional errorDetails.
                /// </summary>
                public class SezWpADocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Unlike B2baOrgDocDetail, this original-document header does carry errorDetails,
                /// omitted when null.
                /// </summary>
                public class SezWpAOrgDocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }

                /// <summary>
                /// Item with no ShouldSerialize methods: hsn, txval, rate, igst and cess go out as
                /// set.
                /// </summary>
                public class SezWpAItem
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        public double igst { get; set; }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }




            }
        }

        /// <summary>
        /// SezWop uses the same entry, docs, doc and items shape as SezWp, but its item type
        /// carries no tax amounts.
        /// </summary>
        public class SezWop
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
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// ctin has no gate.
            /// </summary>
            public string ctin { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SezWopDoc> docs { get; set; }

            /// <summary>
            /// Per-document record. There is no sec7act and no clmrfnd member. flag, diffprcnt,
            /// rfndelg and pos are conditional; doctyp is not gated; amended, aprd, amdtyp, chksum
            /// and action are never written.
            /// </summary>
            public class SezWopDoc
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// doctyp is written as-is.
                /// </summary>
                public string doctyp { get; set; }
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// amended and the following aprd, amdtyp, chksum and action are each hidden by a
                /// constant false.
                /// </summary>
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }
                public string aprd { get; set; }
                public bool ShouldSerializeaprd()
                {
                    return false;
                }
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                /// <summary>
                /// Document errorDetails is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWopDocDetail doc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<SezWopDocItem> items { get; set; }

                /// <summary>
                /// Header with num, dt and val.
                /// </summary>
                public class SezWopDocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Only hsn, txval and rate, with no gates and no tax amount members.
                /// </summary>
                public class SezWopDocItem
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
            }
        }

        /// <summary>
        /// Amendment variant of SezWop. Each document carries ctin, octin, doctyp and odoctyp, with
        /// doc and odoc headers.
        /// </summary>
        public class SezWopA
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
            public Anx1Errors errorDetails { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SezWopADoc> docs { get; set; }

            /// <summary>
            /// Per-document record. ctin, octin, doctyp, odoctyp, invalid and clmrfnd have no
            /// gates. diffprcnt, rfndelg and pos are conditional; chksum, action, amended, aprd and
            /// amdtyp are never written.
            /// </summary>
            public class SezWopADoc
            {
                public string ctin { get; set; }
                public string octin { get; set; }
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                public string doctyp { get; set; }
                public string odoctyp { get; set; }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// invalid has no gate.
                /// </summary>
                public string invalid { get; set; }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// clmrfnd has no gate here, and chksum below is hidden.
                /// </summary>
                public string clmrfnd { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }
                public string aprd { get; set; }
                public bool ShouldSerializeaprd()
                {
                    return false;
                }
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWopADocDetail doc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWopAOrgDocDetail odoc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<SezWopADocItem> items { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }

                /// <summary>
                /// Header with num, dt, val and optional errorDetails.
                /// </summary>
                public class SezWopADocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// This original-document header has only num and dt, with no errorDetails. Compare
                /// SezWpAOrgDocDetail, which has one.
                /// </summary>
                public class SezWopAOrgDocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                    }
                /// <summary>
                /// Only hsn, txval and rate, with no tax amounts.
                /// </summary>
                public class SezWopADocItem
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
            }
        }

        /// <summary>
        /// DeemedExp has ctin at entry level and a docs list. Its documents add sec7act and a
        /// conditional clmrfnd, and its items carry the full APITools-driven tax split.
        /// </summary>
        public class DeemedExp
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
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// ctin has no gate.
            /// </summary>
            public string ctin { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DeemedExpDoc> docs { get; set; }
            /// <summary>
            /// Per-document record. flag, diffprcnt, sec7act, rfndelg, pos and clmrfnd are written
            /// only when set (non-empty, or positive for diffprcnt). doctyp is unconditional;
            /// amended, aprd, amdtyp, chksum and action are never written.
            /// </summary>
            public class DeemedExpDoc
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string doctyp { get; set; }
                /// <summary>
                /// diffprcnt of 0.65 is written, while 0 is omitted.
                /// </summary>
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                /// <summary>
                /// sec7act is written only when non-empty.
                /// </summary>
                public string sec7act { get; set; }
                public bool ShouldSerializesec7act()
                {
                    if (string.IsNullOrEmpty(sec7act))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// amended, aprd and amdtyp each return false, so none of them leave this object.
                /// </summary>
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }

                public string aprd { get; set; }
                public bool ShouldSerializeaprd()
                {
                    return false;
                }
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }

                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                /// <summary>
                /// Here clmrfnd is gated, so an empty value is omitted rather than written as in
                /// SezWpDoc.
                /// </summary>
                public string clmrfnd { get; set; }
                public bool ShouldSerializeclmrfnd()
                {
                    // null and "" both suppress the key.
                    if (string.IsNullOrEmpty(clmrfnd))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public DeemedExpDocDetail doc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<DeemedExpItemDetail> items { get; set; }

                /// <summary>
                /// Header with num, dt, val and optional errorDetails.
                /// </summary>
                public class DeemedExpDocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Item with conditional igst, sgst and cgst via APITools and ungated hsn, txval,
                /// rate and cess. hsn has no ShouldSerialize method here, unlike B2BItem.
                /// </summary>
                public class DeemedExpItemDetail
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        public double igst { get; set; }
                        public bool ShouldSerializeigst()
                        {
                            return APITools.CheckCgstSgstForIgst(cgst, sgst);
                        }
                        public double sgst { get; set; }
                        public bool ShouldSerializesgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double cgst { get; set; }
                        public bool ShouldSerializecgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
            }
        }

        /// <summary>
        /// Amendment variant of DeemedExp. Each document carries ctin, octin, doctyp, odoctyp and
        /// invalid, with doc and odoc headers.
        /// </summary>
        public class DeemedExpA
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
            public Anx1Errors errorDetails { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DeemedExpADoc> docs { get; set; }
            /// <summary>
            /// Per-document record. diffprcnt, sec7act, rfndelg, pos and clmrfnd are conditional;
            /// action, amended, aprd and amdtyp are never written.
            /// </summary>
            public class DeemedExpADoc
            {
                public string ctin { get; set; }
                public string octin { get; set; }
                public string doctyp { get; set; }
                public string odoctyp { get; set; }
                /// <summary>
                /// invalid has no gate.
                /// </summary>
                public string invalid { get; set; }
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                public string sec7act { get; set; }
                public bool ShouldSerializesec7act()
                {
                    if (string.IsNullOrEmpty(sec7act))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// chksum has no ShouldSerialize method in this type, so it is the one
                /// document-level chksum that can be written. Whether a null value appears depends
                /// on the serializer's null setting.
                /// </summary>
                public string chksum { get; set; }
                /// <summary>
                /// clmrfnd is written only when non-empty.
                /// </summary>
                public string clmrfnd { get; set; }
                public bool ShouldSerializeclmrfnd()
                {
                    if (string.IsNullOrEmpty(clmrfnd))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string action { get; set; }
                public bool ShouldSerializeaction()
                {
                    return false;
                }
                public string amended { get; set; }
                public bool ShouldSerializeamended()
                {
                    return false;
                }
                public string aprd { get; set; }
                public bool ShouldSerializeaprd()
                {
                    return false;
                }
                public string amdtyp { get; set; }
                public bool ShouldSerializeamdtyp()
                {
                    return false;
                }
                /// <summary>
                /// doc and odoc are each omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public DeemedExpADocDetail doc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public OrgDeemedExpADocDetail odoc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<DeemedExpAItemDetail> items { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }

                /// <summary>
                /// Header with num, dt, val and optional errorDetails.
                /// </summary>
                public class DeemedExpADocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// This original-document header has num, dt and optional errorDetails, but no val.
                /// </summary>
                public class OrgDeemedExpADocDetail
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Item with the APITools-driven split: igst depends on cgst and sgst, and sgst and
                /// cgst depend on igst.
                /// </summary>
                public class DeemedExpAItemDetail
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        public double igst { get; set; }
                        public bool ShouldSerializeigst()
                        {
                            return APITools.CheckCgstSgstForIgst(cgst, sgst);
                        }
                        public double sgst { get; set; }
                        public bool ShouldSerializesgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double cgst { get; set; }
                        public bool ShouldSerializecgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }

            }
        }

        /// <summary>
        /// ReverseCharge has ctin and type at entry level and docs beneath. Its documents have no
        /// doc header and no doctyp; amounts live on the items directly.
        /// </summary>
        public class ReverseCharge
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
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// ctin has no gate.
            /// </summary>
            public string ctin { get; set; }
            /// <summary>
            /// type is written only when it holds text.
            /// </summary>
            public string type { get; set; }
            public bool ShouldSerializetype()
            {
                if (string.IsNullOrEmpty(type))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ReverseChargeDocDetails> docs { get; set; }
            /// <summary>
            /// Per-document record. flag, diffprcnt, sec7act, rfndelg and suptyp are conditional;
            /// pos is not gated; chksum is never written. There is no doc header object.
            /// </summary>
            public class ReverseChargeDocDetails
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                public string sec7act { get; set; }
                public bool ShouldSerializesec7act()
                {
                    if (string.IsNullOrEmpty(sec7act))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// pos has no ShouldSerialize method in this type.
                /// </summary>
                public string pos { get; set; }
                /// <summary>
                /// suptyp is omitted when null or empty.
                /// </summary>
                public string suptyp { get; set; }
                public bool ShouldSerializesuptyp()
                {
                    if (string.IsNullOrEmpty(suptyp))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// chksum is never written.
                /// </summary>
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ReverseChargeDocItem> items { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
                /// <summary>
                /// Item with conditional hsn and the APITools-driven tax split.
                /// </summary>
                public class ReverseChargeDocItem
                    {
                        /// <summary>
                        /// An empty hsn is omitted.
                        /// </summary>
                        public string hsn { get; set; }
                        public bool ShouldSerializehsn()
                        {
                            if (string.IsNullOrEmpty(hsn))
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        /// <summary>
                        /// igst depends on CheckCgstSgstForIgst(cgst, sgst), while cgst and sgst
                        /// depend on CheckIgstForSgstCgst(igst).
                        /// </summary>
                        public double igst { get; set; }
                        public bool ShouldSerializeigst()
                        {
                            return APITools.CheckCgstSgstForIgst(cgst, sgst);
                        }
                        public double sgst { get; set; }
                        public bool ShouldSerializesgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double cgst { get; set; }
                        public bool ShouldSerializecgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
            }
        }

        /// <summary>
        /// Imps is flat: pos, flag, rfndelg, chksum and items are on the entry, with no docs list
        /// and no header object.
        /// </summary>
        public class Imps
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
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// flag is written only when non-empty.
            /// </summary>
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (string.IsNullOrEmpty(flag))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// pos has no gate.
            /// </summary>
            public string pos { get; set; }
            public string rfndelg { get; set; }
            public bool ShouldSerializerfndelg()
            {
                if (string.IsNullOrEmpty(rfndelg))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// chksum is never written.
            /// </summary>
            public string chksum { get; set; }
            public bool ShouldSerializechksum()
            {
                return false;
            }
            /// <summary>
            /// items is omitted when null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ImpsItem> items { get; set; }

            /// <summary>
            /// Item with no ShouldSerialize methods: hsn, txval, rate, igst and cess are written as
            /// set.
            /// </summary>
            public class ImpsItem
            {
                public string hsn { get; set; }
                public double txval { get; set; }
                public double rate { get; set; }
                /// <summary>
                /// igst is ungated here, so a zero goes out under default settings.
                /// </summary>
                public double igst { get; set; }
                public double cess { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
            }
        }

        /// <summary>
        /// Impg keeps pos at entry level with no ctin. Each document carries a boe header in place
        /// of doc, along with items.
        /// </summary>
        public class Impg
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
            /// pos has no gate.
            /// </summary>
            public string pos { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ImpgDocDetails> docs { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }

            /// <summary>
            /// Per-document record. flag is conditional, doctyp is not gated and chksum is never
            /// written.
            /// </summary>
            public class ImpgDocDetails
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// doctyp is written as-is.
                /// </summary>
                public string doctyp { get; set; }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;

                }
                /// <summary>
                /// boe is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ImpgBillOfEntryDetail boe { get; set; }
		        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ImpgItemDetail> items { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
                /// <summary>
                /// Bill-of-entry header with num, pcode, dt and val. Its val has no gate, so zero
                /// is written.
                /// </summary>
                public class ImpgBillOfEntryDetail
                    {
                        public string num { get; set; }
                        public string pcode { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Item with ungated hsn, txval, rate, igst and cess.
                /// </summary>
                public class ImpgItemDetail
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        public double igst { get; set; }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
            }
        }

        /// <summary>
        /// Impgsez has ctin at entry level. Each document carries a conditional pos, a boe header
        /// and items.
        /// </summary>
        public class Impgsez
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
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// ctin has no gate.
            /// </summary>
            public string ctin { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ImpgSezDocDetail> docs { get; set; }
            /// <summary>
            /// Per-document record. flag, rfndelg and pos are conditional; doctyp is not gated;
            /// chksum is never written.
            /// </summary>
            public class ImpgSezDocDetail
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string doctyp { get; set; }
                public string rfndelg { get; set; }
                public bool ShouldSerializerfndelg()
                {
                    if (string.IsNullOrEmpty(rfndelg))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// pos is gated here, unlike pos on the Impg entry.
                /// </summary>
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                /// <summary>
                /// boe is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ImpgSezBillOfEntry boe { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ImpgSezItem> items { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }
                /// <summary>
                /// Header with num, pcode, dt, val and optional errorDetails.
                /// </summary>
                public class ImpgSezBillOfEntry
                    {
                        public string num { get; set; }
                        public string pcode { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Item with no ShouldSerialize methods and no cgst or sgst members.
                /// </summary>
                public class ImpgSezItem
                    {
                        public string hsn { get; set; }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        public double igst { get; set; }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
            }
        }

        /// <summary>
        /// Mis has ctin and tblref at entry level, plus a docs list whose documents carry a MiscDoc
        /// header and items.
        /// </summary>
        public class Mis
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
            /// ctin and tblref have no gates.
            /// </summary>
            public string ctin { get; set; }
            /// <summary>
            /// tblref is written as-is.
            /// </summary>
            public string tblref { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<MisDocsDetail> docs { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// Per-document record. flag, diffprcnt, sec7act, clmrfnd and pos are conditional;
            /// doctyp is not gated; chksum is never written. There is no rfndelg member.
            /// </summary>
            public class MisDocsDetail
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string doctyp { get; set; }
                public double diffprcnt { get; set; }
                public bool ShouldSerializediffprcnt()
                {
                    if (diffprcnt > 0)
                    {
                        return true;
                    }
                    return false;

                }
                public string sec7act { get; set; }
                public bool ShouldSerializesec7act()
                {
                    if (string.IsNullOrEmpty(sec7act))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                /// <summary>
                /// clmrfnd is written only when non-empty.
                /// </summary>
                public string clmrfnd { get; set; }
                public bool ShouldSerializeclmrfnd()
                {
                    if (string.IsNullOrEmpty(clmrfnd))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                /// <summary>
                /// doc is omitted when null.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public MiscDoc doc { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<MisDocItem> items { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx1Errors errorDetails { get; set; }

                /// <summary>
                /// Header with num, dt, val and optional errorDetails.
                /// </summary>
                public class MiscDoc
                    {
                        public string num { get; set; }
                        public DateTime dt { get; set; }
                        public double val { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
                /// <summary>
                /// Item with conditional hsn and the APITools split. Here cgst is declared before
                /// sgst, but both still use the same igst check, so they are written or omitted
                /// together.
                /// </summary>
                public class MisDocItem
                    {
                        public string hsn { get; set; }
                        public bool ShouldSerializehsn()
                        {
                            if (string.IsNullOrEmpty(hsn))
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        public double txval { get; set; }
                        public double rate { get; set; }
                        /// <summary>
                        /// igst depends on CheckCgstSgstForIgst(cgst, sgst).
                        /// </summary>
                        public double igst { get; set; }
                        public bool ShouldSerializeigst()
                        {
                            return APITools.CheckCgstSgstForIgst(cgst, sgst);
                        }
                        /// <summary>
                        /// cgst and sgst share CheckIgstForSgstCgst(igst).
                        /// </summary>
                        public double cgst { get; set; }
                        public bool ShouldSerializecgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double sgst { get; set; }
                        public bool ShouldSerializesgst()
                        {
                            return APITools.CheckIgstForSgstCgst(igst);
                        }
                        public double cess { get; set; }
                        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                        public Anx1Errors errorDetails { get; set; }
                    }
            }
        }


        /// <summary>
        /// Ecom is flat with no docs or items. Tax amounts sit directly on the entry, with the same
        /// APITools rules the item types use. flag is conditional and chksum is never written.
        /// </summary>
        public class Ecom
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
            public Anx1Errors errorDetails { get; set; }
            /// <summary>
            /// chksum is never written.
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
                else
                {
                    return true;
                }
            }
            /// <summary>
            /// etin has no gate.
            /// </summary>
            public string etin { get; set; }
            /// <summary>
            /// sup, supr, nsup and cess have no ShouldSerialize methods, so zeros are written under
            /// default settings.
            /// </summary>
            public double sup { get; set; }
            public double supr { get; set; }
            public double nsup { get; set; }
            /// <summary>
            /// igst on the entry follows CheckCgstSgstForIgst(cgst, sgst), so all three amounts
            /// must be set before serializing.
            /// </summary>
            public double igst { get; set; }
            public bool ShouldSerializeigst()
            {
                return APITools.CheckCgstSgstForIgst(cgst, sgst);
            }
            /// <summary>
            /// sgst and cgst share CheckIgstForSgstCgst(igst), so they appear together or not at
            /// all.
            /// </summary>
            public double sgst { get; set; }
            public bool ShouldSerializesgst()
            {
                return APITools.CheckIgstForSgstCgst(igst);
            }
            public double cgst { get; set; }
            public bool ShouldSerializecgst()
            {
                return APITools.CheckIgstForSgstCgst(igst);
            }
            /// <summary>
            /// cess has no gate and no errorDetails accompanies it, so amount-level errors have no
            /// slot in this type.
            /// </summary>
            public double cess { get; set; }

        }

    }
}
