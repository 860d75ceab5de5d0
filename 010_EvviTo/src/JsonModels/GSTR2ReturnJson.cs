/*
 * Newtonsoft.Json data classes for a return summary, with three levels: identity fields, an
 * optional list of per-section totals, and within each section an optional list of
 * per-counterparty totals. Json.NET calls the ShouldSerialize<Property> methods before writing
 * each matching property, so the section name decides which totals appear. Sections named exactly
 * "NIL" output only the four supply totals, and every other section outputs only the value,
 * tax-paid and ITC-availed totals. The rc and chksum fields are written for every section. A null
 * list at either level is left out instead of being written as null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// SUBMIT JSONS
    /// </summary>
    public class GSTR2ReturnJson
    { 
        public string gstin { get; set; }

        public string ret_period { get; set; }

        public string summ_typ { get; set; }

        public string chksum { get; set; }

        /// <summary>
        /// With a null list the key is left out of the output entirely; an empty list is still
        /// written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public virtual List<SectionSummary> section_summary { get; set; }

        public class SectionSummary
        {
            public string sec_nm { get; set; }

            public string chksum { get; set; }

            public int rc { get; set; }

            public double ttl_val { get; set; }

            /// <summary>
            /// The comparison is exact and case-sensitive, so "nil" or a null sec_nm counts as a
            /// non-NIL section and keeps this total. These methods only affect writing, so reading
            /// JSON fills every property regardless.
            /// </summary>
            public bool ShouldSerializettl_val()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_txpd_igst { get; set; }

            public bool ShouldSerializettl_txpd_igst()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_txpd_sgst { get; set; }

            public bool ShouldSerializettl_txpd_sgst()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_txpd_cgst { get; set; }

            public bool ShouldSerializettl_txpd_cgst()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_txpd_cess { get; set; }

            public bool ShouldSerializettl_txpd_cess()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_itcavld_igst { get; set; }

            public bool ShouldSerializettl_itcavld_igst()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_itcavld_sgst { get; set; }
            public bool ShouldSerializettl_itcavld_sgst()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_itcavld_cgst { get; set; }

            public bool ShouldSerializettl_itcavld_cgst()
            {
                return (this.sec_nm != "NIL");
            }

            public double ttl_itcavld_cess { get; set; }

            public bool ShouldSerializettl_itcavld_cess()
            {
                return (this.sec_nm != "NIL");
            }

            /// <summary>
            /// This is the inverse test of the totals above. For sec_nm "NIL", ttl_cppdr,
            /// ttl_expdsply, ttl_ngsply and ttl_nilsply are written, while ttl_val and the eight
            /// txpd/itcavld totals are dropped; any other name gives the reverse.
            /// </summary>
            public double ttl_cppdr { get; set; }

            public bool ShouldSerializettl_cppdr()
            {
                return (this.sec_nm == "NIL");
            }

            public double ttl_expdsply { get; set; }
            public bool ShouldSerializettl_expdsply()
            {
                return (this.sec_nm == "NIL");
            }

            public double ttl_ngsply { get; set; }
            public bool ShouldSerializettl_ngsply()
            {
                return (this.sec_nm == "NIL");
            }

            public double ttl_nilsply { get; set; }
            public bool ShouldSerializettl_nilsply()
            {
                return (this.sec_nm == "NIL");
            }

            /// <summary>
            /// Left out when null, so sections without counterparty detail emit no cpty_sum key.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<CptySum> cpty_sum { get; set; }

            /// <summary>
            /// This class has no ShouldSerialize methods, so every counterparty total is written
            /// even under a "NIL" section. Unset doubles appear as 0.
            /// </summary>
            public class CptySum
            {
                public string ctin { get; set; }

                public string chksum { get; set; }

                public int rc { get; set; }

                public double ttl_val { get; set; }

                public double ttl_txpd_igst { get; set; }

                public double ttl_txpd_sgst { get; set; }

                public double ttl_txpd_cgst { get; set; }

                public double ttl_txpd_cess { get; set; }

                public double ttl_itcavld_igst { get; set; }

                public double ttl_itcavld_sgst { get; set; }

                public double ttl_itcavld_cgst { get; set; }

                public double ttl_itcavld_cess { get; set; }
            }
        }
    }
}
