/*
 * Holds SMS gateway credentials, sender options and named message templates, reached through
 * APPSetting.SmsSettings and loaded with it from AppSetting.json.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviToBackup
{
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
        /// [NotMapped] and [Key] matter only to code that reads DataAnnotations; Json.NET ignores
        /// them, so lstTemplates still loads from JSON.
        /// </summary>
        [NotMapped]
        public virtual ObservableCollection<SMSTemplateItem> lstTemplates { get; set; }
        public class SMSTemplateItem
        {
            [Key]
            public string Name { get; set; }
            public string SMSText { get; set; }
            public string TemplateID { get; set; }
        }
    }
}
