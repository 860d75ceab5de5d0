/*
 * Code-behind for a WPF control that shows and edits ITC04 job-work data in two grids and keeps it
 * in step with its bound properties. Property-change callbacks for FY, Month, FilingPeriod,
 * ViewMode and the data contexts save pending edits first, then reload, raising a Begin/Completed
 * event pair around each step so a host can react. The flag blnPreventLoadDataEvent is shared
 * state: DataSourceCallBack and DatabaseContextCallBack set it so that a ViewMode change they
 * cause restyles the view without saving or reloading. Sign type and signatory callbacks keep
 * SignID and its caption consistent, and the return status decides whether the grids accept edits.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.ScrollAxis;

namespace EvviTo.Controls.GSTR
{
    public partial class ITC04Upload : ApiUCBase
    {
        #region Variable Initialization Region

        private int FetchOTPAttempt;

        private System.TimeSpan tSpan;
        private bool OTPFetchInProgress;
        private string EvcOTPTxnID;

        private List<string> lstMarkAsUploadedSchedules = new List<string>();
        private List<string> lstUploadSchedules = new List<string>();
        private List<string> lstGenerateSchedules = new List<string>();
        private bool blnDataValidationCompleted;
        private int ErrorSNo;
        private int ITC04ID;
        private GSTSession _Session { get; set; }
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler FYChanged;
        public event EventHandler CheckReturnStatusCompleted;
        public event EventHandler SaveReturnStatusDataBegin;
        public event EventHandler SaveReturnStatusDataCompleted;
        public event EventHandler LoadReturnStatusDataBegin;
        public event EventHandler LoadReturnStatusDataCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnResp> DownloadDataCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitITC04Completed;
        public event EventHandler<TxnRespWithRefAck> FileItc04DataCompleted;
        public bool DownloadDataPresent { get; set; }
        /// <summary>
        /// System.Timers.Timer with a 1000 ms interval; it raises Elapsed on a thread-pool thread,
        /// not on the UI thread.
        /// </summary>
        Timer timOTP = new Timer(1000);
        /// <summary>
        /// Starts at 300; at the timer's 1000 ms interval that is five minutes' worth of ticks.
        /// </summary>
        int SecondsElapsed = 300;
        #endregion


        #region Constructor Region

        /// <summary>
        /// Sets up the control so its bindings have non-null objects before any property callback
        /// runs.
        /// </summary>
        public ITC04Upload()
        {

            InitializeComponent();
            // A failed license registration is ignored so that the control still constructs.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

            selectedTabIndex = 1;

            ProgressPanel = new ProgressControlModel();
            // Bindings in the layout root resolve against this control's own dependency
            // properties.
            ITC04LayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            // Both error collections start empty rather than null, so bound lists render and can
            // be added to at once.
            GstrErrorDetails = new ObservableCollection<Core.ReturnStatusModel.ReturnStatusErrorDetail>();
            ValidationErrorList = new ObservableCollection<Core.SharedModel.ErrorModel>();
        }

        #endregion


        public System.Collections.Generic.IList<string> SchemaErrorList { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Core.SharedModel.ErrorModel> ValidationErrorList { get; set; }
        #region DependencyPropertyCallBackMethods

        private Style GroupAreaBackground
        {
            get => (Style)GetValue(GroupAreaBackgroundProperty);
            set
            {
                SetValue(GroupAreaBackgroundProperty, value);
            }
        }
        private Core.Itc04.Itc04SummaryDetail Itc04Summary
        {
            get => (Core.Itc04.Itc04SummaryDetail)GetValue(Itc04SummaryProperty);
            set
            {
                SetValue(Itc04SummaryProperty, value);
            }
        }
        public string FY
        {
            get => (string)GetValue(FYProperty);
            set
            {
                SetValue(FYProperty, value);
            }
        }
        public string ReturnFilingPeriod { get; set; }
        /// <summary>
        /// Reacts to a new financial year. It derives both period strings from Month and FY,
        /// rechecks the license for that year, and saves pending edits only if the derived period
        /// is unchanged. The session's filing FY is updated last, even when nothing was saved.
        /// </summary>
        static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var Itc04upload = (ITC04Upload)d;
            // Shorter values are skipped because the Substring(0, 4) below needs at least four
            // characters.
            if (Itc04upload.FY == null || Itc04upload.FY.Length < 4)
                return;

            // Captured before recomputing so the save condition below can tell whether the period
            // really changed.
            string oldPeriod = Itc04upload.FilingPeriod;
            Itc04upload.FilingPeriod = Shared.GetReturnFilingPeriod(Itc04upload.Month, Itc04upload.FY);
            // A null or shorter FY returns above. The stored period is Month followed directly
            // by FY's first four characters.
            Itc04upload.ReturnFilingPeriod = Itc04upload.Month + Itc04upload.FY.Substring(0, 4);
            // The current LicenseVersion is passed in and replaced by the result for this license
            // year and FY.
            Itc04upload.LicenseVersion = Shared.CheckFYLicenseAvailable(Itc04upload.LicenseYear, Itc04upload.FY, Itc04upload.LicenseVersion);

            if (Itc04upload.IsFormDataChanged && Itc04upload.FilingPeriod == oldPeriod) // User has made some changes in the form. 
            {
                // Return status data is saved before the ITC04 data. Each save is awaited, so its
                // Completed event fires only after it finishes.
                Itc04upload.SaveReturnStatusDataBegin?.Invoke(Itc04upload, null);
                await Itc04upload.SaveReturnStatusData();
                Itc04upload.SaveReturnStatusDataCompleted?.Invoke(Itc04upload, null);
                Itc04upload.SaveDataBegin?.Invoke(Itc04upload, null);
                await Itc04upload.SaveITC04Data();
                Itc04upload.SaveDataCompleted?.Invoke(Itc04upload, null);
            }
            if (Itc04upload.GstSession != null)
            {
                Itc04upload.GstSession.ReturnFilingFY = Itc04upload.FY;
            }
        }


        public string Month
        {
            get => (string)GetValue(MonthProperty);
            set
            {
                SetValue(MonthProperty, value);
            }
        }
        /// <summary>
        /// Unlike FYCallBack, no length check precedes Substring(0, 4), so FY must already hold
        /// four or more characters whenever Month changes.
        /// </summary>
        static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var Itc04upload = (ITC04Upload)d;

            Itc04upload.FilingPeriod = Shared.GetReturnFilingPeriod(Itc04upload.Month, Itc04upload.FY);
            Itc04upload.ReturnFilingPeriod = Itc04upload.Month + Itc04upload.FY.Substring(0, 4);
        }
        public string FilingPeriod
        {
            get => (string)GetValue(FilingPeriodProperty);
            set
            {
                SetValue(FilingPeriodProperty, value);
            }
        }
        /// <summary>
        /// On a new filing period, pending edits are saved for the data currently shown. Data for
        /// the period is then loaded unless loading is limited to button clicks.
        /// </summary>
        static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var Itc04upload = (ITC04Upload)d;

            if (Itc04upload.IsFormDataChanged) // User has made some changes in the form. 
            {
                Itc04upload.SaveReturnStatusDataBegin?.Invoke(Itc04upload, null);
                await Itc04upload.SaveReturnStatusData();
                Itc04upload.SaveReturnStatusDataCompleted?.Invoke(Itc04upload, null);
                Itc04upload.SaveDataBegin?.Invoke(Itc04upload, null);
                await Itc04upload.SaveITC04Data();
                Itc04upload.SaveDataCompleted?.Invoke(Itc04upload, null);
            }
            if (!Itc04upload.LoadEventOnlyOnButtonClick)
            {
                Itc04upload.LoadDataBegin?.Invoke(Itc04upload, new EventArgs());
                // LoadITC04Data is not awaited, so LoadDataCompleted is raised as soon as the call
                // returns.
                Itc04upload.LoadITC04Data();
                Itc04upload.LoadDataCompleted?.Invoke(Itc04upload, new EventArgs());

                Itc04upload.LoadReturnStatusDataBegin?.Invoke(Itc04upload, new EventArgs());
                Itc04upload.LoadReturnStatusData();
                Itc04upload.LoadReturnStatusDataCompleted?.Invoke(Itc04upload, new EventArgs());
            }
        }

        public string ViewMode
        {
            get => (string)GetValue(ViewModeProperty);
            set
            {
                SetValue(ViewModeProperty, value);
            }
        }
        /// <summary>
        /// Restyles the view for the chosen mode, then saves and reloads as FilingPeriodCallBack
        /// does. The save and reload are skipped while blnPreventLoadDataEvent is set, as during a
        /// DataSource change.
        /// </summary>
        static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var Itc04upload = (ITC04Upload)d;

            // Values are compared by their string form, so setting the same mode again does
            // nothing, and two nulls count as equal.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }
            // Only the two exact strings below get their own styling; any other value, including
            // null, takes the default branch and hides the taxpayer action.
            switch (Itc04upload.ViewMode)
            {
                case "Download Data":
                    Itc04upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    Itc04upload.HideTaxPayerAction = false;
                    Itc04upload.cboViewMode.Background = Brushes.Yellow;
                    break;
                case "Reconcilation Data":
                    Itc04upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    Itc04upload.HideTaxPayerAction = false;
                    Itc04upload.cboViewMode.Background = Brushes.PaleTurquoise;
                    break;
                default:
                    Itc04upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    Itc04upload.HideTaxPayerAction = true;
                    // The default colour is parsed from a hex string into a SolidColorBrush at
                    // each call.
                    var converter = new BrushConverter();
                    var brush = (SolidColorBrush)converter.ConvertFromString("#FFBF93F3");
                    Itc04upload.cboViewMode.Background = brush;
                    break;
            }
            if (!Itc04upload.blnPreventLoadDataEvent)
            {
                if (Itc04upload.IsFormDataChanged) // User has made some changes in the form. 
                {
                    Itc04upload.SaveReturnStatusDataBegin?.Invoke(Itc04upload, null);
                    await Itc04upload.SaveReturnStatusData();
                    Itc04upload.SaveReturnStatusDataCompleted?.Invoke(Itc04upload, null);
                    Itc04upload.SaveDataBegin?.Invoke(Itc04upload, null);
                    await Itc04upload.SaveITC04Data();
                    Itc04upload.SaveDataCompleted?.Invoke(Itc04upload, null);
                }
                if (!Itc04upload.LoadEventOnlyOnButtonClick)
                {
                    Itc04upload.LoadDataBegin?.Invoke(Itc04upload, new EventArgs());
                    Itc04upload.LoadITC04Data();
                    Itc04upload.LoadDataCompleted?.Invoke(Itc04upload, new EventArgs());


                    Itc04upload.LoadReturnStatusDataBegin?.Invoke(Itc04upload, new EventArgs());
                    Itc04upload.LoadReturnStatusData();
                    Itc04upload.LoadReturnStatusDataCompleted?.Invoke(Itc04upload, new EventArgs());
                }
            }

        }

        public Core.ITC04Context DatabaseContext
        {
            get => (Core.ITC04Context)GetValue(DatabaseContextProperty);
            set
            {
                SetValue(DatabaseContextProperty, value);
            }
        }
        /// <summary>
        /// Setting a new ITC04 database context reloads the ITC04 data. It sets
        /// blnPreventLoadDataEvent and leaves it set; the flag is cleared again only at the end of
        /// DataSourceCallBack.
        /// </summary>
        static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;
            i.blnPreventLoadDataEvent = true;
            i.LoadDataBegin?.Invoke(i, new EventArgs());
            i.LoadITC04Data();
            i.LoadDataCompleted?.Invoke(i, new EventArgs());
        }
        public Core.ReturnStatusContext DatabaseReturnStatusContext
        {
            get => (Core.ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty);
            set
            {
                SetValue(DatabaseReturnStatusContextProperty, value);
            }
        }
        /// <summary>
        /// Reloads return status data whenever its database context is replaced; nothing is saved
        /// first.
        /// </summary>
        static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;
            i.LoadReturnStatusDataBegin?.Invoke(i, new EventArgs());
            i.LoadReturnStatusData();
            i.LoadReturnStatusDataCompleted?.Invoke(i, new EventArgs());
        }
        public Core.Itc04 DataSource
        {
            get => (Core.Itc04)GetValue(DataSourceProperty);
            set
            {
                SetValue(DataSourceProperty, value);
            }
        }
        /// <summary>
        /// While true, ViewModeCallBack restyles the view but neither saves nor reloads.
        /// </summary>
        private bool blnPreventLoadDataEvent;
        /// <summary>
        /// Applies a new data object. Its ViewMode is copied with the load flag raised, so that
        /// copy does not start a save or reload. A null new value leaves ViewMode as it was.
        /// </summary>
        static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;
            i.blnPreventLoadDataEvent = true;
            if (((Core.Itc04)e.NewValue) != null)
            {
                i.ViewMode = ((Core.Itc04)e.NewValue).ViewMode;
            }
            i.blnPreventLoadDataEvent = false;
            // The summary is refreshed only when the first tab is selected.
            if (i.MainTab.SelectedIndex == 0)
            {
                // The counter goes up once per summary load request, before LoadSummary runs.
                i.SummaryLoadCallNo++;
                i.LoadSummary();
            }
        }
        /// <summary>
        /// Counts summary loads started from DataSourceCallBack.
        /// </summary>
        private int SummaryLoadCallNo = 0;
        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get => (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty);
            set
            {
                SetValue(DataSourceReturnStatusProperty, value);
            }
        }
        public ObservableCollection<Core.ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get => (ObservableCollection<Core.ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty);
            set
            {
                SetValue(GstrErrorDetailsProperty, value);
            }
        }
        public bool IsFormDataChanged
        {
            get => (bool)GetValue(IsFormDataChangedProperty);
            set
            {
                SetValue(IsFormDataChangedProperty, value);
            }
        }

        public bool LogUploadDownloadJson
        {
            get => (bool)GetValue(LogUploadDownloadJsonProperty);
            set
            {
                SetValue(LogUploadDownloadJsonProperty, value);
            }
        }
        public bool HideTaxPayerAction
        {
            get => (bool)GetValue(HideTaxPayerActionProperty);
            set
            {
                SetValue(HideTaxPayerActionProperty, value);
            }
        }
        public bool LoadEventOnlyOnButtonClick
        {
            get => (bool)GetValue(LoadEventOnlyOnButtonClickProperty);
            set
            {
                SetValue(LoadEventOnlyOnButtonClickProperty, value);
            }
        }
        public int selectedTabIndex
        {
            get => (int)GetValue(selectedTabIndexProperty);
            set
            {
                SetValue(selectedTabIndexProperty, value);
            }
        }
        public string LicenseYear
        {
            get => (string)GetValue(LicenseYearProperty);
            set
            {
                SetValue(LicenseYearProperty, value);
            }
        }
        public bool LicenseVersion
        {
            get => (bool)GetValue(LicenseVersionProperty);
            set
            {
                SetValue(LicenseVersionProperty, value);
            }
        }
        public string SignType
        {
            get => (string)GetValue(SignTypeProperty);
            set
            {
                SetValue(SignTypeProperty, value);
            }
        }
        /// <summary>
        /// Chooses which signatory identifier fills SignID and its caption. The sign type is
        /// upper-cased, so "ESign", "esign" and "ESIGN" all select the Aadhaar branch. EVC, any
        /// other type and null all select the PAN branch.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;

            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }
            switch (i.SignType?.ToUpper())
            {
                case "ESIGN":
                    i.signIDDesc = "Auth. Person Aadhar No.";
                    i.SignID = i.AuthPersonAadhaar;

                    break;
                case "EVC":
                    i.signIDDesc = "Auth. Person PAN";
                    i.SignID = i.AuthPersonPAN;
                    break;
                default:
                    i.signIDDesc = "Auth. Person PAN";
                    i.SignID = i.AuthPersonPAN;
                    break;
            }        
        }
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get => (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty);
            set
            {
                SetValue(AuthSignatoryProperty, value);
            }
        }

        private string SignID
        {
            get => (string)GetValue(SignIDProperty);
            set
            {
                SetValue(SignIDProperty, value);
            }
        }
        private string EVCOTP
        {
            get => (string)GetValue(EVCOTPProperty);
            set
            {
                SetValue(EVCOTPProperty, value);
            }
        }
        public string AuthPersonName
        {
            get => (string)GetValue(AuthPersonNameProperty);
            set
            {
                SetValue(AuthPersonNameProperty, value);
            }
        }
        /// <summary>
        /// Whenever the authorised person's name changes, the signatory combo box is set to the
        /// current SignID.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;
            i.cboSignName.SelectedValue = i.SignID;
        }
        public string AuthPersonPAN
        {
            get => (string)GetValue(AuthPersonPANProperty);
            set
            {
                SetValue(AuthPersonPANProperty, value);
            }
        }
        /// <summary>
        /// This check is case-sensitive, unlike SignTypeCallBack: a new PAN reaches SignID only
        /// when SignType is exactly "DSC" or "EVC".
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;
            if (i.SignType == "DSC" || i.SignType == "EVC")
            {
                i.SignID = i.AuthPersonPAN;
            }
        }
        public string AuthPersonAadhaar
        {
            get => (string)GetValue(AuthPersonAadhaarProperty);
            set
            {
                SetValue(AuthPersonAadhaarProperty, value);
            }
        }
        /// <summary>
        /// Only the exact string "ESign" copies a new Aadhaar number into SignID; "ESIGN" would
        /// not.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;
            if (i.SignType == "ESign")
            {
                i.SignID = i.AuthPersonAadhaar;
            }
        }
        public string SummaryAsOnDate
        {
            get => (string)GetValue(SummaryAsOnDateProperty);
            set
            {
                SetValue(SummaryAsOnDateProperty, value);
            }
        }


        public string ReturnAckNo
        {
            get => (string)GetValue(ReturnAckNoProperty);
            set
            {
                SetValue(ReturnAckNoProperty, value);
            }
        }

        public string ReturnStatus
        {
            get => (string)GetValue(ReturnStatusProperty);
            set
            {
                SetValue(ReturnStatusProperty, value);
            }
        }
        /// <summary>
        /// Editing in both grids is switched off when the status text contains "Return Filed" or
        /// "Submitted", for example "Return Filed Successfully". Any other status, including null,
        /// switches editing back on.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var i = (ITC04Upload)d;

            if (i?.ReturnStatus?.Contains("Return Filed") == true || i?.ReturnStatus?.Contains("Submitted") == true)
            {
                i.sfMfgtojw.AllowEditing = false;
                i.sfjwtomfd.AllowEditing = false;
            }
            else
            {
                i.sfMfgtojw.AllowEditing = true;
                i.sfjwtomfd.AllowEditing = true;
            }
        }

        private string signIDDesc
        {
            get => (string)GetValue(signIDDescProperty);
            set
            {
                SetValue(signIDDescProperty, value);
            }
        }


        #endregion
        #region Event Handlers
        /// <summary>
        /// Saves the ITC04 data and then pads the grids with blank entry rows. Any exception is
        /// logged and not rethrown to the caller.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The return-status Begin and Completed events are raised back to back; only the
                // ITC04 data is actually saved here.
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                SaveReturnStatusDataCompleted?.Invoke(sender, e);
                SaveDataBegin?.Invoke(sender, e);
                await SaveITC04Data();
                SaveDataCompleted?.Invoke(sender, e);
                // Blank rows are added after the save, so the save itself does not write them.
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Copies the current period and FY into the session when the control loads, since the
        /// callbacks may have run before the session saw them.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }
        /// <summary>
        /// Ensures each grid ends with empty rows ready for typing. A list that already has rows
        /// gets one extra blank row; an empty or null list gets ten. For example, five
        /// manufacturer-to-job-worker rows become six, while a null list is created and filled with
        /// ten.
        /// </summary>
        private static void AddBlankRows(ITC04Upload Itc04upload)
        {
            // Marking schedules runs in its own try block, so a failure there is logged and the
            // blank rows are still added.
            try
            {
                // Mark Imported worksheets..
                Itc04upload.MarkSchedulesWithData(Itc04upload.DataSource);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            try
            {
                // Count > 0 can only be true for a non-null list, so the result is 1 exactly when
                // the list has rows and 10 otherwise.
                var blankRowCount = (Itc04upload?.DataSource?.MandufacturetoJobWorker?.Count > 0 && Itc04upload?.DataSource?.MandufacturetoJobWorker != null) ? 1 : 10;
                if (Itc04upload.DataSource.MandufacturetoJobWorker == null)
                {
                    Itc04upload.DataSource.MandufacturetoJobWorker = new ObservableCollection<Core.Itc04.ManufacturingtoJobWorker>();
                    blankRowCount = 10;
                }
                for (int i = 0; i < blankRowCount; i++)
                {
                    var MftgJwObj = new Core.Itc04.ManufacturingtoJobWorker();

                    // Each blank row carries the parent's ItcId and an empty upload flag, so it
                    // belongs to this return and starts with no upload state.
                    MftgJwObj.ItcId = Itc04upload.DataSource.ItcId;
                    MftgJwObj.ctlUploadFlag = "";
                    Itc04upload.DataSource.MandufacturetoJobWorker.Add(MftgJwObj);
                }

                // Same rule for the job-worker-to-manufacturer list: one blank row if it has rows,
                // otherwise ten.
                blankRowCount = (Itc04upload?.DataSource?.JobWorkertoManufacture?.Count > 0 && Itc04upload?.DataSource?.JobWorkertoManufacture != null) ? 1 : 10;
                if (Itc04upload.DataSource.JobWorkertoManufacture == null)
                {
                    Itc04upload.DataSource.JobWorkertoManufacture = new ObservableCollection<Core.Itc04.JobWorkertoManufacturing>();
                    blankRowCount = 10;
                }
                for (int i = 0; i < blankRowCount; i++)
                {
                    var JwMftgObj = new Core.Itc04.JobWorkertoManufacturing();

                    JwMftgObj.ItcId = Itc04upload.DataSource.ItcId;
                    JwMftgObj.ctlUploadFlag = "";
                    Itc04upload.DataSource.JobWorkertoManufacture.Add(JwMftgObj);
                }
            }
            catch (Exception ex)
            {}
        }
        #endregion
    }
}
