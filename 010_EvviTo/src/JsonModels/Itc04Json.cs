/*
 * Models an ITC-04 payload for one gstin and fp: m2jw entries, the obsolete jw2m list, and the
 * table5A, table5B and table5C lists. Output is trimmed by Json.NET ShouldSerialize methods.
 * error_msg and error_cd are never written but are still filled when reading, many string keys are
 * written only when non-empty, and lwqty is written only when above zero. table5A and table5B
 * share the Table5A5B shape, whose item list is keyed items, while the other classes use itms.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Itc04Json
    {

        /// <summary>
        /// One m2jw entry. ctin, flag and jw_stcd are dropped from output when null or empty.
        /// chnum, chdt and itms have no such check and are written as null when unset.
        /// </summary>
        public class M2JW
        {
            /// <summary>
            /// Quantity and each tax amount are double and always written, so an unset value
            /// appears as 0.
            /// </summary>
            public class Itm
            {
                public string goods_ty { get; set; }
                public string desc { get; set; }
                public string uqc { get; set; }
                public double qty { get; set; }
                public double txval { get; set; }
                public double tx_c { get; set; }
                public double tx_s { get; set; }
                public double tx_i { get; set; }
                public double tx_cs { get; set; }
            }

            public string error_msg { get; set; }
            /// <summary>
            /// Json.NET calls ShouldSerialize plus the exact property name before writing a
            /// property. Returning false keeps error_msg out of written JSON, while reading still
            /// sets it.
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
            /// <summary>
            /// An empty string is treated like null here: both suppress ctin, so an explicit empty
            /// value can never be sent.
            /// </summary>
            public bool ShouldSerializectin()
            {
                if (String.IsNullOrEmpty(ctin))
                    return false;
                else
                    return true;
            }
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }
            public string jw_stcd { get; set; }
            public bool ShouldSerializejw_stcd()
            {
                if (String.IsNullOrEmpty(jw_stcd))
                    return false;
                else
                    return true;
            }
            public string chnum { get; set; }
            public string chdt { get; set; }
            public List<Itm> itms { get; set; }

        }


        /// <summary>
        /// Only the two error fields have ShouldSerialize checks, so flag, ctin, jw_stcd, o_chnum,
        /// o_chdt and itms are written even when null.
        /// </summary>
        public class J2M
        {
            /// <summary>
            /// Here action and the jw2 challan fields sit on each item and are always written.
            /// Table5A5B instead drops its jw2 pair when empty.
            /// </summary>
            public class Itm
            {
                public string action { get; set; }
                public string jw2_chnum { get; set; }
                public string jw2_chdt { get; set; }
                public string jw2_stcd { get; set; }
                public string jw2_ctin { get; set; }
                public string inum { get; set; }
                public string idt { get; set; }
                public string desc { get; set; }
                public string uqc { get; set; }
                public double qty { get; set; }
                public double txval { get; set; }
            }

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
            public string ctin { get; set; }
            public string jw_stcd { get; set; }
            public string o_chnum { get; set; }
            public string o_chdt { get; set; }
            public List<Itm> itms { get; set; }
        }
        /// <summary>
        /// Used for both the table5A and table5B lists, so a change here alters the JSON of both
        /// tables. Its item list is keyed items rather than itms.
        /// </summary>
        public class Table5A5B
        {
            public class Itm
            {
                /// <summary>
                /// o_chnum, o_chdt, jw2_chnum and jw2_chdt each drop out on their own when empty,
                /// so a row can carry one reference pair, both pairs, or neither.
                /// </summary>
                public string o_chnum { get; set; }
                public bool ShouldSerializeo_chnum()
                {
                    if (String.IsNullOrEmpty(o_chnum))
                        return false;
                    else
                        return true;
                }
                public string o_chdt { get; set; }

                public bool ShouldSerializeo_chdt()
                {
                    if (String.IsNullOrEmpty(o_chdt))
                        return false;
                    else
                        return true;
                }
                public string jw2_chnum { get; set; }
                public bool ShouldSerializejw2_chnum()
                {
                    if (String.IsNullOrEmpty(jw2_chnum))
                        return false;
                    else
                        return true;
                }
                public string jw2_chdt { get; set; }
                public bool ShouldSerializejw2_chdt()
                {
                    if (String.IsNullOrEmpty(jw2_chdt))
                        return false;
                    else
                        return true;
                }
                public string nat_jw { get; set; }
                public string desc { get; set; }
                public string uqc { get; set; }
                public double qty { get; set; }
                public double lwqty { get; set; }
                /// <summary>
                /// Zero and negative lwqty are both omitted. For example, lwqty 0 writes no key,
                /// while lwqty 2.5 writes 2.5. qty has no such rule and is always written.
                /// </summary>
                public bool ShouldSerializelwqty()
                {
                    if (lwqty > 0)
                        return true;
                    else
                        return false;
                }
                /// <summary>
                /// lwuqc is checked on its own, so lwuqc can be written while lwqty is omitted, or
                /// the reverse.
                /// </summary>
                public string lwuqc { get; set; }
                public bool ShouldSerializelwuqc()
                {
                    if (String.IsNullOrEmpty(lwuqc))
                        return false;
                    else
                        return true;
                }
            }
            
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
            public bool ShouldSerializectin()
            {
                if (String.IsNullOrEmpty(ctin))
                    return false;
                else
                    return true;
            }
            public string jw_stcd { get; set; }
            public bool ShouldSerializejw_stcd()
            {
                if (String.IsNullOrEmpty(jw_stcd))
                    return false;
                else
                    return true;
            }

            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }
            /// <summary>
            /// A null items list is left out of the JSON, while an empty list is still written as
            /// [].
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Itm> items { get; set; }
        }
        /// <summary>
        /// Its item is like the Table5A5B item but is keyed by inum and idt instead of the jw2
        /// challan pair. At this level, ctin and jw_stcd have no empty check and are always
        /// written.
        /// </summary>
        public class Table5C
        {
            public class Itm
            {
                public string o_chnum { get; set; }
                public bool ShouldSerializeo_chnum()
                {
                    if (String.IsNullOrEmpty(o_chnum))
                        return false;
                    else
                        return true;
                }
                public string o_chdt { get; set; }
                public bool ShouldSerializeo_chdt()
                {
                    if (String.IsNullOrEmpty(o_chdt))
                        return false;
                    else
                        return true;
                }
                public string inum { get; set; }
                public string idt { get; set; }
                public string nat_jw { get; set; }
                public string desc { get; set; }
                public string uqc { get; set; }
                public double qty { get; set; }
                public double lwqty { get; set; }
                /// <summary>
                /// Same rule as in Table5A5B: only values above 0 are written.
                /// </summary>
                public bool ShouldSerializelwqty()
                {
                    if (lwqty > 0)
                        return true;
                    else
                        return false;
                }
                public string lwuqc { get; set; }
                public bool ShouldSerializelwuqc()
                {
                    if (String.IsNullOrEmpty(lwuqc))
                        return false;
                    else
                        return true;
                }
            }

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
            public string jw_stcd { get; set; }

            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                    return false;
                else
                    return true;
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Itm> itms { get; set; }
        }

        #region Main Operation Json
        public string gstin { get; set; }
        public string fp { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<M2JW> m2jw { get; set; }
        /// <summary>
        /// Obsolete only raises compiler warnings where jw2m is referenced. Json.NET still reads
        /// and writes it, and drops it only when null.
        /// </summary>
        [Obsolete("This is deprecated in New ITC-04 and instead of that use table5A, table5B and table5C is given.")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<J2M> jw2m { get; set; }
        /// <summary>
        /// table5A and table5B hold the same element type, so nothing in the model stops a row
        /// meant for one list from being added to the other.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Table5A5B> table5A { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Table5A5B> table5B { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Table5C> table5C { get; set; }
        #endregion
    }
}
