/*
 * A GSTR-1 upload user control built on ApiUCBase, holding state for OTP entry, schedule
 * selection, validation errors and API call logs. Many properties are backed by dependency
 * properties, so XAML bindings can read and write them. The constructor registers the Syncfusion
 * license and sets defaults. It then binds the layout to this instance, creates the GST session,
 * and chooses which HSN details panel to show from the financial year, filing period, feature flag
 * and API provider name.
 */
using Newtonsoft.Json;
using GenerateUDIN;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using SHDocVw;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.IO.Compression;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Timers;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        #region "Variable"
        private SHDocVw.InternetExplorer wb
        {
            get;
            set;
        }
        int FetchOTPAttempt = 0;
        int PreviousSelectedTabIndex;
        /// <summary>
        /// The interval is 1000 ms, so once started, Elapsed fires about once per second;
        /// SecondsElapsed starts at 300.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        int SecondsElapsed = 300;
        TimeSpan tSpan = new TimeSpan();
        bool OTPFetchInProgress = false;
        string EvcOTPTxnID;
        List<string> lstUploadSchedules;
        List<string> lstMarkAsUploadedSchedules;
        List<string> lstUnmarkAsUploadedSchedules;
        List<string> lstGenerateSchedules;
        List<string> lstDownloadSchedules;
        List<string> lstReferenceID;
        bool blnPreventLoadDataEvent = false;
        bool blnDataValidationCompleted = false;
        string CurrentPeriodReturnFrequency = "";

        /// <summary>
        /// An ObservableCollection, so bound grids refresh as log entries are added or removed.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();
        public System.Collections.ObjectModel.ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new System.Collections.ObjectModel.ObservableCollection<GSTRSummaryPanelModel>();
        public bool DownloadDataPresent { get; set; }
        int SummaryLoadCallNo = 0;
        public IList<string> SchemaErrorList { get; set; }
        public ObservableCollection<Core.SharedModel.ErrorModel> ValidationErrorList { get; set; }
        private int MaxPayloadRecords = 3000;

        private int Gstr1ID = 0;
        private int Gstr1RetId = 0;
        private int ErrorSNo = 0;

        int CurrentProcessRecords = 0;
        #endregion
        #region "Properties"

        private GSTSession _Session { get; set; }

        private Style GroupAreaBackground
        {
            // The cast assumes the stored value is a Style or null; any other type throws here.
            get { return (Style)base.GetValue(GroupAreaBackgroundProperty); }
            set { base.SetValue(GroupAreaBackgroundProperty, value); }
        }


        private string AuthDesignation
        {
            get { return (string)base.GetValue(AuthDesignationProperty); }
            set { base.SetValue(AuthDesignationProperty, value); }
        }
        public string ReturnDate
        {
            get { return (string)base.GetValue(ReturnDateProperty); }
            set { base.SetValue(ReturnDateProperty, value); }
        }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)base.GetValue(IsWhatsAppEnabledProperty); }
            set { base.SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public bool IsEcomScheduleVisible
        {
            get { return (bool)base.GetValue(IsEcomScheduleVisibleProperty); }
            set { base.SetValue(IsEcomScheduleVisibleProperty, value); }
        }
        
        public EvviTo.Core.GSTR3B dsGSTR3B
        {
            get { return (EvviTo.Core.GSTR3B)base.GetValue(dsGSTR3BProperty); }
            set { base.SetValue(dsGSTR3BProperty, value); }
        }

        public string FY
        {
            get { return (string)base.GetValue(FYProperty); }
            set { base.SetValue(FYProperty, value); }
        }

        #endregion
        public GSTR1Upload()
        {
            InitializeComponent();
            try
            {
                // Any licensing exception is swallowed so construction continues.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }


            blnDataValidationCompleted = false;

            selectedTabIndex = 2;

            SignType = "DSC";

            ProgressPanel = new ProgressControlModel();
            // Bindings inside the layout resolve against this control, so properties such as
            // Summary and ReturnDate are their sources.
            GSTR1LayoutRoot.DataContext = this;
            // Created before the HSN checks below, because the sandbox branch reads
            // GstSession.ApiSetting.
            GstSession = new GSTSession(this, true, true);
            try
            {
                // Uses the first four characters of FY as the start year. For example, "2025-2026"
                // gives 2025 > 2024; if FilingPeriod is not "042025" and the flag is set, the
                // newer HSN panel is shown. A null or non-numeric FY throws and falls to the catch
                // below.
                if (System.Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" &&
                    IsHSNBifurcationInR1andR1AImplementedInProduction)
                {
                    HSNDetailsNew.Visibility = Visibility.Collapsed;
                    HSNDetailsOld.Visibility = Visibility.Collapsed;
                    HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    imgValidateHSNSummary.Visibility = Visibility.Visible;
                }

                else if (GstSession != null && GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true &&
                    ((FY == "2023-2024" && !(Month == "04" || Month == "05" || Month == "06")) ||
                    System.Convert.ToInt16(FY.Substring(0, 4)) > 2023)
                    )
                {
                    HSNDetailsNew.Visibility = Visibility.Collapsed;
                    HSNDetailsOld.Visibility = Visibility.Collapsed;
                    HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    imgValidateHSNSummary.Visibility = Visibility.Visible;
                }

            }
            catch
            { }

            // Each instance gets empty collections before any validation or return-status errors
            // are added.
            ValidationErrorList = new ObservableCollection<Core.SharedModel.ErrorModel>();
            GstrErrorDetails = new ObservableCollection<Core.ReturnStatusModel.ReturnStatusErrorDetail>();

        }
    }
}
