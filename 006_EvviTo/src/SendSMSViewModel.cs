/*
 * Drives an SMS sending screen. The constructor fills the recipient numbers and loads the SMS
 * settings from App.AppSetting, and SnedSMS_Unloaded writes them back. Recipients come from the
 * caller's number when one is given, otherwise from the taxpayer record matching the form's
 * TaxPayerID. On unload the stored user ID and password are blanked unless their remember flags
 * are set, and then the application settings are saved.
 */
#region Namespace Inclusions

using LorlaBex;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using static EvviTo.Shared;

#endregion



namespace EvviTo
{
    class SendSMSViewModel : Workspace
    {
        #region ViewProperty and PropertyMembers
        private static NLogLogger Logger = new NLogLogger(typeof(SearchTaxPayerViewModel));

        SMSSettings _SMSSettings;
        public SMSSettings smsSettings
        {
            get
            {
                return _SMSSettings;
            }
            set
            {
                if (object.Equals(_SMSSettings, value)) return;
                _SMSSettings = value;
                RaisePropertyChanged("smsSettings");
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

        #endregion

        #region Constructor

        public SendSMSViewModel(TPFormInfo tpfInfo = null, string strMobileNo = "")
        {
            // Cases: tpfInfo given and strMobileNo empty means a database lookup; a non-empty
            // strMobileNo wins even when tpfInfo is given; with neither, MobileNos becomes "" and,
            // since the field started as null, a change is raised.
            if (tpfInfo != null && string.IsNullOrEmpty(strMobileNo))
            {
                using (MainContext m = new MainContext())
                {
                    // Takes the first taxpayer whose TPClientId equals the form's TaxPayerID; the
                    // context is disposed as soon as the number is read.
                    MobileNos = m.dbTaxPayerInfo.FirstOrDefault(p => p.TPClientId == tpfInfo.TaxPayerID).MobileNo;
                }                
            }
            else
            {
                MobileNos = strMobileNo;
            }

            smsSettings = App.AppSetting.SmsSettings;

            // These fallbacks give the view a settings object and a template list to bind to even
            // when none was saved.
            if (smsSettings == null)
            {
                smsSettings = new SMSSettings();
            }
            if (smsSettings.lstTemplates == null)
            {
                smsSettings.lstTemplates = new ObservableCollection<SMSSettings.SMSTemplateItem>();
            }
            Header = "Submit SMS";

        }
        #endregion

        public void SnedSMS_Unloaded()
        {
            App.AppSetting.SmsSettings = smsSettings;
            // With ?. a null settings object yields null, which is not equal to false, so only an
            // explicit false clears the field.
            if (App.AppSetting.SmsSettings?.RememberUserID == false)
            {
                App.AppSetting.SmsSettings.SmsHostUserID = "";
            }

            if (App.AppSetting.SmsSettings?.RememberPwd == false)
            {
                App.AppSetting.SmsSettings.SmsHostPassword = "";
            }
            // Saving comes last so the blanked credentials are what gets persisted.
            App.SaveAPPSetting();
        }

    }
}
