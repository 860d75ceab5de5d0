/*
 * Declares nested plain classes that Newtonsoft.Json reads into and writes from, with gstin, fp,
 * version and hash at the root and one list or object per section such as b2b, cdn, hsnsum or
 * ecom. Output shape is controlled in two ways: NullValueHandling.Ignore on the root's section
 * properties drops sections left null, and public bool ShouldSerialize<Name> methods decide key by
 * key whether a value is written. Json.NET finds these methods by name and calls them while
 * writing. Many of them only test their own property for null or empty. Others combine that test
 * with EvviTo.API.APITools checks on the record's flag, on a date, or on sibling amounts, so every
 * value they read must be set before serializing. Properties such as error_msg and error_cd are
 * still filled on deserialization but are never written back, because their ShouldSerialize
 * methods return false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object. Deserializing accepts any subset of the sections, and absent ones stay null.
    /// The four scalar strings carry no attribute, so under default settings they are written even
    /// when null.
    /// </summary>
    public class Gstr2Json
    {
        /// <summary>
        /// No JsonProperty names are given, so the declared names, lowercase and underscored, are
        /// the JSON keys. Renaming a property changes the wire format and also unpairs it from its
        /// ShouldSerialize method, which is matched by the exact property name.
        /// </summary>
        public string gstin { get; set; }
        public string fp { get; set; }
        public string version { get; set; }
        /// <summary>
        /// Json.NET pairs this method with version by name and calls it during serialization.
        /// Returning true unconditionally means the version key is always present, written as null
        /// when unset under default null handling.
        /// </summary>
        public bool ShouldSerializeversion()
        {
            return true;
        }

        public string hash { get; set; }
        /// <summary>
        /// Same unconditional rule as version: hash is always emitted, even when null, because this
        /// method never suppresses it and the property has no NullValueHandling attribute.
        /// </summary>
        public bool ShouldSerializehash()
        {
            return true;
        }

        /// <summary>
        /// Ignore applies only while writing. A null b2b list is left out entirely, but an empty
        /// list is still written as []. The same holds for each section property below.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2b> b2b { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2ba> b2ba { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ImpG> imp_g { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ImpS> imp_s { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdn> cdn { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdna> cdna { get; set; }

        /// <summary>
        /// Unlike the other sections, nil_supplies is a single object rather than a list. Input
        /// must carry one JSON object here, and leaving it null removes the key from output.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public NilSupply nil_supplies { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Txi> txi { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Txpd> txpd { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Hsnsum> hsnsum { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2bur> b2bur { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ItcRvsl> itc_rvsl { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnur> cdnur { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Isd> isd { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Isda> isda { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TDSDetail> tds { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TDSADetail> tdsa { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TCSDetails> tcs_data { get; set; }

        /// <summary>
        /// impg and impgsez use the flat IMPGNew and ImpgSez records, which define no
        /// ShouldSerialize methods. Every field of each element is therefore written, including
        /// unset DateTime values at their default.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<IMPGNew> impg { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ImpgSez> impgsez { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ECOM> ecom { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ECOMA> ecoma { get; set; }

        /// <summary>
        /// Counterparty entry keyed by ctin with its inv list. The scalar strings here have no
        /// conditions. inv has neither a ShouldSerialize method nor an Ignore attribute, so under
        /// default settings an unset inv is written as null rather than omitted.
        /// </summary>
        public class B2b
        {
            public string error_msg { get; set; }
            /// <summary>
            /// error_msg and error_cd can be filled when reading, but returning false keeps them
            /// out of every payload this class writes. Re-serializing a record that was read with
            /// errors therefore leaves those two keys out.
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
            public string cfs3b { get; set; }
            public string dtcancel { get; set; }
            public string fldtr1 { get; set; }
            public string flprdr1 { get; set; }

            public List<Inv> inv { get; set; }

            /// <summary>
            /// Invoice record whose output depends partly on flag. Some keys are written whenever
            /// non-empty, while chksum, pos and rchrg also need APITools.CheckDFlag or
            /// CheckARPDFlag on flag. Set flag before serializing so those keys are judged on the
            /// intended value.
            /// </summary>
            public class Inv
            {
                public string flag { get; set; }
                /// <summary>
                /// A null or empty flag writes no flag key at all. Any other value, including
                /// whitespace, is written, since IsNullOrEmpty does not trim.
                /// </summary>
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                        return false;
                    else
                        return true;
                }
                public string chksum { get; set; }
                /// <summary>
                /// Both conditions must hold. With chksum "abc" but CheckDFlag(flag) false, the key
                /// is dropped; with CheckDFlag true but chksum null or empty, it is dropped too.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (!string.IsNullOrEmpty(chksum) && EvviTo.API.APITools.CheckDFlag(flag))
                        return true;
                    else
                        return false;
                }
                public string inum { get; set; }
                /// <summary>
                /// An empty inum is omitted rather than written as "", the same null-or-empty rule
                /// used for inv_typ below.
                /// </summary>
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                        return false;
                    else
                        return true;
                }
                public System.DateTime idt { get; set; }
                /// <summary>
                /// idt is a non-nullable DateTime, so null handling can never drop it; whether it
                /// appears rests solely on CheckDate(idt). An idt that was never assigned holds
                /// DateTime.MinValue when CheckDate judges it.
                /// </summary>
                public bool ShouldSerializeidt()
                {
                    return EvviTo.API.APITools.CheckDate(idt);
                }
                /// <summary>
                /// val and diff_percent have no condition, so they are always written, as 0 when
                /// never set.
                /// </summary>
                public double val { get; set; }
                public double diff_percent { get; set; }
                public string pos { get; set; }
                /// <summary>
                /// pos is written only when it is non-empty and CheckARPDFlag(flag) is true. That
                /// is a different test from the CheckDFlag one used for chksum, so for the same
                /// flag the two keys can appear independently.
                /// </summary>
                public bool ShouldSerializepos()
                {
                    if (!string.IsNullOrEmpty(pos) && EvviTo.API.APITools.CheckARPDFlag(flag))
                        return true;
                    else
                        return false;
                }
                public string rchrg { get; set; }
                /// <summary>
                /// Same rule as pos. Both keys are governed by CheckARPDFlag(flag), so a change to
                /// that check moves both together.
                /// </summary>
                public bool ShouldSerializerchrg()
                {
                    if (!string.IsNullOrEmpty(rchrg) && EvviTo.API.APITools.CheckARPDFlag(flag))
                        return true;
                    else
                        return false;
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    if (string.IsNullOrEmpty(inv_typ))
                        return false;

                    return true;
                }
                /// <summary>
                /// aspd and atyp carry no condition and no Ignore attribute. They appear in every
                /// written invoice, as null when unset under default settings.
                /// </summary>
                public string aspd { get; set; }
                public string atyp { get; set; }
                public string updby { get; set; }
                /// <summary>
                /// updby, cflag and opd are read from input but never written, since each of their
                /// ShouldSerialize methods returns false.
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
                public string cfs { get; set; }
                public string opd { get; set; }
                public bool ShouldSerializeopd()
                {
                    return false;
                }
                public List<Itm> itms { get; set; }
                /// <summary>
                /// A null itms omits the key, but an empty list passes the null test and is written
                /// as []. Unlike the B2bur and ImpG item lists, no flag check applies here.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    if (itms == null)
                        return false;

                    return true;
                }
                /// <summary>
                /// srctyp, irn and irngendate have no ShouldSerialize methods, so they are always
                /// written. Unlike idt, irngendate is not passed through CheckDate and is emitted
                /// even at its default DateTime value.
                /// </summary>
                public string srctyp { get; set; }
                public string irn { get; set; }
                public System.DateTime irngendate { get; set; }
                /// <summary>
                /// Line item holding num, tax detail in itm_det and a second block in itc. Neither
                /// object has a null guard, so a missing one is written as null under default
                /// settings.
                /// </summary>
                public class Itm
                {
                    public int num { get; set; }
                    public ItmDet itm_det { get; set; }
                    public Itc itc { get; set; }

                    /// <summary>
                    /// Amounts are doubles, so no null test can tell 0 from absent. Instead, iamt's
                    /// presence depends on camt and samt through CheckCgstSgstForIgst, and camt and
                    /// samt each depend on iamt through CheckIgstForSgstCgst. All three are read at
                    /// write time, so set them together before serializing.
                    /// </summary>
                    public class ItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return EvviTo.API.APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                        }
                        /// <summary>
                        /// csamt, like rt and txval, has no condition and is always written, as 0
                        /// when unset.
                        /// </summary>
                        public double csamt { get; set; }
                    }

                    /// <summary>
                    /// Repeats ItmDet's cross-dependent rule with tx_i against tx_c and tx_s. elg
                    /// and tx_cs have no condition and are always written.
                    /// </summary>
                    public class Itc
                    {
                        public string elg { get; set; }
                        public double tx_i { get; set; }
                        /// <summary>
                        /// For tx_i to appear, CheckCgstSgstForIgst must accept the current tx_c
                        /// and tx_s. Because tx_c and tx_s in turn test tx_i, changing tx_i alone
                        /// can add or remove keys on both sides.
                        /// </summary>
                        public bool ShouldSerializetx_i()
                        {
                            return EvviTo.API.APITools.CheckCgstSgstForIgst(tx_c, tx_s);
                        }
                        public double tx_s { get; set; }
                        public bool ShouldSerializetx_s()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                        }
                        public double tx_c { get; set; }
                        public bool ShouldSerializetx_c()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                        }
                        public double tx_cs { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Same counterparty layout as B2b, but its Inv has no flag property. Nothing in this
        /// section depends on CheckDFlag or CheckARPDFlag, and chksum, pos and rchrg are written
        /// unconditionally.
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
            public string cfs3b { get; set; }
            public string dtcancel { get; set; }
            public string fldtr1 { get; set; }
            public string flprdr1 { get; set; }
            public List<Inv> inv { get; set; }

            public class Inv
            {
                public string chksum { get; set; }
                public string inum { get; set; }
                /// <summary>
                /// inum follows the same null-or-empty rule as in B2b.Inv. A record with an empty
                /// inum is written without that key rather than with "".
                /// </summary>
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                        return false;
                    else
                        return true;
                }
                public System.DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return EvviTo.API.APITools.CheckDate(idt);
                }
                public double val { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string oinum { get; set; }
                /// <summary>
                /// oidt has no CheckDate guard, so it is always written, including
                /// DateTime.MinValue when no date was set. idt, by contrast, is filtered by
                /// CheckDate.
                /// </summary>
                public System.DateTime oidt { get; set; }
                public string inv_typ { get; set; }
                public double diff_percent { get; set; }
                public string aspd { get; set; }
                public string atyp { get; set; }

                public List<Itm> itms { get; set; }
                /// <summary>
                /// A null itms omits the key, and an empty list is written as []. As in B2b.Inv, no
                /// flag is consulted.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    if (itms == null)
                        return false;

                    return true;
                }

                /// <summary>
                /// Items here have num and itm_det only, with no itc block. An itc object in the
                /// input is skipped on read under Json.NET's default missing-member handling.
                /// </summary>
                public class Itm
                {
                    public int num { get; set; }
                    public ItmDet itm_det { get; set; }

                    /// <summary>
                    /// Same mutual amount rule as B2b's ItmDet, but declared as a separate type. A
                    /// change made to one copy does not carry over to the other.
                    /// </summary>
                    public class ItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return EvviTo.API.APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike B2b, there is no ctin or other counterparty string; the section holds error
        /// fields and the inv list directly. inv has no null guard, so an unset inv is written as
        /// null under default settings.
        /// </summary>
        public class B2bur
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

            public List<Inv2> inv { get; set; }

            /// <summary>
            /// Here flag gates more keys than in B2b.Inv: val and itms also require
            /// CheckDFlag(flag). A record whose flag fails that check is reduced to flag, inum,
            /// idt, pos and sply_ty, each only when it passes its own test.
            /// </summary>
            public class Inv2
            {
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
                    // Same two-part rule as B2b.Inv.chksum. Both a non-empty chksum and a passing
                    // CheckDFlag(flag) are needed.
                    if (!string.IsNullOrEmpty(chksum) && EvviTo.API.APITools.CheckDFlag(flag))
                        return true;
                    else
                        return false;
                }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                        return false;
                    else
                        return true;
                }
                public System.DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return EvviTo.API.APITools.CheckDate(idt);
                }
                public double val { get; set; }
                /// <summary>
                /// val is a double with no emptiness to test, so CheckDFlag(flag) alone decides. A
                /// non-zero val is dropped when that check fails, and a zero val is written when it
                /// passes.
                /// </summary>
                public bool ShouldSerializeval()
                {
                    return EvviTo.API.APITools.CheckDFlag(flag);
                }
                public string pos { get; set; }
                /// <summary>
                /// Unlike B2b.Inv, pos here needs only to be non-empty; flag plays no part.
                /// </summary>
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                        return false;
                    else
                        return true;
                }
                public string sply_ty { get; set; }
                public bool ShouldSerializesply_ty()
                {
                    if (string.IsNullOrEmpty(sply_ty))
                        return false;
                    else
                        return true;
                }

                public List<Itm2> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    // Example: itms holding two items with CheckDFlag(flag) false writes no itms
                    // key, so the items are absent from the output. With itms null the key is
                    // omitted whatever the flag.
                    if (itms != null && EvviTo.API.APITools.CheckDFlag(flag))
                        return true;

                    return false;
                }

                /// <summary>
                /// Itm2, ItmDet2 and Itc2 repeat B2b's item classes as separate types with the same
                /// rules. A rule changed in one copy must be changed in each.
                /// </summary>
                public class Itm2
                {
                    public int num { get; set; }
                    public ItmDet2 itm_det { get; set; }
                    public Itc2 itc { get; set; }

                    public class ItmDet2
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        /// <summary>
                        /// iamt is written only when CheckCgstSgstForIgst accepts camt and samt, so
                        /// all three amounts must hold their final values before serialization
                        /// starts.
                        /// </summary>
                        public bool ShouldSerializeiamt()
                        {
                            return EvviTo.API.APITools.CheckCgstSgstForIgst(camt, samt);
                        }
                        public double camt { get; set; }
                        public bool ShouldSerializecamt()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double samt { get; set; }
                        public bool ShouldSerializesamt()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                        }
                        public double csamt { get; set; }
                    }

                    public class Itc2
                    {
                        public string elg { get; set; }
                        public double tx_i { get; set; }
                        /// <summary>
                        /// Mirrors the ItmDet2 rule for tx_i against tx_c and tx_s. elg and tx_cs
                        /// stay unconditional.
                        /// </summary>
                        public bool ShouldSerializetx_i()
                        {
                            return EvviTo.API.APITools.CheckCgstSgstForIgst(tx_c, tx_s);
                        }
                        public double tx_s { get; set; }
                        public bool ShouldSerializetx_s()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                        }
                        public double tx_c { get; set; }
                        public bool ShouldSerializetx_c()
                        {
                            return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                        }
                        public double tx_cs { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Flat record with no counterparty list. flag gates chksum, is_sez, boe_val, port_code and
        /// itms through CheckDFlag, while stin uses CheckARPDFlag. boe_num and boe_dt are judged
        /// only by their own values.
        /// </summary>
        public class ImpG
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
                if (!string.IsNullOrEmpty(chksum) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;
                else
                    return false;
            }
            public string is_sez { get; set; }
            public bool ShouldSerializeis_sez()
            {
                // is_sez needs both a non-empty value and a passing CheckDFlag(flag). A set is_sez
                // under a failing flag check is silently left out.
                if (!string.IsNullOrEmpty(is_sez) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string stin { get; set; }
            public bool ShouldSerializestin()
            {
                // stin is the one key here governed by CheckARPDFlag rather than CheckDFlag. For a
                // given flag it can be present while is_sez and port_code are absent, or the
                // reverse.
                if (!string.IsNullOrEmpty(stin) && EvviTo.API.APITools.CheckARPDFlag(flag))
                    return true;

                return false;
            }
            public string boe_num { get; set; }
            public bool ShouldSerializeboe_num()
            {
                if (string.IsNullOrEmpty(boe_num))
                    return false;

                return true;
            }
            public System.DateTime boe_dt { get; set; }
            /// <summary>
            /// boe_dt is a DateTime, so only CheckDate(boe_dt) can keep it out of the output; a
            /// default value is passed to that check like any other.
            /// </summary>
            public bool ShouldSerializeboe_dt()
            {
                return EvviTo.API.APITools.CheckDate(boe_dt);
            }
            public double boe_val { get; set; }
            public bool ShouldSerializeboe_val()
            {
                // Like B2bur.Inv2.val, the amount itself is never inspected; only CheckDFlag(flag)
                // decides whether boe_val appears.
                return EvviTo.API.APITools.CheckDFlag(flag);
            }
            public string port_code { get; set; }
            public bool ShouldSerializeport_code()
            {
                if (!string.IsNullOrEmpty(port_code) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }

            public List<Itm4> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                // Both a list and a passing CheckDFlag(flag) are needed. An empty list with a
                // passing check is written as [].
                if (itms != null && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }

            /// <summary>
            /// Flat item with no conditions at all: every field is always written. There is no camt
            /// or samt pair, so none of the APITools amount checks apply.
            /// </summary>
            public class Itm4
            {
                public int num { get; set; }
                public double txval { get; set; }
                public double rt { get; set; }
                public double iamt { get; set; }
                public double csamt { get; set; }
                public string elg { get; set; }
                public double tx_i { get; set; }
                public double tx_cs { get; set; }
            }
        }

        /// <summary>
        /// Plain record with no ShouldSerialize methods and no error fields, so every property is
        /// written on output. refdt and bedt are emitted even when they hold the default DateTime
        /// value.
        /// </summary>
        public class IMPGNew
        {
            public System.DateTime refdt { get; set; }
            public string portcd { get; set; }
            public string benum { get; set; }
            public System.DateTime bedt { get; set; }
            public double txval { get; set; }
            public double iamt { get; set; }
            public double csamt { get; set; }
            public string amd { get; set; }
        }

        /// <summary>
        /// Same shape as IMPGNew plus sgstin and tdname. With no conditions, null strings are
        /// written as null under default settings.
        /// </summary>
        public class ImpgSez
        {
            public System.DateTime refdt { get; set; }
            public string portcd { get; set; }
            public string benum { get; set; }
            public System.DateTime bedt { get; set; }
            public string sgstin { get; set; }
            public string tdname { get; set; }
            public double txval { get; set; }
            public double iamt { get; set; }
            public double csamt { get; set; }
            public string amd { get; set; }
        }

        /// <summary>
        /// Flat invoice record. flag decides chksum, ival, pos and itms through CheckDFlag, while
        /// inum and idt depend only on their own values.
        /// </summary>
        public class ImpS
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
                if (!string.IsNullOrEmpty(flag) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string inum { get; set; }
            public bool ShouldSerializeinum()
            {
                if (string.IsNullOrEmpty(inum))
                    return false;
                else
                    return true;
            }
            public System.DateTime idt { get; set; }
            public bool ShouldSerializeidt()
            {
                return EvviTo.API.APITools.CheckDate(idt);
            }
            /// <summary>
            /// ival is a double, so CheckDFlag(flag) alone decides whether it appears, regardless
            /// of its amount.
            /// </summary>
            public double ival { get; set; }
            public bool ShouldSerializeival()
            {
                return EvviTo.API.APITools.CheckDFlag(flag);
            }
            public string pos { get; set; }
            public bool ShouldSerializepos()
            {
                // pos needs a non-empty value and a passing CheckDFlag(flag), unlike ImpG, which
                // has no pos at all.
                if (!string.IsNullOrEmpty(pos) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }

            public List<Itm5> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                if (itms != null && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }

            /// <summary>
            /// Flat item with no conditions. Each amount and elg is written even when it is 0 or
            /// null.
            /// </summary>
            public class Itm5
            {
                public int num { get; set; }
                public double txval { get; set; }
                public string elg { get; set; }
                public double rt { get; set; }
                public double iamt { get; set; }
                public double csamt { get; set; }
                public double tx_i { get; set; }
                public double tx_cs { get; set; }
            }
        }

        /// <summary>
        /// Counterparty entry holding a nt list of notes. Like B2b, the strings and nt carry no
        /// conditions and are written even when null under default settings.
        /// </summary>
        public class Cdn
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
            public string cfs3b { get; set; }
            public string dtcancel { get; set; }
            public string fldtr1 { get; set; }
            public string flprdr1 { get; set; }

            public List<Nt> nt { get; set; }

            /// <summary>
            /// Note record. chksum, updby, cflag and opd are never written, and val, rsn and p_gst
            /// depend on CheckARPDFlag(flag). Several strings appear only when non-empty, while
            /// nt_dt and idt need CheckDate.
            /// </summary>
            public class Nt
            {
                public string flag { get; set; }
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                        return false;
                    else
                        return true;
                }
                public string chksum { get; set; }
                /// <summary>
                /// Unlike B2b.Inv, chksum in a note is never written back, even when non-empty,
                /// though it is still filled when reading.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public string ntty { get; set; }
                public bool ShouldSerializentty()
                {
                    if (string.IsNullOrEmpty(ntty))
                        return false;
                    else
                        return true;
                }
                public string nt_num { get; set; }
                public bool ShouldSerializent_num()
                {
                    if (string.IsNullOrEmpty(nt_num))
                        return false;
                    else
                        return true;
                }
                public System.DateTime nt_dt { get; set; }
                public bool ShouldSerializent_dt()
                {
                    return EvviTo.API.APITools.CheckDate(nt_dt);
                }
                public double val { get; set; }
                /// <summary>
                /// val here follows CheckARPDFlag(flag), not CheckDFlag as in B2bur or ImpG, so the
                /// same flag value can keep a note's val while dropping an invoice's.
                /// </summary>
                public bool ShouldSerializeval()
                {
                    return EvviTo.API.APITools.CheckARPDFlag(flag);
                }
                public string rsn { get; set; }
                public bool ShouldSerializersn()
                {
                    // This is the negated form of the B2b rule. An empty rsn or a failing
                    // CheckARPDFlag(flag) suppresses the key; only a non-empty rsn with a passing
                    // check is written.
                    if (string.IsNullOrEmpty(rsn) || !EvviTo.API.APITools.CheckARPDFlag(flag))
                        return false;

                    return true;
                }
                public string p_gst { get; set; }
                public bool ShouldSerializep_gst()
                {
                    // Same rule as rsn, so p_gst and rsn appear or vanish together whenever both
                    // are non-empty.
                    if (string.IsNullOrEmpty(p_gst) || !EvviTo.API.APITools.CheckARPDFlag(flag))
                        return false;

                    return true;
                }
                public double diff_percent { get; set; }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                        return false;
                    else
                        return true;
                }
                public System.DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return EvviTo.API.APITools.CheckDate(idt);
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                        return false;
                    else
                        return true;
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    if (string.IsNullOrEmpty(rchrg))
                        return false;

                    return true;
                }

                public string aspd { get; set; }
                public string atyp { get; set; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    if (string.IsNullOrEmpty(inv_typ))
                        return false;

                    return true;
                }
                public string d_flag { get; set; }
                /// <summary>
                /// d_flag is a separate string from flag and feeds none of the APITools checks. It
                /// is written whenever non-empty.
                /// </summary>
                public bool ShouldSerialized_flag()
                {
                    if (string.IsNullOrEmpty(d_flag))
                        return false;

                    return true;
                }
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                public string cfs { get; set; }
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
                /// <summary>
                /// srctyp, irn and irngendate are unconditional, as in B2b.Inv, and irngendate
                /// skips the CheckDate filter that idt and nt_dt pass through.
                /// </summary>
                public string srctyp { get; set; }
                public string irn { get; set; }
                public System.DateTime irngendate { get; set; }
                public List<Itm3> itms { get; set; }
                /// <summary>
                /// Only a null check applies; flag is not consulted for a note's items.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    if (itms != null)
                        return true;

                    return false;
                }

                /// <summary>
                /// ItmDet3 and Itc3 are declared beside Itm3 inside Nt rather than within it, so
                /// they are referenced as Cdn.Nt.ItmDet3 and Cdn.Nt.Itc3. Their amount rules match
                /// B2b's.
                /// </summary>
                public class Itm3
                {
                    public int num { get; set; }
                    public ItmDet3 itm_det { get; set; }
                    public Itc3 itc { get; set; }
                }

                public class ItmDet3
                {
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public bool ShouldSerializeiamt()
                    {
                        // iamt depends on camt and samt, and camt and samt depend on iamt below.
                        // Assigning only one side before serializing leaves the other side judged
                        // on stale values.
                        return EvviTo.API.APITools.CheckCgstSgstForIgst(camt, samt);
                    }
                    public double camt { get; set; }
                    public bool ShouldSerializecamt()
                    {
                        return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double samt { get; set; }
                    public bool ShouldSerializesamt()
                    {
                        return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double csamt { get; set; }
                }

                public class Itc3
                {
                    public string elg { get; set; }
                    public double tx_i { get; set; }
                    public bool ShouldSerializetx_i()
                    {
                        return EvviTo.API.APITools.CheckCgstSgstForIgst(tx_c, tx_s);
                    }
                    public double tx_s { get; set; }
                    public bool ShouldSerializetx_s()
                    {
                        return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                    }
                    public double tx_c { get; set; }
                    public bool ShouldSerializetx_c()
                    {
                        return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                    }
                    public double tx_cs { get; set; }
                }
            }
        }

        /// <summary>
        /// Unlike Cdn, Cdna suppresses its own cfs. Its notes carry no flag, so no field here is
        /// gated by CheckDFlag or CheckARPDFlag; the only tests are never-write, non-empty,
        /// non-null and CheckDate.
        /// </summary>
        public class Cdna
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
            public string cfs3b { get; set; }
            public string dtcancel { get; set; }
            public string fldtr1 { get; set; }
            public string flprdr1 { get; set; }

            public List<Nt> nt { get; set; }

            /// <summary>
            /// The note's original references, ont_num and ont_dt, plus p_gst and val, have no
            /// condition and are always written.
            /// </summary>
            public class Nt
            {
                public string chksum { get; set; }
                public bool ShouldSerializechksum()
                {
                    return false;
                }
                public System.DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return EvviTo.API.APITools.CheckDate(idt);
                }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                        return false;
                    else
                        return true;
                }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                        return false;
                    else
                        return true;
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    if (string.IsNullOrEmpty(rchrg))
                        return false;

                    return true;
                }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    if (string.IsNullOrEmpty(inv_typ))
                        return false;

                    return true;
                }
                public string d_flag { get; set; }
                public bool ShouldSerialized_flag()
                {
                    if (string.IsNullOrEmpty(d_flag))
                        return false;

                    return true;
                }
                public double val { get; set; }
                public System.DateTime nt_dt { get; set; }
                public bool ShouldSerializent_dt()
                {
                    return EvviTo.API.APITools.CheckDate(nt_dt);
                }
                public string nt_num { get; set; }
                public bool ShouldSerializent_num()
                {
                    if (string.IsNullOrEmpty(nt_num))
                        return false;
                    else
                        return true;
                }
                /// <summary>
                /// ont_dt is always written, including DateTime.MinValue when unset, while nt_dt
                /// and idt are filtered by CheckDate.
                /// </summary>
                public System.DateTime ont_dt { get; set; }
                public string ont_num { get; set; }
                public string p_gst { get; set; }
                public string ntty { get; set; }
                public bool ShouldSerializentty()
                {
                    if (string.IsNullOrEmpty(ntty))
                        return false;
                    else
                        return true;
                }
                public double diff_percent { get; set; }
                public string aspd { get; set; }
                public string atyp { get; set; }

                public List<Itm3> itms { get; set; }
                /// <summary>
                /// A null itms omits the key and an empty list writes []; there is no flag check.
                /// </summary>
                public bool ShouldSerializeitms()
                {
                    if (itms != null)
                        return true;

                    return false;
                }

                /// <summary>
                /// Amended note items carry num and itm_det only, with no itc block.
                /// </summary>
                public class Itm3
                {
                    public int num { get; set; }
                    public ItmDet3 itm_det { get; set; }
                }
                public class ItmDet3
                {
                    public double rt { get; set; }
                    public double txval { get; set; }
                    public double iamt { get; set; }
                    public bool ShouldSerializeiamt()
                    {
                        return EvviTo.API.APITools.CheckCgstSgstForIgst(camt, samt);
                    }
                    public double camt { get; set; }
                    public bool ShouldSerializecamt()
                    {
                        return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double samt { get; set; }
                    public bool ShouldSerializesamt()
                    {
                        return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                    }
                    public double csamt { get; set; }
                }
            }
        }

        /// <summary>
        /// Single object rather than a list. chksum is never written, and inter and intra are
        /// omitted when null, so sending only one of them leaves the other key out instead of
        /// writing null.
        /// </summary>
        public class NilSupply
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
                return false;
            }

            public Inter inter { get; set; }
            public bool ShouldSerializeinter()
            {
                if (inter != null)
                    return true;

                return false;
            }
            public Intra intra { get; set; }
            public bool ShouldSerializeintra()
            {
                if (intra != null)
                    return true;

                return false;
            }

            /// <summary>
            /// Intra and Inter have identical fields yet are distinct types. Each double is always
            /// written, as 0 when unset.
            /// </summary>
            public class Intra
            {
                public double cpddr { get; set; }
                public double exptdsply { get; set; }
                public double ngsply { get; set; }
                public double nilsply { get; set; }
            }

            public class Inter
            {
                public double cpddr { get; set; }
                public double exptdsply { get; set; }
                public double ngsply { get; set; }
                public double nilsply { get; set; }
            }
        }

        /// <summary>
        /// Record keyed by pos and sply_ty, both written only when non-empty. chksum and itms also
        /// need CheckDFlag(flag).
        /// </summary>
        public class Txi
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
                if (!string.IsNullOrEmpty(chksum) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string pos { get; set; }
            public bool ShouldSerializepos()
            {
                if (string.IsNullOrEmpty(pos))
                    return false;
                else
                    return true;
            }
            public string sply_ty { get; set; }
            public bool ShouldSerializesply_ty()
            {
                if (string.IsNullOrEmpty(sply_ty))
                    return false;
                else
                    return true;
            }
            public List<Itm6> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                // Example: itms with one entry and a flag that fails CheckDFlag writes the record
                // without items; a null itms is omitted whatever the flag.
                if (itms != null && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }

            /// <summary>
            /// Item amounts have no conditions and are always written, with no mutual rule between
            /// iamt, camt and samt here.
            /// </summary>
            public class Itm6
            {
                public double num { get; set; }
                public double rt { get; set; }
                public double adamt { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Applies the same rules as Txi, item for item, with its items in Itm7. A change to one
        /// class's conditions does not affect the other.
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
                if (!string.IsNullOrEmpty(chksum) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string pos { get; set; }
            public bool ShouldSerializepos()
            {
                if (string.IsNullOrEmpty(pos))
                    return false;
                else
                    return true;
            }
            public string sply_ty { get; set; }
            public bool ShouldSerializesply_ty()
            {
                if (string.IsNullOrEmpty(sply_ty))
                    return false;
                else
                    return true;
            }

            public List<Itm7> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                if (itms != null && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }

            /// <summary>
            /// Every amount is written unconditionally, 0 when unset, unlike the item details that
            /// filter iamt, camt and samt against each other.
            /// </summary>
            public class Itm7
            {
                public int num { get; set; }
                public double rt { get; set; }
                public double adamt { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Here chksum depends only on being non-empty, with no flag check. This differs from the
        /// chksum rule in Txi, Txpd or B2b.Inv.
        /// </summary>
        public class Hsnsum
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

            public List<Det> det { get; set; }
            /// <summary>
            /// Only a null check applies to det. An empty list is written as [], and its elements
            /// carry no conditions.
            /// </summary>
            public bool ShouldSerializedet()
            {
                if (det != null)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Summary line with no conditions: desc and uqc are written as null when unset, and
            /// numeric fields as 0.
            /// </summary>
            public class Det
            {
                public int num { get; set; }
                public string hsn_sc { get; set; }
                public string desc { get; set; }
                public string uqc { get; set; }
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
        /// Each rule block is a separate RuleTaxes object, written only when set, so a payload can
        /// carry any subset of them. chksum here needs only to be non-empty.
        /// </summary>
        public class ItcRvsl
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
            public RuleTaxes rule2_2 { get; set; }
            public bool ShouldSerializerule2_2()
            {
                if (rule2_2 != null)
                    return true;
                else
                    return false;
            }

            public RuleTaxes rule7_1_m { get; set; }
            public bool ShouldSerializerule7_1_m()
            {
                if (rule7_1_m != null)
                    return true;
                else
                    return false;
            }

            public RuleTaxes rule8_1_h { get; set; }
            public bool ShouldSerializerule8_1_h()
            {
                if (rule8_1_h != null)
                    return true;
                else
                    return false;
            }

            public RuleTaxes rule7_2_a { get; set; }
            public bool ShouldSerializerule7_2_a()
            {
                if (rule7_2_a != null)
                    return true;
                else
                    return false;
            }

            public RuleTaxes rule7_2_b { get; set; }
            public bool ShouldSerializerule7_2_b()
            {
                if (rule7_2_b != null)
                    return true;
                else
                    return false;
            }

            public RuleTaxes revitc { get; set; }
            public bool ShouldSerializerevitc()
            {
                if (revitc != null)
                    return true;
                else
                    return false;
            }

            public RuleTaxes other { get; set; }
            public bool ShouldSerializeother()
            {
                if (other != null)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Same mutual rule as the item details: iamt asks CheckCgstSgstForIgst(camt, samt),
            /// and camt and samt each ask CheckIgstForSgstCgst(iamt). csamt is always written.
            /// </summary>
            public class RuleTaxes
            {
                public double iamt { get; set; }
                public bool ShouldSerializeiamt()
                {
                    return EvviTo.API.APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }
        }

        /// <summary>
        /// Flat note record. chksum, rtin, ntty, rsn, p_gst, inum and itms each need
        /// CheckDFlag(flag) together with their own non-empty or non-null test, while nt_num,
        /// nt_dt, inv_typ and idt ignore flag.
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
                if (!string.IsNullOrEmpty(chksum) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string rtin { get; set; }
            public bool ShouldSerializertin()
            {
                // rtin is dropped whenever CheckDFlag(flag) fails, even if set, so a record
                // failing the flag check is written without this identifier.
                if (!string.IsNullOrEmpty(rtin) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string ntty { get; set; }
            public bool ShouldSerializentty()
            {
                if (!string.IsNullOrEmpty(ntty) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string nt_num { get; set; }
            public bool ShouldSerializent_num()
            {
                if (string.IsNullOrEmpty(nt_num))
                    return false;
                else
                    return true;
            }
            public System.DateTime nt_dt { get; set; }
            public bool ShouldSerializent_dt()
            {
                return EvviTo.API.APITools.CheckDate(nt_dt);
            }
            /// <summary>
            /// val has no condition here and is always written, unlike Cdn.Nt.val, which follows
            /// CheckARPDFlag.
            /// </summary>
            public double val { get; set; }
            public string inv_typ { get; set; }
            public bool ShouldSerializeinv_typ()
            {
                if (string.IsNullOrEmpty(inv_typ))
                    return false;

                return true;
            }
            public string rsn { get; set; }
            public bool ShouldSerializersn()
            {
                if (!string.IsNullOrEmpty(rsn) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string p_gst { get; set; }
            public bool ShouldSerializep_gst()
            {
                if (!string.IsNullOrEmpty(p_gst) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public string inum { get; set; }
            public bool ShouldSerializeinum()
            {
                // Unlike the other inum fields in this file, this one also needs CheckDFlag(flag).
                // A non-empty inum can therefore still be omitted.
                if (!string.IsNullOrEmpty(inum) && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }
            public System.DateTime idt { get; set; }
            public bool ShouldSerializeidt()
            {
                return EvviTo.API.APITools.CheckDate(idt);
            }

            public List<Itm8> itms { get; set; }
            public bool ShouldSerializeitms()
            {
                if (itms != null && EvviTo.API.APITools.CheckDFlag(flag))
                    return true;

                return false;
            }

            /// <summary>
            /// Itm8, ItmDet4 and Itc4 are declared side by side inside Cdnur. ItmDet4 and Itc4 keep
            /// the same cross-dependent amount rules as B2b's item classes.
            /// </summary>
            public class Itm8
            {
                public int num { get; set; }
                public ItmDet4 itm_det { get; set; }
                public Itc4 itc { get; set; }
            }

            public class ItmDet4
            {
                public double rt { get; set; }
                public double txval { get; set; }
                public double iamt { get; set; }
                public bool ShouldSerializeiamt()
                {
                    return EvviTo.API.APITools.CheckCgstSgstForIgst(camt, samt);
                }
                public double camt { get; set; }
                public bool ShouldSerializecamt()
                {
                    return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                }
                public double samt { get; set; }
                public bool ShouldSerializesamt()
                {
                    return EvviTo.API.APITools.CheckIgstForSgstCgst(iamt);
                }
                public double csamt { get; set; }
            }

            public class Itc4
            {
                public string elg { get; set; }
                public double tx_i { get; set; }
                public bool ShouldSerializetx_i()
                {
                    return EvviTo.API.APITools.CheckCgstSgstForIgst(tx_c, tx_s);
                }
                public double tx_s { get; set; }
                public bool ShouldSerializetx_s()
                {
                    return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                }
                public double tx_c { get; set; }
                public bool ShouldSerializetx_c()
                {
                    return EvviTo.API.APITools.CheckIgstForSgstCgst(tx_i);
                }
                public double tx_cs { get; set; }
            }
        }

        /// <summary>
        /// Counterparty entry whose cfs is never written. doclist has no null guard, so an unset
        /// list is written as null under default settings.
        /// </summary>
        public class Isd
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

            public List<DocList> doclist { get; set; }

            /// <summary>
            /// Document record with no ShouldSerialize methods, so every field, chksum and docdt
            /// included, is written as is, and docdt at its default when unset.
            /// </summary>
            public class DocList
            {
                public double camt { get; set; }
                public string chksum { get; set; }
                public double cess { get; set; }
                public System.DateTime docdt { get; set; }
                public string docnum { get; set; }
                public double iamt { get; set; }
                public string isd_docty { get; set; }
                public string itc_elg { get; set; }
                public double samt { get; set; }
                public string aspd { get; set; }
                public string atyp { get; set; }
            }
        }

        /// <summary>
        /// Same layout as Isd. Its cfs is likewise suppressed and its doclist has no null guard.
        /// </summary>
        public class Isda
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

            public List<DocList> doclist { get; set; }

            /// <summary>
            /// Adds odocnum and odocdt to Isd's document fields. All are unconditional, so both
            /// dates are written even at their default value.
            /// </summary>
            public class DocList
            {
                public double camt { get; set; }
                public string chksum { get; set; }
                public double cess { get; set; }
                public System.DateTime odocdt { get; set; }
                public string odocnum { get; set; }
                public System.DateTime docdt { get; set; }
                public string docnum { get; set; }
                public double iamt { get; set; }
                public string isd_docty { get; set; }
                public string itc_elg { get; set; }
                public double samt { get; set; }
                public string aspd { get; set; }
                public string atyp { get; set; }
            }
        }

        /// <summary>
        /// Apart from the suppressed error fields, every property is written unconditionally,
        /// amounts as 0 when unset.
        /// </summary>
        public class TDSDetail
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

            public string gstin_ded { get; set; }
            public double amt_ded { get; set; }
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
        }

        /// <summary>
        /// Same as TDSDetail, plus the o-prefixed fields, all unconditional. omonth is a plain
        /// string, written as null when unset.
        /// </summary>
        public class TDSADetail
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

            public string ogstin_ded { get; set; }
            public string omonth { get; set; }
            public double oamt_ded { get; set; }
            public string gstin_ded { get; set; }
            public double amt_ded { get; set; }
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
        }

        /// <summary>
        /// Here chksum is written unconditionally, unlike most records above that pair it with a
        /// non-empty or flag check.
        /// </summary>
        public class TCSDetails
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
            public string etin { get; set; }
            public string m_id { get; set; }
            public double sup_val { get; set; }
            public double tx_val { get; set; }
            public double irt { get; set; }
            public double iamt { get; set; }
            public double crt { get; set; }
            public double camt { get; set; }
            public double srt { get; set; }
            public double samt { get; set; }
            public double csrt { get; set; }
            public double csamt { get; set; }
        }

        /// <summary>
        /// Same counterparty layout as B2b, but without error-free flag logic: the invoice has no
        /// flag, and item amounts have no cross-dependent rules.
        /// </summary>
        public class ECOM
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
            public string cfs3b { get; set; }
            public string dtcancel { get; set; }
            public string fldtr1 { get; set; }
            public string flprdr1 { get; set; }
            public List<Inv> inv { get; set; }

            /// <summary>
            /// chksum and val are written unconditionally. inum, pos, rchrg and inv_typ only when
            /// non-empty, and idt only when CheckDate accepts it.
            /// </summary>
            public class Inv
            {
                public string chksum { get; set; }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                        return false;
                    else
                        return true;
                }
                public System.DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return EvviTo.API.APITools.CheckDate(idt);
                }
                public double val { get; set; }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                        return false;
                    else
                        return true;
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    if (string.IsNullOrEmpty(rchrg))
                        return false;
                    else
                        return true;
                }
                public string aspd { get; set; }
                public string atyp { get; set; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    if (string.IsNullOrEmpty(inv_typ))
                        return false;
                    else
                        return true;
                }
                public List<Itm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    if (itms != null)
                        return true;

                    return false;
                }
                public class Itm
                {
                    public int num { get; set; }
                    public ItmDet itm_det { get; set; }

                    /// <summary>
                    /// Unlike B2b's ItmDet, all four amounts here are always written, so zeros for
                    /// unused amounts do appear in the output.
                    /// </summary>
                    public class ItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public double camt { get; set; }
                        public double samt { get; set; }
                        public double csamt { get; set; }
                    }
                }
            }
        }

        /// <summary>
        /// Same layout as ECOM, with the invoice adding oinum and oidt.
        /// </summary>
        public class ECOMA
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
            public string cfs3b { get; set; }
            public string dtcancel { get; set; }
            public string fldtr1 { get; set; }
            public string flprdr1 { get; set; }
            public List<Inv> inv { get; set; }

            public class Inv
            {
                public string chksum { get; set; }
                public string inum { get; set; }
                public bool ShouldSerializeinum()
                {
                    if (string.IsNullOrEmpty(inum))
                        return false;
                    else
                        return true;
                }
                public System.DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return EvviTo.API.APITools.CheckDate(idt);
                }
                public double val { get; set; }
                public string pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                        return false;
                    else
                        return true;
                }
                public string oinum { get; set; }
                public bool ShouldSerializeoinum()
                {
                    if (string.IsNullOrEmpty(oinum))
                        return false;
                    else
                        return true;
                }
                public System.DateTime oidt { get; set; }
                /// <summary>
                /// Unlike B2ba.Inv.oidt, this oidt is filtered by CheckDate, so an unset original
                /// date can be left out here while the B2ba one is always written.
                /// </summary>
                public bool ShouldSerializeoidt()
                {
                    return EvviTo.API.APITools.CheckDate(oidt);
                }
                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                {
                    if (string.IsNullOrEmpty(rchrg))
                        return false;
                    else
                        return true;
                }
                public string aspd { get; set; }
                public string atyp { get; set; }
                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                {
                    if (string.IsNullOrEmpty(inv_typ))
                        return false;
                    else
                        return true;
                }
                public List<Itm> itms { get; set; }
                public bool ShouldSerializeitms()
                {
                    if (itms != null)
                        return true;

                    return false;
                }
                public class Itm
                {
                    public int num { get; set; }
                    public ItmDet itm_det { get; set; }

                    /// <summary>
                    /// As in ECOM, every amount is written unconditionally, with no mutual checks
                    /// between iamt, camt and samt.
                    /// </summary>
                    public class ItmDet
                    {
                        public double rt { get; set; }
                        public double txval { get; set; }
                        public double iamt { get; set; }
                        public double camt { get; set; }
                        public double samt { get; set; }
                        public double csamt { get; set; }
                    }
                }
            }
        }
    }
}
