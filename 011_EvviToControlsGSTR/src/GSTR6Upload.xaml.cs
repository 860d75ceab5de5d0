/*
 * Backs a WPF user control for GSTR-6 data, built from dependency properties whose change
 * callbacks drive saving and loading. Month and FY combine into FilingPeriod. A FilingPeriod or
 * ViewMode change first saves pending edits when IsFormDataChanged is set, return status and then
 * GSTR-6 data. It then reloads, data and then return status, unless LoadEventOnlyOnButtonClick is
 * set. Each await sits between a Begin and a Completed event so listeners can follow progress. The
 * shared blnPreventLoadDataEvent flag lets DataSourceCallBack and DatabaseContextCallBack change
 * ViewMode without that save-and-load cycle, and SignType with the PAN and Aadhaar properties
 * decides what SignID holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using SHDocVw;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        #region 'Properties'

        private GSTSession _Session { get; set; }

        private Gstr6 _DataSource { get; set; }
        public bool DownloadDataPresent { get; set; }
        public bool AutoFilledDataPresent { get; set; }

        #endregion 'Properties'

        /// <summary>
        /// Creates the control, binds the layout to itself and seeds the collections and session
        /// that the callbacks and bindings use.
        /// </summary>
        public GSTR6Upload()
        {
            InitializeComponent();
            // A failed Syncfusion license registration is swallowed, so the control still
            // constructs and loads even when the key is rejected.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
            }
            // Validation starts as not done, and the tab index 2 selects the third tab, since
            // TabControl indexes start at zero.
            blnDataValidationCompleted = false;
            selectedTabIndex = 2;
            ProgressPanel = new ProgressControlModel();
            // Setting the DataContext to the control itself makes XAML bindings under
            // GSTR6LayoutRoot resolve against these properties.
            GSTR6LayoutRoot.DataContext = this;
            GstSession = new GSTSession(true, true);
            // Both error lists are created empty so bound grids have a non-null source before any
            // validation or status load adds rows.
            ValidationErrorList = new ObservableCollection<SharedModel.ErrorModel>();
            GstrErrorDetails = new ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>();
        }

        #region 'Dependency Properties'

        /// <summary>
        /// Set by ViewModeCallBack to one of four resource styles, so the group drop area colour
        /// follows the selected view mode.
        /// </summary>
        private Style GroupAreaBackground
        { get { return (Style)GetValue(GroupAreaBackgroundProperty); } set { SetValue(GroupAreaBackgroundProperty, value); } }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }
        public Gstr6.CashBalanceDetails CashBalance
        {
            get { return (Gstr6.CashBalanceDetails)GetValue(CashBalanceProperty); }
            set { SetValue(CashBalanceProperty, value); }
        }
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;

            // FilingPeriod is derived from both Month and FY, so a change to either one recomputes
            // it. Setting FilingPeriod then fires its own callback, which saves and may load. This
            // callback saves only when the period did not change, so one FY change starts one save.
            string oldPeriod = ctrl.FilingPeriod;
            ctrl.FilingPeriod = Shared.GetReturnFilingPeriod(ctrl.Month, ctrl.FY);

            // The license flag is recomputed from LicenseYear and the new FY, and the current
            // value is passed in as well. txtNote is shown only while the result is false.
            ctrl.LicenseVersion = Shared.CheckFYLicenseAvailable(ctrl.LicenseYear, ctrl.FY, ctrl.LicenseVersion);
            if (ctrl.LicenseVersion == false)
            {
                ctrl.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                ctrl.txtNote.Visibility = Visibility.Collapsed;
            }
            if (ctrl.IsFormDataChanged == true && ctrl.FilingPeriod == oldPeriod)
            {
                ctrl.SaveReturnStatusDataBegin?.Invoke(ctrl, null);

                await ctrl.SaveReturnStatusData();

                ctrl.SaveReturnStatusDataCompleted?.Invoke(ctrl, null);

                ctrl.SaveDataBegin?.Invoke(ctrl, null);

                await ctrl.SaveGSTR6Data();

                ctrl.SaveDataCompleted?.Invoke(ctrl, null);
            }

            // The session's FY is updated only after any awaited saves finish, so during those
            // saves the session still carries the previous FY.
            if (ctrl.GstSession != null)
            {
                ctrl.GstSession.ReturnFilingFY = ctrl.FY;
            }
        }
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Repeats the FY license check when the license year changes. Unlike FYCallBack it never
        /// saves or loads data.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;

            ctrl.LicenseVersion = Shared.CheckFYLicenseAvailable(ctrl.LicenseYear, ctrl.FY, ctrl.LicenseVersion);
            if (ctrl.LicenseVersion == false)
            {
                ctrl.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                ctrl.txtNote.Visibility = Visibility.Collapsed;
            }
        }

        private int FetchOTPAttempt;
        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }
        /// <summary>
        /// A Month change only recomputes FilingPeriod. WPF raises FilingPeriodCallBack only when
        /// the computed text actually differs, and that callback does the saving and loading.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;
            ctrl.FilingPeriod = Shared.GetReturnFilingPeriod(ctrl.Month, ctrl.FY);
        }

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }
        /// <summary>
        /// Writes pending edits before loading, so unsaved changes are stored before LoadGSTR6Data
        /// replaces the shown data. Being async void, the callback returns to the setter at its
        /// first await, and the remaining steps run later on the UI context.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;
            if (ctrl.IsFormDataChanged == true)
            {
                ctrl.SaveReturnStatusDataBegin?.Invoke(ctrl, null);

                await ctrl.SaveReturnStatusData();

                ctrl.SaveReturnStatusDataCompleted?.Invoke(ctrl, null);

                ctrl.SaveDataBegin?.Invoke(ctrl, null);

                await ctrl.SaveGSTR6Data();

                ctrl.SaveDataCompleted?.Invoke(ctrl, null);
            }

            // With LoadEventOnlyOnButtonClick set, a period change still saves pending edits but
            // leaves the loading to an explicit button action.
            if (!ctrl.LoadEventOnlyOnButtonClick)
            {
                ctrl.LoadDataBegin?.Invoke(ctrl, new EventArgs());

                // GSTR-6 data is loaded before the return status, and each load sits between its
                // own Begin and Completed events.
                await ctrl.LoadGSTR6Data();

                ctrl.LoadDataCompleted?.Invoke(ctrl, new EventArgs());

                ctrl.LoadReturnStatusDataBegin?.Invoke(ctrl, new EventArgs());

                await ctrl.LoadReturnStatusData();

                ctrl.LoadReturnStatusDataCompleted?.Invoke(ctrl, new EventArgs());
            }
        }

        /// <summary>
        /// OTP state used with the timer and transaction ID below. The fields are plain, so
        /// changing them never raises a binding update.
        /// </summary>
        private bool OTPFetchInProgress = false;

        private string EvcOTPTxnID;

        private System.TimeSpan tSpan;

        /// <summary>
        /// A System.Timers.Timer with a 1000 ms interval. It is created disabled and raises Elapsed
        /// on a thread-pool thread, so handlers that touch controls must go through the Dispatcher.
        /// </summary>
        private Timer timOTP = new Timer(1000);

        /// <summary>
        /// Starts at 300. At the one-second timer interval that is 300 ticks, or five minutes.
        /// </summary>
        private int SecondsElapsed = 300;

        /// <summary>
        /// These schedule lists are null until assigned, so code that reads them must assign them
        /// first.
        /// </summary>
        private List<string> lstUploadSchedules;
        private List<string> lstDownloadSchedules;
        private List<string> lstAutoFillSchedules;
        private List<string> lstMarkAsUploadedSchedules;
        private List<string> lstUnmarkAsUploadedSchedules;
        private List<string> lstGenerateSchedules;

        /// <summary>
        /// While true, ViewModeCallBack only restyles and skips its save-and-load cycle.
        /// DataSourceCallBack and DatabaseContextCallBack set it before they change data.
        /// </summary>
        private bool blnPreventLoadDataEvent;
        private bool blnDataValidationCompleted;

        /// <summary>
        /// COM automation object for an Internet Explorer window. It stays null until assigned.
        /// </summary>
        private SHDocVw.InternetExplorer wb { get; set; }

        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;

            // Compares the old and new values as text, and a change between null and null also
            // counts as no change, so restyling and reloading run only on a real change.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            // The case labels must match exactly, including letter case and spelling. Any other
            // value, null included, falls to the default branch.
            switch (ctrl.ViewMode)
            {
                case "Download Data":
                    ctrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    // The three named modes all show taxpayer actions. Only the default branch
                    // hides them.
                    ctrl.HideTaxPayerAction = false;
                    ctrl.cboViewMode.Background = System.Windows.Media.Brushes.Yellow;
                    ctrl.TabITC.Visibility = Visibility.Visible;
                    // Only "Download Data" shows the ITC and Late Fees tabs, and every other mode
                    // collapses both.
                    ctrl.TabLateFees.Visibility = Visibility.Visible;
                    break;

                case "Auto Filled Data":
                    ctrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    ctrl.HideTaxPayerAction = false;
                    ctrl.cboViewMode.Background = System.Windows.Media.Brushes.PaleTurquoise;
                    ctrl.TabITC.Visibility = Visibility.Collapsed;
                    ctrl.TabLateFees.Visibility = Visibility.Collapsed;
                    break;

                case "Reconcilation Data":
                    ctrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    ctrl.HideTaxPayerAction = false;
                    ctrl.cboViewMode.Background = System.Windows.Media.Brushes.LightBlue;
                    ctrl.TabITC.Visibility = Visibility.Collapsed;
                    ctrl.TabLateFees.Visibility = Visibility.Collapsed;

                    break;
                default:
                    // FindResource throws if the key is missing. The "as Style" cast yields null
                    // when the resource exists but is not a Style.
                    ctrl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    ctrl.HideTaxPayerAction = true;

                    System.Windows.Media.BrushConverter BC = new System.Windows.Media.BrushConverter();
                    // The hex text is a full-alpha ARGB colour and is parsed again on each entry
                    // to this branch.
                    System.Windows.Media.Brush brushOriginal = (System.Windows.Media.Brush)BC.ConvertFromString("#FFBF93F3");
                    ctrl.cboViewMode.Background = brushOriginal;

                    ctrl.TabITC.Visibility = Visibility.Collapsed;
                    ctrl.TabLateFees.Visibility = Visibility.Collapsed;
                    break;
            }

            // When the flag is clear, a mode change follows the same path as a period change: save
            // any edits first, then reload unless loads are limited to button clicks.
            if (ctrl.blnPreventLoadDataEvent == false)
            {
                if (ctrl.IsFormDataChanged == true)
                {
                    ctrl.SaveReturnStatusDataBegin?.Invoke(ctrl, null);

                    await ctrl.SaveReturnStatusData();

                    ctrl.SaveReturnStatusDataCompleted?.Invoke(ctrl, null);

                    ctrl.SaveDataBegin?.Invoke(ctrl, null);

                    await ctrl.SaveGSTR6Data();

                    ctrl.SaveDataCompleted?.Invoke(ctrl, null);
                }

                if (!ctrl.LoadEventOnlyOnButtonClick)
                {
                    ctrl.LoadDataBegin?.Invoke(ctrl, new EventArgs());

                    await ctrl.LoadGSTR6Data();

                    ctrl.LoadDataCompleted?.Invoke(ctrl, new EventArgs());

                    ctrl.LoadReturnStatusDataBegin?.Invoke(ctrl, new EventArgs());

                    await ctrl.LoadReturnStatusData();

                    ctrl.LoadReturnStatusDataCompleted?.Invoke(ctrl, new EventArgs());
                }
            }
        }

        public GSTR6Context DatabaseContext
        {
            get { return (GSTR6Context)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }
        /// <summary>
        /// A new GSTR-6 database context reloads only the GSTR-6 data. The return status reload
        /// comes from DatabaseReturnStatusContextCallBack.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;
            // Setting the flag here makes any ViewMode change that follows only restyle.
            // DataSourceCallBack later clears it.
            ctrl.blnPreventLoadDataEvent = true;

            ctrl.LoadDataBegin?.Invoke(ctrl, new EventArgs());

            // There is no save step here, so edits still pending are not written before the data
            // from the new context is loaded.
            await ctrl.LoadGSTR6Data();

            ctrl.LoadDataCompleted?.Invoke(ctrl, new EventArgs());
        }

        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Reloads only the return status when its context is replaced. It never checks
        /// IsFormDataChanged or saves first.
        /// </summary>
        private static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;

            ctrl.LoadReturnStatusDataBegin?.Invoke(ctrl, new EventArgs());

            await ctrl.LoadReturnStatusData();

            ctrl.LoadReturnStatusDataCompleted?.Invoke(ctrl, new EventArgs());
        }
        public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();


        public Gstr6 DataSource
        {
            get { return (Gstr6)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Applies a new data source's view mode as styling only, then refreshes the summary if the
        /// summary tab is showing.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;
            ctrl.blnPreventLoadDataEvent = true;
            if (e.NewValue != null)
            {
                // A null source leaves the previous ViewMode in place. Otherwise the assignment
                // runs ViewModeCallBack at once, while the flag is still set.
                ctrl.ViewMode = ((Gstr6)e.NewValue).ViewMode;
            }
            // Clearing the flag right after that synchronous set means later user changes to
            // ViewMode save and load again.
            ctrl.blnPreventLoadDataEvent = false;

            // The summary is rebuilt only when the first tab is selected. On other tabs it waits
            // until something else calls LoadSummary.
            if (ctrl.MainTab.SelectedIndex == 0)
            {
                // The counter goes up before each summary load started here.
                ctrl.SummaryLoadCallNo++;
                ctrl.LoadSummary(false);
            }
        }

        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        /// <summary>
        /// Starts at 0 and is raised by DataSourceCallBack before each LoadSummary call it makes.
        /// </summary>
        private int SummaryLoadCallNo = 0;
        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public bool HideTaxPayerAction
        {
            get { return (bool)GetValue(HideTaxPayerActionProperty); }
            set { SetValue(HideTaxPayerActionProperty, value); }
        }

        public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)GetValue(LoadEventOnlyOnButtonClickProperty); }
            set { SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }

        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        public Gstr6Return DataSourceReturn
        {
            get { return (Gstr6Return)GetValue(DataSourceReturnProperty); }
            set { SetValue(DataSourceReturnProperty, value); }
        }

        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;

            // Matching text between the old and new values skips the rest, so SignID is not
            // overwritten with the same identifier again.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            // Upper-casing makes "ESign", "esign" and "ESIGN" all choose Aadhaar. A null or any
            // other type, such as "DSC", chooses PAN.
            switch (ctrl.SignType?.ToUpper())
            {
                case "ESIGN":
                    ctrl.signIDDesc = "Auth. Person Aadhar No.";
                    ctrl.SignID = ctrl.AuthPersonAadhaar;
                    break;

                default:
                    ctrl.signIDDesc = "Auth. Person PAN";
                    ctrl.SignID = ctrl.AuthPersonPAN;
                    break;
            }
        }

        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }
        private string AuthName
        {
            get { return (string)GetValue(AuthNameProperty); }
            set { SetValue(AuthNameProperty, value); }
        }

        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }

        /// <summary>
        /// When the person name changes, the signatory combo selects the entry whose value equals
        /// the current SignID.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;
            ctrl.cboSignName.SelectedValue = ctrl.SignID;
        }

        /// <summary>
        /// Looks up the code of the first signatory whose Name matches the selected item. Duplicate
        /// names resolve to the first entry. A cleared selection leaves SignID unchanged.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null) return;
            SignID = AuthSignatory.Where(x => x.Name == ((ListCodeItem)cboSignName.SelectedItem).Name)
                                         .Select(x => x.Code).FirstOrDefault();
        }

        private string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        private string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }

        public string Constitution
        {
            get { return (string)GetValue(ConstitutionProperty); }
            set { SetValue(ConstitutionProperty, value); }
        }

        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        /// <summary>
        /// Copies the PAN into SignID only when SignType is exactly "DSC". This test is
        /// case-sensitive, unlike the upper-cased test in SignTypeCallBack.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;
            if (ctrl.SignType == "DSC")
            {
                ctrl.SignID = ctrl.AuthPersonPAN;
            }
        }

        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        /// <summary>
        /// Copies the Aadhaar number only when SignType is exactly "ESign". "ESIGN" passes
        /// SignTypeCallBack's test but not this one.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (GSTR6Upload)d;
            if (ctrl.SignType == "ESign")
            {
                ctrl.SignID = ctrl.AuthPersonAadhaar;
            }
        }

        public string SummaryAsOnDate
        {
            get { return (string)GetValue(SummaryAsOnDateProperty); }
            set { SetValue(SummaryAsOnDateProperty, value); }
        }
        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }
        public string ReturnDate
        {
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }

        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }

        /// <summary>
        /// Display names paired with the codes for the four ISD document kinds, used as combo
        /// items.
        /// </summary>
        public IList<ListCodeItem> comboItemsforISD { get; set; } = new List<ListCodeItem>()
            {
                new ListCodeItem() {Name = "ISD Invoice", Code = "ISD" },
                new ListCodeItem() {Name = "ISD Credit note", Code = "ISDCN" },
                new ListCodeItem() {Name = "ISD Invoice UR", Code = "ISDUR" },
                new ListCodeItem() {Name = "ISD Credit note UR", Code = "ISDCNUR" },
            };
        /// <summary>
        /// Uses the same four display names as comboItemsforISD, but each code adds a trailing "A".
        /// </summary>
        public IList<ListCodeItem> comboItemsforISDA { get; set; } = new List<ListCodeItem>()
            {
                new ListCodeItem() {Name = "ISD Invoice", Code = "ISDA" },
                new ListCodeItem() {Name = "ISD Credit note", Code = "ISDCNA" },
                new ListCodeItem() {Name = "ISD Invoice UR", Code = "ISDURA" },
                new ListCodeItem() {Name = "ISD Credit note UR", Code = "ISDCNURA" },
            };
        /// <summary>
        /// Starts at 0 with each new control.
        /// </summary>
        private int ErrorSNo = 0;
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();
        /// <summary>
        /// Both IDs start at 0 because they are unassigned int fields.
        /// </summary>
        int Gstr6ID;
        int Gstr6RetId;
        #endregion 'Dependency Properties'

    }
}
