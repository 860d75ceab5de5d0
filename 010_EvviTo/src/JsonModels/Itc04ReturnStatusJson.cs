/*
 * Holds a status reply where the ErrorReport wraps one ITC04 object, which in turn holds five
 * lists typed by classes nested in Itc04Json. Only ITC04, m2jw and j2m are omitted on write when
 * null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class Itc04ReturnStatusJson
    {
        public string status_cd { get; set; }
        public string fp { get; set; }
        public ErrorReport error_report { get; set; }
        public string gstin { get; set; }

        public class ErrorReport
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITC4Error ITC04 { get; set; }
            public class ITC4Error
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<Itc04Json.M2JW> m2jw { get; set; }
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<Itc04Json.J2M> j2m { get; set; }
                /// <summary>
                /// table5A, table5B and table5C lack the attribute, so they are written as null
                /// when unset; table5A and table5B share the Table5A5B type under separate keys.
                /// </summary>
                public List<Itc04Json.Table5A5B> table5A { get; set; }
                public List<Itc04Json.Table5A5B> table5B { get; set; }
                public List<Itc04Json.Table5C> table5C { get; set; }
            }
        }
    }
}
