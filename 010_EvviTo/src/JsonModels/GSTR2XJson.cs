/*
 * Models a JSON document for Newtonsoft.Json that is keyed by gstin and fp and carries four entry
 * lists (tds, tdsa, tcs, tcsa) plus a nested summary. Before writing member X, Json.NET calls the
 * public ShouldSerializeX method if one exists. Here those methods return false for many members,
 * so those members are filled from incoming JSON but never written back. Others are conditional:
 * inum, pos, remarks and comment are written only when non-empty, ival only above zero, and idt
 * only when APITools.CheckDate accepts it. Null lists and null summary objects are dropped through
 * NullValueHandling.Ignore.
 */
using System;
using System.Collections.Generic;
using EvviTo.API;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// gstin and fp have no ShouldSerialize method or attribute, so they are written whenever the
    /// serializer's own settings allow; req_time is input-only.
    /// </summary>
    public class GSTR2XJson
    {
        public string gstin;
        public string fp;
        /// <summary>
        /// Filled from incoming JSON but never written, because ShouldSerializereq_time below
        /// returns false.
        /// </summary>
        public string req_time;

        /// <summary>
        /// Json.NET finds this method by matching its name to the member name, so renaming req_time
        /// alone would silently start writing the field.
        /// </summary>
        public bool ShouldSerializereq_time()
        {
            return false;
        }

        /// <summary>
        /// Omitted from output only when null; an empty list is still written as [], because
        /// NullValueHandling.Ignore tests for null, not for emptiness.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TdsJson> tds
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TdsaJson> tdsa
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TcsJson> tcs
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<TcsaJson> tcsa
        {
            get;
            set;
        }

        /// <summary>
        /// Written only when set; the accepted and rejected objects nested inside follow the same
        /// null rule.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR2XSummaryJson summary
        {
            get;
            set;
        }

        /// <summary>
        /// One entry of the tds list. Of its amounts only ival can reach output, because amt_ded,
        /// iamt, camt and samt are input-only. error_msg and error_cd are never written either,
        /// while flag, ctin, month and chksum have no condition.
        /// </summary>
        public class TdsJson
        {
            public string flag;

            public string ctin;

            public string error_msg
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            /// <summary>
            /// Both null and "" suppress inum, so an inum set to "" disappears from output rather
            /// than being sent as an empty string.
            /// </summary>
            public bool ShouldSerializeinum()
            {
                if (!string.IsNullOrEmpty(inum))
                {
                    return true;
                }

                return false;
            }
            /// <summary>
            /// Declared after ShouldSerializeinum; Json.NET pairs the two by name, so their order
            /// in the class does not matter.
            /// </summary>
            public string inum;
            public string month;

            /// <summary>
            /// DateTime is a value type, so an unset idt holds DateTime.MinValue rather than null;
            /// whether it is written rests entirely on APITools.CheckDate.
            /// </summary>
            public DateTime idt
            {
                get;
                set;
            }
            public bool ShouldSerializeidt()
            {
                return APITools.CheckDate(idt);
            }

            public double ival
            {
                get;
                set;
            }
            /// <summary>
            /// The test is strictly greater than zero. For example, ival = 0 omits the key and ival
            /// = 0.01 writes it; negative values and NaN are left out as well.
            /// </summary>
            public bool ShouldSerializeival()
            {
                if (ival > 0)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// amt_ded and the iamt, camt and samt fields below are each paired with a
            /// ShouldSerialize method that returns false, so they are deserialized but never sent
            /// back.
            /// </summary>
            public double amt_ded;

            public bool ShouldSerializeamt_ded()
            {
                return false;
            }

            public double iamt;

            public bool ShouldSerializeiamt()
            {
                return false;
            }

            public double camt;
            public bool ShouldSerializecamt()
            {
                return false;
            }

            public double samt;
            public bool ShouldSerializesamt()
            {
                return false;
            }


            /// <summary>
            /// Has no condition, so it is written alongside flag and ctin on every serialized
            /// entry.
            /// </summary>
            public string chksum;
        }

        /// <summary>
        /// One entry of the tdsa list. It has the same shape as TdsJson plus omonth, but month is
        /// input-only here because of ShouldSerializemonth at the end of the class, whereas TdsJson
        /// always writes month.
        /// </summary>
        public class TdsaJson
        {
            public string flag;
            public string month;

            public string inum;
            /// <summary>
            /// Same rule as in TdsJson: null or "" leaves inum out.
            /// </summary>
            public bool ShouldSerializeinum()
            {
                if (!string.IsNullOrEmpty(inum))
                {
                    return true;
                }

                return false;
            }

            public DateTime idt
            {
                get;
                set;
            }
            public bool ShouldSerializeidt()
            {
                return APITools.CheckDate(idt);
            }

            /// <summary>
            /// omonth and ctin have no ShouldSerialize methods, so both are written under the
            /// serializer's default rules.
            /// </summary>
            public string omonth;
            public string ctin;

            public string error_msg
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_cd()
            {
                return false;
            }
            public double ival
            {
                get;
                set;
            }
            /// <summary>
            /// ival = 0 is omitted and ival = 12.5 is written, as in TdsJson.
            /// </summary>
            public bool ShouldSerializeival()
            {
                if (ival > 0)
                {
                    return true;
                }

                return false;
            }

            public double amt_ded;
            public bool ShouldSerializeamt_ded()
            {
                return false;
            }

            public double iamt;
            public bool ShouldSerializeiamt()
            {
                return false;
            }

            public double camt;
            public bool ShouldSerializecamt()
            {
                return false;
            }

            public double samt;
            public bool ShouldSerializesamt()
            {
                return false;
            }

            public string chksum;
            /// <summary>
            /// Sits at the end of the class but governs month, declared near the top; it keeps
            /// month out of output for tdsa entries only.
            /// </summary>
            public bool ShouldSerializemonth()
            {
                return false;
            }
        }

        /// <summary>
        /// One entry of the tcs list. All eight amounts (supR, retsupR, supU, retsupU, amt, iamt,
        /// camt, samt) are input-only, and so are error_msg and error_cd. Output therefore carries
        /// ctin, month, flag, chksum and, when non-empty, pos, remarks and comment.
        /// </summary>
        public class TcsJson
        {
            public string ctin;
            public string pos;

            public string error_msg
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            /// <summary>
            /// A pos of null or "" is omitted entirely rather than written as an empty value.
            /// </summary>
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }

                return false;
            }

            public string month;

            /// <summary>
            /// This and each amount below return false from their ShouldSerialize method, so a
            /// value read from incoming JSON is kept in memory but never re-emitted.
            /// </summary>
            public double supR;
            public bool ShouldSerializesupR()
            {
                return false;
            }
            public double retsupR;
            public bool ShouldSerializeretsupR()
            {
                return false;
            }
            public double supU;

            public bool ShouldSerializesupU()
            {
                return false;
            }
            public double retsupU;
            public bool ShouldSerializeretsupU()
            {
                return false;
            }
          
            public double amt;

            public bool ShouldSerializeamt()
            {
                return false;
            }

            public double iamt;

            public bool ShouldSerializeiamt()
            {
                return false;
            }

            public double camt;

            public bool ShouldSerializecamt()
            {
                return false;
            }

            public double samt;

            public bool ShouldSerializesamt()
            {
                return false;
            }

            public string flag;
            public string chksum;
            /// <summary>
            /// remarks and comment follow the same non-empty rule as pos: for example, remarks = ""
            /// is dropped, while remarks = "x" is written.
            /// </summary>
            public string remarks;

            public bool ShouldSerializeremarks()
            {
                if (!string.IsNullOrEmpty(remarks))
                {
                    return true;
                }

                return false;
            }

            public string comment;

            public bool ShouldSerializecomment()
            {
                if (!string.IsNullOrEmpty(comment))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// One entry of the tcsa list. It is like TcsJson with omonth added, but month is
        /// input-only here. Output therefore carries omonth, ctin, flag, chksum and, when
        /// non-empty, pos, remarks and comment.
        /// </summary>
        public class TcsaJson
        {
            public string omonth;
            public string month;
            public string ctin;
            public string pos;

            public string error_msg
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_msg()
            {
                return false;
            }

            public string error_cd
            {
                get;
                set;
            }

            public bool ShouldSerializeerror_cd()
            {
                return false;
            }

            /// <summary>
            /// Unlike TcsJson, which writes month unconditionally, this type suppresses it on
            /// output.
            /// </summary>
            public bool ShouldSerializemonth()
            {
                return false;
            }

            /// <summary>
            /// Null or "" drops pos, matching TcsJson.
            /// </summary>
            public bool ShouldSerializepos()
            {
                if (!string.IsNullOrEmpty(pos))
                {
                    return true;
                }

                return false;
            }

            public double supR;

            public bool ShouldSerializesupR()
            {
                return false;
            }
            public double retsupR;
            public bool ShouldSerializeretsupR()
            {
                return false;
            }
            public double supU;

            public bool ShouldSerializesupU()
            {
                return false;
            }
            public double retsupU;
            public bool ShouldSerializeretsupU()
            {
                return false;
            }
            public double amt;

            public bool ShouldSerializeamt()
            {
                return false;
            }

            public double iamt;

            public bool ShouldSerializeiamt()
            {
                return false;
            }

            public double camt;

            public bool ShouldSerializecamt()
            {
                return false;
            }

            public double samt;

            public bool ShouldSerializesamt()
            {
                return false;
            }

            /// <summary>
            /// flag and chksum have no condition and are written on every serialized entry.
            /// </summary>
            public string flag;
            public string chksum;
            public string remarks;

            public bool ShouldSerializeremarks()
            {
                if (!string.IsNullOrEmpty(remarks))
                {
                    return true;
                }

                return false;
            }

            public string comment;

            public bool ShouldSerializecomment()
            {
                if (!string.IsNullOrEmpty(comment))
                {
                    return true;
                }

                return false;
            }
        }
    }

    /// <summary>
    /// Summary block. ret_period, gstin and chksum have no condition, while tds, tdsa, tcs and tcsa
    /// are each dropped when null, so a summary can carry only the kinds that were set.
    /// </summary>
    public class GSTR2XSummaryJson
    {
        public string ret_period
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TdsSummaryJson tds
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TdsaSummaryJson tdsa
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TcsSummaryJson tcs
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TcsaSummaryJson tcsa
        {
            get;
            set;
        }

        public string gstin
        {
            get;
            set;
        }

        public string chksum
        {
            get;
            set;
        }

        /// <summary>
        /// Holds optional accepted and rejected totals; either one can be null and is then left out
        /// of output.
        /// </summary>
        public class TdsSummaryJson
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TDSAcceptedJsonSmry accepted
            {
                get;
                set;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TDSRejectedJsonSmry rejected
            {
                get;
                set;
            }

            /// <summary>
            /// Has no ShouldSerialize methods, so all five totals, zeros included, are written
            /// whenever accepted itself is non-null.
            /// </summary>
            public class TDSAcceptedJsonSmry
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                /// <summary>
                /// tot_count is a double like the money totals, so Json.NET writes a count of 3 as
                /// 3.0.
                /// </summary>
                public double tot_count;
            }

            public class TDSRejectedJsonSmry
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                public double tot_count;
            }
        }

        /// <summary>
        /// Same accepted/rejected layout and null rule as TdsSummaryJson, applied to tdsa totals.
        /// </summary>
        public class TdsaSummaryJson
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TdsaAcceptedSmryJson accepted
            {
                get;
                set;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TdsaRejectedSmryJson rejected
            {
                get;
                set;
            }

            public class TdsaAcceptedSmryJson
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                public double tot_count;
            }

            public class TdsaRejectedSmryJson
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                public double tot_count;
            }
        }

        /// <summary>
        /// Same accepted/rejected layout as the other summary kinds, for tcs totals.
        /// </summary>
        public class TcsSummaryJson
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TcsAcceptedSmryJson accepted
            {
                get;
                set;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TcsRejectedSmryJson rejected
            {
                get;
                set;
            }

            public class TcsAcceptedSmryJson
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                public double tot_count;
            }

            public class TcsRejectedSmryJson
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                public double tot_count;
            }
        }

        /// <summary>
        /// Same layout again for tcsa totals; the rejected property here uses the nested type
        /// Rejected.
        /// </summary>
        public class TcsaSummaryJson
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public TcsaAcceptedSmryJson accepted
            {
                get;
                set;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Rejected rejected
            {
                get;
                set;
            }

            public class TcsaAcceptedSmryJson
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                public double tot_count;
            }

            /// <summary>
            /// Referenced by TcsaSummaryJson.rejected and has the same five double totals as the
            /// other accepted and rejected types.
            /// </summary>
            public class Rejected
            {
                public double tot_amt;

                public double tot_iamt;

                public double tot_camt;

                public double tot_samt;

                public double tot_count;
            }
        }
    }
}
