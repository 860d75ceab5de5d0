/*
 * Models a GSTR8 save payload for Json.NET: gstin, fp and from_time with lists of TCS rows and
 * TCSA amendment rows. As in the GSTR7 save model, ShouldSerialize methods hide the error fields
 * on output and drop blank flag and chksum values. Here, though, every amount is always written,
 * because no invoice list gates them. The amendment row adds ofp and ostin alongside source and
 * actn.
 */
using System.Collections.Generic;
using EvviTo.API;

namespace EvviTo.JsonModels
{
    public class Gstr8Json
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        /// <summary>
        /// from_time has no ShouldSerialize method or NullValueHandling attribute, so its output
        /// when null depends on the serializer settings.
        /// </summary>
        public string from_time { get; set; }
        /// <summary>
        /// Null lists are left out, while an empty list is written as [].
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<TCS> tcs { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<TCSA> tcsa { get; set; }

        public class TCS
        {
            public string error_msg { get; set; }
            /// <summary>
            /// Returns false in every case, so error_msg and error_cd stay out of every written row
            /// but can still be filled when JSON is deserialized.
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
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                // A blank flag, either null or "", is omitted rather than written as an empty
                // string.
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
            /// stin and the amount fields have no gate, and the amounts are plain doubles, so an
            /// unset amount is written as 0.
            /// </summary>
            public string stin { get; set; }
            public double supR { get; set; }
            public double retsupR { get; set; }
            public double supU { get; set; }
            public double retsupU { get; set; }
            public double amt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double iamt { get; set; }
        }

        public class TCSA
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
                if (string.IsNullOrEmpty(chksum))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// ofp, stin and ostin have no ShouldSerialize method, so they are never suppressed.
            /// </summary>
            public string ofp { get; set; }
            public string stin { get; set; }
            public string ostin { get; set; }
            public double supR { get; set; }
            public double retsupR { get; set; }
            public double supU { get; set; }
            public double retsupU { get; set; }
            public double amt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double iamt { get; set; }
            /// <summary>
            /// source and actn have no ShouldSerialize method, unlike source and act_tkn in the
            /// GSTR7 amendment row, so they are not dropped when blank.
            /// </summary>
            public string source { get; set; }
            public string actn { get; set; }
        }
    }
}
