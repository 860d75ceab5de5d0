using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    //ANX2-JSON summary
    public class ANX2SummaryJson
    {
        /// <summary>
        /// Nothing on this class suppresses serialization, so every scalar is written. A null
        /// string goes out as JSON null, because only the list below carries
        /// NullValueHandling.Ignore.
        /// </summary>
        public string gstin { get; set; }
        public string rtnprd { get; set; }
        public string summtyp { get; set; }
        public string chksum { get; set; }

        /// <summary>
        /// A null list is left out of the output rather than written as null. An empty list is
        /// still written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SecSum> secsum { get; set; }

        public class SecSum
        {
            public string secnm { get; set; }
            public string chksum { get; set; }
            /// <summary>
            /// Counts are held as double, like the amounts. A document count read from JSON such as
            /// 3 becomes 3.0, and it is written back as 3.0 rather than 3.
            /// </summary>
            public double ttldoc { get; set; }
            public double ttlval { get; set; }
            public double ttligst { get; set; }
            public double ttlcgst { get; set; }
            public double ttlsgst { get; set; }
            public double ttlcess { get; set; }
            public double ttltxval { get; set; }
            public double ttltax { get; set; }

            /// <summary>
            /// The action and counterparty breakdowns are each left out when null, so a section can
            /// carry either breakdown, both, or neither.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<ActionSumJson> actionsum { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<CptySumJson> cptysum { get; set; }

            public class ActionSumJson
            {
                public string action { get; set; }
                public double ttldoc { get; set; }
                public double ttlval { get; set; }
                public double ttligst { get; set; }
                public double ttlcgst { get; set; }
                public double ttlsgst { get; set; }
                public double ttlcess { get; set; }
                public double ttltxval { get; set; }
                public double ttltax { get; set; }
            }

            public class CptySumJson
            {
                public string ctin { get; set; }
                public string chksum { get; set; }

                /// <summary>
                /// When totactsum is null it is left out, and only ctin and chksum are written for
                /// the counterparty.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public virtual List<TotalActionJson> totactsum { get; set; }

                /// <summary>
                /// This per-counterparty action total keeps only the count, taxable value and tax,
                /// not the split by tax head.
                /// </summary>
                public class TotalActionJson
                {
                    public string action { get; set; }
                    public double ttldoc { get; set; }
                    public double ttltxval { get; set; }
                    public double ttltax { get; set; }
                }
            }
        }
    }

    //ANX2 JSON
    public class ANX2Json
    {
        /// <summary>
        /// Newtonsoft.Json calls a public method named ShouldSerialize plus the property name
        /// before writing that property. Returning false means isdc is never written, although it
        /// is still filled when a portal document is read.
        /// </summary>
        public bool ShouldSerializeisdc() { return false; }
        /// <summary>
        /// itcsum is likewise read from the portal but never sent back. Its NullValueHandling
        /// attribute only matters when reading, because writing is already suppressed here.
        /// </summary>
        public bool ShouldSerializeitcsum() { return false; }

        //Basic structure for ANX2
        public string gstin { get; set; }

        public string rtnprd { get; set; }

        /// <summary>
        /// Each section list is left out when null, so a document built for one section sends only
        /// that section's array.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<B2BJson> b2b { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SezWpJson> sezwp { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SezWopJson> sezwop { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DEJson> de { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<IsdcJson> isdc { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ItcSumJson> itcsum { get; set; }

        /// <summary>
        /// This is the shared error shape used at every level: section entry, document, document
        /// detail and item. Its fields have no ShouldSerialize method, so they are written whenever
        /// errorDetails is not null.
        /// </summary>
        public class Anx2Errors
        {
            public string errCd { get; set; }
            public string errMsg { get; set; }
        }

        //B2B JSON
        public class B2BJson
        {
            /// <summary>
            /// error_msg and error_cd are flat error fields that are taken in when reading. Their
            /// ShouldSerialize methods return false, so they never appear in the output.
            /// </summary>
            public string error_msg { get; set; }

            public bool ShouldSerializeerror_msg() { return false; }

            public string error_cd { get; set; }

            public bool ShouldSerializeerror_cd() { return false; }

            /// <summary>
            /// Unlike the flat error fields, errorDetails is written whenever it has a value.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx2Errors errorDetails { get; set; }

            public string ctin { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<B2BDocJson> docs { get; set; }

            public class B2BDocJson
            {
                public string doctyp { get; set; }
                /// <summary>
                /// diffprcnt, sec7act, rfndelg and pos are read but never written. Because
                /// diffprcnt is a double, it is 0 when the JSON omits it.
                /// </summary>
                public double diffprcnt { get; set; }

                public bool ShouldSerializediffprcnt() { return false; }

                public string sec7act { get; set; }

                public bool ShouldSerializesec7act() { return false; }

                public string rfndelg { get; set; }

                public bool ShouldSerializerfndelg() { return false; }

                public string pos { get; set; }

                public bool ShouldSerializepos() { return false; }

                /// <summary>
                /// action, chksum and itcent have no suppression, so they are written on every
                /// document, as null if they were never set.
                /// </summary>
                public string action { get; set; }
                public string chksum { get; set; }

                /// <summary>
                /// itcent is written while itcentedtbl below is not. Only the first of the two
                /// travels back to the portal.
                /// </summary>
                public string itcent { get; set; }

                public string itcentedtbl { get; set; }

                public bool ShouldSerializeitcentedtbl() { return false; }

                public string clmrfnd { get; set; }

                public bool ShouldSerializeclmrfnd() { return false; }
                public string cfs { get; set; }

                public bool ShouldSerializecfs() { return false; }
                /// <summary>
                /// uplddt is a non-nullable DateTime. If the JSON lacks it, it stays
                /// DateTime.MinValue. It is never written in either case.
                /// </summary>
                public DateTime uplddt { get; set; }

                public bool ShouldSerializeuplddt() { return false; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public B2bDocDetailJson doc { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx2Errors errorDetails { get; set; }

                /// <summary>
                /// items is read but never serialized, because ShouldSerializeitems returns false.
                /// The NullValueHandling setting therefore only affects reading.
                /// </summary>
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<B2BItemJson> items { get; set; }

                public bool ShouldSerializeitems() { return false; }

                public class B2bDocDetailJson
                {
                    public string num { get; set; }
                    /// <summary>
                    /// dt is a non-nullable DateTime with no suppression, so it is always written.
                    /// If the value was never set, DateTime.MinValue goes out. Its text format
                    /// follows the serializer's date settings.
                    /// </summary>
                    public DateTime dt { get; set; }
                    /// <summary>
                    /// val is read but not written. The document is sent with num, dt and any
                    /// errorDetails only.
                    /// </summary>
                    public double val { get; set; }

                    public bool ShouldSerializeval() { return false; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }

                public class B2BItemJson
                {
                    public string hsn { get; set; }
                    /// <summary>
                    /// These item amounts have no ShouldSerialize methods, but the whole items list
                    /// is suppressed by its parent document, so they are never sent.
                    /// </summary>
                    public double txval { get; set; }
                    public double rate { get; set; }
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }
            }
        }

        //SEZ JSON
        public class SezWpJson
        {
            /// <summary>
            /// This has the same read-only error fields as B2BJson. Only errorDetails and the data
            /// fields are written.
            /// </summary>
            public string error_msg { get; set; }

            public bool ShouldSerializeerror_msg() { return false; }

            public string error_cd { get; set; }

            public bool ShouldSerializeerror_cd() { return false; }

            public string ctin { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SezWpDocJson> docs { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx2Errors errorDetails { get; set; }

            public class SezWpDocJson
            {
                public string doctyp { get; set; }
                /// <summary>
                /// This section follows the same written and read-only split as the B2B documents:
                /// diffprcnt, sec7act, rfndelg, pos, itcentedtbl, clmrfnd, cfs, uplddt, items and
                /// doc.val are never written.
                /// </summary>
                public double diffprcnt { get; set; }

                public bool ShouldSerializediffprcnt() { return false; }

                public string sec7act { get; set; }

                public bool ShouldSerializesec7act() { return false; }

                public string rfndelg { get; set; }

                public bool ShouldSerializerfndelg() { return false; }

                public string pos { get; set; }

                public bool ShouldSerializepos() { return false; }

                public string action { get; set; }
                public string chksum { get; set; }

                public string itcent { get; set; }

                public string itcentedtbl { get; set; }

                public bool ShouldSerializeitcentedtbl() { return false; }

                public string clmrfnd { get; set; }

                public bool ShouldSerializeclmrfnd() { return false; }
                public string cfs { get; set; }

                public bool ShouldSerializecfs() { return false; }
                /// <summary>
                /// As in B2B, uplddt is DateTime.MinValue when the JSON omits it, and it is never
                /// written.
                /// </summary>
                public DateTime uplddt { get; set; }

                public bool ShouldSerializeuplddt() { return false; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWpDocDetailJson doc { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx2Errors errorDetails { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<SezWpItemJson> items { get; set; }

                public bool ShouldSerializeitems() { return false; }

                public class SezWpDocDetailJson
                {
                    public string num { get; set; }
                    /// <summary>
                    /// This date is always written, as DateTime.MinValue if it was never set.
                    /// </summary>
                    public DateTime dt { get; set; }
                    public double val { get; set; }

                    public bool ShouldSerializeval() { return false; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }

                /// <summary>
                /// This item is never written, because ShouldSerializeitems on the parent document
                /// returns false.
                /// </summary>
                public class SezWpItemJson
                {
                    public string hsn { get; set; }
                    public double txval { get; set; }
                    public double rate { get; set; }
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }
            }
        }

        //SEZ WOP JSON
        public class SezWopJson
        {
            /// <summary>
            /// As in the other sections, the flat error fields are read but never written.
            /// </summary>
            public string error_msg { get; set; }

            public bool ShouldSerializeerror_msg() { return false; }

            public string error_cd { get; set; }

            public bool ShouldSerializeerror_cd() { return false; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx2Errors errorDetails { get; set; }

            public string ctin { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<SezWopDocJson> docs { get; set; }

            public class SezWopDocJson
            {
                /// <summary>
                /// This document type has no diffprcnt, sec7act, itcentedtbl or clmrfnd. Only
                /// rfndelg, pos, cfs, uplddt, items and doc.val are suppressed here.
                /// </summary>
                public string doctyp { get; set; }

                public string rfndelg { get; set; }

                public bool ShouldSerializerfndelg() { return false; }

                public string pos { get; set; }

                public bool ShouldSerializepos() { return false; }

                public string action { get; set; }
                public string chksum { get; set; }
                /// <summary>
                /// itcent is written on every document, as null when it was never set.
                /// </summary>
                public string itcent { get; set; }

                public string cfs { get; set; }

                public bool ShouldSerializecfs() { return false; }
                /// <summary>
                /// uplddt is DateTime.MinValue when the JSON omits it, and it is never written.
                /// </summary>
                public DateTime uplddt { get; set; }

                public bool ShouldSerializeuplddt() { return false; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx2Errors errorDetails { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public SezWopDocDetailJson doc { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<SezWopDocItemJson> items { get; set; }

                public bool ShouldSerializeitems() { return false; }

                public class SezWopDocDetailJson
                {
                    public string num { get; set; }
                    /// <summary>
                    /// This date is always written, as DateTime.MinValue if it was never set.
                    /// </summary>
                    public DateTime dt { get; set; }
                    public double val { get; set; }

                    public bool ShouldSerializeval() { return false; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }

                /// <summary>
                /// The item holds only hsn, txval and rate, with no tax-head amounts. It is never
                /// written because the parent suppresses items.
                /// </summary>
                public class SezWopDocItemJson
                {
                    public string hsn { get; set; }
                    public double txval { get; set; }
                    public double rate { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }
            }
        }

        //De Json
        public class DEJson
        {
            /// <summary>
            /// As in the other sections, the flat error fields are read but never written.
            /// </summary>
            public string error_msg { get; set; }

            public bool ShouldSerializeerror_msg() { return false; }

            public string error_cd { get; set; }

            public bool ShouldSerializeerror_cd() { return false; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx2Errors errorDetails { get; set; }

            public string ctin { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DeemedExpDocJson> docs { get; set; }

            public class DeemedExpDocJson
            {
                public string doctyp { get; set; }
                /// <summary>
                /// The deemed-export documents repeat the B2B rules: the same fields are suppressed
                /// on write and the same ones are sent.
                /// </summary>
                public double diffprcnt { get; set; }

                public bool ShouldSerializediffprcnt() { return false; }

                public string sec7act { get; set; }

                public bool ShouldSerializesec7act() { return false; }

                public string rfndelg { get; set; }

                public bool ShouldSerializerfndelg() { return false; }

                public string pos { get; set; }

                public bool ShouldSerializepos() { return false; }

                public string action { get; set; }
                public string chksum { get; set; }

                public string itcent { get; set; }

                public string itcentedtbl { get; set; }

                public bool ShouldSerializeitcentedtbl() { return false; }

                public string clmrfnd { get; set; }

                public bool ShouldSerializeclmrfnd() { return false; }

                public string cfs { get; set; }

                public bool ShouldSerializecfs() { return false; }

                /// <summary>
                /// uplddt is DateTime.MinValue when the JSON omits it, and it is never written.
                /// </summary>
                public DateTime uplddt { get; set; }

                public bool ShouldSerializeuplddt() { return false; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public DeemedExpDocDetailJson doc { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx2Errors errorDetails { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<DeemedExpItemDetailJson> items { get; set; }

                public bool ShouldSerializeitems() { return false; }

                public class DeemedExpDocDetailJson
                {
                    public string num { get; set; }
                    /// <summary>
                    /// This date is always written, as DateTime.MinValue if it was never set.
                    /// </summary>
                    public DateTime dt { get; set; }
                    public double val { get; set; }

                    public bool ShouldSerializeval() { return false; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }

                public class DeemedExpItemDetailJson
                {
                    /// <summary>
                    /// The item amounts are read only, because the parent document suppresses
                    /// items.
                    /// </summary>
                    public string hsn { get; set; }
                    public double txval { get; set; }
                    public double rate { get; set; }
                    public double igst { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double cess { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Anx2Errors errorDetails { get; set; }
                }
            }
        }

        //ISDC JSON
        public class IsdcJson
        {
            /// <summary>
            /// This whole section is read only, since the root suppresses isdc. The per-field rules
            /// below therefore matter only for reading.
            /// </summary>
            public string error_msg { get; set; }

            public bool ShouldSerializeerror_msg() { return false; }

            public string error_cd { get; set; }

            public bool ShouldSerializeerror_cd() { return false; }

            /// <summary>
            /// org holds the original document and amd holds its amendment. Each is left out when
            /// null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public IsdcOrgJson org { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx2Errors errorDetails { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public IsdcAmdJson amd { get; set; }

            public class IsdcOrgJson
            {
                public string ctin { get; set; }
                public string dtaxprd { get; set; }
                public string num { get; set; }
                /// <summary>
                /// The original's dt is a DateTime, so it is parsed when read. A date string the
                /// serializer cannot parse makes deserialization fail.
                /// </summary>
                public DateTime dt { get; set; }
                public string doctyp { get; set; }
                public string isamended { get; set; }
                public double igst { get; set; }
                public double sgst { get; set; }
                public double cgst { get; set; }
                public double cess { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx2Errors errorDetails { get; set; }
            }

            public class IsdcAmdJson
            {
                public string ctin { get; set; }
                public string dtaxprd { get; set; }
                public string num { get; set; }
                /// <summary>
                /// The amendment's dt is a string, so it keeps whatever text the portal sent, and a
                /// missing value stays null.
                /// </summary>
                public string dt { get; set; }
                public string doctyp { get; set; }
                public double igst { get; set; }
                public double sgst { get; set; }
                public double cgst { get; set; }
                public double cess { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Anx2Errors errorDetails { get; set; }
            }
        }

        //ITC update JSON
        public class ItcSumJson
        {
            /// <summary>
            /// This whole section is read only, since the root suppresses itcsum.
            /// </summary>
            public string error_msg { get; set; }

            public bool ShouldSerializeerror_msg() { return false; }

            public string error_cd { get; set; }

            public bool ShouldSerializeerror_cd() { return false; }

            public string action { get; set; }
            /// <summary>
            /// The amounts are doubles and read as 0 when the JSON omits them.
            /// </summary>
            public double val { get; set; }
            public double igst { get; set; }
            public double sgst { get; set; }
            public double cgst { get; set; }
            public double cess { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Anx2Errors errorDetails { get; set; }
        }
    }

    /// <summary>
    /// Represents the JSON model for ANX1 summary data.
    /// This class encapsulates the overall summary information for ANX1 form submission.
    /// </summary>
    public class ANX1SummaryJson
    {
        /// <summary>
        /// Gets or sets the GSTIN (GST Identification Number).
        /// </summary>
        public string gstin { get; set; }
        /// <summary>
        /// Gets or sets the tax return period.
        /// </summary>
        public string rtnprd { get; set; }
        /// <summary>
        /// Gets or sets the summary type.
        /// </summary>
        public string summtyp { get; set; }
        /// <summary>
        /// Gets or sets the checksum value.
        /// </summary>
        public string chksum { get; set; }
        /// <summary>
        /// Gets or sets the timestamp of the last summary.
        /// </summary>
        public string lastSummaryTs { get; set; }
        /// <summary>
        /// Gets or sets the list of section summaries.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SecSum> secsum { get; set; }

        /// <summary>
        /// Represents a section summary within the ANX1 summary JSON.
        /// Contains aggregated tax data for a specific transaction type.
        /// </summary>
        public class SecSum
        {
            /// <summary>
            /// Gets or sets the section name.
            /// </summary>
            public string secnm { get; set; }
            /// <summary>
            /// Gets or sets the checksum value.
            /// </summary>
            public string chksum { get; set; }
            /// <summary>
            /// Gets or sets the total document count.
            /// </summary>
            public double ttldoc { get; set; }
            /// <summary>
            /// Gets or sets the total invoice value.
            /// </summary>
            public double ttlval { get; set; }
            /// <summary>
            /// Gets or sets the total taxable value.
            /// </summary>
            public double ttltxval { get; set; }
            /// <summary>
            /// Gets or sets the total IGST amount.
            /// </summary>
            public double ttligst { get; set; }
            /// <summary>
            /// Gets or sets the total CGST amount.
            /// </summary>
            public double ttlcgst { get; set; }
            /// <summary>
            /// Gets or sets the total SGST amount.
            /// </summary>
            public double ttlsgst { get; set; }
            /// <summary>
            /// Gets or sets the total CESS amount.
            /// </summary>
            public double ttlcess { get; set; }
            /// <summary>
            /// Gets or sets the total tax amount.
            /// </summary>
            public double ttltax { get; set; }

            /// <summary>
            /// Gets or sets the counterparty summary list.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<CptySum> cptysum { get; set; }

            /// <summary>
            /// Gets or sets the action summary list.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<ActionSum> actionsum { get; set; }

            /// <summary>
            /// Gets or sets the document type summary list.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public virtual List<DocTypSum> doctypsum { get; set; }

            /// <summary>
            /// Represents a counterparty summary within the ANX1 summary JSON.
            /// Contains aggregated tax data for a specific counterparty.
            /// </summary>
            public class CptySum
            {
                /// <summary>
                /// Gets or sets the counterparty GSTIN.
                /// </summary>
                public string ctin { get; set; }
                /// <summary>
                /// Gets or sets the checksum value.
                /// </summary>
                public string chksum { get; set; }
                /// <summary>
                /// Gets or sets the total document count.
                /// </summary>
                public double ttldoc { get; set; }
                /// <summary>
                /// Gets or sets the total invoice value.
                /// </summary>
                public double ttlval { get; set; }
                /// <summary>
                /// Gets or sets the total taxable value.
                /// </summary>
                public double ttltxval { get; set; }
                /// <summary>
                /// Gets or sets the total IGST amount.
                /// </summary>
                public double ttligst { get; set; }
                /// <summary>
                /// Gets or sets the total CGST amount.
                /// </summary>
                public double ttlcgst { get; set; }
                /// <summary>
                /// Gets or sets the total SGST amount.
                /// </summary>
                public double ttlsgst { get; set; }
                /// <summary>
                /// Gets or sets the total CESS amount.
                /// </summary>
                public double ttlcess { get; set; }
                /// <summary>
                /// Gets or sets the total tax amount.
                /// </summary>
                public double ttltax { get; set; }
            }

            /// <summary>
            /// Represents an action summary within the ANX1 summary JSON.
            /// Contains aggregated tax data for a specific action type.
            /// </summary>
            public class ActionSum
            {
                /// <summary>
                /// Gets or sets the action code.
                /// </summary>
                public string action { get; set; }
                /// <summary>
                /// Gets or sets the checksum value.
                /// </summary>
                public string chksum { get; set; }
                /// <summary>
                /// Gets or sets the total document count.
                /// </summary>
                public double ttldoc { get; set; }
                /// <summary>
                /// Gets or sets the total invoice value.
                /// </summary>
                public double ttlval { get; set; }
                /// <summary>
                /// Gets or sets the total taxable value.
                /// </summary>
                public double ttltxval { get; set; }
                /// <summary>
                /// Gets or sets the total IGST amount.
                /// </summary>
                public double ttligst { get; set; }
                /// <summary>
                /// Gets or sets the total CGST amount.
                /// </summary>
                public double ttlcgst { get; set; }
                /// <summary>
                /// Gets or sets the total SGST amount.
                /// </summary>
                public double ttlsgst { get; set; }
                /// <summary>
                /// Gets or sets the total CESS amount.
                /// </summary>
                public double ttlcess { get; set; }
                /// <summary>
                /// Gets or sets the total tax amount.
                /// </summary>
                public double ttltax { get; set; }
            }

            /// <summary>
            /// Represents a document type summary within the ANX1 summary JSON.
            /// Contains aggregated tax data for a specific document type.
            /// </summary>
            public class DocTypSum
            {
                /// <summary>
                /// Gets or sets the document type.
                /// </summary>
                public string doctyp { get; set; }
                /// <summary>
                /// Gets or sets the checksum value.
                /// </summary>
                public string chksum { get; set; }
                /// <summary>
                /// Gets or sets the total document count.
                /// </summary>
                public double ttldoc { get; set; }
                /// <summary>
                /// Gets or sets the total invoice value.
                /// </summary>
                public double ttlval { get; set; }
                /// <summary>
                /// Gets or sets the total taxable value.
                /// </summary>
                public double ttltxval { get; set; }
                /// <summary>
                /// Gets or sets the total IGST amount.
                /// </summary>
                public double ttligst { get; set; }
                /// <summary>
                /// Gets or sets the total CGST amount.
                /// </summary>
                public double ttlcgst { get; set; }
                /// <summary>
                /// Gets or sets the total SGST amount.
                /// </summary>
                public double ttlsgst { get; set; }
                /// <summary>
                /// Gets or sets the total CESS amount.
                /// </summary>
                public double ttlcess { get; set; }
                /// <summary>
                /// Gets or sets the total tax amount.
                /// </summary>
                public double ttltax { get; set; }
            }
        }
    }
}
