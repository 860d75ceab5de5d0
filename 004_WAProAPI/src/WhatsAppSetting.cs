/*
 * Holds the WhatsApp settings as an entity keyed by Id: base URL, last message text and optional
 * appended text. Attachment, file name and template list are marked NotMapped, so they live only
 * in memory.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace WAProAPI
{
    public class WhatsAppSetting
    {
        [Key]
        public int Id { get; set; }


        public String WhatsAppBaseURL { get; set; }
        public String LastMessageText { get; set; }
        public bool AppendTextToMessage { get; set; }
        public String AppendMessageText { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Attachment { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string AttachmentFileName { get; set; }

        /// <summary>
        /// ObservableCollection raises change notifications when templates are added or removed.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public virtual ObservableCollection<WATemplateItem> lstTemplates { get; set; }

        public class WATemplateItem
        {
            /// <summary>
            /// Name is the template's key, so each template needs a distinct name.
            /// </summary>
            [Key]
            public string Name { get; set; }


            public String MessageText { get; set; }
        }
    }

}
