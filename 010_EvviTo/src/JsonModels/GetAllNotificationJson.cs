/*
 * Holds the JSON returned when notifications are listed: a gstin plus a list of notification
 * records, each with its documents, reminders and attachments. The nested types repeat the shapes
 * of CreateNotificationJson and add fields that appear only in responses, such as notify_id,
 * trdnm, rremarks, replydate, notiftyp, the document id and actiontaken, and atta_from. These
 * classes are separate types from those in GetNotificationByIdJson even where their members match,
 * so moving data between them means copying member by member.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class GetAllNotificationJson
    {
        public string gstin { get; set; }

        /// <summary>
        /// With NullValueHandling.Ignore, a JSON null leaves notifications unset, and a response
        /// without the key also leaves it null, so the list can be null after deserialization.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<NotificationDetailsJson> notifications { get; set; }
        public class NotificationDetailsJson
        {
            public string notify_id { get; set; }
            public string cptype { get; set; }
            public string cpgstin { get; set; }
            public string trdnm { get; set; }
            public string subject { get; set; }
            public string sremarks { get; set; }
            public string rremarks { get; set; }
            public DateTime notifdate { get; set; }
            /// <summary>
            /// notifdate and replydate are non-nullable, so a record without those keys keeps
            /// DateTime.MinValue.
            /// </summary>
            public DateTime replydate { get; set; }
            public int notiftyp { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<DocumentDetailsJson> documents { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ReminderDetailsJson> reminders { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<AttachmentDetailsJson> attachments { get; set; }

            public class DocumentDetailsJson
            {
                /// <summary>
                /// id is not present in CreateNotificationJson.DocumentDetails;
                /// ReplyNotificationJson.DocumentDetailsJson sends back members named id and
                /// actiontaken.
                /// </summary>
                public int id { get; set; }
                public string doctype { get; set; }
                public string docnum { get; set; }
                public double docvalue { get; set; }
                public DateTime docdate { get; set; }
                public string pos { get; set; }
                public string inv_typ { get; set; }
                public string rchrg { get; set; }
                public int actionreq { get; set; }
                public int actiontaken { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public List<ItemDetailsJson> items { get; set; }

                public class ItemDetailsJson
                {
                    public double rate { get; set; }
                    public double taxvalue { get; set; }
                    public double cgst { get; set; }
                    public double sgst { get; set; }
                    public double igst { get; set; }
                    public double cess { get; set; }
                }
            }

            public class ReminderDetailsJson
            {
                public string fy { get; set; }
                public string rtnprd { get; set; }
                public string rtntyp { get; set; }
            }

            public class AttachmentDetailsJson
            {
                public string atta_type { get; set; }
                public string atta_ref_no { get; set; }
                public string atta_name { get; set; }
                /// <summary>
                /// atta_from exists only on attachments read from responses; the create and reply
                /// attachment types lack it.
                /// </summary>
                public int atta_from { get; set; }
            }
        }
    }
}
