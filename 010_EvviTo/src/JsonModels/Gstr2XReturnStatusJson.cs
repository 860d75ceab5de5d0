/*
 * Binds a status reply whose ErrorReport carries four optional lists typed by classes nested in
 * GSTR2XJson. Each list is left null when its key is absent and omitted when null on write.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr2XReturnStatusJson
    {
        public string status_cd { get; set; }
        public string fp { get; set; }
        public ErrorReport error_report { get; set; }
        public string gstin { get; set; }
        public class ErrorReport
        {
            /// <summary>
            /// tds and tdsa, like tcs and tcsa, are separate types, so rows of one cannot be placed
            /// in the other list.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR2XJson.TdsJson> tds { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR2XJson.TdsaJson> tdsa { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR2XJson.TcsJson> tcs { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<GSTR2XJson.TcsaJson> tcsa { get; set; }

        }
    }
}
