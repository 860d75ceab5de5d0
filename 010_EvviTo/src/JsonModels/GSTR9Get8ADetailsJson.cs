/*
 * Describes one payload of document lists for a gstin and fy, read and written with
 * Newtonsoft.Json. The root holds six optional sections (b2b, b2ba, cdn, cdna, ecom, ecoma). Each
 * section entry carries stin, rtnPrd and filingdt plus a list of Documents, and each document may
 * carry an itcDtls block of four tax figures. Every section and document class is nested inside
 * its parent, so the six Documents and six ITCDetail types are distinct even where their fields
 * match. Lists and itcDtls are dropped from output when null; numbers and dates carry no such
 * attribute.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{ 
   /// <summary>
   /// Property names are lowercase and double as the JSON keys, so renaming one changes the key it
   /// writes unless a JsonProperty name is added. Newtonsoft matches keys case-insensitively on
   /// read, so an input key "GSTIN" still fills gstin.
   /// </summary>
   public class GSTR9Get8ADetailsJson
    {
        public string gstin { get; set; }
        public string fy { get; set; }
        /// <summary>
        /// docid is a non-nullable int. It stays 0 when absent from the input, and a JSON null for
        /// it fails deserialization rather than leaving 0.
        /// </summary>
        public int docid { get; set; }
        /// <summary>
        /// With Ignore, a null b2b is left out of serialized output instead of being written as
        /// null, and a null in the input leaves the property at its default, null. The same holds
        /// for the five section lists below, so an absent section is null, not empty, and must be
        /// null-checked before iterating.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2B> b2b { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2BA> b2ba { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDN> cdn { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<CDNA> cdna { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ECOM> ecom { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ECOMA> ecoma { get; set; }

        
        /// <summary>
        /// rc and fc have no ignore setting, so they are written even when 0 and stay 0 when
        /// missing from the input.
        /// </summary>
        public int rc { get; set; }
        public int fc { get; set; }

        /// <summary>
        /// Each B2B entry groups its documents under the stin, rtnPrd and filingdt header strings
        /// that all six section types share. All three stay strings; no date parsing is applied to
        /// filingdt.
        /// </summary>
        public class B2B
        {
            public string  stin { get; set; }
            public string  rtnPrd { get; set; }
            public string  filingdt { get; set; }
            /// <summary>
            /// A null or absent documents list leaves documents null, the same as for the section
            /// lists on the root.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<Documents> documents { get; set; }
            /// <summary>
            /// Documents is nested per section. A variable typed for B2B documents cannot hold CDN
            /// or B2BA documents even though many fields share names, so moving data between
            /// sections needs mapping field by field or a JSON round trip.
            /// </summary>
            public class Documents
            {
                public string inum { get; set; }
                /// <summary>
                /// idt is a non-nullable DateTime. A missing value reads as DateTime.MinValue, and
                /// a JSON null cannot be converted and stops deserialization. The same holds for
                /// every DateTime field below.
                /// </summary>
                public DateTime idt { get; set; }
                /// <summary>
                /// val and the tax amounts are doubles, so sums carry binary rounding; for example,
                /// 0.1 + 0.2 gives 0.30000000000000004. Round before comparing totals.
                /// </summary>
                public double val { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string inv_typ { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double txval { get; set; }
                /// <summary>
                /// iseligible, reason and gstr2bPrd are free strings with no parsing or checks;
                /// whatever text arrives is kept as is.
                /// </summary>
                public string iseligible { get; set; }
                public string reason { get; set; }
                public string gstr2bPrd { get; set; }
                /// <summary>
                /// itcDtls is optional per document. It is null when absent and omitted from output
                /// while null, unlike the tax amounts above.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ITCDetail itcDtls { get; set; }
                /// <summary>
                /// Its four doubles default to 0 when their keys are missing, so a present block
                /// with missing keys looks the same as one holding real zeros.
                /// </summary>
                public class ITCDetail
                {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                }
            }
        }
        /// <summary>
        /// B2BA shares the B2B header. Its documents add oinum and oidt alongside inum and idt,
        /// plus itcRedReq and four decl figures that B2B documents lack.
        /// </summary>
        public class B2BA
        {
            public string stin { get; set; }
            public string rtnPrd { get; set; }
            public string filingdt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<Documents> documents { get; set; }
            public class Documents
            {
                /// <summary>
                /// oidt follows the same DateTime rules as idt. A null in either fails the read,
                /// and a missing one becomes DateTime.MinValue.
                /// </summary>
                public string oinum { get; set; }
                public DateTime oidt { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public double val { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string inv_typ { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double txval { get; set; }
                public string iseligible { get; set; }
                public string reason { get; set; }
                public string gstr2bPrd { get; set; }
                /// <summary>
                /// itcRedReq is a plain string. The four decl doubles after it read as 0 when
                /// absent, so an absent value and a declared 0 cannot be told apart.
                /// </summary>
                public string itcRedReq { get; set; }
                public double declIgst { get; set; }
                public double declSgst { get; set; }
                public double declCgst { get; set; }
                public double declCess { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ITCDetail itcDtls { get; set; }
                /// <summary>
                /// This is B2BA.Documents.ITCDetail, a separate type from the B2B one despite
                /// identical fields.
                /// </summary>
                public class ITCDetail
                {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                }
            }
        }
        /// <summary>
        /// CDN documents are keyed by nt_num, nt_dt and ntty, and also carry inum and idt. The tax,
        /// eligibility and decl fields match the B2BA set, declared in a different order.
        /// </summary>
        public class CDN
        {
            public string stin { get; set; }
            public string rtnPrd { get; set; }
            public string filingdt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<Documents> documents { get; set; }
            public class Documents
            {
                /// <summary>
                /// nt_dt and idt are both non-nullable, so each cdn document needs both dates
                /// either as convertible values or as absent keys, which read as DateTime.MinValue.
                /// </summary>
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public double val { get; set; }
                public string ntty { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double txval { get; set; }
                public string iseligible { get; set; }
                public string reason { get; set; }
                public string inv_typ { get; set; }
                public string rchrg { get; set; }
                public string pos { get; set; }
                public string gstr2bPrd { get; set; }
                public string itcRedReq { get; set; }
                public double declIgst { get; set; }
                public double declSgst { get; set; }
                public double declCgst { get; set; }
                public double declCess { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ITCDetail itcDtls { get; set; }
                public class ITCDetail
                {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                }
            }
        }
        /// <summary>
        /// CDNA adds ont_num, ont_dt and ontty ahead of the fields CDN documents carry.
        /// </summary>
        public class CDNA
        {
            public string stin { get; set; }
            public string rtnPrd { get; set; }
            public string filingdt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<Documents> documents { get; set; }
            public class Documents
            {
                /// <summary>
                /// ont_dt is a third DateTime alongside nt_dt and idt, and each reads as
                /// DateTime.MinValue when its key is absent. Check for MinValue before treating any
                /// of them as a real date.
                /// </summary>
                public string ont_num { get; set; }
                public DateTime ont_dt { get; set; }
                public string ontty { get; set; }
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public string ntty { get; set; }
                public double val { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double txval { get; set; }
                public string iseligible { get; set; }
                public string reason { get; set; }
                public string inv_typ { get; set; }
                public string rchrg { get; set; }
                public string pos { get; set; }
                public string gstr2bPrd { get; set; }
                public string itcRedReq { get; set; }
                public double declIgst { get; set; }
                public double declSgst { get; set; }
                public double declCgst { get; set; }
                public double declCess { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ITCDetail itcDtls { get; set; }
                public class ITCDetail
                {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                }
            }
        }
        /// <summary>
        /// ECOM documents carry both the nt fields and the inum/idt pair, plus the same tax,
        /// eligibility and decl fields as CDN.
        /// </summary>
        public class ECOM
        {
            public string stin { get; set; }
            public string rtnPrd { get; set; }
            public string filingdt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<Documents> documents { get; set; }
            public class Documents
            {
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string ntty { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public double val { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string inv_typ { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double txval { get; set; }
                public string iseligible { get; set; }
                public string reason { get; set; }
                public string gstr2bPrd { get; set; }
                public string itcRedReq { get; set; }
                public double declIgst { get; set; }
                public double declSgst { get; set; }
                public double declCgst { get; set; }
                public double declCess { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ITCDetail itcDtls { get; set; }
                public class ITCDetail
                {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                }
            }
        }
        /// <summary>
        /// ECOMA has the widest set: ont, nt, oinum/oidt and inum/idt. Each document therefore
        /// holds four DateTime fields, each under the MinValue and null rules given for B2B idt.
        /// </summary>
        public class ECOMA
        {
            public string stin { get; set; }
            public string rtnPrd { get; set; }
            public string filingdt { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<Documents> documents { get; set; }

            /// <summary>
            /// Like every Documents class here, this one has no constructor or initializers. A new
            /// instance starts with null strings, 0 amounts and DateTime.MinValue dates.
            /// </summary>
            public class Documents
            {
                public string ont_num { get; set; }
                public DateTime ont_dt { get; set; }
                public string ontty { get; set; }
                public string nt_num { get; set; }
                public DateTime nt_dt { get; set; }
                public string ntty { get; set; }
                public string oinum { get; set; }
                public DateTime oidt { get; set; }
                public string inum { get; set; }
                public DateTime idt { get; set; }
                public double val { get; set; }
                public string pos { get; set; }
                public string rchrg { get; set; }
                public string inv_typ { get; set; }
                public double iamt { get; set; }
                public double camt { get; set; }
                public double samt { get; set; }
                public double csamt { get; set; }
                public double txval { get; set; }
                public string iseligible { get; set; }
                public string reason { get; set; }
                public string gstr2bPrd { get; set; }
                public string itcRedReq { get; set; }
                public double declIgst { get; set; }
                public double declSgst { get; set; }
                public double declCgst { get; set; }
                public double declCess { get; set; }
                /// <summary>
                /// Here too, a null itcDtls is omitted on output; the other 27 properties of this
                /// class carry no such attribute.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ITCDetail itcDtls { get; set; }
                /// <summary>
                /// This is the sixth copy of the same four-double shape. A change to one copy does
                /// not reach the others, so edits must be repeated in each section.
                /// </summary>
                public class ITCDetail
                {
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }
                }
            }
        }

    }
}
