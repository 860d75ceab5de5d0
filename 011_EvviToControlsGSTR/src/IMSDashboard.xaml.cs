using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        private GSTSession _Session { get; set; }
        private IMSModel _DataSource { get; set; }
        private int FetchOTPAttempt = 0;
        private TimeSpan tSpan;
        /// <summary>
        /// Ticks once per second, counting down from SecondsElapsed.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        /// <summary>
        /// Countdown length in seconds: 5 * 60 = 300.
        /// </summary>
        private int SecondsElapsed = 5 * 60; //5 Minutes
        private bool OTPFetchInProgress;
        private bool blnPreventLoadDataEvent = false;
        public ObservableCollection<ImsSummaryPanelModel> Summary { get; set; } = new ObservableCollection<ImsSummaryPanelModel>();

        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        private bool PayloadGenerationCompleteFlag;

        private List<string> lstUploadSchedules;
        private List<string> lstMarkAsUploadedSchedules;
        private List<string> lstUnmarkAsUploadedSchedules;
        private List<string> lstGenerateSchedules;
        private List<string> lstDownloadSchedules;
        private List<string> lstReferenceID;
        private int SummaryLoadCallNo = 0;
        private int ImsId = 0;
        #region EventDataContext
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        public IList<string> SchemaErrorList { get; set; }
        public ObservableCollection<ErrorModelNewReturn> ValidationErrorList { get; set; }
        public IMSContext DatabaseContext
        {
            get { return (IMSContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Runs when a new database context is assigned. The data load is awaited first so the
        /// status, token and summary loads that follow see the loaded IMS data; those three are
        /// started without awaiting, so they finish in the background after LoadDataCompleted has
        /// fired.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSDashboard ims = (IMSDashboard)d;

            // Set before LoadDataBegin fires, so handlers run while this flag is true.
            ims.blnPreventLoadDataEvent = true;
            ims.LoadDataBegin?.Invoke(ims, new EventArgs());

            await ims.LoadIMSData();

            ims.LoadDataCompleted?.Invoke(ims, new EventArgs());

            // Loading In Background and Updating The Tab
            ims.LoadReturnStatusDataBegin?.Invoke(ims, new EventArgs());
            // Not awaited; LoadReturnStatusDataBegin has fired, but completion is signalled
            // elsewhere.
            ims.LoadReturnStatusData();
            ims.LoadTokenDetailsData();
            ims.LoadSummary();
        }

        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public IMSModel DataSource
        {
            get { return (IMSModel)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSDashboard i = ((IMSDashboard)d);
            // The flag is set and cleared back to back, so it ends false whenever the data source
            // changes.
            i.blnPreventLoadDataEvent = true;
            i.blnPreventLoadDataEvent = false;
            // The summary is rebuilt only while the first tab is selected; on any other tab a new
            // data source leaves it as it was.
            if (i.MainTab.SelectedIndex == 0)
            {
                i.LoadSummary();
            }
        }

        public ObservableCollection<IMSModel.IMSReturnStatus> DataSourceReturnStatus
        {
            get { return (ObservableCollection<IMSModel.IMSReturnStatus>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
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

        public int NumberOfTransactionsSupported
        {
            get { return (int)GetValue(NumberOfTransactionsSupportedProperty); }
            set { SetValue(NumberOfTransactionsSupportedProperty, value); }
        }

        public int NumberOfTransactions
        {
            get { return (int)GetValue(NumberOfTransactionsProperty); }
            set { SetValue(NumberOfTransactionsProperty, value); }
        }

        public bool IsCorporateVersion
        {
            get { return (bool)GetValue(IsCorporateVersionProperty); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }

        public string Constitution
        {
            get { return (string)GetValue(ConstitutionProperty); }
            set { SetValue(ConstitutionProperty, value); }
        }

        // DataSourceTokenDetailsProperty
        public ObservableCollection<IMSModel.IMSDownloadTokenDetail> DataSourceTokenDetails
        {
            get { return (ObservableCollection<IMSModel.IMSDownloadTokenDetail>)GetValue(DataSourceTokenDetailsProperty); }
            set { SetValue(DataSourceTokenDetailsProperty, value); }
        }

        // LicenseYear
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// Recomputes LicenseVersion from the new licence year, the current FY and the present
        /// LicenseVersion value, so FY should be set before LicenseYear for the check to use the
        /// right year.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSDashboard ims = ((IMSDashboard)d);
            ims.LicenseVersion = Shared.CheckFYLicenseAvailable(ims.LicenseYear, ims.FY, ims.LicenseVersion);
        }

        public List<string> Gstr2BRetPeriodList
        {
            get { return (List<string>)GetValue(Gstr2BRetPeriodListProperty); }
            set { SetValue(Gstr2BRetPeriodListProperty, value); }
        }

        public string Gstr2BRetPeriod
        {
            get { return (string)GetValue(Gstr2BRetPeriodProperty); }
            set { SetValue(Gstr2BRetPeriodProperty, value); }
        }

        #endregion EventDataContext

        #region EventHanler for main UI



        bool blnFormLoad { get; set; } = true;
        /// <summary>
        /// Upper bound on records handled in one payload.
        /// </summary>
        int MaxPayloadRecords = 3000;

        int CurrentProcessRecords = 0;

        public IMSDashboard()
        {
            InitializeComponent();

            // A licence registration failure is ignored so the control still initialises.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

            // The control starts on the tab at index 1, so DataSourceCallBack does not reload the
            // summary until the first tab is chosen.
            selectedTabIndex = 1;
            ProgressPanel = new ProgressControlModel();
            // Bindings in the layout resolve against this control's own properties.
            IMSLayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            ValidationErrorList = new ObservableCollection<ErrorModelNewReturn>();
        }

        #endregion EventHanler for main UI

        public event EventHandler SendWhatsApp;
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler CheckReturnStatusCompleted;
        public event EventHandler SaveReturnStatusDataBegin;
        public event EventHandler SaveReturnStatusDataCompleted;
        public event EventHandler LoadReturnStatusDataBegin;
        public event EventHandler LoadReturnStatusDataCompleted;
        public event EventHandler DownloadDataCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler UploadDataCompleted; 

        #region EventHanler for UI Interaction

        #region Save Data
        /// <summary>
        /// Return status is saved before the IMS data, each wrapped in its own begin and completed
        /// events, and the transaction count and trade names are refreshed only after both saves
        /// succeed. An exception at any step skips the rest and is only logged.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);

                await SaveIMSData();

                SaveDataCompleted?.Invoke(sender, e);

                // Recounted after saving so NumberOfTransactions matches the data just written.
                NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();

                LoadTradeNameForDataSource(this);
                MarkSchedulesWithData(DataSource);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Adds the AllOtherItc, InwardSuppFromIsd and Impg counts. For example 10, 5 and 2 give
        /// 17. Each step sits in its own try so a failure there leaves the running total as it was
        /// and the next schedule is still added.
        /// </summary>
        private int GetCountOfTotalTransactionsInAllSchedules()
        {
            // Caches the dependency property value so every step reads the same instance.
            _DataSource = DataSource;
            int intTotalTransactions = 0;

            // "AllOtherItc"
            try
            {
                // The int? sum is null when _DataSource is null or the count is null, and the next
                // line then resets the running total to 0, so a null count drops the schedules
                // already counted rather than being skipped.
                int? Value = intTotalTransactions + _DataSource?.AllOtherItcCount;
                intTotalTransactions = Value.HasValue ? Value.GetValueOrDefault() : 0;
            }
            catch { }

            // "InwardSuppFromIsd"
            try
            {
                int? Value = intTotalTransactions + _DataSource?.InwardSuppFromIsdCount;
                intTotalTransactions = Value.HasValue ? Value.GetValueOrDefault() : 0;
            }
            catch { }

            // "Impg"
            try
            {
                int? Value = intTotalTransactions + _DataSource?.ImpgCount;
                intTotalTransactions = Value.HasValue ? Value.GetValueOrDefault() : 0;
            }
            catch { }

            return intTotalTransactions;
        }

        #endregion Save Data

        #endregion EventHanler for UI Interaction
    }
}
