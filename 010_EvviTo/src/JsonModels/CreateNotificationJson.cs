/*
 * Shapes the JSON body for creating a notification: sender fields at the top, then optional lists
 * of documents (each with item lines), reminders and attachments. Json.NET omits any list left
 * null and omits subject when it is null or empty. The other top-level strings are written even
 * when null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class CreateNotificationJson
    {
        public string cptype { get; set; }
        public string cpgstin { get; set; }
        public string subject { get; set; }
        /// <summary>
        /// Both null and "" make this return false, so a blank subject never reaches the output.
        /// </summary>
        public bool ShouldSerializesubject()
        {
            if (string.IsNullOrEmpty(subject))
            {
                return false;
            }
            return true;
        }
        public string sremarks { get; set; }

        /// <summary>
        /// A null list is omitted, but an empty list is still written as [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DocumentDetails> documents { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ReminderDetails> reminders { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<AttachmentDetails> attachments { get; set; }

        public class DocumentDetails
        {
            public string doctype { get; set; }
            public string docnum { get; set; }
            public double docvalue { get; set; }
            /// <summary>
            /// docdate is a non-nullable DateTime, so an unset date is written as DateTime.MinValue
            /// rather than omitted.
            /// </summary>
            public DateTime docdate { get; set; }
            public string pos { get; set; }
            public string inv_typ { get; set; }
            public string rchrg { get; set; }
            /// <summary>
            /// actionreq is an int and is always written, as 0 when unset.
            /// </summary>
            public int actionreq { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<ItemDetaiils> items { get; set; }

            /// <summary>
            /// ItemDetaiils holds one line's figures; its doubles are independent values, and
            /// nothing here checks that they add up to docvalue.
            /// </summary>
            public class ItemDetaiils
            {
                public double rate { get; set; }
                public double taxvalue { get; set; }
                public double cgst { get; set; }
                public double sgst { get; set; }
                public double igst { get; set; }
                public double cess { get; set; }
            }
        }

        public class ReminderDetails
        {
            public string fy { get; set; }
            public string rtnprd { get; set; }
            public string rtntyp { get; set; }
        }

        public class AttachmentDetails
        {
            public string atta_type { get; set; }
            public string atta_ref_no { get; set; }
            public string atta_name { get; set; }
        }
    }
}
