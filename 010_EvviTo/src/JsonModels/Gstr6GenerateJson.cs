/*
 * Declares the GSTR6 payloads handled through Json.NET: a save body for ISD ITC cross details, a
 * flat offset request, and the return summary. The offset request carries liability and
 * transaction ids with CGST and SGST fees. The return summary holds section totals, late fee and
 * ITC details. No value member is nullable, so unset numbers serialize as 0 and unset dates as
 * DateTime's default. Only cpty_sum is dropped when null.
 */
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// ISD ITC Details Save
    /// </summary>
    public class Gstr6SaveCrossItcDetailsJson
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        /// <summary>
        /// isdItcCross is typed by Gstr6Json.IsdITCCrossDetails, not by the ISDItcCrossDetails
        /// nested in GSTR6ReturnJson.ItcDetails below, so values cannot be moved between the two
        /// without copying.
        /// </summary>
        public Gstr6Json.IsdITCCrossDetails isdItcCross { get; set; }
    }

    /// <summary>
    /// Flat request body: ret_type and ret_period sit beside the ids, and it carries only the CGST
    /// and SGST fee amounts.
    /// </summary>
    public class Gstr6OffsetJson
    {
        public string gstin { get; set; }
        public string ret_type { get; set; }
        public string ret_period { get; set; }
        public int liab_id { get; set; }
        public int tran_cd { get; set; }
        public double cgstfee { get; set; }
        public double sgstfee { get; set; }
    }

    public class GSTR6ReturnJson
    {
        public string gstin { get; set; }
        /// <summary>
        /// The period is named ret_period here, whereas the GSTR7 and GSTR8 models name it fp.
        /// </summary>
        public string ret_period { get; set; }
        public string chksum { get; set; }
        public List<SectionSummary> section_summary { get; set; }
        public LateFeemain lateFeemain { get; set; }
        public ItcDetails itcDetails { get; set; }
        public class LateFeemain
        {
            public Latefee latefee { get; set; }
            public class Latefee
            {
                public double sLamt { get; set; }
                public string debitId { get; set; }
                public double cLamt { get; set; }
                /// <summary>
                /// date is a non-nullable DateTime, so an unset late fee date still serializes, as
                /// DateTime.MinValue.
                /// </summary>
                public DateTime date { get; set; }
                public ForOffset foroffset { get; set; }
                public class ForOffset
                {
                    /// <summary>
                    /// liab_id and tran_cd are public fields rather than properties. Json.NET
                    /// writes public fields by default, so they still appear in the output.
                    /// </summary>
                    public int liab_id;
                    public int tran_cd;
                }
            }
        }

        public class SectionSummary
        {
            public string sec_nm { get; set; }
            public string chksum { get; set; }
            public int rc { get; set; }
            public double val { get; set; }
            public double ttl_val { get; set; }
            public double ttl_igst { get; set; }
            public double ttl_sgst { get; set; }
            public double ttl_cgst { get; set; }
            public double ttl_cess { get; set; }
            /// <summary>
            /// cpty_sum is the only member of this summary that is omitted when null; fill it to
            /// break a section down by counterparty ctin.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public List<CptySum> cpty_sum { get; set; }
            public class CptySum
            {
                public string ctin { get; set; }
                public string chksum { get; set; }
                public int rc { get; set; }
                public double val { get; set; }
                public double ttl_val { get; set; }
                public double ttl_igst { get; set; }
                public double ttl_sgst { get; set; }
                public double ttl_cgst { get; set; }
                public double ttl_cess { get; set; }
            }
        }

        public class ItcDetails
        {
            public string gstin { get; set; }
            public string ret_period { get; set; }
            /// <summary>
            /// totalItc, elgitc and inelgitc share the Itc type, with csamt, samt, camt and iamt.
            /// </summary>
            public Itc totalItc { get; set; }
            public Itc elgitc { get; set; }
            public Itc inelgitc { get; set; }
            public ISDItcCrossDetails isdItcCross { get; set; }
            public class Itc
            {
                public double csamt { get; set; }
                public double samt { get; set; }
                public double camt { get; set; }
                public double iamt { get; set; }
            }
            /// <summary>
            /// Holds the suffixed amounts together with the plain iamt, camt, samt, cess and csamt
            /// in one flat object.
            /// </summary>
            public class ISDItcCrossDetails
            {
                public double iamti { get; set; }
                public double iamts { get; set; }
                public double iamtc { get; set; }
                public double samts { get; set; }
                public double samti { get; set; }
                public double camti { get; set; }
                public double camtc { get; set; }
                public double csamt { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double cess { get; set; }
                public double samt { get; set; }
            }
        }
    }
}
