/*
 * Shapes the JSON reply to a notification: notify_id and rremarks, plus optional document actions
 * and attachments that Json.NET leaves out when null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class ReplyNotificationJson
    {
        public string notify_id { get; set; }
        public string rremarks { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DocumentDetailsJson> documents { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<AttachmentDetailsJson> attachments { get; set; }

        /// <summary>
        /// Only id and actiontaken are sent for each document, matching the members of those names
        /// in a fetched notification's documents.
        /// </summary>
        public class DocumentDetailsJson
        {
            public int id { get; set; }
            public int actiontaken { get; set; }
        }

        public class AttachmentDetailsJson
        {
            public string atta_type { get; set; }
            public string atta_ref_no { get; set; }
            public string atta_name { get; set; }
        }
    }
}
