using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using EvviTo.API;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// Marked Obsolete, so every use of this type raises a compiler warning. The four lists below
    /// are written only when set. A null list is left out of the file, but an empty list is still
    /// written as [].
    /// </summary>
    [Obsolete]
    public class Gstr1AJsonOld
    {
        public string gstin { get; set; }
        public string fp { get; set; }

        /// <summary>
        /// Ignoring nulls at this level keeps unused sections out of the upload. Any of the four
        /// can be null at once, which leaves only gstin and fp.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2b> b2b { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2ba> b2ba { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnr> cdnr { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Cdnra> cdnra { get; set; }

        public class B2b
        {
            public string error_msg { get; set; }
            /// <summary>
            /// Json.NET finds each ShouldSerialize method by matching its name to the property name
            /// exactly. If you rename a property without renaming its method, the property is then
            /// always written, with no error raised. This method affects only writing, so error_msg
            /// is still filled in when a response is read.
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
            /// Always false, so cfs is read from incoming data but never sent back.
            /// </summary>
            public bool ShouldSerializecfs()
            { //Adhoc item (JSON not have this property)
                return false;
            }

            public List<Inv> inv { get; set; }

            public class Inv
            {
                public string flag { get; set; }
                /// <summary>
                /// When flag is null or empty it is left out. The fields gated by CheckARPFlag then
                /// depend on how that helper treats a missing flag.
                /// </summary>
                public bool ShouldSerializeflag()
                {
                    if (string.IsNullOrEmpty(flag))
                        return false;
                    else
                        return true;
                }

                public string chksum { get; set; }

                public string inum { get; set; }

                public DateTime idt { get; set; }
                /// <summary>
                /// Unlike the other fields, the invoice date is gated by the date check, not by the
                /// action flag. An unset DateTime defaults to DateTime.MinValue, and CheckDate
                /// decides whether that value is written.
                /// </summary>
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }

                public double val { get; set; }
                public bool ShouldSerializeval()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    // The value and the detail fields below are written only when
                    // APITools.CheckARPFlag(flag) returns true. The ungated keys (ctin, chksum,
                    // inum) still go out for every invoice.
                    return APITools.CheckARPFlag(flag);
                }

                public string pos { get; set; }
                public bool ShouldSerializepos()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    // An empty place of supply is always dropped, whatever the flag. The flag is
                    // checked only for a non-empty value.
                    if (String.IsNullOrEmpty(pos))
                        return false;
                    return APITools.CheckARPFlag(flag);
                }

                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                /// <summary>
                /// The update source, change flag and period are kept only for local use. They are
                /// never serialized, though they are still read from incoming data.
                /// </summary>
                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string cflag { get; set; }
                public bool ShouldSerializecflag()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string opd { get; set; }
                public bool ShouldSerializeopd()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                /// <summary>
                /// When the flag gates out the items, the invoice carries no line items. The list
                /// is neither checked for null nor emptied here, so a null itms that passes the
                /// flag is written as null.
                /// </summary>
                public List<Itm> itms { get; set; }
                public bool ShouldSerializeitms()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public class Itm
                {
                    /// <summary>
                    /// The line items are not checked here: num is not checked for uniqueness, and
                    /// the tax amounts are not checked against txval and rt. The values are written
                    /// exactly as they are set.
                    /// </summary>
                    public int num { get; set; }

                    public ItmDet itm_det { get; set; }
                    public class ItmDet
                    {
                        public double txval { get; set; }

                        public double rt { get; set; }

                        public double iamt { get; set; }

                        public double camt { get; set; }

                        public double samt { get; set; }

                        public double csamt { get; set; }
                    }
                }
            }
        }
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
            { //Adhoc item (JSON not have this property)
                return false;
            }

            public List<Inv2> inv { get; set; }

            /// <summary>
            /// Same rules as B2b.Inv, plus the original invoice number and date. Those two are
            /// gated only by the flag.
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

                public string inum { get; set; }

                public DateTime idt { get; set; }
                public bool ShouldSerializeidt()
                {
                    return APITools.CheckDate(idt);
                }

                public double val { get; set; }
                public bool ShouldSerializeval()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string pos { get; set; }
                public bool ShouldSerializepos()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    if (String.IsNullOrEmpty(pos))
                        return false;
                    return APITools.CheckARPFlag(flag);
                }

                public string rchrg { get; set; }
                public bool ShouldSerializerchrg()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string oinum { get; set; }
                public bool ShouldSerializeoinum()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public DateTime oidt { get; set; }
                /// <summary>
                /// Unlike idt, the original date gets no CheckDate. If it is left unset,
                /// DateTime.MinValue is written whenever the flag check passes.
                /// </summary>
                public bool ShouldSerializeoidt()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string inv_typ { get; set; }
                public bool ShouldSerializeinv_typ()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string cflag { get; set; }
                public bool ShouldSerializecflag()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string opd { get; set; }
                public bool ShouldSerializeopd()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public List<Itm2> itms { get; set; }
                public bool ShouldSerializeitms()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public class Itm2
                {
                    public int num { get; set; }

                    public ItmDet2 itm_det { get; set; }
                    public class ItmDet2
                    {
                        public double txval { get; set; }

                        public double rt { get; set; }

                        public double iamt { get; set; }

                        public double camt { get; set; }

                        public double samt { get; set; }

                        public double csamt { get; set; }
                    }
                }
            }
        }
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

            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            { //Adhoc item (JSON not have this property)
                return false;
            }

            public List<Nt> nt { get; set; }

            /// <summary>
            /// Credit/debit note. nt_num and nt_dt have no ShouldSerialize method, so they are
            /// written for every note. An unset nt_dt is written as DateTime.MinValue.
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

                public string ntty { get; set; }
                public bool ShouldSerializentty()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string nt_num { get; set; }

                public DateTime nt_dt { get; set; }

                public string rsn { get; set; }
                public bool ShouldSerializersn()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string inum { get; set; }
                public bool ShouldSerializeinum()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public DateTime idt { get; set; }
                /// <summary>
                /// Here the invoice date is gated by the flag, not by CheckDate as it is in
                /// B2b.Inv.
                /// </summary>
                public bool ShouldSerializeidt()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public double val { get; set; }
                public bool ShouldSerializeval()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string p_gst { get; set; }
                public bool ShouldSerializep_gst()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string cflag { get; set; }
                public bool ShouldSerializecflag()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string opd { get; set; }
                public bool ShouldSerializeopd()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public List<Itm3> itms { get; set; }
                public bool ShouldSerializeitms()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public class Itm3
                {
                    public int num { get; set; }

                    public ItmDet3 itm_det { get; set; }
                    public class ItmDet3
                    {
                        public double txval { get; set; }

                        public double rt { get; set; }

                        public double iamt { get; set; }

                        public double camt { get; set; }

                        public double samt { get; set; }

                        public double csamt { get; set; }
                    }
                }
            }
        }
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

            public string cfs { get; set; }
            public bool ShouldSerializecfs()
            { //Adhoc item (JSON not have this property)
                return false;
            }

            public List<Nt> nt { get; set; }

            /// <summary>
            /// This class shares its name with Cdnr.Nt but is a separate nested type. Values do not
            /// convert between the two.
            /// </summary>
            public class Nt
            {
                /// <summary>
                /// chksum is always written, null included, the same as in the other record types.
                /// </summary>
                public string chksum { get; set; }

                /// <summary>
                /// flag has no ShouldSerialize method here, so unlike the other record types it is
                /// always written. A null flag goes out as "flag": null, because null handling is
                /// ignored only on the top-level lists.
                /// </summary>
                public string flag { get; set; }

                public string ntty { get; set; }
                public bool ShouldSerializentty()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string rsn { get; set; }
                public bool ShouldSerializersn()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string ont_num { get; set; }
                public bool ShouldSerializeont_num()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public DateTime ont_dt { get; set; }
                /// <summary>
                /// The original note date is gated only by the flag. An unset value is written as
                /// DateTime.MinValue.
                /// </summary>
                public bool ShouldSerializeont_dt()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string nt_num { get; set; }
                public bool ShouldSerializent_num()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public DateTime nt_dt { get; set; }
                /// <summary>
                /// Unlike Cdnr.Nt, the revised note number and date are also gated by the flag
                /// here. Without a passing flag, the only note keys sent are chksum, flag and the
                /// item-free record.
                /// </summary>
                public bool ShouldSerializent_dt()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public double val { get; set; }
                public bool ShouldSerializeval()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string p_gst { get; set; }
                public bool ShouldSerializep_gst()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public string updby { get; set; }
                public bool ShouldSerializeupdby()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string cflag { get; set; }
                public bool ShouldSerializecflag()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public string opd { get; set; }
                public bool ShouldSerializeopd()
                { //Adhoc item (JSON not have this property)
                    return false;
                }

                public List<Itm4> itms { get; set; }
                /// <summary>
                /// The items follow the same flag rule as the other record types.
                /// </summary>
                public bool ShouldSerializeitms()
                { // Check Action Type (Accept, Reject, Pending & Deemed Accept)
                    return APITools.CheckARPFlag(flag);
                }

                public class Itm4
                {
                    public int num { get; set; }

                    public ItmDet4 itm_det { get; set; }
                    public class ItmDet4
                    {
                        public double txval { get; set; }

                        public double rt { get; set; }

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
