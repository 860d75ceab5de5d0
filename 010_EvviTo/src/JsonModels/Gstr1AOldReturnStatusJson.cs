/*
 * Holds a status reply of four top-level strings and an ErrorReport whose lists reuse the row
 * types nested in Gstr1AJsonOld. Newtonsoft.Json binds each property to the JSON key spelled the
 * same, since no PropertyName is given.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Gstr1AOldReturnStatusJson
    {
        public string status_cd { get; set; }
        public string fp { get; set; }
        public ErrorReport error_report { get; set; }
        public string gstin { get; set; }

        public class ErrorReport
        {
            /// <summary>
            /// Each section is skipped on write when null and stays null when absent on read.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJsonOld.B2b> b2b { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJsonOld.B2ba> b2ba { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJsonOld.Cdnr> cdnr { get; set; }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<Gstr1AJsonOld.Cdnra> cdnra { get; set; }
        }
    }
}
