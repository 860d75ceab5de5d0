/*
 * Shapes a JSON list of notify_id entries to delete, and Json.NET omits the list when it is null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class DeleteNotificationJson
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DeleteNotificationIds> notifids { get; set; }

        public class DeleteNotificationIds
        {
            public string notify_id { get; set; }
        }
    }
}
