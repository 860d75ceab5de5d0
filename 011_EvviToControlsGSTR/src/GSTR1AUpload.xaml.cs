/*
 * A WPF user control for GSTR-1A work that keeps the return's financial year, filing period and
 * session in sync with which screen sections are shown. The constructor registers the grid
 * license, sets the starting tab and sign type, binds the layout to itself and opens a GST
 * session, then makes a first choice of HSN section. When FY changes, FYCallBack recomputes the
 * filing period, rechecks the license, saves pending edits when the period is unchanged, and
 * re-chooses the HSN and declaration controls. Most values are dependency properties, so bindings
 * see their changes.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using SHDocVw;
using Path = System.IO.Path;
using Window = System.Windows.Window;
using static System.Windows.Forms.AxHost;
using ClosedXML.Excel;
using System.Threading;
using System.Dynamic;
using System.CodeDom;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Observable collections, so grids bound through the DataContext set in the constructor
        /// refresh as items are added or removed.
        /// </summary>
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();
        public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();


        private Gstr1 _DataSource { get; set; }
        public bool DownloadDataPresent { get; set; }

        private SHDocVw.InternetExplorer wb { get; set; }
        /// <summary>
        /// Raises its Elapsed event every 1000 milliseconds once started.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        private int FetchOTPAttempt = 0, PreviousSelectedTabIndex = 0;
        private TimeSpan tSpan;
        private int SecondsElapsed = 300;
        System.Collections.Generic.List<string> lstUploadSchedules, lstMarkAsUploadedSchedules, lstUnmarkAsUploadedSchedules, lstGenerateSchedules, lstDownloadSchedules;

        int MaxPayloadRecords = 3000;


        public GSTR1AUpload()
        {
            InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            // No validation has run yet, so this flag starts false.
            blnDataValidationCompleted = false;
            this.selectedTabIndex = 2;
            this.SignType = "DSC";
            base.ProgressPanel = new EvviTo.Controls.ProgressControlModel();

            // The layout root binds to this control itself, so its XAML bindings resolve against
            // these properties and collections.
            GSTR1LayoutRoot.DataContext = this;

            // The session is created with this control as its owner before the HSN check below,
            // because that check reads the session's ASP name.
            base.GstSession = new GSTSession(this, true, true);

            // Any exception here is swallowed, for example from FY being null, shorter than four
            // characters or not numeric. The HSN sections then keep their XAML visibility until
            // FYCallBack runs.
            try
            {
                // For years after 2024, apart from period "042025", the newer HSN section replaces
                // the older one. This applies only when the production flag is true; otherwise
                // sandbox sessions get the same layout from FY 2023-2024 (except months 04 to 06)
                // or any later year.
                if (Convert.ToInt16(FY.Substring(0, 4)) > 2024 && this.FilingPeriod != "042025" && this.IsHSNBifurcationInR1andR1AImplementedInProduction == true)
                {
                    HSNDetailsNew.Visibility = Visibility.Collapsed;
                    HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    imgValidateHSNSummary.Visibility = Visibility.Visible;
                }
                else if (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && (Month != "04" && Month != "05" && Month != "06")) || Convert.ToInt16(FY.Substring(0, 4)) > 2023))
                {
                    HSNDetailsNew.Visibility = Visibility.Collapsed;
                    HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    imgValidateHSNSummary.Visibility = Visibility.Visible;
                }
            }
            catch
            { }

            this.ValidationErrorList = new ObservableCollection<ErrorModel>();
            this.GstrErrorDetails = new ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>();
        }

        /// <summary>
        /// State shared across this partial class; of these, only blnDataValidationCompleted is set
        /// in the code here.
        /// </summary>
        private System.Collections.Generic.List<string> lstReferenceID;
        private bool blnPreventLoadDataEvent, blnDataValidationCompleted;
        private int SummaryLoadCallNo = 0, ErrorSNo, Gstr1ID, Gstr1RetId;

        private int CurrentProcessRecords = 0;
        bool PayloadGenerationCompleteFlag = false;



        /// <summary>
        /// Each wrapper reads and writes its value through GetValue and SetValue, so a set goes
        /// through the WPF property system, where bindings pick it up.
        /// </summary>
        private System.Windows.Style GroupAreaBackground
        {
            get { return (System.Windows.Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        private string AuthDesignation
        {
            get { return (string)GetValue(AuthDesignationProperty); }
            set { SetValue(AuthDesignationProperty, value); }
        }

        public string ReturnDate
        {
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }
        public bool IsEcomScheduleVisible
        {
            get { return (bool)GetValue(IsEcomScheduleVisibleProperty); }
            set { SetValue(IsEcomScheduleVisibleProperty, value); }
        }

        #region Report View Model

        public ObservableCollection<ErrorModel> ValidationErrorList { get; set; }

        #endregion

        /// <summary>
        /// The financial year
        /// </summary>
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// CallBack method to pass the changed value of dependency property [FY]
        /// </summary>
        private async static void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AUpload sender = (GSTR1AUpload)d;
            // Returns without changes when FY is null or too short to hold a four-digit year,
            // which protects the Substring calls below.
            if (sender.FY == null || sender.FY.Length < 4)
                return;
            string oldPeriod = sender.FilingPeriod;
            // Month "00" keeps the old filing period. Any other month derives a new one from the
            // month and the new FY.
            if (sender.Month != "00")
                sender.FilingPeriod = Shared.GetReturnFilingPeriod(sender.Month, sender.FY);

            // The license result is stored back on the control and drives the note: it is shown
            // when the license does not cover this FY and hidden when it does.
            sender.LicenseVersion = Shared.CheckFYLicenseAvailable(sender.LicenseYear, sender.FY, sender.LicenseVersion);
            if (sender.LicenseVersion == false)
                sender.txtNote.Visibility = Visibility.Visible;
            else
                sender.txtNote.Visibility = Visibility.Collapsed;

            // Pending edits are saved only when the period did not change, for example when Month
            // is "00". Each save is wrapped in its Begin and Completed events, and the return
            // status is awaited before the GSTR-1A data.
            if (sender.IsFormDataChanged == true && sender.FilingPeriod == oldPeriod)
            {
                sender.SaveReturnStatusDataBegin?.Invoke(sender, null);
                await sender.SaveReturnStatusData();
                sender.SaveReturnStatusDataCompleted?.Invoke(sender, null);

                sender.SaveDataBegin?.Invoke(sender, null);
                await sender.SaveGSTR1AData();
                sender.SaveDataCompleted?.Invoke(sender, null);
            }

            // The HSN choice runs only with a session; the first matching branch wins.
            if (sender.GstSession != null)
            {
                sender.GstSession.ReturnFilingFY = sender.FY;
                // Year is read from the first four characters of FY, so FY must start with a
                // four-digit year such as "2025-2026"; a shorter one returns at the top, and a
                // non-numeric one throws here.
                if (Convert.ToInt16(sender.FY.Substring(0, 4)) > 2024 && sender.FilingPeriod != "042025" && sender.IsHSNBifurcationInR1andR1AImplementedInProduction == true)
                {
                    // Example: FY "2025-2026", period "072025", flag true, so only the newer HSN
                    // section and its validate icon are shown.
                    sender.HSNDetailsNew.Visibility = Visibility.Collapsed;
                    sender.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    sender.imgValidateHSNSummary.Visibility = Visibility.Visible;
                }
                else if (sender.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((sender?.FY == "2023-2024" && (sender?.Month != "04" && sender?.Month != "05" && sender?.Month != "06")) || Convert.ToInt16(sender?.FY.Substring(0, 4)) > 2023))
                {
                    // Sandbox sessions reach this branch with the same layout as production when
                    // the first condition fails, for example when the flag is false.
                    sender.HSNDetailsNew.Visibility = Visibility.Collapsed;
                    sender.HSNDetailsFromFeb2025.Visibility = Visibility.Visible;
                    sender.imgValidateHSNSummary.Visibility = Visibility.Visible;
                }
                else if ((sender.FY == "2021-2022" && sender.Month != "04" || Convert.ToInt16(sender.FY.Substring(0, 4)) > 2021))
                {
                    // Example: FY "2022-2023" outside the sandbox gives year 2022 > 2021, so the
                    // older HSN section and its validate icon are shown.
                    sender.HSNDetailsNew.Visibility = Visibility.Visible;
                    sender.imgValidateHSNSummary.Visibility = Visibility.Visible;
                    sender.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Example: FY "2021-2022" with Month "04", or any earlier year, hides both HSN
                    // sections and the validate icon.
                    sender.HSNDetailsNew.Visibility = Visibility.Collapsed;
                    sender.imgValidateHSNSummary.Visibility = Visibility.Collapsed;
                    sender.HSNDetailsFromFeb2025.Visibility = Visibility.Collapsed;
                }

            }

            // Unlike the HSN block, this runs even without a session. For years after 2024, the
            // declaration buttons, icons and tab appear in every period except "042025", "052025"
            // and "062025". Example: FY "2025-2026" with period "072025" shows them.
            if (Convert.ToInt16(sender.FY.Substring(0, 4)) > 2024 && sender.FilingPeriod != "042025" && sender.FilingPeriod != "052025" && sender.FilingPeriod != "062025")
            {
                sender.btnGetDeclaration.Visibility = Visibility.Visible;
                sender.imgGetDeclaration.Visibility = Visibility.Visible;
                sender.btnViewGSTR1ADeclaration.Visibility = Visibility.Visible;
                sender.btnConfirmDeclaration.Visibility = Visibility.Visible;
                sender.imgConfirmDeclaration.Visibility = Visibility.Visible;
                sender.TabGstr1ADeclaration.Visibility = Visibility.Visible;
            }
            else if (sender.GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && Convert.ToInt16(sender.FY.Substring(0, 4)) > 2024)
            {
                // A sandbox session shows the declaration controls for any year after 2024,
                // including the three excluded periods. Example: "052025" is hidden in production
                // but shown here.
                sender.btnGetDeclaration.Visibility = Visibility.Visible;
                sender.imgGetDeclaration.Visibility = Visibility.Visible;
                sender.btnViewGSTR1ADeclaration.Visibility = Visibility.Visible;
                sender.btnConfirmDeclaration.Visibility = Visibility.Visible;
                sender.imgConfirmDeclaration.Visibility = Visibility.Visible;
                sender.TabGstr1ADeclaration.Visibility = Visibility.Visible;
            }
            else
            {
                // For 2024 or earlier, or an excluded period outside the sandbox, all six
                // declaration controls are collapsed together.
                sender.btnGetDeclaration.Visibility = Visibility.Collapsed;
                sender.imgGetDeclaration.Visibility = Visibility.Collapsed;
                sender.btnViewGSTR1ADeclaration.Visibility = Visibility.Collapsed;
                sender.btnConfirmDeclaration.Visibility = Visibility.Collapsed;
                sender.imgConfirmDeclaration.Visibility = Visibility.Collapsed;
                sender.TabGstr1ADeclaration.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Read by FYCallBack, which passes it to the license check for the selected FY.
        /// </summary>
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
    }
}
