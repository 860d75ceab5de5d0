/*
 * Holds a status reply whose ErrorReport sections are typed by classes nested in Gstr2Json, with
 * each property bound to the JSON key of the same name. Every section uses
 * NullValueHandling.Ignore, so it stays null when absent on read and is dropped when null on
 * write.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr2ReturnStatusJson
    {
        public string status_cd { get; set; }
        public string fp { get; set; }
        public ErrorReport error_report { get; set; }
        public string gstin { get; set; }
        public class ErrorReport
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.B2b> b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.ImpG> impg { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.ImpS> imps { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.Cdn> cdn { get; set; }
            /// <summary>
            /// nil_supplies is one NilSupply object rather than a list, so an array under this key
            /// fails deserialization.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Gstr2Json.NilSupply nil_supplies { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.Txi> txi { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.Txpd> txpd { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.Hsnsum> hsnsum { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.B2bur> b2bur { get; set; }
            /// <summary>
            /// Sections differ in JSON key only by name; for example itc_rvsl keeps its underscore,
            /// so a property spelled itcRvsl would never bind.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.ItcRvsl> itc_rvsl { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr2Json.Cdnur> cdnur { get; set; }

        }
    }
}
