/*
 * Entity classes mapped by data annotations: SMSSettings stores SMS host login, sender and message
 * preferences in the SMSSettings table, while SMSTemplateItem rows live in their own table.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorlaBex
{
    [Table("SMSSettings")]
    public class SMSSettings
    {
        [Key]
        public int Id { get; set; }

        public string SmsHostName { get; set; }
        public string SmsHostUserID { get; set; }
        public bool RememberUserID { get; set; }
        public string SmsHostPassword { get; set; }
        public bool RememberPwd { get; set; }
        public string SmsSenderID { get; set; }
        public string LastSmsText { get; set; }
        public bool AppendTextToSms { get; set; }
        public string AppendSmsText { get; set; }
        public bool LoginPanelExpanded { get; set; }


        /// <summary>
        /// Marked NotMapped, so templates are not stored or loaded with the settings row and must
        /// be filled separately.
        /// </summary>
        [NotMapped]
        public virtual ObservableCollection<SMSTemplateItem> lstTemplates { get; set; }

        [Table("SMSTemplateItem")]
        public class SMSTemplateItem
        {
            /// <summary>
            /// Name is the key, so two templates cannot share a name.
            /// </summary>
            [Key]
            public string Name { get; set; }
            public string SMSText { get; set; }
            public string TemplateID { get; set; }
        }


    }


  

}
