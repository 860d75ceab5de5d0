/*
 * Edits and stores one CMP08 return for a filing period, using one Entity Framework context for
 * the form data and another for return status rows. Changes to FY or Month recompute FilingPeriod.
 * FilingPeriodCallBack and ViewModeCallBack first save pending edits when IsFormDataChanged is
 * true, then call LoadReturnStatusData and LoadCMP08Data, raising a Begin and a Completed event
 * around each step so the host can react. SaveReturnStatusData replaces the stored status rows for
 * the client, period and form inside a transaction, and SaveCMP08Data saves whatever the CMP08
 * context tracks. The blnPreventLoadDataEvent flag lets ViewMode change without a save and reload.
 * Signing fields stay in step through their callbacks, and a "Return Filed" status locks the
 * editing tabs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.CMP08;
using static EvviTo.Core.ReturnStatusModel;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for CMP08Upload.xaml
    /// </summary>
    public partial class CMP08Upload : ApiUCBase
    {
        GSTSession _Session { get; set; }        
        CMP08 _DataSource { get; set; }

        private int FetchOTPAttempt;
        System.Timers.Timer timOTP = new System.Timers.Timer(1000); //1 second
        int SecondsElapsed = 300;
        TimeSpan tSpan;
        bool OTPFetchInProgress = false;
        string EvcOTPTxnID;

        /// <summary>
        /// When true, ViewModeCallBack only restyles and skips its save and reload.
        /// DataSourceCallBack sets it around its ViewMode assignment and then clears it.
        /// DatabaseContextCallBack sets it and leaves it set, so ViewMode changes do not reload
        /// again until the next DataSource change clears it.
        /// </summary>
        bool blnPreventLoadDataEvent = false;

        /// <summary>
        /// True from construction until ApiUCBase_Loaded clears it.
        /// </summary>
        private bool blnFormLoad { get; set; } = true;

        int CMP08ID;


        /// <summary>
        /// Starts with an empty status, tab index 1, a hidden validation tab, a new progress model
        /// and an empty error collection, so bindings see empty values rather than null on first
        /// render.
        /// </summary>
        public CMP08Upload()
        {
            blnFormLoad = true;
            InitializeComponent();
            // Any exception from license registration is swallowed, so construction continues
            // without it.
            try { Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey); } catch { }
            ReturnStatus = "";
            selectedTabIndex = 1;
            ValidationTab = Visibility.Hidden;
            ProgressPanel = new ProgressControlModel();
            // Bindings in the layout root resolve against this control's own dependency
            // properties.
            this.CMP08LayoutRoot.DataContext = this;            
            GstSession = new GSTSession(this, true, true);
            GstrErrorDetails = new ObservableCollection<ReturnStatusErrorDetail>();

        }



        #region Dependency Properties

        /// <summary>
        /// Each property below reads and writes through GetValue and SetValue, so XAML bindings
        /// observe assignments to it.
        /// </summary>
        private CMP08.Table3AmountLiableToPay Table3_AmountLiableToPayDetails
        {
            get { return (CMP08.Table3AmountLiableToPay)GetValue(Table3_AmountLiableToPayDetailsProperty); }
            set { SetValue(Table3_AmountLiableToPayDetailsProperty, value); }
        }

        private CMP08.Table4TaxPayableAndPaid Table4_TaxPayableAndPaidDetails
        {
            get { return (CMP08.Table4TaxPayableAndPaid)GetValue(Table4_TaxPayableAndPaidDetailsProperty); }
            set { SetValue(Table4_TaxPayableAndPaidDetailsProperty, value); }
        }

        private CMP08.TaxPayableAndOffset TaxPayableAndOffsetDetailsRevCharge
        {
            get { return (CMP08.TaxPayableAndOffset)GetValue(TaxPayableAndOffsetDetailsRevChargeProperty); }
            set { SetValue(TaxPayableAndOffsetDetailsRevChargeProperty, value); }
        }

        private CMP08.TaxPayableAndOffset TaxPayableAndOffsetDetailsOtherThanRevCharge
        {
            get { return (CMP08.TaxPayableAndOffset)GetValue(TaxPayableAndOffsetDetailsOtherThanRevChargeProperty); }
            set { SetValue(TaxPayableAndOffsetDetailsOtherThanRevChargeProperty, value); }
        }

        private SharedModel.BalanceTaxPayableDetails BalanceTaxPayable
        {
            get { return (SharedModel.BalanceTaxPayableDetails)GetValue(BalanceTaxPayableProperty); }
            set { SetValue(BalanceTaxPayableProperty, value); }
        }

        private CMP08.ItcCashBalanceDetails ItcCashBalDetails
        {
            get { return (CMP08.ItcCashBalanceDetails)GetValue(ItcCashBalDetailsProperty); }
            set { SetValue(ItcCashBalDetailsProperty, value); }
        }

        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public IList<string> SchemaErrorList { get; set; }
        #endregion Dependency Properties

        #region Routed Events

        /// <summary>
        /// The Begin and Completed pairs are raised around each save and load step by the callbacks
        /// and btnSave_Click, in the order status first, then form data.
        /// </summary>
        public event EventHandler SendWhatsApp;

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
        public event EventHandler ViewModeChanged;

        public event EventHandler MonthChanged;        
        public event EventHandler<TxnRespWithObj<CMP08>> DownloadDataCompleted;
        public event EventHandler<TxnRespWithObj<CMP08.ItcCashBalanceDetails>> GetITCCashBalanceCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnRespWithRefAck> FileCMP08Completed;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitCMP08Completed;
        public event EventHandler ChallanThroughChrome;
        #endregion Routed Events

        #region Properties and CallBacks

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// Recomputes FilingPeriod from Month and FY, and saves pending edits only when the
        /// recomputed period equals the old one. For example, if FilingPeriod was P and the new FY
        /// still yields P while IsFormDataChanged is true, the status rows are saved and then the
        /// form data. If it yields a different period, nothing is saved here. Both save methods
        /// catch and log their own exceptions, so nothing escapes this async void method through
        /// them.
        /// </summary>
        static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload control = (CMP08Upload)d;
            // Captured before the reassignment below overwrites FilingPeriod, since the comparison
            // needs the old value.
            string oldPeriod = control.FilingPeriod;
            control.FilingPeriod = Shared.GetReturnFilingPeriod(control.Month, control.FY);

            if (control.IsFormDataChanged == true && control.FilingPeriod == oldPeriod)
            {
                control.SaveReturnStatusDataBegin?.Invoke(control, null);
                await control.SaveReturnStatusData();
                control.SaveReturnStatusDataCompleted?.Invoke(control, null);

                control.SaveDataBegin?.Invoke(control, null);
                await control.SaveCMP08Data();
                control.SaveDataCompleted?.Invoke(control, null);
            }
        }
        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        /// <summary>
        /// Only recomputes the period. Unlike FYCallBack, it never saves here.
        /// </summary>
        static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload control = (CMP08Upload)d;
            control.FilingPeriod = Shared.GetReturnFilingPeriod(control.Month, control.FY);
        }

        public string GstUserId
        {
            get { return (string)GetValue(GstUserIdProperty); }
            set { SetValue(GstUserIdProperty, value); }

        }

        public string GstPassword
        {
            get { return (string)GetValue(GstPasswordProperty); }
            set { SetValue(GstPasswordProperty, value); }
        }

        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }

        }

        /// <summary>
        /// Pending edits are saved before the reload for the new period, so the reload does not
        /// overwrite unsaved changes. The status data and the form data are then reloaded.
        /// </summary>
        static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload filing = (CMP08Upload)d;

            if (filing.IsFormDataChanged == true)
            {
                filing.SaveReturnStatusDataBegin?.Invoke(filing, null);
                await filing.SaveReturnStatusData();
                filing.SaveReturnStatusDataCompleted?.Invoke(filing, null);

                filing.SaveDataBegin?.Invoke(filing, null);
                await filing.SaveCMP08Data();
                filing.SaveDataCompleted?.Invoke(filing, null);
            }
            filing.LoadReturnStatusDataBegin?.Invoke(filing, new EventArgs());
            // Completed is raised as soon as the load call returns, because the call is not
            // awaited.
            filing.LoadReturnStatusData();
            filing.LoadReturnStatusDataCompleted?.Invoke(filing, new EventArgs());

            //Load CMP08
            filing.LoadDataBegin?.Invoke(filing, new EventArgs());
            filing.LoadCMP08Data();
            filing.LoadDataCompleted?.Invoke(filing, new EventArgs());
        }

        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Restyles the view-mode area and then, unless blnPreventLoadDataEvent is set, saves
        /// pending edits and calls the two loaders in the same order as FilingPeriodCallBack.
        /// "Download Data" gets the yellow group style and a yellow combo box. Any other value,
        /// including null, gets the default style and the fixed colour string below.
        /// </summary>
        static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload control = (CMP08Upload)d;

            // Values are compared as text, so an equal string stops both the restyle and the
            // reload. Two nulls also count as equal.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;

            string strViewMode = control.ViewMode;

            switch (strViewMode)
            {
                case "Download Data":
                    control.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    control.cboViewMode.Background = Brushes.Yellow;
                    break;
                default:
                    control.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    var bc = new BrushConverter();
                    Brush br = (Brush)bc.ConvertFromString("#FFBF93F3");
                    control.cboViewMode.Background = br;
                    break;
            }

            // This check runs before any await, so when DataSourceCallBack assigns ViewMode, its
            // flag is still set at this point and the reload is skipped.
            if (!control.blnPreventLoadDataEvent)
            {
                if (control.IsFormDataChanged == true)
                {
                    control.SaveReturnStatusDataBegin?.Invoke(control, null);
                    await control.SaveReturnStatusData();
                    control.SaveReturnStatusDataCompleted?.Invoke(control, null);

                    control.SaveDataBegin?.Invoke(control, null);
                    await control.SaveCMP08Data();
                    control.SaveDataCompleted?.Invoke(control, null);
                }

                //Load Return Status
                control.LoadReturnStatusDataBegin?.Invoke(control, new EventArgs());
                control.LoadReturnStatusData();
                control.LoadReturnStatusDataCompleted?.Invoke(control, new EventArgs());

                //Load CMP08
                control.LoadDataBegin?.Invoke(control, new EventArgs());
                control.LoadCMP08Data();
                control.LoadDataCompleted?.Invoke(control, new EventArgs());
            }
        }

        public CMP08Context DatabaseContext
        {
            get { return (CMP08Context)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Loads the CMP08 data for the new context without first saving pending edits, and leaves
        /// blnPreventLoadDataEvent set.
        /// </summary>
        static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload control = (CMP08Upload)d;
            control.blnPreventLoadDataEvent = true;

            control.LoadDataBegin?.Invoke(control, new EventArgs());
            control.LoadCMP08Data();
            control.LoadDataCompleted?.Invoke(control, new EventArgs());
        }


        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Only reloads the status data. No pending edits are saved first.
        /// </summary>
        static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload control = (CMP08Upload)d;
            control.LoadReturnStatusDataBegin?.Invoke(control, new EventArgs());
            control.LoadReturnStatusData();
            control.LoadReturnStatusDataCompleted?.Invoke(control, new EventArgs());
        }

        public CMP08 DataSource
        {
            get { return (CMP08)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Copies ViewMode from the new CMP08 while blnPreventLoadDataEvent is set, so
        /// ViewModeCallBack only restyles. A null new value leaves ViewMode as it was. The flag is
        /// cleared either way, which also clears a flag left set by DatabaseContextCallBack.
        /// </summary>
        static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload control = (CMP08Upload)d;
            control.blnPreventLoadDataEvent = true;
            if ((CMP08)e.NewValue != null)
            {
                control.ViewMode = ((CMP08)e.NewValue).ViewMode;
            }
            control.blnPreventLoadDataEvent = false;
        }


        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        public ObservableCollection<ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }


        //Control Property
        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Matches SignType after ToUpper, so "ESign" and "esign" both pick the Aadhaar label and
        /// value. "EVC", "DSC", null and any other text pick the PAN label and value.
        /// AuthPANCallback and AuthPersonAadhaarCallBack compare case-sensitively instead. For
        /// example, with SignType "esign", a later Aadhaar change does not update SignID, because
        /// "esign" is not "ESign".
        /// </summary>
        static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload startupModule = (CMP08Upload)d;

            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;

            switch (startupModule.SignType?.ToUpper())
            {
                case "ESIGN":
                    startupModule.signIDDesc = "Auth. Person Aadhar No.";
                    startupModule.SignID = startupModule.AuthPersonAadhaar;
                    break;
                case "EVC":
                    startupModule.signIDDesc = "Auth. Person PAN";
                    startupModule.SignID = startupModule.AuthPersonPAN;
                    break;
                default:
                    startupModule.signIDDesc = "Auth. Person PAN";
                    startupModule.SignID = startupModule.AuthPersonPAN;
                    break;
            }


        }

        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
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


        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }

        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }

        /// <summary>
        /// Selects the combo entry whose value equals the current SignID. That selection can then
        /// reset SignID through PANFromName_SelectionChanged.
        /// </summary>
        static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload filing = (CMP08Upload)d;
            filing.cboSignName.SelectedValue = filing.SignID;
        }

        /// <summary>
        /// Looks up the first AuthSignatory entry with the selected item's Name and takes its Code.
        /// With duplicate names the first entry wins, and with no match SignID becomes null. A
        /// cleared selection returns early and keeps the old SignID.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null) return;
            SignID = AuthSignatory.Where(x => x.Name == ((ListCodeItem)cboSignName.SelectedItem).Name).Select(x => x.Code).FirstOrDefault();
        }


        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        /// <summary>
        /// Updates SignID only when SignType is exactly "DSC" or "EVC". With "ESign" or any other
        /// value, SignID keeps the Aadhaar-based value.
        /// </summary>
        static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload filing = (CMP08Upload)d;
            if (filing.SignType == "DSC" || filing.SignType == "EVC")
            {
                filing.SignID = filing.AuthPersonPAN;
            }


        }

        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        /// <summary>
        /// Updates SignID only when SignType is exactly "ESign".
        /// </summary>
        static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload filing = (CMP08Upload)d;

            if (filing.SignType == "ESign")
            {
                filing.SignID = filing.AuthPersonAadhaar;
            }
        }

        public string GSTPortalUserName
        {
            get { return (string)GetValue(GSTPortalUserNameProperty); }
            set { SetValue(GSTPortalUserNameProperty, value); }
        }

        public string GSTPortalPassword
        {
            get { return (string)GetValue(GSTPortalPasswordProperty); }
            set { SetValue(GSTPortalPasswordProperty, value); }
        }
               

        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }

        public Visibility ValidationTab
        {
            get { return (Visibility)GetValue(ValidationTabProperty); }
            set { SetValue(ValidationTabProperty, value); }
        }



        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }

        /// <summary>
        /// A case-sensitive substring match on "Return Filed" disables the four editing tabs. Any
        /// other status, including null or empty, enables them again.
        /// </summary>
        static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CMP08Upload filing = (CMP08Upload)d;
            if (filing?.ReturnStatus?.Contains("Return Filed") == true)
            {
                filing.TabBasicDetails.IsEnabled = false;
                filing.TabTable3.IsEnabled = false;
                filing.Tabtable4.IsEnabled = false;
                filing.TabTaxPayment.IsEnabled = false;             
            }
            else
            {
                filing.TabBasicDetails.IsEnabled = true;
                filing.TabTable3.IsEnabled = true;
                filing.Tabtable4.IsEnabled = true;
                filing.TabTaxPayment.IsEnabled = true;                
            }
        }

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }


        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// Gates the save step in the FY, FilingPeriod and ViewMode callbacks. Only a successful
        /// SaveReturnStatusData clears it; SaveCMP08Data leaves it unchanged.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }


        public string ReturnDate
        {
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }

        #endregion Properties and CallBacks

        #region Methods

        /// <summary>
        /// Replaces the stored status rows for the current TaxPayerID, FilingPeriod and form
        /// "CMP08" with the contents of DataSourceReturnStatus, inside one transaction. For
        /// example, with two stored rows and three in DataSourceReturnStatus, the two are deleted,
        /// the three are inserted in three saves, and one commit makes it all visible. On any
        /// exception the error is logged against the progress panel and not rethrown. The
        /// transaction is then disposed uncommitted, so the deletes and inserts roll back and
        /// IsFormDataChanged stays true.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");

                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();

                // ToList materialises the matching rows before RemoveRange, so the set is not
                // enumerated while it is being changed.
                var oldRetStatusRecord = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(
                    s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "CMP08").ToList());

                if (oldRetStatusRecord != null)
                {
                    // The old rows are deleted and saved before the new ones are added.
                    // Re-adding the same entries into a context that still tracks them as deleted
                    // would clash. The save is inside the transaction, so the delete is undone if
                    // an insert fails.
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(oldRetStatusRecord);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // Each status is saved with its error details in its own save. The transaction is
                // committed only after the last one, so a failure partway stores none of them and
                // keeps the old rows.
                foreach (var Status in DataSourceReturnStatus)
                {

                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(Status);

                    if (Status.ReturnStatusErrorDetails != null)
                    {
                        foreach (var error in Status.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(error);
                        }
                    }
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                // Cleared only after the commit succeeds, so a failed save leaves the pending-edit
                // flag set for the next attempt.
                IsFormDataChanged = false;

                ProgressPanel.dbLastAction = "CMP08 Saved Return Status Data to Database.";

                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                // Because the exception is swallowed here, callers that await this method go on to
                // SaveCMP08Data even after a failed status save.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs on both paths. Disposing an uncommitted DbContextTransaction rolls it back, and
            // InProgress is reset whatever the outcome.
            tx?.Dispose();
            InProgress = false;
        }

        #endregion Methods

        #region Event Handler


        /// <summary>
        /// Saves status rows first and form data second, each bracketed by its events. Both save
        /// methods catch their own exceptions, so this catch only sees failures from the event
        /// handlers.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);
                await SaveCMP08Data();
                SaveDataCompleted?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saves every change tracked by DatabaseContext in one SaveChangesAsync call after a 100
        /// ms yield. It does not touch IsFormDataChanged. Errors are logged through Logger.DBError,
        /// and InProgress is reset afterward on both paths.
        /// </summary>
        public async Task SaveCMP08Data()
        {
            try
            {
                Logger.Debug("Entered SaveCMP08Data");
                ProgressPanel.progressText = "Saving...";

                InProgress = true;

                await Task.Delay(100);
                await DatabaseContext.SaveChangesAsync();

                ProgressPanel.dbLastAction = "Local: CMP08 Saved to Database.";
                 ProgressPanel.progressText = "";
                

                Logger.Debug("Exited SaveCMP08Data");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Copies FilingPeriod into the session's ReturnPeriod once, at load time, when a session
        /// exists. Later period changes are not pushed from here. It also marks initial loading as
        /// finished by clearing blnFormLoad.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
            }
            blnFormLoad = false;
        }

        #endregion Event Handler

    }
}
