/*
 * Hosts the upload screen for one filing period, held as dependency properties such as FY, Month,
 * FilingPeriod and DatabaseContext. The static callbacks react to changes in these values: each
 * recomputes FilingPeriod from Month and FY, or saves pending edits and then reloads the grid
 * through SaveGSTR2BData and LoadGSTR2BData. Host code sees each save and load through paired
 * Begin/Completed events. GstSession is kept in step with the current period and year when the
 * control loads and when the year changes.
 */
namespace EvviTo.Controls.GSTR
{
    using Newtonsoft.Json;
    using Syncfusion.Licensing;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.Windows.Tools.Controls;
    using System;
    using System.Collections.ObjectModel;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.IO.Compression;
    using System.Net.NetworkInformation;
    using System.Net.Security;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using EvviTo.API;
    using EvviTo.Controls.Common;
    using EvviTo.Core;
    using Timer = System.Timers.Timer;


    public partial class GSTR2BUpload : ApiUCBase
    {
        public GSTR2BUpload()
        {
            InitializeComponent();
            // Any exception from license registration is swallowed, so building the control
            // continues either way.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            ProgressPanel = new ProgressControlModel();
            // Bindings inside the layout root resolve against this control, so they read its
            // dependency properties and ProgressPanel directly.
            GSTR2BLayoutRoot.DataContext = this;
            selectedTabIndex = 1;
        }

        private int Gstr2BID = 0;
        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public string GenerationDate
        {
            get { return (string)GetValue(GenerationDateProperty); }
            set { SetValue(GenerationDateProperty, value); }
        }

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        public EvviTo.Core.GSTR2BContext DatabaseContext
        {
            get { return (EvviTo.Core.GSTR2BContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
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
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty,value); }
        }
        /// <summary>
        /// Starts as an empty collection, so code that reads it before any call is logged never
        /// gets null.
        /// </summary>
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();

        public event EventHandler SendWhatsApp;

        public event EventHandler SaveDataBegin;

        public event EventHandler SaveDataCompleted;

        public event EventHandler LoadDataBegin;

        public event EventHandler LoadDataCompleted;

        public event EventHandler FYChanged;

        public event EventHandler<TxnRespWithObj<Gstr2B>> DownloadDataCompleted;

        private void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Raises MonthChanged with the grid's own sender and selection arguments unchanged, so
            // handlers see the original source.
            MonthChanged?.Invoke(sender, e);
        }

        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Both progress messages are cleared before the save, so text left from an earlier
            // action is not shown during this one.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            try
            {
                // If the save throws, the exception is only logged and SaveDataCompleted is not
                // raised, so listeners see a Begin with no matching Completed.
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR2BData();
                SaveDataCompleted?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no session attached, nothing is copied and the control keeps its own period
                // values.
                if (GstSession != null)
                {
                    GstSession.ReturnPeriod = this.FilingPeriod;
                    GstSession.ReturnFilingFY = this.FY;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public event EventHandler MonthChanged;

        private async static void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2BUpload uc = (GSTR2BUpload)d;
            // The old period is captured before the recompute below, so the check further down can
            // tell whether FilingPeriod was actually changed.
            string oldPeriod = uc.FilingPeriod;
            // When Month is "00" the period is not recomputed, so oldPeriod still matches and any
            // unsaved edits are saved right here.
            if (uc.Month != "00")
            {
                uc.FilingPeriod = EvviTo.Controls.Shared.GetReturnFilingPeriod(uc.Month, uc.FY);
            }
            // The current LicenseVersion is passed back in, so the helper decides the new flag for
            // this year from the license year and the flag's previous value.
            uc.LicenseVersion = EvviTo.Controls.Shared.CheckFYLicenseAvailable(uc.LicenseYear, uc.FY, uc.LicenseVersion);
            // Edits are saved before anything else can reload the grid, so unsaved changes for the
            // old period are written first. When the period changed, its callback already saves.
            if (uc.IsFormDataChanged && uc.FilingPeriod == oldPeriod)
            {
                uc.SaveDataBegin?.Invoke(uc, null);
                await uc.SaveGSTR2BData();
                uc.SaveDataCompleted?.Invoke(uc, null);
            }
            if(uc.GstSession != null)
            {
                uc.GstSession.ReturnFilingFY = uc.FY;
            }
        }

        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2BUpload uc = (GSTR2BUpload)d;

            // Changing Month alone recomputes FilingPeriod from the current FY. When Month is
            // "00", the previous period stays in place.
            if (uc.Month != "00")
            {
                uc.FilingPeriod = EvviTo.Controls.Shared.GetReturnFilingPeriod(uc.Month, uc.FY);
            }
        }

        private async static void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2BUpload uc = (GSTR2BUpload)d;
            // Pending edits are awaited and saved before the load, so the reload cannot overwrite
            // changes made for the previous period.
            if (uc.IsFormDataChanged)
            {
                uc.SaveDataBegin?.Invoke(uc, null);
                await uc.SaveGSTR2BData();
                uc.SaveDataCompleted?.Invoke(uc, null);
            }
            uc.LoadDataBegin?.Invoke(uc, new EventArgs());
            await uc.LoadGSTR2BData();
            uc.LoadDataCompleted?.Invoke(uc, new EventArgs());
        }

        /// <summary>
        /// Replacing the context reloads the data at once, with no save first, so edits still
        /// pending are not written through the new context.
        /// </summary>
        private async static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2BUpload uc = (GSTR2BUpload)d;
            uc.LoadDataBegin?.Invoke(uc, new EventArgs());
            await uc.LoadGSTR2BData();
            uc.LoadDataCompleted?.Invoke(uc, new EventArgs());
        }

        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2BUpload uc = (GSTR2BUpload)d;
            // Uses the same recompute as the year callback, so changing either the license year or
            // FY gives the same LicenseVersion result.
            uc.LicenseVersion = EvviTo.Controls.Shared.CheckFYLicenseAvailable(uc.LicenseYear, uc.FY, uc.LicenseVersion);
        }
    }
}
