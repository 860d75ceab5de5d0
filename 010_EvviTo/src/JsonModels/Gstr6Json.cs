/*
 * Defines an object tree that Newtonsoft.Json writes to, and reads back from, a JSON payload. The
 * root holds identifiers plus record groups (b2b, cdn, b2ba, cdna as lists; isd, isda as single
 * objects), Itcdetails and latefee, each nested down to item or document rows with Double amounts.
 * Which keys appear on output is decided per property at serialization time:
 * NullValueHandling.Ignore drops null sections, and Json.NET calls ShouldSerialize{PropertyName}
 * methods by naming convention. Those methods are not used when reading, so suppressed fields can
 * still be filled from a response. Some checks read other fields or call APITools, so each object
 * should be fully populated before serializing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using EvviTo.API;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Root object of the payload. gstin is always written, while every section below it can be
    /// left out of the output, either because it is null or because its own ShouldSerialize method
    /// says so.
    /// </summary>
    public class Gstr6Json
    {
        /// <summary>
        /// Has no ShouldSerialize method and no attribute, so it is written on every serialization;
        /// if it is unset, it is written as null unless the serializer settings drop nulls.
        /// </summary>
        public string gstin { get; set; }
        public String fp { get; set; }
        /// <summary>
        /// Json.NET finds this method because its name is ShouldSerialize followed by the property
        /// name, and omits fp when it returns false. Both null and an empty string fail the test,
        /// so fp only appears when it holds at least one character.
        /// </summary>
        public bool ShouldSerializefp()
        {
            if (string.IsNullOrEmpty(fp))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The Obsolete attribute only makes the compiler warn where gt is used in code. Json.NET
        /// still reads gt from input, and the method below still decides whether gt is written.
        /// </summary>
        [Obsolete]
        public Double gt { get; set; }
        /// <summary>
        /// Writes gt only when it is strictly greater than zero. An unset Double is 0, so an
        /// untouched gt is dropped; -3 and NaN also compare false and are dropped, while 12.5 is
        /// written.
        /// </summary>
        public bool ShouldSerializegt()
        {
            if (gt > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// NullValueHandling.Ignore leaves the b2b key out when the list is null. An empty but
        /// non-null list is still written, as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2b> b2b { get; set; }

        /// <summary>
        /// Same null-dropping as b2b; each Cdn entry groups its notes under one ctin.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdn> cdn { get; set; }

        /// <summary>
        /// isd is a single object rather than a list; it is dropped when null, and its own two
        /// lists are dropped again when they are null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Isd isd { get; set; }

        /// <summary>
        /// b2ba uses the B2ba shape, whose invoices carry oinum, oidt and ostin besides the fields
        /// B2b invoices have.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2ba> b2ba { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdna> cdna { get; set; }

        /// <summary>
        /// isda is a single Isda object, written only when non-null; it has the same two-list
        /// layout as isd, but uses different row types.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Isda isda { get; set; }

        /// <summary>
        /// The property is spelled Itcdetails with a capital I, and that spelling is the key that
        /// is written. When reading, Json.NET falls back to case-insensitive matching, so an input
        /// key spelled itcdetails also fills it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ItcDetails Itcdetails { get; set; }

        /// <summary>
        /// latefee is dropped only when it is null; once it is present, most of its own fields are
        /// written without conditions.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Latefee latefee { get; set; }

        /// <summary>
        /// One entry per ctin, holding invoice rows in inv. error_msg, error_cd and cfs can be
        /// filled when a response is deserialized, but their ShouldSerialize methods always return
        /// false, so none of the three is ever written back.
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
            /// ctin and inv have no conditions and are always written. A null inv is therefore
            /// written as null, unless the serializer settings drop nulls.
            /// </summary>
            public String ctin { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }

            public List<Inv> inv { get; set; }



            /// <summary>
            /// Invoice row. flag and chksum are written only when they are non-empty, and idt
            /// depends on APITools.CheckDate. updby, tabname, editable and opd are never written,
            /// while inum, pos and val are written unconditionally.
            /// </summary>
            public class Inv
            {
                public string flag { get; set; }
                /// <summary>
                /// For example, a flag of null or an empty string is omitted, while any non-empty
                /// flag string is written exactly as stored.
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
                /// chksum follows the same rule as flag: it is omitted when null or empty, and
                /// written otherwise.
                /// </summary>
                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// inum and pos have no ShouldSerialize method, so they are written even when null;
                /// this differs from Nt, where pos is gated.
                /// </summary>
                public String inum { get; set; }

                public String pos { get; set; }

                /// <summary>
                /// idt is a non-nullable DateTime, so an unset value holds DateTime.MinValue rather
                /// than null. Whether it is written rests entirely on APITools.CheckDate(idt),
                /// which is evaluated each time the object is serialized.
                /// </summary>
                public DateTime idt { get; set; }
                
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(this.idt);
                }

                /// <summary>
                /// val is always written, as 0 when it was never assigned.
                /// </summary>
                public Double val { get; set; }

                /// <summary>
                /// updby, tabname, editable and opd below can be read into this object from JSON,
                /// but each of their ShouldSerialize methods returns false, so all four are always
                /// left out of the output.
                /// </summary>
                public String updby { get; set; }

                public bool ShouldSerializeupdby()
                {
                    return false;
                }

                public String tabname { get; set; }

                public bool ShouldSerializetabname()
                {
                    return false;
                }

                public String editable { get; set; }

                public bool ShouldSerializeeditable()
                {
                    return false;
                }

                public String opd { get; set; }

                public bool ShouldSerializeopd()
                {
                    return false;
                }

                /// <summary>
                /// itms has no condition, so a row whose itms is null is written with a null value.
                /// </summary>
                public List<Itm> itms { get; set; }


                /// <summary>
                /// One item line of an invoice. num is an int and is written as 0 when it was never
                /// assigned.
                /// </summary>
                public class Itm
                {
                    public int num { get; set; }

                    public ItmDet itm_det { get; set; }

                    /// <summary>
                    /// Amount detail of one item. txval, rt and csamt are always written. Whether
                    /// iamt, or the camt and samt pair, appears is decided by two APITools checks,
                    /// and each check reads the other fields' current values.
                    /// </summary>
                    public class ItmDet
                    {
                        public Double txval { get; set; }

                        public Double rt { get; set; }

                        public Double iamt { get; set; }

                        /// <summary>
                        /// Decides whether iamt is written from camt and samt, not from iamt
                        /// itself. For camt = 9 and samt = 9, iamt appears only if
                        /// CheckCgstSgstForIgst(9, 9) returns true. Setting camt or samt after this
                        /// decision has been made changes whether iamt appears, so all three should
                        /// be final before serializing.
                        /// </summary>
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }

                        public Double camt { get; set; }

                        /// <summary>
                        /// camt and samt share the same check on iamt, so they are always written
                        /// together or omitted together; they cannot be split.
                        /// </summary>
                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        public Double samt { get; set; }

                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        /// <summary>
                        /// csamt has no check and is written in every case, as 0 when unset.
                        /// </summary>
                        public Double csamt { get; set; }

                    }
                }
            }
        }
        /// <summary>
        /// Groups notes by ctin. Unlike B2b, B2ba and Cdna, it has no cfs member, and its error_msg
        /// and error_cd are never serialized.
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

            public String ctin { get; set; }

            public List<Nt> nt { get; set; }



            /// <summary>
            /// Note row. pos is written only when non-empty. inum, idt, rsn, updby, tabname,
            /// editable, opd and d_flag are never written, although all of them can be filled when
            /// deserializing.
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

                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return true;
                }
                /// <summary>
                /// ntty and nt_num have no conditions and are written even when null.
                /// </summary>
                public String ntty { get; set; }
                public String nt_num { get; set; }

                /// <summary>
                /// Like idt in Inv, nt_dt defaults to DateTime.MinValue; it is written only when
                /// APITools.CheckDate(nt_dt) returns true.
                /// </summary>
                public DateTime nt_dt { get; set; }

                public bool ShouldSerializent_dt()
                {
                    return APITools.CheckDate(this.nt_dt);
                }

                public String updby { get; set; }

                public bool ShouldSerializeupdby()
                {
                    return false;
                }

                public String tabname { get; set; }

                public bool ShouldSerializetabname()
                {
                    return false;
                }

                /// <summary>
                /// pos is conditional here, while in Inv and Inv2 it is written unconditionally, so
                /// an empty pos produces no key for notes.
                /// </summary>
                public String pos { get; set; }

                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    return true;
                }

                /// <summary>
                /// inum and idt are suppressed unconditionally here. In Inv, by contrast, inum is
                /// always written and idt goes through CheckDate.
                /// </summary>
                public String inum { get; set; }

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
                /// val has no check and is written as 0 when unset.
                /// </summary>
                public Double val { get; set; }

                public String editable { get; set; }

                public bool ShouldSerializeeditable()
                {
                    return false;
                }

                /// <summary>
                /// rsn is never written from this class, whereas Nt2 writes rsn when it is
                /// non-empty.
                /// </summary>
                public String rsn { get; set; }

                public bool ShouldSerializersn()
                {
                    return false;
                }

                public String opd { get; set; }

                public bool ShouldSerializeopd()
                {
                    return false;
                }

                public String d_flag { get; set; }
                public bool ShouldSerialized_flag()
                {
                    return false;
                }

                /// <summary>
                /// Item lines of the note, using the Itm2 and ItmDet2 pair.
                /// </summary>
                public List<Itm2> itms { get; set; }


                public class Itm2
                {
                    public int num { get; set; }

                    public ItmDet2 itm_det { get; set; }

                    /// <summary>
                    /// Holds the same fields as ItmDet and applies the same rules: iamt depends on
                    /// camt and samt, while camt and samt depend on iamt.
                    /// </summary>
                    public class ItmDet2
                    {
                        public Double rt { get; set; }

                        public Double txval { get; set; }

                        public Double iamt { get; set; }

                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }

                        public Double camt { get; set; }

                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        public Double samt { get; set; }

                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        public Double csamt { get; set; }

                    }
                }
            }
        }

        /// <summary>
        /// Holds eligible and ineligible document lists; either list is dropped from the output
        /// when null. Its error_msg and error_cd are never written.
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

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Elglst> elglst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Inelglst> inelglst { get; set; }



            /// <summary>
            /// typ, cpty and statecd are each written only when non-empty. doclst has no condition
            /// and is written even when null.
            /// </summary>
            public class Elglst
            {
                public String typ { get; set; }

                public bool ShouldSerializetyp()
                {
                    if (string.IsNullOrEmpty(typ))
                    {
                        return false;
                    }
                    return true;
                }

                public String cpty { get; set; }

                public bool ShouldSerializecpty()
                {
                    if (string.IsNullOrEmpty(cpty))
                    {
                        return false;
                    }
                    return true;
                }

                public String statecd { get; set; }

                public bool ShouldSerializestatecd()
                {
                    if (string.IsNullOrEmpty(statecd))
                    {
                        return false;
                    }
                    return true;
                }

                public List<Doclst> doclst { get; set; }


                /// <summary>
                /// Dates in this class are strings, not DateTime values, so they are filtered only
                /// by emptiness rather than by APITools.CheckDate. A non-empty date string is
                /// written exactly as stored, with no format check here.
                /// </summary>
                public class Doclst
                {

                    public String crddt { get; set; }

                    /// <summary>
                    /// Uses a negated test, but the result is the same as in the other checks: true
                    /// only for a non-empty string.
                    /// </summary>
                    public bool ShouldSerializecrddt()
                    {
                        if (!string.IsNullOrEmpty(crddt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String isd_docty { get; set; }

                    public bool ShouldSerializeisd_docty()
                    {
                        if (string.IsNullOrEmpty(isd_docty))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String docnum { get; set; }

                    public bool ShouldSerializedocnum()
                    {
                        if (string.IsNullOrEmpty(docnum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String docdt { get; set; }

                    public bool ShouldSerializedocdt()
                    {
                        if (string.IsNullOrEmpty(docdt))
                        {
                            return false;
                        }
                        return true;
                    }

                    /// <summary>
                    /// The eight amount fields have no conditions and are always written, as 0 when
                    /// unset, so this class has no way to mark an amount as absent.
                    /// </summary>
                    public Double iamti { get; set; }

                    public Double iamts { get; set; }

                    public Double iamtc { get; set; }

                    public Double samts { get; set; }

                    public Double samti { get; set; }

                    public Double camtc { get; set; }

                    public Double camti { get; set; }

                    public Double csamt { get; set; }

                    /// <summary>
                    /// crdnum, flag and chksum below are each written only when they hold a
                    /// non-empty string.
                    /// </summary>
                    public String crdnum { get; set; }

                    public bool ShouldSerializecrdnum()
                    {
                        if (string.IsNullOrEmpty(crdnum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String flag { get; set; }

                    public bool ShouldSerializeflag()
                    {
                        if (string.IsNullOrEmpty(flag))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String chksum { get; set; }

                    public bool ShouldSerializechksum()
                    {
                        if (string.IsNullOrEmpty(chksum))
                        {
                            return false;
                        }
                        return true;
                    }

                }

            }

            /// <summary>
            /// Same fields and per-field rules as Elglst, with a Doclst2 list in place of Doclst.
            /// </summary>
            public class Inelglst
            {
                public String typ { get; set; }

                public bool ShouldSerializetyp()
                {
                    if (string.IsNullOrEmpty(typ))
                    {
                        return false;
                    }
                    return true;
                }

                public String cpty { get; set; }

                public bool ShouldSerializecpty()
                {
                    if (string.IsNullOrEmpty(cpty))
                    {
                        return false;
                    }
                    return true;
                }

                public String statecd { get; set; }

                public bool ShouldSerializestatecd()
                {
                    if (string.IsNullOrEmpty(statecd))
                    {
                        return false;
                    }
                    return true;
                }

                public List<Doclst2> doclst { get; set; }


                /// <summary>
                /// Mirrors Doclst field for field. Its date, type and number checks are written
                /// with a negated test, but they give the same results as those in Doclst.
                /// </summary>
                public class Doclst2
                {

                    public String crddt { get; set; }

                    public bool ShouldSerializecrddt()
                    {
                        if (!string.IsNullOrEmpty(crddt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String isd_docty { get; set; }

                    public bool ShouldSerializeisd_docty()
                    {
                        if (!string.IsNullOrEmpty(isd_docty))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String docnum { get; set; }

                    public bool ShouldSerializedocnum()
                    {
                        if (!string.IsNullOrEmpty(docnum))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String docdt { get; set; }

                    public bool ShouldSerializedocdt()
                    {
                        if (!string.IsNullOrEmpty(docdt))
                        {
                            return true;
                        }
                        return false;
                    }

                    /// <summary>
                    /// As in Doclst, all eight amounts are written unconditionally, as 0 when
                    /// unset.
                    /// </summary>
                    public Double iamti { get; set; }

                    public Double iamts { get; set; }

                    public Double iamtc { get; set; }

                    public Double samts { get; set; }

                    public Double samti { get; set; }

                    public Double camtc { get; set; }

                    public Double camti { get; set; }

                    public Double csamt { get; set; }

                    /// <summary>
                    /// crdnum, chksum and flag are each dropped when null or empty.
                    /// </summary>
                    public String crdnum { get; set; }

                    public bool ShouldSerializecrdnum()
                    {
                        if (string.IsNullOrEmpty(crdnum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String chksum { get; set; }

                    public bool ShouldSerializechksum()
                    {
                        if (string.IsNullOrEmpty(chksum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String flag { get; set; }

                    public bool ShouldSerializeflag()
                    {
                        if (string.IsNullOrEmpty(flag))
                        {
                            return false;
                        }
                        return true;
                    }

                }

            }
        }

        /// <summary>
        /// Like B2b, with error_msg, error_cd and cfs never written. Its invoices add oinum, oidt
        /// and ostin alongside the B2b invoice fields.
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

            public String ctin { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }

            public List<Inv2> inv { get; set; }


            /// <summary>
            /// Differs from Inv in that tabname and editable are written when non-empty, rather
            /// than never; updby and opd stay suppressed.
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
                public string chksum { get; set; }

                public bool ShouldSerializechksum()
                {
                    if (string.IsNullOrEmpty(chksum))
                    {
                        return false;
                    }
                    return true;
                }

                public String inum { get; set; }

                public DateTime idt { get; set; }

                /// <summary>
                /// idt is gated by APITools.CheckDate in the same way as in Inv.
                /// </summary>
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(this.idt);
                }

                /// <summary>
                /// oinum has no condition, so it is written even when null.
                /// </summary>
                public String oinum { get; set; }

                /// <summary>
                /// oidt is checked independently of idt, so either date can appear in the output
                /// without the other.
                /// </summary>
                public DateTime oidt { get; set; }

                public bool ShouldSerializeoidt()
                {
                    return APITools.CheckDate(this.oidt);
                }

                /// <summary>
                /// val, pos and ostin have no conditions and are always written; a null pos or
                /// ostin is written as null unless the serializer settings drop nulls.
                /// </summary>
                public Double val { get; set; }

                public String pos { get; set; }

                public String ostin { get; set; }

                public String opd { get; set; }
                public bool ShouldSerializeopd()
                {
                    return false;
                }

                public String updby { get; set; }

                public bool ShouldSerializeupdby()
                {
                    return false;
                }

                public String tabname { get; set; }

                /// <summary>
                /// For example, a tabname of null or an empty string is omitted, while any
                /// non-empty value is written back unchanged.
                /// </summary>
                public bool ShouldSerializetabname()
                {
                    if (!string.IsNullOrEmpty(tabname))
                    {
                        return true;
                    }
                    return false;
                }

                public String editable { get; set; }

                public bool ShouldSerializeeditable()
                {
                    if (!string.IsNullOrEmpty(editable))
                    {
                        return true;
                    }
                    return false;
                }

                public List<Itm3> itms { get; set; }


                /// <summary>
                /// num is written as 0 when unset; itm_det is written even when null.
                /// </summary>
                public class Itm3
                {
                    public int num { get; set; }

                    public ItmDet3 itm_det { get; set; }

                    /// <summary>
                    /// Same rules as ItmDet: camt and samt are both written or both omitted, based
                    /// on iamt, and iamt is decided from camt and samt.
                    /// </summary>
                    public class ItmDet3
                    {
                        public Double txval { get; set; }

                        public Double rt { get; set; }

                        public Double iamt { get; set; }
                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }

                        public Double camt { get; set; }

                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        public Double samt { get; set; }

                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        public Double csamt { get; set; }

                    }
                }

            }
        }

        /// <summary>
        /// Like Cdn, but with a cfs field that, like error_msg and error_cd, is never written.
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

            public String ctin { get; set; }
            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            {
                return false;
            }

            public List<Nt2> nt { get; set; }


            /// <summary>
            /// Differs from Nt in carrying ont_num, ont_dt and ostin, and in writing rsn when it is
            /// non-empty. inum, idt, d_flag, updby, opd, tabname and editable are never written.
            /// </summary>
            public class Nt2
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
                    return true;
                }
                public String ntty { get; set; }
                public String nt_num { get; set; }

                public DateTime nt_dt { get; set; }

                /// <summary>
                /// nt_dt is written only when APITools.CheckDate passes.
                /// </summary>
                public bool ShouldSerializent_dt()
                {
                    return APITools.CheckDate(this.nt_dt);
                }

                public String pos { get; set; }
                public bool ShouldSerializepos()
                {
                    if (string.IsNullOrEmpty(pos))
                    {
                        return false;
                    }
                    return true;
                }

                public String d_flag { get; set; }
                public bool ShouldSerialized_flag()
                {
                    return false; 
                }

                /// <summary>
                /// ont_num has no condition, while ont_dt has its own CheckDate gate, so the number
                /// can be written without its date.
                /// </summary>
                public String ont_num { get; set; }

                public DateTime ont_dt { get; set; }

                public bool ShouldSerializeont_dt()
                {
                    return APITools.CheckDate(this.ont_dt);
                }

                public String inum { get; set; }

                public bool ShouldSerializeinum()
                {
                    return false;
                }
                /// <summary>
                /// ostin has no check and is written even when null.
                /// </summary>
                public String ostin { get; set; }
                public DateTime idt { get; set; }

                public bool ShouldSerializeidt()
                {
                    return false;
                }
                public String rsn { get; set; }
                /// <summary>
                /// Writes rsn only when non-empty, so a note with a null or empty rsn produces no
                /// rsn key at all.
                /// </summary>
                public bool ShouldSerializersn()
                {
                    if (string.IsNullOrEmpty(rsn))
                    {
                        return false;
                    }
                    return true;
                }
                public String updby { get; set; }
                public bool ShouldSerializeupdby()
                {
                    return false;
                }
                public String opd { get; set; }

                public bool ShouldSerializeopd()
                {
                    return false;
                }

                public String tabname { get; set; }

                public bool ShouldSerializetabname()
                {
                    return false;
                }

                public String editable { get; set; }

                public bool ShouldSerializeeditable()
                {
                    return false;
                }

                /// <summary>
                /// val is always written, as 0 when unset.
                /// </summary>
                public Double val { get; set; }

                public List<Itm4> itms { get; set; }


                public class Itm4
                {
                    public int num { get; set; }

                    public ItmDet4 itm_det { get; set; }

                    /// <summary>
                    /// Same amount rules as ItmDet. Because the checks read the current camt, samt
                    /// and iamt, the order in which they were set does not matter, only their
                    /// values at serialization time.
                    /// </summary>
                    public class ItmDet4
                    {
                        public Double rt { get; set; }

                        public Double txval { get; set; }

                        public Double iamt { get; set; }

                        public bool ShouldSerializeiamt()
                        {
                            return APITools.CheckCgstSgstForIgst(camt, samt);
                        }

                        public Double camt { get; set; }

                        public bool ShouldSerializecamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        public Double samt { get; set; }

                        public bool ShouldSerializesamt()
                        {
                            return APITools.CheckIgstForSgstCgst(iamt);
                        }

                        public Double csamt { get; set; }

                    }
                }

            }
        }

        /// <summary>
        /// Counterpart of Isd whose lists hold Elglst2 and Inelglst2 rows, each adding rcpty and
        /// rstatecd beside cpty and statecd. Its error fields are never written.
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

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Elglst2> elglst { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Inelglst2> inelglst { get; set; }


            /// <summary>
            /// All five string fields of this class are written only when non-empty; doclst has no
            /// condition.
            /// </summary>
            public class Elglst2
            {
                public String typ { get; set; }
                public bool ShouldSerializetyp()
                {
                    if (string.IsNullOrEmpty(typ))
                    {
                        return false;
                    }
                    return true;
                }

                public String cpty { get; set; }
                public bool ShouldSerializecpty()
                {
                    if (string.IsNullOrEmpty(cpty))
                    {
                        return false;
                    }
                    return true;
                }

                public String rcpty { get; set; }
                public bool ShouldSerializercpty()
                {
                    if (string.IsNullOrEmpty(rcpty))
                    {
                        return false;
                    }
                    return true;
                }

                public String statecd { get; set; }
                public bool ShouldSerializestatecd()
                {
                    if (string.IsNullOrEmpty(statecd))
                    {
                        return false;
                    }
                    return true;
                }

                public String rstatecd { get; set; }
                public bool ShouldSerializerstatecd()
                {
                    if (string.IsNullOrEmpty(rstatecd))
                    {
                        return false;
                    }
                    return true;
                }

                public List<Doclst3> doclst { get; set; }


                /// <summary>
                /// Each document carries r- and o-prefixed pairs of dates and numbers, plus its own
                /// cpty and statecd. The string fields are dropped when empty, except isd_docty and
                /// rdocnum, which have no ShouldSerialize method here and so are always written.
                /// </summary>
                public class Doclst3
                {
                    public String rcrddt { get; set; }

                    public bool ShouldSerializercrddt()
                    {
                        if (!string.IsNullOrEmpty(rcrddt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String ocrddt { get; set; }

                    public bool ShouldSerializeocrddt()
                    {
                        if (!string.IsNullOrEmpty(ocrddt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String isd_docty { get; set; }

                    public String rdocnum { get; set; }

                    public String rdocdt { get; set; }

                    public bool ShouldSerializerdocdt()
                    {
                        if (!string.IsNullOrEmpty(rdocdt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String odocnum { get; set; }

                    public bool ShouldSerializeodocnum()
                    {
                        if (!string.IsNullOrEmpty(odocnum))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String odocdt { get; set; }

                    public bool ShouldSerializeodocdt()
                    {
                        if (!string.IsNullOrEmpty(odocdt))
                        {
                            return true;
                        }
                        return false;
                    }

                    /// <summary>
                    /// The eight amounts are written unconditionally, as 0 when unset.
                    /// </summary>
                    public Double iamti { get; set; }

                    public Double iamts { get; set; }

                    public Double iamtc { get; set; }

                    public Double samts { get; set; }

                    public Double samti { get; set; }

                    public Double camtc { get; set; }

                    public Double camti { get; set; }

                    public Double csamt { get; set; }

                    /// <summary>
                    /// rcrdnum and ocrdnum are gated separately, so either number can be written
                    /// without the other.
                    /// </summary>
                    public String rcrdnum { get; set; }

                    public bool ShouldSerializercrdnum()
                    {
                        if (string.IsNullOrEmpty(rcrdnum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String ocrdnum { get; set; }

                    public bool ShouldSerializeocrdnum()
                    {
                        if (string.IsNullOrEmpty(ocrdnum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String chksum { get; set; }

                    public bool ShouldSerializechksum()
                    {
                        if (string.IsNullOrEmpty(chksum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String flag { get; set; }

                    public bool ShouldSerializeflag()
                    {
                        if (string.IsNullOrEmpty(flag))
                        {
                            return false;
                        }
                        return true;
                    }

                    /// <summary>
                    /// This cpty and statecd belong to the document and are checked independently
                    /// of the same-named fields on Elglst2.
                    /// </summary>
                    public String cpty { get; set; }

                    public bool ShouldSerializecpty()
                    {
                        if (string.IsNullOrEmpty(cpty))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String statecd { get; set; }

                    public bool ShouldSerializestatecd()
                    {
                        if (string.IsNullOrEmpty(statecd))
                        {
                            return false;
                        }
                        return true;
                    }

                }

            }

            /// <summary>
            /// Unlike in Elglst2, typ here has no ShouldSerialize method, so it is written even
            /// when null or empty. The other four strings are dropped when empty.
            /// </summary>
            public class Inelglst2
            {
                public String typ { get; set; }

                public String cpty { get; set; }

                public bool ShouldSerializecpty()
                {
                    if (string.IsNullOrEmpty(cpty))
                    {
                        return false;
                    }
                    return true;
                }

                public String rcpty { get; set; }
                public bool ShouldSerializercpty()
                {
                    if (string.IsNullOrEmpty(rcpty))
                    {
                        return false;
                    }
                    return true;
                }

                public String statecd { get; set; }

                public bool ShouldSerializestatecd()
                {
                    if (string.IsNullOrEmpty(statecd))
                    {
                        return false;
                    }
                    return true;
                }

                public String rstatecd { get; set; }
                public bool ShouldSerializerstatecd()
                {
                    if (string.IsNullOrEmpty(rstatecd))
                    {
                        return false;
                    }
                    return true;
                }

                public List<Doclst4> doclst { get; set; }


                /// <summary>
                /// Has the same fields as Doclst3, but here isd_docty and rdocnum are also dropped
                /// when empty, which makes every string field in this class conditional.
                /// </summary>
                public class Doclst4
                {
                    public String rcrddt { get; set; }

                    public bool ShouldSerializercrddt()
                    {
                        if (!string.IsNullOrEmpty(rcrddt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String ocrddt { get; set; }

                    public bool ShouldSerializeocrddt()
                    {
                        if (!string.IsNullOrEmpty(ocrddt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String isd_docty { get; set; }

                    public bool ShouldSerializeisd_docty()
                    {
                        if (!string.IsNullOrEmpty(isd_docty))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String rdocnum { get; set; }

                    public bool ShouldSerializerdocnum()
                    {
                        if (!string.IsNullOrEmpty(rdocnum))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String rdocdt { get; set; }

                    public bool ShouldSerializerdocdt()
                    {
                        if (!string.IsNullOrEmpty(rdocdt))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String odocnum { get; set; }

                    public bool ShouldSerializeodocnum()
                    {
                        if (!string.IsNullOrEmpty(odocnum))
                        {
                            return true;
                        }
                        return false;
                    }

                    public String odocdt { get; set; }

                    public bool ShouldSerializeodocdt()
                    {
                        if (!string.IsNullOrEmpty(odocdt))
                        {
                            return true;
                        }
                        return false;
                    }

                    /// <summary>
                    /// Amounts are always written, as 0 when unset; only the string fields of this
                    /// class have conditions.
                    /// </summary>
                    public Double iamti { get; set; }

                    public Double iamts { get; set; }

                    public Double iamtc { get; set; }

                    public Double samts { get; set; }

                    public Double samti { get; set; }

                    public Double camtc { get; set; }

                    public Double camti { get; set; }

                    public Double csamt { get; set; }

                    public String rcrdnum { get; set; }

                    public bool ShouldSerializercrdnum()
                    {
                        if (string.IsNullOrEmpty(rcrdnum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String ocrdnum { get; set; }

                    public bool ShouldSerializeocrdnum()
                    {
                        if (string.IsNullOrEmpty(ocrdnum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String chksum { get; set; }

                    public bool ShouldSerializechksum()
                    {
                        if (string.IsNullOrEmpty(chksum))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String flag { get; set; }

                    public bool ShouldSerializeflag()
                    {
                        if (string.IsNullOrEmpty(flag))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String cpty { get; set; }

                    public bool ShouldSerializecpty()
                    {
                        if (string.IsNullOrEmpty(cpty))
                        {
                            return false;
                        }
                        return true;
                    }

                    public String statecd { get; set; }

                    public bool ShouldSerializestatecd()
                    {
                        if (string.IsNullOrEmpty(statecd))
                        {
                            return false;
                        }
                        return true;
                    }

                }

            }
        }

        /// <summary>
        /// Four optional sections, each dropped from the output when null. elgItc, inelgItc and
        /// totalItc share the ITC shape, while isdItcCross uses IsdITCCrossDetails.
        /// </summary>
        public class ItcDetails
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITC elgItc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITC inelgItc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITC totalItc { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public IsdITCCrossDetails isdItcCross { get; set; }

            /// <summary>
            /// A label in des plus four amounts, all written without conditions; des is written as
            /// null when unset unless the serializer settings drop nulls.
            /// </summary>
            public class ITC
            {
                public string des { get; set; }

                public Double iamt { get; set; }

                public Double camt { get; set; }

                public Double samt { get; set; }

                public Double csamt { get; set; }

            }
        }

        /// <summary>
        /// cLamt, sLamt, debitId and foroffset have no conditions; only date is gated.
        /// </summary>
        public class Latefee
        {
            public double cLamt { get; set; }

            public double sLamt { get; set; }

            public string debitId { get; set; }

            /// <summary>
            /// date is non-nullable, so an unset value is DateTime.MinValue; it is written only
            /// when APITools.CheckDate(date) returns true.
            /// </summary>
            public DateTime date { get; set; }

            public bool ShouldSerializedate()
            {
                return APITools.CheckDate(this.date);
            }

            /// <summary>
            /// Has no null-dropping attribute of its own, unlike the root sections, so a null
            /// foroffset follows the serializer's default null handling.
            /// </summary>
            public Foroffset foroffset { get; set; }

            /// <summary>
            /// Two ints, each written as 0 when unset.
            /// </summary>
            public class Foroffset
            {
                public int liab_id { get; set; }

                public int tran_cd { get; set; }

            }
        }

        /// <summary>
        /// Twelve Double amounts with no conditions, so every one is written on each serialization,
        /// as 0 when unset.
        /// </summary>
        public class IsdITCCrossDetails
        {
            public Double iamti { get; set; }

            public Double iamts { get; set; }

            public Double iamtc { get; set; }

            public Double samts { get; set; }

            public Double samti { get; set; }

            public Double camti { get; set; }

            public Double camtc { get; set; }

            public Double csamt { get; set; }

            public Double iamt { get; set; }

            public Double camt { get; set; }

            public Double cess { get; set; }

            public Double samt { get; set; }
        }
    }
}
