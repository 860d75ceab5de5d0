/*
 * A read model for a list of notices, each holding identifying codes and issue and response dates
 * as plain strings. Every member at both levels is omitted from serialized output when null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class NoticeJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<NoticeDtl> notices { get; set; }

        /// <summary>
        /// Dates stay strings here, so any sorting or comparison needs parsing by the caller.
        /// </summary>
        public class NoticeDtl
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string refId { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string arn { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string moduleCd { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string alertCd { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string dateOfIssue { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public string dateOfRespond { get; set; }
        }
    }
}
