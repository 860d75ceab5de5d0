/*
 * Drives a WhatsApp message screen. The constructor resolves the recipient numbers and loads
 * App.WASetting. When event data is passed, it also pre-fills a message template and an attachment
 * from that data. Recipients come from the explicit number when one is given, otherwise from the
 * taxpayer record for the form's TaxPayerID. SnedWhatsApp_Unloaded clears the attachment fields,
 * assigns the settings back to App.WASetting, and saves both the WhatsApp and the application
 * settings.
 */
#region Namespace Inclusions

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using WAProAPI;
using static EvviTo.Shared;

#endregion



namespace EvviTo
{
    class SendWhatsAppViewModel : Workspace
    {
        #region ViewProperty and PropertyMembers
        private static NLogLogger Logger = new NLogLogger(typeof(SearchTaxPayerViewModel));

        WhatsAppSetting _WaSetting;
        public WhatsAppSetting WaSettings
        {
            get
            {
                return _WaSetting;
            }
            set
            {
                if (object.Equals(_WaSetting, value)) return;
                _WaSetting = value;
                RaisePropertyChanged("WaSettings");
            }
        }

        string _MobileNos;
        public string MobileNos
        {
            get
            {
                return _MobileNos;
            }
            set
            {
                if (string.Equals(_MobileNos, value, StringComparison.Ordinal)) return;
                _MobileNos = value;
                RaisePropertyChanged("MobileNos");
            }
        }
        /// <summary>
        /// Template shown on the screen. When event data is given, the constructor sets it to a
        /// fresh item holding only the passed message text.
        /// </summary>
        private WhatsAppSetting.WATemplateItem _SelectedMessageTemplate;
        public WhatsAppSetting.WATemplateItem SelectedMessageTemplate
        {
            get
            {
                return (_SelectedMessageTemplate);
            }
            set
            {
                if (object.Equals(_SelectedMessageTemplate, value)) return;
                _SelectedMessageTemplate = value;
                RaisePropertyChanged("SelectedMessageTemplate");
            }
        }
        #endregion
        #region Constructor

        public SendWhatsAppViewModel(TPFormInfo tpfInfo = null, string strMobileNo = "", CiEntitySendWhatsAppMsgEventArgs dsData = null)
        {
            // A non-empty strMobileNo wins even when tpfInfo is given; with tpfInfo and no number
            // the database is queried; with neither, MobileNos becomes "".
            if (tpfInfo != null && string.IsNullOrEmpty(strMobileNo))
            {
                using (MainContext m = new MainContext())
                {
                    MobileNos = m.dbTaxPayerInfo.FirstOrDefault(p => p.TPClientId == tpfInfo.TaxPayerID).MobileNo;
                }
            }
            else
            {
                MobileNos = strMobileNo;
            }

            WaSettings= App.WASetting;

            // These fallbacks give the view a settings object and a template list to bind to even
            // when none was saved.
            if (WaSettings == null)
            {
                WaSettings = new WhatsAppSetting();
            }
            if (WaSettings.lstTemplates == null)
            {
                WaSettings.lstTemplates = new ObservableCollection<WhatsAppSetting.WATemplateItem>();
            }

            // The pre-filled template is a new item, not one taken from lstTemplates; the base64
            // attachment and its file name are held on the settings object itself.
            if (dsData != null)
            {
                SelectedMessageTemplate = new WhatsAppSetting.WATemplateItem();
                SelectedMessageTemplate.MessageText = dsData.WhatsAppMsgText;
                WaSettings.Attachment = dsData.base64data;
                // A null FileName is shown as "No Attachment".
                WaSettings.AttachmentFileName = dsData?.FileName ?? "No Attachment";
            }
            Header = "Send WAPro Msg";
        }
        #endregion
        public void SnedWhatsApp_Unloaded()
        {
            // Clearing the attachment before assigning the settings back means this message's
            // attachment is not persisted with them.
            WaSettings.Attachment = "";
            WaSettings.AttachmentFileName = "";
            App.WASetting = WaSettings;
            // The WhatsApp settings are saved first, then the application settings.
            App.SaveWhatsAppSetting();
            App.SaveAPPSetting();
        }
    }


}
