/*
 * A WPF user control for a supplier-side IMS dashboard, holding dependency properties for
 * financial year, month, filing period, return form, database contexts and licence flags. Static
 * property-changed callbacks chain the changes: a new Month or FY recomputes FilingPeriod unless
 * Month is "00". Changing the filing period or return form first saves pending edits, then reloads
 * data, and loads token details in the corporate version. Setting DataSource copies its form name
 * into ReturnForm and, on the first tab, rebuilds Summary from the stored record for the current
 * client, form and period. The save button wraps SaveIMSData in the SaveDataBegin and
 * SaveDataCompleted events.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Collections.Concurrent;
using System.Security.Permissions;
using Syncfusion.Licensing;
using System.Drawing.Imaging;
using System.Drawing;
using Syncfusion.Windows.Shared;
using WinLogic = System.Windows;
using Syncfusion.XlsIO;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        int PreviousSelectedTabIndex = 0;
        /// <summary>
        /// Rows for the summary panel, reachable from the layout through the root DataContext set
        /// in the constructor; LoadSummary clears this collection and refills it with twelve rows.
        /// </summary>
        public ObservableCollection<ImsSupplierSummaryPanelModel> Summary { get; set; } = new ObservableCollection<ImsSupplierSummaryPanelModel>();
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();
        private GSTSession _Session { get; set; }
        List<string> lstDownloadSchedules = null;
        public IMSSupplierDashboard()
        {
            // Any exception from licence registration is swallowed, so construction still reaches
            // InitializeComponent.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            InitializeComponent();
            // Starting at tab 0 lets LoadSummary pass its tab guard before the user switches tabs.
            selectedTabIndex = 0;

            // ProgressPanel is created before the DataContext is set, so layout bindings to it
            // find an instance; LoadSummary also passes it to the error logger.
            ProgressPanel = new ProgressControlModel();
            IMSSuplierViewLayoutRoot.DataContext = this;

            //If you want the changes to DependancyProperty Such as Date Selection or GSTIN or clientID should be created in the GSTSESSION as well
            GstSession = new GSTSession(this, true, true);
        }
        /// <summary>
        /// Incremented by DataSourceCallBack each time it asks for a summary rebuild on the first
        /// tab.
        /// </summary>
        int SummaryLoadCallNo = 0;
        IMSSUPModel _DataSource { get; set; } = null;
        /// <summary>
        /// Reset to false at the start of every LoadSummary run.
        /// </summary>
        public bool DownloadDataPresent { get; set; } = false;

        /// <summary>
        /// Set to the application's default group drop area style whenever ReturnForm changes to a
        /// different value.
        /// </summary>
        Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }
        // 2025-06-08 WhatsApp Start
        /// <summary>
        /// Property for whatsapp enabled
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }
        // 2025-06-08 WhatsApp End
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// Recomputes the filing period from Month and the new FY, rechecks the licence, and saves
        /// pending edits only when the period did not move. For example, with Month "00"
        /// FilingPeriod stays as it was, so oldPeriod still matches and any changed data is saved
        /// here. Finally it copies FY into the GST session.
        /// </summary>
        static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = ((IMSSupplierDashboard)d);
            string oldPeriod = ImsDashboard.FilingPeriod;
            if (ImsDashboard.Month != "00")
            { ImsDashboard.FilingPeriod = Shared.GetReturnFilingPeriod(ImsDashboard.Month, ImsDashboard.FY); }

            // The current LicenseVersion is passed in and replaced by the result; txtNote is shown
            // exactly when the result is false.
            ImsDashboard.LicenseVersion = Shared.CheckFYLicenseAvailable(ImsDashboard.LicenseYear, ImsDashboard.FY, ImsDashboard.LicenseVersion);
            if (ImsDashboard.LicenseVersion == false)
            {
                ImsDashboard.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                ImsDashboard.txtNote.Visibility = Visibility.Collapsed;
            }


            // Pending edits are saved under the period still held in FilingPeriod. If the line
            // above already changed it, FilingPeriodCallBack has also run and saves the edits,
            // so they are not saved again here.
            if (ImsDashboard.IsFormDataChanged == true && ImsDashboard.FilingPeriod == oldPeriod)
            {

                // The save is awaited, so SaveDataCompleted is raised only after SaveIMSData has
                // finished; if it throws, the completed event is not raised.
                ImsDashboard.SaveDataBegin?.Invoke(ImsDashboard, null);
                await ImsDashboard.SaveIMSData();
                ImsDashboard.SaveDataCompleted?.Invoke(ImsDashboard, null);
            }
            // The session is only updated when one exists; the constructor assigns it after
            // InitializeComponent.
            if (ImsDashboard.GstSession != null)
            {
                ImsDashboard.GstSession.ReturnFilingFY = ImsDashboard.FY;
            }
        }
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Repeats the licence check from FYCallBack so the note follows a licence year change,
        /// without touching the filing period or saving.
        /// </summary>
        static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = (IMSSupplierDashboard)d;
            ImsDashboard.LicenseVersion = Shared.CheckFYLicenseAvailable(ImsDashboard.LicenseYear, ImsDashboard.FY, ImsDashboard.LicenseVersion);
            if (ImsDashboard.LicenseVersion == false)
            {
                ImsDashboard.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                ImsDashboard.txtNote.Visibility = Visibility.Collapsed;
            }

        }
        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }
        /// <summary>
        /// Month "00" stands for All (see the save button message), so it leaves FilingPeriod at
        /// its previous value and nothing is reloaded from here.
        /// </summary>
        static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = (IMSSupplierDashboard)d;

            if (ImsDashboard.Month != "00")
            { ImsDashboard.FilingPeriod = Shared.GetReturnFilingPeriod(ImsDashboard.Month, ImsDashboard.FY); }

        }
        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }
        /// <summary>
        /// Runs on a filing period change. The awaited save comes before LoadDataBegin and
        /// LoadIMSData, so reloading starts only after pending edits are written.
        /// </summary>
        static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = ((IMSSupplierDashboard)d);
            if (ImsDashboard.IsFormDataChanged)
            {
                ImsDashboard.SaveDataBegin?.Invoke(ImsDashboard, null);
                await ImsDashboard.SaveIMSData();
                ImsDashboard.SaveDataCompleted?.Invoke(ImsDashboard, null);
            }
            ImsDashboard.LoadDataBegin?.Invoke(ImsDashboard, new EventArgs());
            ImsDashboard.LoadIMSData();
            // Token details are loaded only in the corporate version.
            if (ImsDashboard.IsCorporateVersion)
            {
                ImsDashboard.LoadTokenDetailsData();
            }

            // The table 15 and 15A licence notes are hidden in the corporate version and shown
            // otherwise, every time the period changes.
            if (ImsDashboard.IsCorporateVersion)
            {
                ImsDashboard.LicNoteTable15.Visibility = Visibility.Collapsed;
                ImsDashboard.LicNoteTable15A.Visibility = Visibility.Collapsed;
            }
            else
            {
                ImsDashboard.LicNoteTable15.Visibility = Visibility.Visible;
                ImsDashboard.LicNoteTable15A.Visibility = Visibility.Visible;
            }
        }
        public string ReturnForm
        {
            get { return (string)GetValue(ReturnFormProperty); }
            set { SetValue(ReturnFormProperty, value); }
        }
        /// <summary>
        /// Exits early when the old and new values have the same text. For example, null to null
        /// returns, but null to an empty string goes on to save and reload.
        /// </summary>
        static async void ReturnFormCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = (IMSSupplierDashboard)d;
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) return;
            // FindResource throws if the key is missing; a resource that is not a Style yields
            // null.
            ImsDashboard.GroupAreaBackground = WinLogic.Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
            var bc = new BrushConverter();
            // BrushConverter parses the hex ARGB string into a brush used as the combo box
            // background.
            System.Windows.Media.Brush brush = (System.Windows.Media.Brush)bc.ConvertFromString("#FFBF93F3");
            ImsDashboard.cboReturnForm.Background = brush;

            // Pending edits are saved before the reload for the new form, in the same order as the
            // filing period callback.
            if (ImsDashboard.IsFormDataChanged == true)
            {
                ImsDashboard.SaveDataBegin?.Invoke(ImsDashboard, null);
                await ImsDashboard.SaveIMSData();
                ImsDashboard.SaveDataCompleted?.Invoke(ImsDashboard, null);
            }
            ImsDashboard.LoadDataBegin?.Invoke(ImsDashboard, new EventArgs());
            ImsDashboard.LoadIMSData();
            if (ImsDashboard.IsCorporateVersion)
            {
                ImsDashboard.LoadTokenDetailsData();
            }

        }
        public IMSSUPContext DatabaseContext
        {
            get { return (IMSSUPContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }
        /// <summary>
        /// Reloads data for the new context without saving first. LoadIMSData is called without
        /// being awaited.
        /// </summary>
        static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = ((IMSSupplierDashboard)d);
            ImsDashboard.LoadDataBegin?.Invoke(ImsDashboard, new EventArgs());
            ImsDashboard.LoadIMSData();

        }
        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// A new return status context only matters for token details, which only the corporate
        /// version loads.
        /// </summary>
        static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = ((IMSSupplierDashboard)d);
            if (ImsDashboard.IsCorporateVersion)
            {
                ImsDashboard.LoadTokenDetailsData();
            }
        }
        public IMSSUPModel DataSource
        {
            get { return (IMSSUPModel)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        /// <summary>
        /// A null DataSource leaves ReturnForm unchanged. A non-null one sets ReturnForm from its
        /// FormName, which runs the ReturnForm callback when the name differs.
        /// </summary>
        static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IMSSupplierDashboard ImsDashboard = ((IMSSupplierDashboard)d);
            if (e.NewValue != null)
            {
                ImsDashboard.ReturnForm = ((IMSSUPModel)e.NewValue).FormName;
            }
            // The rebuild is requested only while the first tab of MainTab is selected.
            // LoadSummary separately checks selectedTabIndex as well.
            if (ImsDashboard.MainTab.SelectedIndex == 0)
            {
                ImsDashboard.SummaryLoadCallNo += 1;
                ImsDashboard.LoadSummary();
            }
        }
        public ObservableCollection<DownloadTokenDetailModel> DataSourceTokenDetails
        {
            get { return (ObservableCollection<DownloadTokenDetailModel>)GetValue(DataSourceTokenDetailsProperty); }
            set { SetValue(DataSourceTokenDetailsProperty, value); }
        }
        /// <summary>
        /// Read by the FY, filing period and return form callbacks to decide whether to save before
        /// changing context.
        /// </summary>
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
        public event System.EventHandler SendWhatsApp;
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event System.EventHandler FYChanged;
        public event System.EventHandler<TxnRespWithObj<IMSSUPModel>> DownloadDataCompleted;
        public event System.EventHandler MonthChanged;
        public event System.EventHandler ReturnFormChanged;
        /// <summary>
        /// Refuses to save when Month is "00". After the awaited save it recounts transactions
        /// across all schedules and refreshes trade names for the data source. Any exception is
        /// logged rather than shown.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.Month == "00")
                {
                    System.Windows.MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                SaveDataBegin?.Invoke(sender, e);
                await SaveIMSData();
                SaveDataCompleted?.Invoke(sender, e);
                this.NumberOfTransactions = GetCountOfTotalTransactionsInAllSchedules();
                LoadTradeNameForDataSource(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Pushes the current period and FY into the GST session once the control is loaded, so the
        /// session matches values bound before that point.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.GstSession != null)
            {
                this.GstSession.ReturnPeriod = this.FilingPeriod;
                this.GstSession.ReturnFilingFY = this.FY;
            }
        }
        /// <summary>
        /// Rebuilds the summary panel. It returns without change when Month is "00", no database
        /// context is set, or a tab other than the first is selected. Summary is recreated if it
        /// was set to null.
        /// </summary>
        internal async void LoadSummary()
        {
            try
            {
                if (Month == "00") return;
                if (DatabaseContext == null) return;
                if (this.selectedTabIndex != 0) return;
                if (this.Summary == null)
                {
                    Summary = new ObservableCollection<ImsSupplierSummaryPanelModel>();
                }
                Summary.Clear();
                DownloadDataPresent = false;
                // Filters on taxpayer, return form and filing period and takes the first match.
                // With no match, ds is null, and that null is handed to every IMSTool summary call
                // below.
                var ds = await DatabaseContext.dbImsMain.Where(x => x.ClientId == TaxPayerID && x.FormName == ReturnForm && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                // Cleared again after the await: rows added by another rebuild that finished while
                // this one waited are removed, so only the last rebuild to finish is shown.
                Summary.Clear();
                // The twelve rows are added in a fixed order: B2B, B2BA, CDNR with "C", "D" and no
                // argument, CDNRA with the same three forms, then the four e-commerce rows. Each
                // row gets Flag "0".
                ImsSupplierSummaryPanelModel Item1 = EvviTo.Core.IMSTool.GetB2bSummary(ds);
                Item1.Flag = "0";
                Summary.Add(Item1);
                ImsSupplierSummaryPanelModel Item2 = EvviTo.Core.IMSTool.GetB2baSummary(ds);
                Item2.Flag = "0";
                Summary.Add(Item2);
                ImsSupplierSummaryPanelModel Item3 = EvviTo.Core.IMSTool.GetCdnrSummary(ds, "C");
                Item3.Flag = "0";
                Summary.Add(Item3);
                ImsSupplierSummaryPanelModel Item4 = EvviTo.Core.IMSTool.GetCdnrSummary(ds, "D");
                Item4.Flag = "0";
                Summary.Add(Item4);
                ImsSupplierSummaryPanelModel Item5 = EvviTo.Core.IMSTool.GetCdnrSummary(ds);
                Item5.Flag = "0";
                Summary.Add(Item5);
                ImsSupplierSummaryPanelModel Item6 = EvviTo.Core.IMSTool.GetCdnraSummary(ds, "C");
                Item6.Flag = "0";
                Summary.Add(Item6);
                ImsSupplierSummaryPanelModel Item7 = EvviTo.Core.IMSTool.GetCdnraSummary(ds, "D");
                Item7.Flag = "0";
                Summary.Add(Item7);
                ImsSupplierSummaryPanelModel Item8 = EvviTo.Core.IMSTool.GetCdnraSummary(ds);
                Item8.Flag = "0";
                Summary.Add(Item8);
                ImsSupplierSummaryPanelModel Item9 = EvviTo.Core.IMSTool.GetEcomB2bDetailSummary(ds);
                Item9.Flag = "0";
                Summary.Add(Item9);
                ImsSupplierSummaryPanelModel Item10 = EvviTo.Core.IMSTool.GetEcomUrpToBDetailSummary(ds);
                Item10.Flag = "0";
                Summary.Add(Item10);
                ImsSupplierSummaryPanelModel Item11 = EvviTo.Core.IMSTool.GetEcomB2baDetailSummary(ds);
                Item11.Flag = "0";
                Summary.Add(Item11);
                ImsSupplierSummaryPanelModel Item12 = EvviTo.Core.IMSTool.GetEcomUrpToBaDetailSummary(ds);
                Item12.Flag = "0";
                Summary.Add(Item12);
            }
            catch (Exception ex)
            {
                // Database errors are logged through DBError together with ProgressPanel. Rows
                // already added before the failure stay in Summary.
                Logger.DBError(ex, ProgressPanel);
            }

        }
    }
}
