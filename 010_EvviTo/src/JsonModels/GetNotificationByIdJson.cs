/*
 * Holds the JSON for a single notification fetched by id. Its record fields match
 * GetAllNotificationJson.NotificationDetailsJson and sit at the top level together with gstin. Its
 * documents, reminders and attachments lists use their own nested types, which match the
 * list-response ones member for member but cannot be used in their place in code.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class GetNotificationByIdJson
    {
        public string gstin { get; set; }
        public string notify_id { get; set; }
        public string cptype { get; set; }
        public string cpgstin { get; set; }
        public string trdnm { get; set; }
        public string subject { get; set; }
        public string sremarks { get; set; }
        public string rremarks { get; set; }
        /// <summary>
        /// notifdate and replydate are non-nullable, so missing keys leave DateTime.MinValue
        /// instead of null.
        /// </summary>
        public DateTime notifdate { get; set; }
        public DateTime replydate { get; set; }
        public int notiftyp { get; set; }

        /// <summary>
        /// Null lists are skipped when written and stay null when the key is absent, so each of the
        /// three lists may be null after reading.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DocumentDetailsJson> documents { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ReminderDetailsJson> reminders { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<AttachmentDetailsJson> attachments { get; set; }

        public class DocumentDetailsJson
        {
            public int id { get; set; }
            public string doctype { get; set; }
            public string docnum { get; set; }
            public double docvalue { get; set; }
            public DateTime docdate { get; set; }
            public string pos { get; set; }
            public string inv_typ { get; set; }
            public string rchrg { get; set; }
            public int actionreq { get; set; }
            /// <summary>
            /// actiontaken pairs with id; ReplyNotificationJson.DocumentDetailsJson carries exactly
            /// these two members back.
            /// </summary>
            public int actiontaken { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ItemDetailJson> items { get; set; }

            /// <summary>
            /// ItemDetailJson is named differently from ItemDetailsJson in the list response and
            /// ItemDetaiils in the create request, though all three carry the same six doubles.
            /// </summary>
            public class ItemDetailJson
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
            public int atta_from { get; set; }
        }
    }
}
