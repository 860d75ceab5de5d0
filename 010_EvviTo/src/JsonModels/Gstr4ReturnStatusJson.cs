/*
 * Models a status reply whose ErrorReport holds optional sections typed by classes nested in
 * Gstr4Json, each bound to the JSON key of the same name. Every section uses
 * NullValueHandling.Ignore, so a section absent from the reply stays null and a null section is
 * omitted on write. Consumers must null-check each section before walking it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr4ReturnStatusJson
    {
        /// <summary>
        /// The top-level strings have no attribute, so unlike the sections they are written even
        /// when null.
        /// </summary>
        public string status_cd { get; set; }
        public string fp { get; set; }
        public ErrorReport error_report { get; set; }
        public string gstin { get; set; }

        public class ErrorReport
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.B2B> b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.B2BA> b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.B2BUR> b2bur { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.B2BURA> b2bura { get; set; }
            /// <summary>
            /// The keys imp_s and imp_sa keep their underscore, while the property types IMPS and
            /// IMPSA do not; only the property name decides which key binds.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.IMPS> imp_s { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.IMPSA> imp_sa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.CDNR> cdnr { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.CDNRA> cdnra { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.CDNUR> cdnur { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.CDNURA> cdnura { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.TXOS> txos { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.TXOSA> txosa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.AT> at { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.ATA> ata { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.TXPD> txpd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.TXPDA> txpda { get; set; }
            /// <summary>
            /// tds is the last section and has no amended counterpart here, unlike the pairs above
            /// it.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr4Json.TDS> tds { get; set; }
        }
    }
}
