/*
 * Describes a status reply whose ErrorReport groups entries into sections, each a list, or in one
 * case an object, typed by classes nested in Gstr1AJson. Newtonsoft.Json binds each property to
 * the key spelled the same way, matching case-insensitively when reading, so renaming a property
 * changes the wire format. Every ErrorReport member carries NullValueHandling.Ignore, so a section
 * that is absent or null in the JSON stays null after reading, and a null section is left out when
 * writing instead of being emitted as null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr1AReturnStatusJson
    {
        /// <summary>
        /// status_cd, fp and gstin have no attribute, so a null one is still written out as a null
        /// value.
        /// </summary>
        public string status_cd { get; set; }
        public string fp { get; set; }
        public ErrorReport error_report { get; set; }
        public string gstin { get; set; }
        /// <summary>
        /// Callers must null-check each section before iterating, because only the sections present
        /// in the reply get filled.
        /// </summary>
        public class ErrorReport
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.B2b> b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.B2ba> b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.B2cl> b2cl { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.B2cla> b2cla { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.B2cs> b2cs { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.B2csa> b2csa { get; set; }
            /// <summary>
            /// nil is a single object rather than a list, unlike the sections around it, so the
            /// value under this key must be a JSON object; an array here makes Newtonsoft.Json
            /// throw during deserialization.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr1AJson.Nil nil { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Exp> exp { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Expa> expa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.At> at { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Ata> ata { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Txpd> txpd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Txpda> txpda { get; set; }
            /// <summary>
            /// hsnsum and hsn share the Hsn row type but bind to separate keys, so rows read under
            /// one key never show up in the other list.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Hsn> hsnsum { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Hsn> hsn { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Cdnr> cdnr { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Cdnra> cdnra { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Cdnur> cdnur { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.Cdnura> cdnura { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.DocIssue> doc_issue { get; set; }
            /// <summary>
            /// paytx and clttx both hold SupEcoDetail.InvoiceDetail rows and differ only in the
            /// JSON key they read from.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.SupEcoDetail.InvoiceDetail> paytx { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.SupEcoDetail.InvoiceDetail> clttx { get; set; }
            /// <summary>
            /// The amended pair uses the InvoiceDetail nested in SupEcoaDetail instead, so these
            /// lists cannot be assigned to paytx or clttx.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.SupEcoaDetail.InvoiceDetail> paytxa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.SupEcoaDetail.InvoiceDetail> clttxa { get; set; }
            /// <summary>
            /// The four ecom_ keys each take a different nested type of EcomDetail, and the four
            /// ecoma_ keys below take the matching types under EcomaDetail.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomDetail.EcomB2b> ecom_b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomDetail.EcomB2c> ecom_b2c { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomDetail.EcomURP2B> ecom_urp2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomDetail.EcomURP2C> ecom_urp2c { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomaDetail.EcomB2ba> ecoma_b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomaDetail.EcomB2ca> ecoma_b2ca { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomaDetail.EcomURP2BA> ecoma_urp2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJson.EcomaDetail.EcomURP2CA> ecoma_urp2ca { get; set; }
        }
    }
}
