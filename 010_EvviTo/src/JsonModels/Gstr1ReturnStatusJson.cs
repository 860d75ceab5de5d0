/*
 * Models a status reply whose ErrorReport holds optional sections of entries, typed by the classes
 * nested in Gstr1Json. Newtonsoft.Json binds each property by its own name, so property spellings
 * must stay identical to the JSON keys. All ErrorReport members use NullValueHandling.Ignore: a
 * missing or null section stays null on read and is omitted on write, which means code reading a
 * report has to test each section for null before use. The layout mirrors Gstr1AReturnStatusJson
 * key for key, but the element types come from Gstr1Json, so reports of the two classes cannot
 * share lists.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr1ReturnStatusJson
    {
        /// <summary>
        /// These four strings lack the attribute and are written as null when unset.
        /// </summary>
        public string status_cd { get; set; }
        public string fp { get; set; }
        public ErrorReport error_report { get; set; }
        public string gstin { get; set; }

        /// <summary>
        /// Only sections named in the reply are populated; an empty JSON array yields an empty list
        /// rather than null.
        /// </summary>
        public class ErrorReport
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.B2b> b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.B2ba> b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.B2cl> b2cl { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.B2cla> b2cla { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.B2cs> b2cs { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.B2csa> b2csa { get; set; }
            /// <summary>
            /// nil binds to a single Gstr1Json.Nil object, so the JSON under this key must be an
            /// object, not an array.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr1Json.Nil nil { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Exp> exp { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Expa> expa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.At> at { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Ata> ata { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Txpd> txpd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Txpda> txpda { get; set; }
            /// <summary>
            /// hsnsum and hsn reuse the same Hsn type under two separate keys.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Hsn> hsnsum { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Hsn> hsn { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Cdnr> cdnr { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Cdnra> cdnra { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Cdnur> cdnur { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.Cdnura> cdnura { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.DocIssue> doc_issue { get; set; }
            /// <summary>
            /// paytx and clttx share SupEcoDetail.InvoiceDetail and differ only in key.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.SupEcoDetail.InvoiceDetail> paytx { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.SupEcoDetail.InvoiceDetail> clttx { get; set; }
            /// <summary>
            /// The amended lists switch to SupEcoaDetail.InvoiceDetail, a separate nested type.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.SupEcoaDetail.InvoiceDetail> paytxa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.SupEcoaDetail.InvoiceDetail> clttxa { get; set; }
            /// <summary>
            /// Each ecom_ and ecoma_ key maps to its own nested type under EcomDetail or
            /// EcomaDetail, in matching order.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomDetail.EcomB2b> ecom_b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomDetail.EcomB2c> ecom_b2c { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomDetail.EcomURP2B> ecom_urp2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomDetail.EcomURP2C> ecom_urp2c { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomaDetail.EcomB2ba> ecoma_b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomaDetail.EcomB2ca> ecoma_b2ca { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomaDetail.EcomURP2BA> ecoma_urp2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1Json.EcomaDetail.EcomURP2CA> ecoma_urp2ca { get; set; }
        }
    }
}
