/*
 * A read model for one notice: its reference, dates and type as raw strings, a tax period, and two
 * lists of attached documents. Each top-level member is omitted when null, so a partly filled
 * object serializes only the keys that are set. No dates are parsed, and nothing is validated.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class NoticeDetailJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string arn { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string dateOfIssue { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string noticeType { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string dueDateOfReply { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public TaxPeriodDetail taxPeriod { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DocDetail> maindocs { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DocDetail> suppdocs { get; set; }

        /// <summary>
        /// Years and months are held as separate strings with no range or ordering check between
        /// the from and to values.
        /// </summary>
        public class TaxPeriodDetail
        {
            public string fromYear { get; set; }
            public string fromMonth { get; set; }
            public string toYear { get; set; }
            public string toMonth { get; set; }
        }

        /// <summary>
        /// Wraps the upload details under a dcupdtls key. A null wrapper emits an empty object for
        /// this document.
        /// </summary>
        public class DocDetail
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public DocumentUploadDetails dcupdtls { get; set; }

            /// <summary>
            /// Name, ct, ty, id and hash are passed through as unparsed strings.
            /// </summary>
            public class DocumentUploadDetails
            {
                public string docName { get; set; }
                public string ct { get; set; }
                public string ty { get; set; }
                public string id { get; set; }
                public string hash { get; set; }
            }
        }
    }
}
