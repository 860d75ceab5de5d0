/*
 * Hosts the editing and download screen for one GSTR-6A return of one taxpayer. It is a WPF user
 * control whose dependency properties hold the financial year, month, filing period, view mode,
 * Entity Framework context and the loaded GSTR6A entity. Changing the year or month derives a new
 * filing period, and changing the period or view mode first saves pending edits through
 * SaveGSTR6AData and then reloads through LoadGSTR6AData, which fetches or creates the single row
 * keyed by client, period and view mode and assigns it to DataSource. Downloads call
 * GetGSTR6AFullDataAsync for each period with the checked schedules, carry the unchecked schedules
 * over from the previous auto-filled row, replace that row and save. JSON import uses the same
 * replace-and-save path, while the summary tab, Excel export, row deletion and GSTIN name lookup
 * read or edit the current DataSource. Most saves and loads are wrapped in the Begin/Completed
 * events so a host can follow them.
 */
using Newtonsoft.Json;

using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6AUpload.xaml
    /// </summary>
    public partial class GSTR6AUpload : ApiUCBase
    {
        #region DependencyProperties
        /// <summary>
        /// One logger is shared by all instances. Catch blocks use Error for plain failures and
        /// DBError where the ProgressPanel should also show the failure.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR6AUpload));
        /// <summary>
        /// The private tab index starts from metadata default 2, but the constructor sets it to 1.
        /// The download handler sets it to 5 when the call log holds error entries, so any change
        /// to the tab order must keep these numbers in step.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register(
            "selectedTabIndex", typeof(int), typeof(GSTR6AUpload), new PropertyMetadata(2));
        /// <summary>
        /// The default style is resolved from application resources when the type is first
        /// initialized. Application.Current must therefore exist and contain this key before the
        /// first instance is created, because FindResource throws for a missing key.
        /// ViewModeCallBack switches between this style and the blue one.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register(
              "GroupAreaBackground", typeof(Style), typeof(GSTR6AUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register(
               "IsWhatsAppEnabled", typeof(bool), typeof(GSTR6AUpload), new PropertyMetadata(false));

        /// <summary>
        /// This is a separate master-data context, used only by the GSTIN name lookup. That lookup
        /// hands it to the SearchTaxpayer control and writes GSTINMasterList rows through it, so it
        /// must be set before that menu item is used.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register(
            "SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR6AUpload), new PropertyMetadata(null));

        /// <summary>
        /// The year is expected in the form "YYYY-YYYY": the download loop reads the first four
        /// characters as the start year and characters 5 to 8 as the end year. FYCallBack derives
        /// FilingPeriod from it.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register(
                "FY", typeof(string), typeof(GSTR6AUpload),
                new PropertyMetadata(null, new PropertyChangedCallback(FYCallBack)));

        /// <summary>
        /// "00" marks the whole-year selection. MonthCallBack ignores it, leaving FilingPeriod as
        /// it was, and the download handler takes it as the signal to fetch four quarterly periods
        /// in turn.
        /// </summary>
        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register(
               "Month", typeof(string), typeof(GSTR6AUpload),
               new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)));

        /// <summary>
        /// The filing period is a two-digit month followed by a year. For FY "2023-2024",
        /// FYCallBack gives "032024" and the whole-year download uses "062023" to "032024". The
        /// period is part of the key used to find the stored row, so a change here triggers save
        /// and reload.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register(
                "FilingPeriod", typeof(string), typeof(GSTR6AUpload),
                 new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));

        /// <summary>
        /// The view mode is both a display choice and part of the row key. Only the exact text
        /// "Auto Filled Data" gets the blue styling, and downloads always store their rows under
        /// that text.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
              "ViewMode", typeof(string), typeof(GSTR6AUpload),
               new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));

        /// <summary>
        /// Assigning a context starts an immediate load through DatabaseContextCallBack, without
        /// consulting LoadEventOnlyOnButtonClick.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register(
             "DatabaseContext", typeof(GSTR6AContext), typeof(GSTR6AUpload),
              new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));

        /// <summary>
        /// Holds the GSTR6A entity shown by the grids. Assigning it raises DataSourceCallBack,
        /// which copies the entity's ViewMode onto this control and may refresh the summary.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
             "DataSource", typeof(GSTR6A), typeof(GSTR6AUpload),
              new PropertyMetadata(null, new PropertyChangedCallback(DataSourceCallBack)));

        /// <summary>
        /// The change callbacks for FY, FilingPeriod and ViewMode read this flag. When it is true
        /// they save pending edits before the selection moves on.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register(
             "IsFormDataChanged", typeof(bool), typeof(GSTR6AUpload),
              new PropertyMetadata(false));

        /// <summary>
        /// Passed as the last argument to every schedule download call in GetGSTR6AFullDataAsync.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register(
             "LogUploadDownloadJson", typeof(bool), typeof(GSTR6AUpload),
              new PropertyMetadata(false));

        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register(
             "BranchName", typeof(string), typeof(GSTR6AUpload),
              new PropertyMetadata(String.Empty));

        /// <summary>
        /// Recomputed from LicenseYear and FY through Shared.CheckFYLicenseAvailable. When it is
        /// false, the select-all handler leaves schedules ending in "A" unchecked, and the GSTIN
        /// lookup stops after the first selected row.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register(
            "LicenseVersion", typeof(bool), typeof(GSTR6AUpload),
            new PropertyMetadata(false));

        /// <summary>
        /// A new value immediately recomputes LicenseVersion. The text is also checked for "Demo"
        /// by the FY and GSTIN lookup handlers.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register(
             "LicenseYear", typeof(string), typeof(GSTR6AUpload),
              new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

        /// <summary>
        /// When true, changes to period or view mode only save pending edits. New data appears only
        /// after btnLoad_Click, or after a new context is assigned.
        /// </summary>
        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register(
           "LoadEventOnlyOnButtonClick", typeof(bool), typeof(GSTR6AUpload),
            new PropertyMetadata(false));

        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register(
           "IsCorporateVersion", typeof(bool), typeof(GSTR6AUpload),
            new PropertyMetadata(false));

        /// <summary>
        /// Stores the key of the row last found or created by LoadGSTR6AData.
        /// </summary>
        private int Gstr6AId = 0;
        /// <summary>
        /// While true, ViewModeCallBack only restyles the view-mode combo and skips its
        /// save/reload. DataSourceCallBack sets it around its own ViewMode assignment and clears it
        /// afterwards, so copying the mode from a freshly loaded entity does not start a second
        /// load.
        /// </summary>
        private bool blnPreventLoadDataEvent = false;
        /// <summary>
        /// Holds the schedule names checked in the download dropdown, rebuilt on every download.
        /// GetGSTR6AFullDataAsync fetches only these names, and the merge step copies the others
        /// over from the previous auto-filled row.
        /// </summary>
        private List<string> lstAutoFillSchedules;
        /// <summary>
        /// Counts the summary loads started by selecting the first tab.
        /// </summary>
        private int SummaryLoadCallNo = 0;

        /// <summary>
        /// Set by LoadSummary when an auto-filled row exists for the period.
        /// sfSummary_QueryCoveredRange merges summary cells only while this is true.
        /// </summary>
        public bool AutoFilledDataPresent { get; set; }
        /// <summary>
        /// Reset to false at the start of every LoadSummary run.
        /// </summary>
        public bool SavedDataPresent { get; set; }
        private bool blnFormLoad { get; set; } = true;

        public EvviTo.Core.GSTR6AContext DatabaseContext
        {
            get { return (EvviTo.Core.GSTR6AContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }


        /// <summary>
        /// The collection is cleared and refilled in place by LoadSummary, never swapped, so
        /// anything bound to it sees the change. It is only replaced if something has set it to
        /// null.
        /// </summary>
        public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();

        /// <summary>
        /// Runs on every new context, including null; LoadGSTR6AData then returns at once for a
        /// null context or for an empty period or view mode. The Begin and Completed events are
        /// raised around the await in that order, even when the load returns early.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6AUpload gstr6aUpload = (GSTR6AUpload)d;
            // Setting the flag first means the ViewMode copy made when LoadGSTR6AData assigns
            // DataSource cannot start a nested save/load.
            gstr6aUpload.blnPreventLoadDataEvent = true;
            gstr6aUpload.LoadDataBegin?.Invoke(gstr6aUpload, new EventArgs());
            await gstr6aUpload.LoadGSTR6AData();
            gstr6aUpload.LoadDataCompleted?.Invoke(gstr6aUpload, new EventArgs());
        }

        private EvviTo.Core.GSTR6A _DataSource { get; set; }
        public EvviTo.Core.GSTR6A DataSource
        {
            get { return (EvviTo.Core.GSTR6A)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        /// <summary>
        /// Keeps the ViewMode combo in step with the entity just shown and refreshes the summary
        /// when its tab is visible. A null entity leaves ViewMode unchanged.
        /// </summary>
        private static async void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6AUpload gstr6AUpload = (GSTR6AUpload)d;
            gstr6AUpload.blnPreventLoadDataEvent = true;
            if (((EvviTo.Core.GSTR6A)e.NewValue) != null)
            {
                // For example, a download assigns an entity whose ViewMode is "Auto Filled Data",
                // so the combo turns to the auto-filled colour without reloading.
                gstr6AUpload.ViewMode = ((EvviTo.Core.GSTR6A)e.NewValue).ViewMode;
            }
            // The flag is cleared here so that later view-mode changes made by the user save and
            // reload again.
            gstr6AUpload.blnPreventLoadDataEvent = false;
            // Index 0 is the summary tab. On other tabs the summary query is skipped, and
            // MainTab_SelectionChanged runs it later when tab 0 is selected.
            if (gstr6AUpload.MainTab.SelectedIndex == 0)
            {
                await gstr6AUpload.LoadSummary();
            }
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

        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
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
        /// The current LicenseVersion is passed in as the third argument and the result replaces
        /// it. FY may still be null when the licence year arrives first, and LoadGSTR6AData
        /// recomputes the value again.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6AUpload gstr6AUpload = (GSTR6AUpload)d;
            gstr6AUpload.LicenseVersion = Shared.CheckFYLicenseAvailable(gstr6AUpload.LicenseYear, gstr6AUpload.FY, gstr6AUpload.LicenseVersion);
        }

        public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)GetValue(LoadEventOnlyOnButtonClickProperty); }
            set { SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }

        public bool IsCorporateVersion
        {
            get { return (bool)GetValue(IsCorporateVersionProperty); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first so that the named elements used below, such as
        /// GSTR6ALayoutRoot, exist. The progress panel and session are created before any callback
        /// can load or save through them.
        /// </summary>
        public GSTR6AUpload()
        {
            InitializeComponent();

            try
            {
                // A failure to register the grid library licence is ignored, so the control still
                // builds.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

            // Overrides the metadata default of 2.
            selectedTabIndex = 1;

            // Load, save, export and download all write progress text into this panel, so it must
            // exist before the first property callback runs.
            this.ProgressPanel = new ProgressControlModel();
            // Bindings inside the layout root resolve against this control's own properties, such
            // as Summary and DsAPICallingLog.
            GSTR6ALayoutRoot.DataContext = this;
            // This session is the API session passed to downloads and to the GSTIN lookup.
            // FYCallBack and the Loaded handler push the filing year and period into it.
            this.GstSession = new GSTSession(this, true, true);
        }
        private int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }

        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        /// <summary>
        /// Determine if the exported Excel file may be sent on WhatsApp
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// Called whenever FY changes. A year too short to cut is ignored; otherwise the period is
        /// set to March of the closing year, and the session's filing year is updated.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6AUpload gstr6AUpload = (GSTR6AUpload)d;
            if (gstr6AUpload.FY == null || gstr6AUpload.FY.Length < 5)
                return;
            // Substring(5) takes everything after "YYYY-". A null or shorter FY returns above,
            // leaving the period as it was.
            string oldPeriod = gstr6AUpload.FilingPeriod;
            // Example: FY "2023-2024" gives "03" + "2024", so the period becomes "032024".
            gstr6AUpload.FilingPeriod = "03" + gstr6AUpload.FY.Substring(5);
            // A dependency property fires its callback only when the value actually changes. When
            // the derived period equals the old one, FilingPeriodCallBack never runs, so its save
            // is done here instead; in this case no reload follows.
            if (gstr6AUpload.IsFormDataChanged && gstr6AUpload.FilingPeriod == oldPeriod)
            {
                gstr6AUpload.SaveDataBegin?.Invoke(gstr6AUpload, null);
                await gstr6AUpload.SaveGSTR6AData();
                gstr6AUpload.SaveDataCompleted?.Invoke(gstr6AUpload, null);
            }

            // The session may not exist yet if the property is set before construction finishes,
            // hence the null test.
            if (gstr6AUpload.GstSession!=null)
            {
                gstr6AUpload.GstSession.ReturnFilingFY = gstr6AUpload.FY;
            }
        }

        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        /// <summary>
        /// For any month other than "00", FilingPeriod is rebuilt from Month and FY. Because that
        /// assignment fires FilingPeriodCallBack, each Month change made by the whole-year download
        /// loop also saves, and unless LoadEventOnlyOnButtonClick is set, reloads for that quarter.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6AUpload gstr6AUpload = (GSTR6AUpload)d;
            if (gstr6AUpload.Month != "00")
            {
                gstr6AUpload.FilingPeriod = Shared.GetReturnFilingPeriod(gstr6AUpload.Month, gstr6AUpload.FY);
            }
        }

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Saving comes before loading. SaveGSTR6AData writes whatever the context is tracking for
        /// the old row before LoadGSTR6AData replaces DataSource with the row for the new period.
        /// Both steps are awaited, so the Begin/Completed pairs never overlap within one change.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6AUpload gstr6AUpload = (GSTR6AUpload)d;
            if (gstr6AUpload.IsFormDataChanged)
            {
                gstr6AUpload.SaveDataBegin?.Invoke(gstr6AUpload, null);
                await gstr6AUpload.SaveGSTR6AData();
                gstr6AUpload.SaveDataCompleted?.Invoke(gstr6AUpload, null);
            }

            // With button-only loading the grids keep showing the previous period's row until
            // btnLoad_Click runs.
            if (!gstr6AUpload.LoadEventOnlyOnButtonClick)
            {
                gstr6AUpload.LoadDataBegin?.Invoke(gstr6AUpload, new EventArgs());
                await gstr6AUpload.LoadGSTR6AData();
                gstr6AUpload.LoadDataCompleted?.Invoke(gstr6AUpload, new EventArgs());
            }
        }

        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Restyles the view-mode combo for the new mode and, unless blnPreventLoadDataEvent is
        /// set, saves pending edits and reloads the row stored under that mode.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR6AUpload gstr6AUpload = (GSTR6AUpload)d;
            // Comparing the ToString forms treats null on both sides as equal, so a repeated or
            // null-to-null change does nothing.
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) return;

            // Only "Auto Filled Data" gets the blue group style and a pale background. Every other
            // value, empty included, gets the default style and the fixed colour below.
            switch (gstr6AUpload.ViewMode)
            {
                case "Auto Filled Data":
                    gstr6AUpload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    gstr6AUpload.cboViewMode.Background = Brushes.PaleTurquoise;
                    break;
                default:
                    gstr6AUpload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    // The colour is parsed from its hex string each time the callback runs.
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    System.Windows.Media.Brush br = (System.Windows.Media.Brush)bc.ConvertFromString("#FFBF93F3");
                    gstr6AUpload.cboViewMode.Background = br;
                    break;
            }
            // During DataSourceCallBack this flag is true, so only the restyling above happens.
            if (!gstr6AUpload.blnPreventLoadDataEvent)
            {
                if (gstr6AUpload.IsFormDataChanged)
                {
                    gstr6AUpload.SaveDataBegin?.Invoke(gstr6AUpload, null);
                    await gstr6AUpload.SaveGSTR6AData();
                    gstr6AUpload.SaveDataCompleted?.Invoke(gstr6AUpload, null);
                }

                if (!gstr6AUpload.LoadEventOnlyOnButtonClick)
                {
                    gstr6AUpload.LoadDataBegin?.Invoke(gstr6AUpload, new EventArgs());
                    await gstr6AUpload.LoadGSTR6AData();
                    gstr6AUpload.LoadDataCompleted?.Invoke(gstr6AUpload, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Hosts subscribe to these Begin/Completed pairs to follow saves and loads. The pairs are
        /// raised around awaited calls, so Completed follows the matching Begin unless an exception
        /// escapes between them.
        /// </summary>
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        /// <summary>
        /// Raised from FYSelectionChanged with the original sender and arguments, after any licence
        /// check has run.
        /// </summary>
        public event EventHandler FYChanged;
        public event EventHandler ViewModeChanged;
        /// <summary>
        /// Raised only by a single-period download, right after a successful fetch and before the
        /// old auto-filled row is merged or replaced.
        /// </summary>
        public event EventHandler<EvviTo.API.TxnRespWithObj<EvviTo.Core.GSTR6A>> DownloadDataCompleted;
        public event EventHandler MonthChanged;
        /// <summary>
        /// Raised once per quarterly period in the whole-year download, whether that period's fetch
        /// succeeded or not.
        /// </summary>
        public event EventHandler<EvviTo.API.TxnRespWithObj<EvviTo.Core.GSTR6A>> AutoFillCompleted;
        /// <summary>
        /// Carries the exported workbook as base64 text with a message and file name. It is raised
        /// with a null sender.
        /// </summary>
        public event EventHandler SendWhatsApp;

        #region Events

        /// <summary>
        /// Only forwards the combo's selection change to the host; the Month property itself is not
        /// set here.
        /// </summary>
        private void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MonthChanged?.Invoke(sender, e);
        }

        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Saves all pending changes, then recomputes row totals so the grids show sums for rows
        /// that now have an Id.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR6AData();
                SaveDataCompleted?.Invoke(sender, e);
                LoadTotal(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Loads a saved GSTR-6A JSON file into the current client, period and view mode. The four
        /// schedules are extracted into a new entity, the existing row with the same key is
        /// removed, and both changes are written in one save. A success message appears only when
        /// the save actually persisted the new row.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<string> IgnoreImportObjects = new List<string>();
                IgnoreImportObjects.Add("B2B");
                IgnoreImportObjects.Add("B2BA");
                IgnoreImportObjects.Add("CDN");
                IgnoreImportObjects.Add("CDNA");

                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "Json File(*.json) | *.json";
                openFileDialog.Title = "Select Downloaded Json File of GSTR-6A";
                var result = openFileDialog.ShowDialog();
                // Only Cancel leaves early; any other dialog result goes on to read the chosen
                // file.
                if (result == System.Windows.Forms.DialogResult.Cancel) return;

                // Reading or parsing errors fall through to the catch below, which logs them and
                // shows them on the progress panel.
                GSTR6AJson gSTR6AJson = JsonConvert.DeserializeObject<GSTR6AJson>(File.ReadAllText(openFileDialog.FileName), APITools.jsonSettings);
                // The new entity is stamped with the same key fields LoadGSTR6AData searches by,
                // so it takes the place of the row that load would find.
                GSTR6A dsGetGstr6A = new EvviTo.Core.GSTR6A();
                dsGetGstr6A.FilingPeriod = FilingPeriod;
                dsGetGstr6A.GSTIN = GSTIN;
                dsGetGstr6A.ViewMode = ViewMode;
                dsGetGstr6A.ClientId = TaxPayerID;

                // A null parse result ends the import with no message and no database change.
                if (gSTR6AJson != null)
                {
                    EvviTo.Core.GSTR6ATool.ExtractB2bFromJSon(gSTR6AJson, dsGetGstr6A);
                    EvviTo.Core.GSTR6ATool.ExtractB2baFromJSon(gSTR6AJson, dsGetGstr6A);
                    EvviTo.Core.GSTR6ATool.ExtractCdnFromJSon(gSTR6AJson, dsGetGstr6A);
                    EvviTo.Core.GSTR6ATool.ExtractCdnaFromJSon(gSTR6AJson, dsGetGstr6A);

                    // Only the first row matching the key is removed. The removal is applied by
                    // the same SaveChanges that inserts the new entity.
                    EvviTo.Core.GSTR6A exDataGstr6A = await DatabaseContext.dbGstr6A.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    GSTR6A exData = exDataGstr6A;
                    if (exData != null)
                        DatabaseContext.dbGstr6A.Remove(exData);
                    // This assignment fires DataSourceCallBack, which copies the entity's ViewMode
                    // and may refresh the summary before saving.
                    DataSource = dsGetGstr6A;
                    // Marking the entity Added makes the next SaveChanges insert it together with
                    // the schedule rows it holds.
                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;

                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR6AData();
                    SaveDataCompleted?.Invoke(this, null);
                    LoadTotal(this);

                    // SaveGSTR6AData logs its own exceptions instead of throwing them. A failed
                    // save leaves the entity in the Added state, while a successful SaveChanges
                    // moves it to Unchanged, so this test tells the two apart and skips the
                    // success message on failure.
                    if (DatabaseContext.Entry(DataSource).State == System.Data.Entity.EntityState.Added)
                        return;
                    System.Windows.MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// For all four schedule collections, TotalAmount is set to taxable value plus IGST, CGST,
        /// SGST and cess, with nulls counted as 0. Example: 1000 + 180 + 0 + 0 + 10 gives 1190.
        /// Rows whose Id is 0 or below keep their current total. A null DataSource throws inside
        /// the try and is only logged.
        /// </summary>
        private static void LoadTotal(GSTR6AUpload gstr6AUpload)
        {
            try
            {
                if (gstr6AUpload.DataSource.B2B != null)
                {
                    foreach (GSTR6A.B2bInvoices record in gstr6AUpload.DataSource.B2B)
                    {
                        if (record.Id > 0)
                        {
                            record.TotalAmount = (record?.TaxableValue ?? 0) + (record?.IgstAmount ?? 0) + (record?.CgstAmount ?? 0) + (record?.SgstAmount ?? 0) + (record?.CessAmount ?? 0);
                        }
                    }
                }
                if (gstr6AUpload.DataSource.B2BA != null)
                {
                    foreach (GSTR6A.B2baInvoices recordB2ba in gstr6AUpload.DataSource.B2BA)
                    {
                        if (recordB2ba.Id > 0)
                        {
                            recordB2ba.TotalAmount = (recordB2ba?.TaxableValue ?? 0) + (recordB2ba?.IgstAmount ?? 0) + (recordB2ba?.CgstAmount ?? 0) + (recordB2ba?.SgstAmount ?? 0) + (recordB2ba?.CessAmount ?? 0);
                        }
                    }
                }
                if (gstr6AUpload.DataSource.CDN != null)
                {
                    foreach (GSTR6A.CDNInvoices recordCdn in gstr6AUpload.DataSource.CDN)
                    {
                        if (recordCdn.Id > 0)
                        {
                            recordCdn.TotalAmount = (recordCdn?.TaxableValue ??0) + (recordCdn?.IgstAmount??0) + (recordCdn?.CgstAmount??0) + (recordCdn?.SgstAmount??0) + (recordCdn?.CessAmount??0);
                        }
                    }
                }
                if (gstr6AUpload.DataSource.CDNA != null)
                {
                    foreach (GSTR6A.CDNAInvoices recordCdna in gstr6AUpload.DataSource.CDNA)
                    {
                        if (recordCdna.Id > 0)
                        {
                            recordCdna.TotalAmount = (recordCdna?.TaxableValue ?? 0) + (recordCdna?.IgstAmount ?? 0) + (recordCdna?.CgstAmount ?? 0) + (recordCdna?.SgstAmount ?? 0) + (recordCdna?.CessAmount ?? 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Rebuilds the summary list from the auto-filled row of the current client and period.
        /// When that row exists, four entries are added in the order B2B, B2BA, CDN, CDNA, each
        /// produced by GSTR6ATool and tagged with Flag "2"; otherwise the list stays empty and
        /// AutoFilledDataPresent stays false.
        /// </summary>
        internal async Task LoadSummary()
        {
            try
            {
                // Without a context there is nothing to query, and the current summary is left as
                // it was.
                if (DatabaseContext == null) return;
                if (Summary == null)
                {
                    Summary = new ObservableCollection<EvviTo.Core.GSTRSummaryPanelModel>();
                }
                Summary.Clear();
                // Resetting these flags before the query means a period with no auto-filled row
                // turns off the cell merging in sfSummary_QueryCoveredRange.
                AutoFilledDataPresent = false;
                SavedDataPresent = false;

                // The view mode is fixed to "Auto Filled Data", so the summary reflects downloaded
                // data whatever mode the grids are showing.
                EvviTo.Core.GSTR6A dsAutoFilled = await DatabaseContext.dbGstr6A.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Auto Filled Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                if (dsAutoFilled != null)
                {
                    AutoFilledDataPresent = true;
                    EvviTo.Core.GSTRSummaryPanelModel b2bSummary = EvviTo.Core.GSTR6ATool.GetB2bSummary(dsAutoFilled);
                    b2bSummary.Flag = "2";
                    Summary.Add(b2bSummary);
                }

                if (dsAutoFilled != null)
                {
                    AutoFilledDataPresent = true;
                    EvviTo.Core.GSTRSummaryPanelModel b2baSummary = EvviTo.Core.GSTR6ATool.GetB2baSummary(dsAutoFilled);
                    b2baSummary.Flag = "2";
                    Summary.Add(b2baSummary);
                }

                if (dsAutoFilled != null)
                {
                    EvviTo.Core.GSTRSummaryPanelModel CdnSummary = EvviTo.Core.GSTR6ATool.GetCdnSummary(dsAutoFilled);
                    CdnSummary.Flag = "2";
                    Summary.Add(CdnSummary);
                }

                if (dsAutoFilled != null)
                {
                    EvviTo.Core.GSTRSummaryPanelModel CdnaSummary = EvviTo.Core.GSTR6ATool.GetCdnaSummary(dsAutoFilled);
                    CdnaSummary.Flag = "2";
                    Summary.Add(CdnaSummary);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Runs when the schedule dropdown closes. After a confirmation it fetches the checked
        /// schedules, either for the current period or for four quarterly periods when Month is
        /// "00". Each result is merged with the previous auto-filled row for its period, replaces
        /// that row and is saved. Afterwards progress is turned off, and if the call log holds
        /// errors the log grid is grouped by category and brought forward.
        /// </summary>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {

                // Any answer other than Yes skips the download. The tail after the try still runs,
                // so InProgress is reset and the log check repeats on the cleared or previous log.
                if (MessageBox.Show("Do you want to download the data? (API Charges will be applicable)", "Download Data", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    if (DsAPICallingLog == null)
                    {
                        DsAPICallingLog = new ObservableCollection<APICallingLog>();
                    }
                    // The log is cleared per run so the error check at the end only looks at this
                    // download's calls.
                    DsAPICallingLog.Clear();


                    lstAutoFillSchedules = new List<string>();

                    // Reads the checked items of the CheckListBox inside the dropdown button,
                    // keeping each item's text. A checked "Select All" item adds a name that
                    // matches no schedule test, so it has no effect on the fetch or the merge.
                    foreach (CheckListBoxItem lstItem in (((sender as DropDownButtonAdv)?.Content as CheckListBox)?.SelectedItems))
                    {
                        lstAutoFillSchedules.Add(lstItem.Content.ToString());
                    }

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // "00" is the whole-year selection.
                    if (Month == "00")
                    {
                        // The top panel is disabled so that the period selectors cannot change
                        // while the loop drives Month itself.
                        docTopPanel.IsEnabled = false;
                        // Example: FY "2023-2024" gives "062023", "092023", "122023" and "032024".
                        // A year shorter than nine characters makes Substring throw, which ends
                        // the download through the catch below.
                        string[] lstFilingPeriod = { ("06" + FY.Substring(0,4)) ?? "", ("09" + FY.Substring(0,4)) ?? "", ("12" + FY.Substring(0,4)) ?? "",  ("03" + FY.Substring(5,4)) ?? "" };
                        foreach (string strFilingPeriod in lstFilingPeriod)
                        {
                            // Setting Month fires MonthCallBack, which moves FilingPeriod to this
                            // quarter and so saves and may reload. The short delay yields to the
                            // dispatcher so those changes and the UI can catch up before the
                            // fetch.
                            Month = strFilingPeriod.Substring(0, 2);
                            await Task.Delay(20);

                            // The quarter's own period is passed explicitly, so the fetched entity
                            // is stamped with it regardless of the FilingPeriod property.
                            EvviTo.API.TxnRespWithObj<EvviTo.Core.GSTR6A> txnResp = await GetGSTR6AFullDataAsync(GstSession, GSTIN, strFilingPeriod, lstAutoFillSchedules);

                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            if (txnResp.IsSuccess)
                            {
                                // The result is stamped as auto-filled so that LoadSummary and the
                                // next download find it under that mode.
                                txnResp.RespObj.ViewMode = "Auto Filled Data";
                                // Looks up the previous auto-filled row for this quarter, whose
                                // unchecked schedules are carried over below.
                                EvviTo.Core.GSTR6A dsOld = await DatabaseContext.dbGstr6A.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FilingPeriod == strFilingPeriod && s.ViewMode == "Auto Filled Data");
                                if (dsOld != null)
                                {
                                    if (txnResp.RespObj != null)
                                    {
                                        // A schedule that was not downloaded this time is taken
                                        // from the old row, so a partial download does not wipe
                                        // it. Example: only B2B checked, old row holding 5 B2BA
                                        // and 3 CDN rows; the new entity gets the fresh B2B rows
                                        // plus those 8 old rows. A schedule that was downloaded
                                        // keeps only the fresh rows.
                                        if (!lstAutoFillSchedules.Contains("B2B"))
                                        {
                                            if (dsOld.B2B != null)
                                            {
                                                txnResp.RespObj.B2B = new ObservableCollection<GSTR6A.B2bInvoices>();
                                                foreach (EvviTo.Core.GSTR6A.B2bInvoices record in dsOld.B2B)
                                                {
                                                    // The old parent key is cleared so that the moved
                                                    // row is tied to the new entity when saved, instead
                                                    // of to the row being removed.
                                                    record.Gstr6AId = 0;
                                                    txnResp.RespObj.B2B.Add(record);
                                                }
                                            }
                                        }
                                        if (!lstAutoFillSchedules.Contains("B2BA"))
                                        {
                                            if (dsOld.B2BA != null)
                                            {
                                                txnResp.RespObj.B2BA = new ObservableCollection<GSTR6A.B2baInvoices>();
                                                foreach (GSTR6A.B2baInvoices recordB2ba in dsOld.B2BA)
                                                {
                                                    recordB2ba.Gstr6AId = 0;
                                                    txnResp.RespObj.B2BA.Add(recordB2ba);
                                                }
                                            }
                                        }
                                        if (!lstAutoFillSchedules.Contains("CDN"))
                                        {
                                            if (dsOld.CDN != null)
                                            {
                                                txnResp.RespObj.CDN = new ObservableCollection<GSTR6A.CDNInvoices>();
                                                foreach (GSTR6A.CDNInvoices recordCdn in dsOld.CDN)
                                                {
                                                    recordCdn.Gstr6AId = 0;
                                                    txnResp.RespObj.CDN.Add(recordCdn);
                                                }
                                            }
                                        }

                                        if (!lstAutoFillSchedules.Contains("CDNA"))
                                        {
                                            if (dsOld.CDNA != null)
                                            {
                                                txnResp.RespObj.CDNA = new ObservableCollection<GSTR6A.CDNAInvoices>();
                                                foreach (GSTR6A.CDNAInvoices recordCdna in dsOld.CDNA)
                                                {
                                                    recordCdna.Gstr6AId = 0;
                                                    txnResp.RespObj.CDNA.Add(recordCdna);
                                                }
                                            }
                                        }

                                        // The old row is removed only after its carried-over
                                        // children have been moved to the new entity, and the
                                        // removal is saved together with the insert.
                                        DatabaseContext.dbGstr6A.Remove(dsOld);
                                    }
                                    if (txnResp.RespObj != null)
                                    {
                                        // Shows the new entity and marks it for insert, so the
                                        // following save deletes the old row and inserts the new
                                        // one together.
                                        DataSource = txnResp.RespObj;
                                        DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                                        SaveDataBegin?.Invoke(this, null);
                                        await SaveGSTR6AData();
                                    }
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                                else
                                {
                                    // No earlier auto-filled row exists for this quarter, so the
                                    // result is inserted as it is. SaveChangesAsync is called
                                    // directly here, so a failure escapes to the outer catch and
                                    // ends the whole loop.
                                    if (txnResp.RespObj != null)
                                    {
                                        DataSource = txnResp.RespObj;
                                        DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                }
                                SaveDataCompleted?.Invoke(this, null);
                            }
                            // Raised after every quarter with that quarter's response, successful
                            // or not.
                            AutoFillCompleted?.Invoke(this, txnResp);
                        }
                        // Restores the whole-year marker. MonthCallBack ignores "00", so
                        // FilingPeriod stays at the last quarter, "032024" in the example above.
                        Month = "00";
                    }
                    else
                    {
                        // Single-period path: fetches the checked schedules for the current
                        // FilingPeriod.
                        EvviTo.API.TxnRespWithObj<EvviTo.Core.GSTR6A> txnResp = await GetGSTR6AFullDataAsync(GstSession, GSTIN, FilingPeriod, lstAutoFillSchedules);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        if (txnResp.IsSuccess)
                        {
                            txnResp.RespObj.ViewMode = "Auto Filled Data";

                            // The host is told about the fetched data before any merge with the
                            // old row.
                            DownloadDataCompleted?.Invoke(this, txnResp);
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            // Every auto-filled row for the key is loaded, newest key first.
                            // Schedules are carried over from the newest one, and all of them are
                            // removed. Example: rows 12 and 7 exist; children come from row 12 and
                            // both rows are deleted.
                            List<EvviTo.Core.GSTR6A> dsOldList = await DatabaseContext.dbGstr6A.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Auto Filled Data").OrderByDescending(x => x.Gstr6AId).ToListAsync();
                            if (dsOldList != null)
                            {
                                EvviTo.Core.GSTR6A dsOld = dsOldList.FirstOrDefault();
                                // When no earlier row exists, dsOld is null and the fetched entity
                                // is saved as a new row with nothing merged.
                                if (txnResp.RespObj != null && dsOld != null)
                                {
                                    if (!lstAutoFillSchedules.Contains("B2B"))
                                    {
                                        if (dsOld.B2B != null)
                                        {
                                            txnResp.RespObj.B2B = new ObservableCollection<GSTR6A.B2bInvoices>();
                                            foreach (EvviTo.Core.GSTR6A.B2bInvoices record in dsOld.B2B)
                                            {
                                                record.Gstr6AId = 0;
                                                txnResp.RespObj.B2B.Add(record);
                                            }
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("B2BA"))
                                    {
                                        if (dsOld.B2BA != null)
                                        {
                                            txnResp.RespObj.B2BA = new ObservableCollection<GSTR6A.B2baInvoices>();
                                            foreach (GSTR6A.B2baInvoices recordB2ba in dsOld.B2BA)
                                            {
                                                recordB2ba.Gstr6AId = 0;
                                                txnResp.RespObj.B2BA.Add(recordB2ba);
                                            }
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("CDN"))
                                    {
                                        if (dsOld.CDN != null)
                                        {
                                            txnResp.RespObj.CDN = new ObservableCollection<GSTR6A.CDNInvoices>();
                                            foreach (GSTR6A.CDNInvoices recordCdn in dsOld.CDN)
                                            {
                                                recordCdn.Gstr6AId = 0;
                                                txnResp.RespObj.CDN.Add(recordCdn);
                                            }
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("CDNA"))
                                    {
                                        if (dsOld.CDNA != null)
                                        {
                                            txnResp.RespObj.CDNA = new ObservableCollection<EvviTo.Core.GSTR6A.CDNAInvoices>();
                                            foreach (EvviTo.Core.GSTR6A.CDNAInvoices recordCdna in dsOld.CDNA)
                                            {
                                                recordCdna.Gstr6AId = 0;
                                                txnResp.RespObj.CDNA.Add(recordCdna);
                                            }
                                        }
                                    }

                                    // Duplicate rows for the same key are cleared together, so
                                    // afterwards only the new entity remains for that key.
                                    if (dsOldList.Count() > 1)
                                    {
                                        DatabaseContext.dbGstr6A.RemoveRange(dsOldList);
                                    }
                                    else
                                    {
                                        DatabaseContext.dbGstr6A.Remove(dsOld);
                                    }
                                }
                                // Marks the merged entity for insert, saves it with the removals
                                // above and then recomputes totals on the saved rows.
                                if (txnResp.RespObj != null)
                                {
                                    DataSource = txnResp.RespObj;
                                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR6AData();
                                    LoadTotal(this);
                                }

                                SaveDataCompleted?.Invoke(this, null);
                            }
                            else
                            {
                                // Alternative path, used when the list itself is null: the fetched
                                // entity is inserted without any merge.
                                if (txnResp.RespObj != null)
                                {
                                    DataSource = txnResp.RespObj;
                                    DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR6AData();
                                    SaveDataCompleted?.Invoke(this, null);
                                    LoadTotal(this);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs on every path: confirmed, declined or failed.
            InProgress = false;
            try
            {
                // Looks only at this run's log entries. Any entry in the GSP-GSTN-Error or
                // Other-Error category regroups the log grid by ResponseCategory, expands the
                // groups and switches the tab index to 5. Failures here are ignored.
                if (DsAPICallingLog != null && DsAPICallingLog.Count() > 0)
                {
                    if ((DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error").Count()) > 0
                    || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                    {
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription { ColumnName = "ResponseCategory" });
                        sfDownloadLog.AutoExpandGroups = true;
                        selectedTabIndex = 5;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Holds one entry per schedule request, added by LogAPICallingLog. It is cleared at the
        /// start of each download.
        /// </summary>
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();

        /// <summary>
        /// Fetches the listed schedules for one return period in the fixed order B2B, B2BA, CDN,
        /// CDNA and builds a new GSTR6A from the successful responses. The entity carries the given
        /// period and GSTIN, the current ViewMode and the current client. Failed schedules are
        /// collected in TxnOutcome, while a cancellation or an expired-token message ends the run
        /// early without a RespObj.
        /// </summary>
        public async Task<EvviTo.API.TxnRespWithObj<EvviTo.Core.GSTR6A>> GetGSTR6AFullDataAsync(EvviTo.API.APISession ApiSession, string GSTIN, string ReturnPeriod, List<string> lstActionList)
        {
            EvviTo.API.TxnRespWithObj<EvviTo.Core.GSTR6A> allTxnResp = new EvviTo.API.TxnRespWithObj<EvviTo.Core.GSTR6A>();
            // The result starts as successful; any failed schedule sets it to false, and the
            // partial-success rule at the end may set it back to true.
            allTxnResp.IsSuccess = true;
            allTxnResp.TxnOutcome = "";
            // Becomes true as soon as any single schedule succeeds. It turns a mixed result back
            // into success when the message is built.
            bool blnSuccess = false;
            try
            {
                string TokenOutcomes = "";
                string SuccessSchedule = "";
                EvviTo.Core.GSTR6A dsGetGSTR6A = new EvviTo.Core.GSTR6A();

                dsGetGSTR6A.FilingPeriod = ReturnPeriod;
                dsGetGSTR6A.GSTIN = GSTIN;
                dsGetGSTR6A.ViewMode = ViewMode;
                dsGetGSTR6A.ClientId = TaxPayerID;

                EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.GSTR6AJson> txnResp;

                // List.Contains matches whole names, so a checked "B2BA" does not trigger the
                // "B2B" request.
                if (lstActionList.Contains("B2B"))
                {
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    txnResp = await EvviTo.API.GSTR6AAPI.GetGstr6ADataScheduleAsync(ApiSession, "B2B", "GSTR6A - Get B2B", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "B2B");
                    }
                    catch { }
                    // A successful response whose outcome mentions a token, in any letter case, is
                    // counted as a success. Nothing is extracted from it; its text is only
                    // collected in TokenOutcomes.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nB2B :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        EvviTo.Core.GSTR6ATool.ExtractB2bFromJSon(txnResp.RespObj, dsGetGSTR6A);
                        SuccessSchedule += "B2B, ";
                    }
                    else
                    {
                        // An outcome starting with "Cancelled" stops every remaining schedule. The
                        // result carries only that text and no RespObj.
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            // Any other failure appends "B2B (reason), " and moves on to the next
                            // schedule. The trailing comma and space are trimmed when the message
                            // is built.
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"B2B ({txnResp.TxnOutcome}), ";
                        }
                    }
                    // After a token-expired outcome the remaining schedules are skipped, and the
                    // partial result is returned without a RespObj.
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                }
                // Same request, logging and classification as B2B, for the B2BA schedule.
                if (lstActionList.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    txnResp = await EvviTo.API.GSTR6AAPI.GetGstr6ADataScheduleAsync(ApiSession, "B2BA", "GSTR6A - Get B2BA", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "B2BA");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nB2BA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2BA, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        EvviTo.Core.GSTR6ATool.ExtractB2baFromJSon(txnResp.RespObj, dsGetGSTR6A);
                        SuccessSchedule += "B2BA, ";
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"B2BA ({txnResp.TxnOutcome}), ";
                        }
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                }

                // Same request, logging and classification as B2B, for the CDN schedule.
                if (lstActionList.Contains("CDN"))
                {
                    ProgressPanel.progressText = "Requesting CDN Data...";
                    txnResp = await EvviTo.API.GSTR6AAPI.GetGstr6ADataScheduleAsync(ApiSession, "CDN", "GSTR6A - Get CDN", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "CDN");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nCDN :" + txnResp.TxnOutcome;
                        SuccessSchedule += "CDN, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        EvviTo.Core.GSTR6ATool.ExtractCdnFromJSon(txnResp.RespObj, dsGetGSTR6A);
                        SuccessSchedule += "CDN, ";
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"CDN ({txnResp.TxnOutcome}), ";
                        }
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                }
                // Same request, logging and classification as B2B, for the CDNA schedule.
                if (lstActionList.Contains("CDNA"))
                {
                    ProgressPanel.progressText = "Requesting CDNA Data...";
                    txnResp = await EvviTo.API.GSTR6AAPI.GetGstr6ADataScheduleAsync(ApiSession, "CDNA", "GSTR6A - Get CDNA", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "CDNA");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nCDNA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "CDNA, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        EvviTo.Core.GSTR6ATool.ExtractCdnaFromJSon(txnResp.RespObj, dsGetGSTR6A);
                        SuccessSchedule += "CDNA, ";
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"CDNA ({txnResp.TxnOutcome}), ";
                        }
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                }
                // The built entity is attached only when every requested schedule was processed
                // without an early return.
                allTxnResp.RespObj = dsGetGSTR6A;

                // For a single period the message names the schedules that succeeded and failed.
                // Example: B2B succeeds and CDN fails with "No records". The failure text "CDN (No
                // records), " is trimmed, SuccessSchedule "B2B, " becomes "B2B", and the result is
                // successful with "Download Successful for B2B and Download Failed for Schedules:
                // CDN (No records). Check the Activity Logs".
                if (Month != "00")
                {
                    if (allTxnResp.IsSuccess)
                    {
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    }
                    else
                    {
                        string strFailedSchedule = allTxnResp.TxnOutcome;
                        // Cuts the trailing ", " left by the last appended failure.
                        strFailedSchedule = strFailedSchedule.Substring(0, strFailedSchedule.Length - 2);
                        allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + strFailedSchedule;

                        if (blnSuccess)
                        {
                            allTxnResp.IsSuccess = true;
                            if (SuccessSchedule.Length > 0)
                            {
                                allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, (SuccessSchedule.Length - 2)) + " and Download Failed for Schedules: " + strFailedSchedule + ". Check the Activity Logs";
                            }
                            else
                            {
                                allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule + " and Download Failed for Schedules: " + strFailedSchedule + ". Check the Activity Logs";
                            }
                        }
                        else
                        {
                            allTxnResp.TxnOutcome = "Download Failed for Schedules: " + strFailedSchedule;
                        }
                    }
                }
                else
                {
                    // In the whole-year case the outcome text becomes the fixed message whatever
                    // IsSuccess holds. Per-schedule failures then appear only in DsAPICallingLog.
                    if (Month == "00")
                    {
                        allTxnResp.TxnOutcome = "Download All Data Successful.";
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception marks the whole fetch as failed with the exception message and
                // leaves RespObj unset.
                Logger.DBError(ex, ProgressPanel);
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = ex.Message;
            }
            return allTxnResp;
        }

        /// <summary>
        /// Records one schedule call in DsAPICallingLog. An error code containing "GSP" or "GEN5",
        /// or equal to "504", is filed as GSP-GSTN-Error; any other non-empty code as Other-Error.
        /// A successful response overrides both as Success. A failure with an empty code keeps no
        /// category. Any exception while building the entry is ignored.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<GSTR6AJson> txnResp, string ScheduleName)
        {
            try
            {
                APICallingLog record = new APICallingLog();
                record.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                // Uses the FilingPeriod property, which the whole-year loop moves to each quarter
                // through Month, so each entry is tagged with the period being fetched.
                record.RetPeriod = FilingPeriod;
                record.ScheduleName = ScheduleName;
                record.ErrorCode = txnResp.ErrorCode;
                // The status code is converted to a 16-bit integer and stored as decimal text.
                record.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                record.Response = txnResp.TxnOutcome;

                if (!string.IsNullOrEmpty(txnResp.ErrorCode) && (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504"))
                {
                    record.ResponseCategory = "GSP-GSTN-Error";
                    record.ActionRequired = $"Try to download Schedule {ScheduleName} again or try after some time.";
                }
                else if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    record.ResponseCategory = "Other-Error";
                    record.ActionRequired = $"For No record error ignore it as no records present. For other error check it.";
                }
                if (txnResp.IsSuccess)
                {
                    record.ResponseCategory = "Success";
                    record.ActionRequired = "No Action Required";
                }

                DsAPICallingLog.Add(record);
            }
            catch { }
        }

        /// <summary>
        /// Loads the summary each time index 0 is selected, so switching back to the summary tab
        /// always shows fresh totals.
        /// </summary>
        private async void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (((TabControl)sender).SelectedIndex == 0)
                {
                    SummaryLoadCallNo++;
                    await LoadSummary();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the selected rows of the grid that opened the context menu after a confirmation.
        /// Rows with a positive Id are marked Deleted in the context, so the database deletion
        /// happens only at the next save, and every selected row is removed from the grid's
        /// collection.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                SfDataGrid sfSelectedGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;

                dynamic itemsSource = sfSelectedGrid.ItemsSource;
                // Selected items are copied to a separate list first, because removing rows from
                // ItemsSource changes SelectedItems while it is being walked.
                var record = new List<object>() { };
                if (MessageBox.Show("Do you want to Delete Selected Rows?", "EvviTo - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    for (int i = 0; i < sfSelectedGrid.SelectedItems.Count(); i++)
                    {
                        dynamic data = sfSelectedGrid.SelectedItems[i];
                        record.Add(data);
                    }
                    foreach (dynamic item in record)
                    {
                        // Rows with Id 0 or below are only removed from the collection; the
                        // context is not told about them.
                        if (item.Id > 0)
                        { DatabaseContext.Entry(item).State = System.Data.Entity.EntityState.Deleted;  }
                        itemsSource.Remove(item);
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens a print preview of the grid that opened the menu. The heading combines the filing
        /// period with the grid's Tag, or empty text when there is no Tag, and the taxpayer details
        /// go into the report header.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                SfDataGrid sfSelectedGrid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                Tools.SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs()
                {
                    ReportHeading = string.Format("GSTR-6A - {0} - {1}", FilingPeriod, sfSelectedGrid?.Tag ?? ""),
                    GSTIN = GSTIN,
                    TaxpayerName = TaxPayerName,
                    TradeName = TradeName
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Hands the export to the shared helper; any failure is only logged.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
             try
            {
                EvviTo.Controls.GSTR.Tools.SharedMethod.ExportToExcel(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Hands the PDF export to the shared helper; any failure is only logged.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                EvviTo.Controls.GSTR.Tools.SharedMethod.ExportToPDF(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes every change the context is tracking: inserts, removals and edits from any of the
        /// handlers above. Exceptions are logged to the progress panel and not rethrown, so callers
        /// cannot see a failure except through entity states, as the JSON import checks. InProgress
        /// is switched off on both paths.
        /// </summary>
        public async Task SaveGSTR6AData()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR6AData");
                InProgress = true;
                ProgressPanel.progressText = "Saving...";

                // The short delay gives the progress text a chance to appear before the save
                // blocks the screen.
                await Task.Delay(100);
                await DatabaseContext.SaveChangesAsync();

                ProgressPanel.dbLastAction = "Local: GSTR6A Saved to Database.";
                ProgressPanel.progressText = "";

                Logger.Debug("Exited SaveGSTR6AData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// When the control loads, the session is given the current return period and filing year,
        /// which may have been set before the session existed.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.GstSession != null)
            {
                this.GstSession.ReturnPeriod = FilingPeriod;
                this.GstSession.ReturnFilingFY = FY;
            }
        }

        /// <summary>
        /// Shows the row stored for the current client, period and view mode, creating and saving
        /// an empty one if none exists, so the grids always have an entity to edit. It then
        /// recomputes totals, clears grid grouping, resets tab colours and bolds the schedule tabs
        /// that hold data.
        /// </summary>
        public async Task LoadGSTR6AData()
        {
            try
            {
                // Returns without any progress change when the context, period or view mode is
                // missing. This happens, for example, on the first callbacks before all three are
                // set.
                if (DatabaseContext == null||string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode)) return;

               // The licence is recomputed for the current year before loading, since FY may have
               // changed since LicenseYear was set.
               LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);

                Logger.Debug("Entered LoadGSTR6AData");
                InProgress = true;
                ProgressPanel.progressText = "Loading...";
                await Task.Delay(100);

                EvviTo.Core.GSTR6A exDataGstr6A = await DatabaseContext.dbGstr6A.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                GSTR6A dsGstr6A = exDataGstr6A;

                if (dsGstr6A != null)
                {
                    Gstr6AId = dsGstr6A.Gstr6AId;
                    ProgressPanel.dbLastAction = "GSTR6A Loaded for " + FilingPeriod;
                }
                else
                {
                    // The new row is saved at once so that it exists under this key and has its
                    // generated Gstr6AId before the grids start editing it.
                    dsGstr6A = DatabaseContext.dbGstr6A.Create();
                    dsGstr6A.ClientId = TaxPayerID;
                    dsGstr6A.FilingPeriod = FilingPeriod;
                    dsGstr6A.GSTIN = GSTIN;
                    dsGstr6A.ViewMode = ViewMode;

                    DatabaseContext.dbGstr6A.Add(dsGstr6A);
                    await DatabaseContext.SaveChangesAsync();
                    Gstr6AId = dsGstr6A.Gstr6AId;
                    ProgressPanel.dbLastAction = "Gstr6A Loaded for " + FilingPeriod;
                }
                // The current GSTIN is written onto a loaded row too; the change reaches the
                // database at the next save.
                dsGstr6A.GSTIN = GSTIN;
                // This assignment fires DataSourceCallBack, which syncs ViewMode and may refresh
                // the summary.
                DataSource = dsGstr6A;
                LoadTotal(this);
                InProgress = true;
                sfB2b.GroupColumnDescriptions.Clear();
                sfB2ba.GroupColumnDescriptions.Clear();
                sfCdn.GroupColumnDescriptions.Clear();
                // Grouping left over from the previous row is cleared on all four schedule grids.
                sfCdna.GroupColumnDescriptions.Clear();

                try
                {
                    TabB2B.Foreground = Brushes.Black;
                    TabB2BA.Foreground = Brushes.Black;
                    TabCDN.Foreground = Brushes.Black;
                    TabCDNA.Foreground = Brushes.Black;
                }
                catch
                {

                }

                // Runs last, on the entity just assigned.
                MarkSchedulesWithData(DataSource);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Forwards the year change to the host after a licence check. Without a licence year, or
        /// with one containing "DEMO" in any case, a start year older than the previous financial
        /// year is refused and FY is reset to the current year. Example: with previous FY
        /// "2023-2024", choosing "2021-2022" fails because 2021 &lt; 2023.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(FY))
                {
                    if (String.IsNullOrEmpty(LicenseYear) || LicenseYear?.ToUpper()?.Contains("DEMO") == true)
                    {
                        if(!String.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0,4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0,4)))
                        {
                            System.Windows.Forms.MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Sample Software Ltd at 000-0000000");
                            // Assigning FY runs FYCallBack, which moves FilingPeriod to the
                            // current year's March period.
                            FY = Shared.GetCurrFY();
                            
                            // After a rejected year the host is told only when a specific month is
                            // selected; with "00" this path raises nothing.
                            if (Month != "00")
                            {
                                FYChanged?.Invoke(sender, e);
                            }
                            return;
                        }
                    }
                }
            }
            catch 
            {

            }
            // Also reached when the checks throw, since the empty catch falls through to here.
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Loads on demand. This is the only way to load while LoadEventOnlyOnButtonClick is set.
        /// </summary>
        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadDataBegin?.Invoke(this, null);
                await LoadGSTR6AData();
                LoadDataCompleted?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Makes a schedule tab bold when its collection has at least one non-blank row, and leaves
        /// the other tabs regular. The grid itself is kept at regular weight while its tab is bold.
        /// </summary>
        private void MarkSchedulesWithData(EvviTo.Core.GSTR6A dsGSTR6A)
        {
            try
            {
                TabB2B.FontWeight = System.Windows.FontWeights.Regular;
                TabB2BA.FontWeight = System.Windows.FontWeights.Regular;
                TabCDN.FontWeight = System.Windows.FontWeights.Regular;
                TabCDNA.FontWeight = System.Windows.FontWeights.Regular;

                // A B2B row counts as blank when every listed text field is null and invoice
                // value, rate and taxable value are not positive. Example: a row with only Rate 18
                // counts as data; an all-null row with TaxableValue 0 does not. Negative amounts
                // count as blank.
                if (dsGSTR6A != null && dsGSTR6A.B2B?.Where(x =>
                                       !(x.Ctin == null
                                      && x.PlaceOfSupply == null
                                      && x.ReverseCharge == null
                                      && x.CounterPartyFilingStatus == null
                                      && x.InvoiceNumber == null
                                      && x.InvoiceType == null
                                      && !(x.InvoiceValue > 0)
                                      && !(x.Rate > 0)
                                      && !(x.TaxableValue > 0)
                                      && x.InvoiceType == null)
                                    ).Count() > 0)
                {
                    TabB2B.FontWeight = System.Windows.FontWeights.Bold;
                    sfB2b.FontWeight = System.Windows.FontWeights.Regular;
                }

                // For B2BA the blank test also covers the original invoice number and date and the
                // revised invoice date, but not the invoice value.
                if (dsGSTR6A != null && dsGSTR6A.B2BA?.Where(x =>
                                       !(x.Ctin == null
                                      && x.PlaceOfSupply == null
                                      && x.CounterPartyFilingStatus == null
                                      && x.OriginalInvoiceNumber == null
                                      && x.OriginalInvoiceDate == null
                                      && x.InvoiceNumber == null
                                      && x.InvoiceDate == null
                                      && x.InvoiceType == null
                                      && x.ReverseCharge == null
                                      && !(x.Rate > 0)
                                      && !(x.TaxableValue > 0)
                                      )
                                    ).Count() > 0)
                {
                    TabB2BA.FontWeight = System.Windows.FontWeights.Bold;
                    sfB2ba.FontWeight = System.Windows.FontWeights.Regular;
                }

                // For CDN the blank test adds note type and number and drops reverse charge and
                // invoice type.
                if (dsGSTR6A != null && dsGSTR6A.CDN?.Where(x =>
                                       !(x.Ctin == null
                                      && x.PlaceOfSupply == null
                                      && x.CounterPartyFilingStatus == null
                                      && x.InvoiceNumber == null
                                      && !(x.InvoiceValue > 0)
                                      && x.NoteType == null
                                      && x.NoteNumber == null
                                      && !(x.Rate > 0)
                                      && !(x.TaxableValue > 0))
                                    ).Count() > 0)
                {
                    TabCDN.FontWeight = System.Windows.FontWeights.Bold;
                    sfCdn.FontWeight = System.Windows.FontWeights.Regular;
                }

                // For CDNA a row also counts as data when any of its four tax amounts is positive.
                if (dsGSTR6A != null && dsGSTR6A.CDNA?.Where(x =>
                            !(x.Ctin == null
                            && x.CounterPartyFilingStatus == null
                            && x.InvoiceNumber == null
                            && !(x.InvoiceValue > 0)
                            && x.NoteNumber == null
                            && x.NoteDate == null
                            && x.NoteType == null
                            && x.InvoiceNumber == null
                            && x.InvoiceDate == null
                            && x.PlaceOfSupply == null
                            && !(x.Rate > 0)
                            && !(x.TaxableValue > 0)
                            && !(x.IgstAmount > 0)
                            && !(x.CgstAmount > 0)
                            && !(x.SgstAmount > 0)
                            && !(x.CessAmount > 0)
                            )
                        ).Count() > 0)
                {
                    TabCDNA.FontWeight = System.Windows.FontWeights.Bold;
                    sfCdna.FontWeight = System.Windows.FontWeights.Regular;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, base.ProgressPanel);
            }
        }

        #endregion

        #region Auto Fill Data

        /// <summary>
        /// When the item raising the event is selected, every item except "Select All" in the same
        /// list is selected. Without LicenseVersion, items whose text ends in "A" (B2BA, CDNA) are
        /// cleared instead.
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem chkItemAutoFillSchedules = sender as CheckListBoxItem;
                CheckListBox lstAutoFillSchedules = chkItemAutoFillSchedules.Parent as CheckListBox;
                if (chkItemAutoFillSchedules.IsSelected)
                {
                    foreach (CheckListBoxItem lstItem in lstAutoFillSchedules.Items)
                    {
                        if (lstItem.Content.ToString() != "Select All")
                        {
                            if (lstItem.Content.ToString().EndsWith("A") && !LicenseVersion)
                            {
                                lstItem.IsSelected = false;
                            }
                            else
                            {
                                lstItem.IsSelected = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// When the item raising the event is unselected, every item except "Select All" in the
        /// same list is unselected.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckListBoxItem chkItemAutoFillSchedules = sender as CheckListBoxItem;
                CheckListBox lstAutoFillSchedules = chkItemAutoFillSchedules.Parent as CheckListBox;
                if (!chkItemAutoFillSchedules.IsSelected)
                {
                    foreach (CheckListBoxItem lstItem in lstAutoFillSchedules.Items)
                    {
                        if (lstItem.Content.ToString() != "Select All")
                        {
                            lstItem.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        #endregion

        #region Summary 

        /// <summary>
        /// Merges summary cells in pairs while auto-filled data is present. In columns 0 and 1,
        /// each odd row is merged with the row below it: row 1 with row 2, row 3 with row 4. The
        /// handler is marked handled for those cells; other cells and index -1 are left to the
        /// grid.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                if (AutoFilledDataPresent == true)
                {
                    if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    {
                        return;
                    }
                    if (e.RowColumnIndex.ColumnIndex == 0)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            // CoveredCellInfo takes left, right, top and bottom, so this spans
                            // column 0 only, from this row to the next.
                            e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                    if (e.RowColumnIndex.ColumnIndex == 1)
                    {
                        if (e.RowColumnIndex.RowIndex % 2 > 0)
                        {
                            e.Range = new CoveredCellInfo(1, 1, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Rebuilds the summary on demand, for example after a save made on another tab.
        /// </summary>
        private async void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await LoadSummary();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

        #region GSTR 6A Template
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Fills the GSTR6A.xlsx template with the current entity and saves it where the user
        /// chooses. Sheet 0 gets header details; sheets 1 to 4 get B2B, B2BA, CDN and CDNA rows
        /// starting at row 7. Afterwards the user can send the file through SendWhatsApp when that
        /// is enabled.
        /// </summary>
        private async void btnExportGstr6AToExcel_Click(object sender, RoutedEventArgs e)
        {
            if (DataSource == null) return;
            ProgressPanel.inProgress = true;
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "";
            ProgressPanel.apiLastAction = "";
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                SaveDialog.RestoreDirectory = true;
                // The default file name is "{GSTIN}-{FilingPeriod}-GSTR6A".
                SaveDialog.FileName = string.Format("{0}-{1}-GSTR6A", GSTIN, FilingPeriod);

                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Create the Excel application object
                    Logger.Info("Start btnExportToExcel_Click");
                    ExcelEngine excelEngine = new ExcelEngine();
                    IApplication application = excelEngine.Excel;
                    // A relative path is resolved against the process's current directory. The
                    // template must therefore be in a Templates folder there, or Open throws into
                    // the catch below.
                    IWorkbook xlWorkBook = application.Workbooks.Open("Templates\\GSTR6A.xlsx");
                    IWorksheet xlWorkSheet = xlWorkBook.Worksheets[0];

                    // Fills cells C4 to C8 on the first sheet with year, period, GSTIN, taxpayer
                    // name and trade name.
                    xlWorkSheet.Range["C4"].Text = FY;
                    xlWorkSheet.Range["C5"].Text = FilingPeriod;
                    xlWorkSheet.Range["C6"].Text = GSTIN;
                    xlWorkSheet.Range["C7"].Text = TaxPayerName;
                    xlWorkSheet.Range["C8"].Text = TradeName;

                    ProgressPanel.progressText = "Exporting Data B2B ...";
                    await Task.Delay(20);
                    // An empty or null schedule leaves its template sheet untouched.
                    if (DataSource.B2B != null && DataSource.B2B.Count() > 0)
                    {
                        xlWorkSheet = xlWorkBook.Worksheets[1];

                        // Data starts at row 7, one record per row; the third B2B record goes to
                        // row 9.
                        int currentRow = 7;
                        foreach (EvviTo.Core.GSTR6A.B2bInvoices record in DataSource.B2B)
                        {
                            xlWorkSheet.Range["A" + currentRow.ToString()].Text = record?.Ctin ?? "";
                            xlWorkSheet.Range["A" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["B" + currentRow.ToString()].Text = record?.InvoiceNumber ?? "";
                            xlWorkSheet.Range["B" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // A date is written as dd/MM/yyyy text only when it is set and is not
                            // the default DateTime. Otherwise the cell keeps the template's
                            // content, and only its alignment is set.
                            if (record.InvoiceDate != null)
                            {
                                if (record.InvoiceDate != null && record.InvoiceDate != new DateTime() && record.InvoiceDate != null)
                                {
                                    xlWorkSheet.Range["C" + currentRow.ToString()].Text = record.InvoiceDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["C" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            // Codes are turned into display names through the lookup lists. A code
                            // with no match writes empty text.
                            xlWorkSheet.Range["D" + currentRow.ToString()].Text = GSTR6AList.B2BInvoiceType?.Where(x => x.Code == record.InvoiceType)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["D" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            // Amounts are written through Value2 with 0.0 for null, so the cells
                            // hold numbers rather than text.
                            xlWorkSheet.Range["E" + currentRow.ToString()].Value2 = record?.InvoiceValue ?? 0.0;
                            xlWorkSheet.Range["E" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["F" + currentRow.ToString()].Text = (record?.SourceType ?? "").ToString();
                            xlWorkSheet.Range["F" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["G" + currentRow.ToString()].Text = (record?.IRN ?? "").ToString();
                            xlWorkSheet.Range["G" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.IRNDate != null)
                            {
                                xlWorkSheet.Range["H" + currentRow.ToString()].Text = record.IRNDate.Value.ToString("dd/MM/yyyy");
                            }
                            xlWorkSheet.Range["H" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["I" + currentRow.ToString()].Text = SharedLists.StateCodeList?.Where(x => x.Code == record.PlaceOfSupply)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["I" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.ReverseCharge)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["J" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + currentRow.ToString()].Value2 = record?.InvoiceTaxableValue ?? 0.0;
                            xlWorkSheet.Range["K" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + currentRow.ToString()].Value2 = record?.InvoiceIgstAmount ?? 0.0;
                            xlWorkSheet.Range["L" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + currentRow.ToString()].Value2 = record?.InvoiceCgstAmount ?? 0.0;
                            xlWorkSheet.Range["M" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + currentRow.ToString()].Value2 = record?.InvoiceSgstAmount ?? 0.0;
                            xlWorkSheet.Range["N" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + currentRow.ToString()].Value2 = record?.InvoiceCessAmount ?? 0.0;
                            xlWorkSheet.Range["O" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + currentRow.ToString()].Value2 = record?.Rate ?? 0.0;
                            xlWorkSheet.Range["P" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].Value2 = record?.TaxableValue ?? 0.0;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["R" + currentRow.ToString()].Value2 = record?.IgstAmount ?? 0.0;
                            xlWorkSheet.Range["R" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["S" + currentRow.ToString()].Value2 = record?.CgstAmount ?? 0.0;
                            xlWorkSheet.Range["S" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["T" + currentRow.ToString()].Value2 = record?.SgstAmount ?? 0.0;
                            xlWorkSheet.Range["T" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["U" + currentRow.ToString()].Value2 = record?.CessAmount ?? 0.0;
                            xlWorkSheet.Range["U" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["V" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.CounterPartyFilingStatus)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["V" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["W" + currentRow.ToString()].Text = record?.CounterPartyFilingPeriod ?? "";
                            xlWorkSheet.Range["W" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            currentRow++;
                        }
                    }

                    ProgressPanel.progressText = "Exporting Data B2BA...";
                    await Task.Delay(20);

                    if (DataSource.B2BA != null && DataSource.B2BA.Count() > 0)
                    {
                        // The B2BA sheet puts the original invoice number and date before the
                        // revised ones, shifting later columns by one against the B2B layout.
                        xlWorkSheet = xlWorkBook.Worksheets[2];
                        int currentRow = 7;
                        foreach (EvviTo.Core.GSTR6A.B2baInvoices record in DataSource.B2BA)
                        {
                            xlWorkSheet.Range["A" + currentRow.ToString()].Text = record?.Ctin ?? "";
                            xlWorkSheet.Range["A" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["B" + currentRow.ToString()].Text = record?.OriginalInvoiceNumber ?? "";
                            xlWorkSheet.Range["B" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.OriginalInvoiceDate != null)
                            {
                                if (record.OriginalInvoiceDate != null && record.OriginalInvoiceDate != new DateTime() && record.OriginalInvoiceDate != null)
                                {
                                    xlWorkSheet.Range["C" + currentRow.ToString()].Text = record.OriginalInvoiceDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["C" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["D" + currentRow.ToString()].Text = record?.InvoiceNumber ?? "";
                            xlWorkSheet.Range["D" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.InvoiceDate != null)
                            {
                                if (record.InvoiceDate != null && record.InvoiceDate != new DateTime() && record.InvoiceDate != null)
                                {
                                    xlWorkSheet.Range["E" + currentRow.ToString()].Text = record.InvoiceDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["E" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["F" + currentRow.ToString()].Text = GSTR6AList.B2BInvoiceType?.Where(x => x.Code == record.InvoiceType)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["F" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["G" + currentRow.ToString()].Value2 = record?.InvoiceValue ?? 0.0;
                            xlWorkSheet.Range["G" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["H" + currentRow.ToString()].Text = SharedLists.StateCodeList?.Where(x => x.Code == record.PlaceOfSupply)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["H" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["I" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.ReverseCharge)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["I" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["J" + currentRow.ToString()].Value2 = record?.InvoiceTaxableValue ?? 0.0;
                            xlWorkSheet.Range["J" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["K" + currentRow.ToString()].Value2 = record?.InvoiceIgstAmount ?? 0.0;
                            xlWorkSheet.Range["K" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + currentRow.ToString()].Value2 = record?.InvoiceCgstAmount ?? 0.0;
                            xlWorkSheet.Range["L" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + currentRow.ToString()].Value2 = record?.InvoiceSgstAmount ?? 0.0;
                            xlWorkSheet.Range["M" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + currentRow.ToString()].Value2 = record?.InvoiceCessAmount ?? 0.0;
                            xlWorkSheet.Range["N" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + currentRow.ToString()].Value2 = record?.Rate ?? 0.0;
                            xlWorkSheet.Range["O" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + currentRow.ToString()].Value2 = record?.TaxableValue ?? 0.0;
                            xlWorkSheet.Range["P" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].Value2 = record?.IgstAmount ?? 0.0;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["R" + currentRow.ToString()].Value2 = record?.CgstAmount ?? 0.0;
                            xlWorkSheet.Range["R" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["S" + currentRow.ToString()].Value2 = record?.SgstAmount ?? 0.0;
                            xlWorkSheet.Range["S" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["T" + currentRow.ToString()].Value2 = record?.CessAmount ?? 0.0;
                            xlWorkSheet.Range["T" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["U" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.CounterPartyFilingStatus)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["U" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["V" + currentRow.ToString()].Text = record?.CounterPartyFilingPeriod ?? "";
                            xlWorkSheet.Range["V" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            currentRow++;
                        }
                    }

                    ProgressPanel.progressText = "Exporting Data CDN...";
                    await Task.Delay(20);

                    if (DataSource.CDN != null && DataSource.CDN.Count() > 0)
                    {
                        // The CDN sheet starts with note number, type and date, and adds the
                        // delink flag and pre-GST regime before the counterparty columns.
                        xlWorkSheet = xlWorkBook.Worksheets[3];
                        int currentRow = 7;
                        foreach (EvviTo.Core.GSTR6A.CDNInvoices record in DataSource.CDN)
                        {
                            xlWorkSheet.Range["A" + currentRow.ToString()].Text = record?.Ctin ?? "";
                            xlWorkSheet.Range["A" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["B" + currentRow.ToString()].Text = record?.NoteNumber ?? "";
                            xlWorkSheet.Range["B" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["C" + currentRow.ToString()].Text = GSTR6AList.NoteType?.Where(x => x.Code == record.NoteType)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["C" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.NoteDate != null)
                            {
                                if (record.NoteDate != null && record.NoteDate != new DateTime() && record.NoteDate != null)
                                {
                                    xlWorkSheet.Range["D" + currentRow.ToString()].Text = record.NoteDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["D" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["E" + currentRow.ToString()].Text = record?.InvoiceNumber ?? "";
                            xlWorkSheet.Range["E" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.InvoiceDate != null)
                            {
                                if (record.InvoiceDate != null && record.InvoiceDate != new DateTime() && record.InvoiceDate != null)
                                {
                                    xlWorkSheet.Range["F" + currentRow.ToString()].Text = record.InvoiceDate.Value.ToString("dd/MM/yyyy");
                                }
                            }

                            xlWorkSheet.Range["F" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["G" + currentRow.ToString()].Value2 = record?.InvoiceValue ?? 0.0;
                            xlWorkSheet.Range["G" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["H" + currentRow.ToString()].Text = record?.SourceType ?? "";
                            xlWorkSheet.Range["H" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["I" + currentRow.ToString()].Text = record?.IRN ?? "";
                            xlWorkSheet.Range["I" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.IRNDate != null)
                            {
                                if (record.IRNDate != null && record.IRNDate != new DateTime() && record.IRNDate != null)
                                {
                                    xlWorkSheet.Range["J" + currentRow.ToString()].Text = record.IRNDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["J" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["K" + currentRow.ToString()].Text = SharedLists.StateCodeList?.Where(x => x.Code == record.PlaceOfSupply)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["K" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["L" + currentRow.ToString()].Value2 = record?.InvoiceTaxableValue ?? 0.0;
                            xlWorkSheet.Range["L" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + currentRow.ToString()].Value2 = record?.InvoiceIgstAmount ?? 0.0;
                            xlWorkSheet.Range["M" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + currentRow.ToString()].Value2 = record?.InvoiceCgstAmount ?? 0.0;
                            xlWorkSheet.Range["N" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + currentRow.ToString()].Value2 = record?.InvoiceSgstAmount ?? 0.0;
                            xlWorkSheet.Range["O" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + currentRow.ToString()].Value2 = record?.InvoiceCessAmount ?? 0.0;
                            xlWorkSheet.Range["P" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].Value2 = record?.Rate ?? 0.0;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["R" + currentRow.ToString()].Value2 = record?.TaxableValue ?? 0.0;
                            xlWorkSheet.Range["R" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["S" + currentRow.ToString()].Value2 = record?.IgstAmount ?? 0.0;
                            xlWorkSheet.Range["S" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["T" + currentRow.ToString()].Value2 = record?.CgstAmount ?? 0.0;
                            xlWorkSheet.Range["T" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["U" + currentRow.ToString()].Value2 = record?.SgstAmount ?? 0.0;
                            xlWorkSheet.Range["U" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["V" + currentRow.ToString()].Value2 = record?.CessAmount ?? 0.0;
                            xlWorkSheet.Range["V" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["W" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.DelinkFlag)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["W" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["X" + currentRow.ToString()].Text = record?.PreGSTRegime ?? "";
                            xlWorkSheet.Range["X" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["Y" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.CounterPartyFilingStatus)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["Y" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["Z" + currentRow.ToString()].Text = record?.CounterPartyFilingPeriod ?? "";
                            xlWorkSheet.Range["Z" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            currentRow++;
                        }
                    }
                    ProgressPanel.progressText = "Exporting Data CDNA...";
                    await Task.Delay(20);

                    if (DataSource.CDNA != null && DataSource.CDNA.Count() > 0)
                    {
                        // The CDNA sheet lists the note, then the original note, then the invoice,
                        // ending at column Y.
                        xlWorkSheet = xlWorkBook.Worksheets[4];

                        int currentRow = 7;
                        foreach (EvviTo.Core.GSTR6A.CDNAInvoices record in DataSource.CDNA)
                        {
                            xlWorkSheet.Range["A" + currentRow.ToString()].Text = record?.Ctin ?? "";
                            xlWorkSheet.Range["A" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["B" + currentRow.ToString()].Text = record?.NoteNumber ?? "";
                            xlWorkSheet.Range["B" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.NoteDate != null)
                            {
                                if (record.NoteDate != null && record.NoteDate != new DateTime() && record.NoteDate != null)
                                {
                                    xlWorkSheet.Range["C" + currentRow.ToString()].Text = record.NoteDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["C" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["D" + currentRow.ToString()].Text = GSTR6AList.NoteType?.Where(x => x.Code == record.NoteType)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["D" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["E" + currentRow.ToString()].Text = record?.OriginalNoteNumber ?? "";
                            xlWorkSheet.Range["E" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.OriginalNoteDate != null)
                            {
                                if (record.OriginalNoteDate != null && record.OriginalNoteDate != new DateTime() && record.OriginalNoteDate != null)
                                {
                                    xlWorkSheet.Range["F" + currentRow.ToString()].Text = record.OriginalNoteDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["F" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["G" + currentRow.ToString()].Text = record?.InvoiceNumber ?? "";
                            xlWorkSheet.Range["G" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            if (record.InvoiceDate != null)
                            {
                                if (record.InvoiceDate != null && record.InvoiceDate != new DateTime() && record.InvoiceDate != null)
                                {
                                    xlWorkSheet.Range["H" + currentRow.ToString()].Text = record.InvoiceDate.Value.ToString("dd/MM/yyyy");
                                }
                            }
                            xlWorkSheet.Range["H" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["I" + currentRow.ToString()].Value2 = record?.InvoiceValue ?? 0.0;
                            xlWorkSheet.Range["I" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignCenter;
                            xlWorkSheet.Range["J" + currentRow.ToString()].Text = SharedLists.StateCodeList?.Where(x => x.Code == record.PlaceOfSupply)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["J" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["K" + currentRow.ToString()].Value2 = record?.InvoiceTaxableValue ?? 0.0;
                            xlWorkSheet.Range["K" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["L" + currentRow.ToString()].Value2 = record?.InvoiceIgstAmount ?? 0.0;
                            xlWorkSheet.Range["L" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["M" + currentRow.ToString()].Value2 = record?.InvoiceCgstAmount ?? 0.0;
                            xlWorkSheet.Range["M" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["N" + currentRow.ToString()].Value2 = record?.InvoiceSgstAmount ?? 0.0;
                            xlWorkSheet.Range["N" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["O" + currentRow.ToString()].Value2 = record?.InvoiceCessAmount ?? 0.0;
                            xlWorkSheet.Range["O" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["P" + currentRow.ToString()].Value2 = record?.Rate ?? 0.0;
                            xlWorkSheet.Range["P" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].Value2 = record?.TaxableValue ?? 0.0;
                            xlWorkSheet.Range["Q" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["R" + currentRow.ToString()].Value2 = record?.IgstAmount ?? 0.0;
                            xlWorkSheet.Range["R" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["S" + currentRow.ToString()].Value2 = record?.CgstAmount ?? 0.0;
                            xlWorkSheet.Range["S" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["T" + currentRow.ToString()].Value2 = record?.SgstAmount ?? 0.0;
                            xlWorkSheet.Range["T" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["U" + currentRow.ToString()].Value2 = record?.CessAmount ?? 0.0;
                            xlWorkSheet.Range["U" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignRight;
                            xlWorkSheet.Range["V" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.DelinkFlag)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["V" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["W" + currentRow.ToString()].Text = record?.PreGSTRegime ?? "";
                            xlWorkSheet.Range["W" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["X" + currentRow.ToString()].Text = SharedLists.YesNoList?.Where(x => x.Code == record.CounterPartyFilingStatus)?.FirstOrDefault()?.Name ?? "";
                            xlWorkSheet.Range["X" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            xlWorkSheet.Range["Y" + currentRow.ToString()].Text = record?.CounterPartyFilingPeriod ?? "";
                            xlWorkSheet.Range["Y" + currentRow.ToString()].HorizontalAlignment = ExcelHAlign.HAlignLeft;
                            currentRow++;
                        }
                    }


                    ProgressPanel.progressText = "Saving GSTR-6A Excel...";
                    await Task.Delay(10);

                    // The workbook is written to the path chosen in the dialog and then closed
                    // before any sending takes place.
                    xlWorkBook.SaveAs(SaveDialog.FileName);
                    xlWorkBook.Close();

                    MessageBox.Show("Export to Excel Successful");
                    // The send prompt appears only when IsWhatsAppEnabled is true and after the
                    // export message has been dismissed.
                    if (IsWhatsAppEnabled && System.Windows.MessageBox.Show("Do you want to WhatsApp this file to TaxPayer", "Send WhatsApp", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                    {

                        String strMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;

                        string strWhatsAppMsgText = String.Format("Dear {0} ({1}) , Your GSTR-6A for {2} is as attach", TaxPayerName, GSTIN, FilingPeriod);
                        // The file just saved is read back from disk and encoded as base64 for the
                        // event payload.
                        string strBase64Data = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(SaveDialog.FileName));
                        string strFileName = System.IO.Path.GetFileName(SaveDialog.FileName);
                        SendWhatsApp?.Invoke(null, new EvviTo.Core.CiEntitySendWhatsAppMsgEventArgs() { base64data = strBase64Data, WhatsAppMsgText = strWhatsAppMsgText, FileName = strFileName });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Clears the busy state on every path, including a cancelled dialog or a failed
            // export.
            ProgressPanel.inProgress = false;
        }

        #endregion

        #region Row Context Menu

        /// <summary>
        /// For each selected grid row with a counterparty GSTIN, the number is looked up through
        /// the SearchTaxpayer control. The trade name, or the legal name when the trade name is
        /// empty, goes into CtinTradeName, and the client's GSTINMasterList entry is added or
        /// updated as verified vendor. A failed lookup writes the outcome into ErrorMessage
        /// instead. Either way the row is marked Modified, so its change is saved at the next
        /// SaveGSTR6AData.
        /// </summary>
        private async void btnGetNameFromGSTIN_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenu cnxtMenu = (ContextMenu)((MenuItem)sender).Parent;
                SfDataGrid sfSelectedGrid = (SfDataGrid)cnxtMenu.PlacementTarget;

                var itemsSource = sfSelectedGrid.ItemsSource;
                EvviTo.Controls.Common.SearchTaxpayer usgSearchTaxpayer = new EvviTo.Controls.Common.SearchTaxpayer();
                usgSearchTaxpayer.DatabaseContext = this.SearchTaxPayerDBContext;
                usgSearchTaxpayer.GstSession = this.GstSession;
                bool StopProcess = false;

                // The licence is refreshed first, because StopProcess below depends on it.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                // Without a licence, with an empty licence year, or with one containing "Demo"
                // (case-sensitive here), only the first selected row is processed.
                if (!LicenseVersion || String.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    StopProcess = true;
                }

                TxnRespWithObj<SearchTaxPayer> txnResp =new TxnRespWithObj<SearchTaxPayer>();
                if( MessageBox.Show("Get Name from GSTIN function will try to validate GSTIN from SearchTaxPayer Cache in your local database. If not found in local DB cache, it will search TaxPayer GSTIN using Public API." + System.Environment.NewLine +
                                    "It will also Add / Update in GSTIN Master for verified GSTIN" + System.Environment.NewLine +
                                    "Proceed with online validation using API?", "EvviTo - Get Name from GSTIN", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    for (int i = 0; i < sfSelectedGrid.SelectedItems.Count(); i++)
                    {
                        // Example: five rows selected under a demo licence; row 0 is looked up and
                        // the loop stops at i = 1.
                        if (i >= 1 && StopProcess)
                        {
                            break;
                        }
                            // Dispatches on the runtime type name of the selected item, so each
                            // schedule's row type gets its own branch. Rows of any other type are
                            // skipped.
                            switch (sfSelectedGrid.SelectedItems[i].GetType().Name)
                            {
                                case nameof(GSTR6A.B2bInvoices):
                                    var record = sfSelectedGrid.SelectedItems[i] as GSTR6A.B2bInvoices;
                                    if (!String.IsNullOrEmpty(record.Ctin))
                                    {
                                       txnResp = new TxnRespWithObj<SearchTaxPayer>();
                                            // The GSTIN is upper-cased and trimmed before the
                                            // lookup.
                                            usgSearchTaxpayer.SearchGSTIN = record.Ctin.ToUpper().Trim();
                                            txnResp = await usgSearchTaxpayer.SearchTaxPayer();                          
                                        if (txnResp.IsSuccess)
                                        {
                                            // The trade name is preferred; an empty trade name
                                            // falls back to the legal name.
                                            if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                            {
                                                record.CtinTradeName = txnResp?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                record.CtinTradeName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            // The master entry is matched on client and on GSTIN
                                            // compared upper-cased and trimmed on both sides. The
                                            // query runs synchronously.
                                            EvviTo.Core.SharedModel.GSTINMasterList record1 = this.SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == this.TaxPayerID && x.GSTIN.ToUpper().Trim() == record.Ctin.ToUpper().Trim()).FirstOrDefault();
                                            if (record1 == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList record2 = new EvviTo.Core.SharedModel.GSTINMasterList();
                                                record2.TPClientId = this.TaxPayerID;
                                                // Here the GSTIN is stored as it appears on the row,
                                                // whereas the CDN and CDNA branches store it trimmed
                                                // and upper-cased.
                                                record2.GSTIN = record.Ctin;
                                                record2.IsVerified = "Y";
                                                record2.Category = "Vendor";
                                                record2.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(record2);
                                                // Master changes are saved at once in their own
                                                // context, independently of the GSTR6A context.
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                record1.IsVerified = "Y";
                                                record1.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(record1).State = System.Data.Entity.EntityState.Modified;
                                                this.SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                                record.ErrorMessage = txnResp.TxnOutcome;
                                        }
                                        // The row is marked Modified whether or not the lookup
                                        // succeeded, so a stored ErrorMessage is saved as well.
                                        this.DatabaseContext.Entry(record).State = System.Data.Entity.EntityState.Modified;
                                    }


                                    // A short pause after each row before the next lookup.
                                    await Task.Delay(10);
                                    break;
                                // Same lookup and master upsert as the B2B branch, applied to a
                                // B2BA row.
                                case nameof(GSTR6A.B2baInvoices):
                                    var recordB2ba = sfSelectedGrid.SelectedItems[i] as GSTR6A.B2baInvoices;
                                    if (!String.IsNullOrEmpty(recordB2ba.Ctin))
                                    {
                                        txnResp = new TxnRespWithObj<SearchTaxPayer>();
                                        usgSearchTaxpayer.SearchGSTIN = recordB2ba.Ctin.ToUpper().Trim();
                                        txnResp = await usgSearchTaxpayer.SearchTaxPayer();
                                        if (txnResp.IsSuccess)
                                        {
                                            if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                            {
                                                recordB2ba.CtinTradeName = txnResp?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordB2ba.CtinTradeName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            EvviTo.Core.SharedModel.GSTINMasterList record1 = this.SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == this.TaxPayerID && x.GSTIN.ToUpper().Trim() == recordB2ba.Ctin.ToUpper().Trim()).FirstOrDefault();
                                            if (record1 == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList record2 = new EvviTo.Core.SharedModel.GSTINMasterList();
                                                record2.TPClientId = this.TaxPayerID;
                                                record2.GSTIN = recordB2ba.Ctin;
                                                record2.IsVerified = "Y";
                                                record2.Category = "Vendor";
                                                record2.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(record2);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                record1.IsVerified = "Y";
                                                record1.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(record1).State = System.Data.Entity.EntityState.Modified;
                                                this.SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            recordB2ba.ErrorMessage = txnResp.TxnOutcome;
                                        }
                                        this.DatabaseContext.Entry(recordB2ba).State = System.Data.Entity.EntityState.Modified;
                                    }


                                    await Task.Delay(10);
                                        break;
                                // Same lookup and master upsert as the B2B branch, applied to a
                                // CDN row; new master entries get the GSTIN trimmed and
                                // upper-cased.
                                case nameof(GSTR6A.CDNInvoices):
                                    var recordCdn = sfSelectedGrid.SelectedItems[i] as GSTR6A.CDNInvoices;
                                    if (!String.IsNullOrEmpty(recordCdn.Ctin))
                                    {
                                        txnResp = new TxnRespWithObj<SearchTaxPayer>();
                                        usgSearchTaxpayer.SearchGSTIN = recordCdn.Ctin.ToUpper().Trim();
                                        txnResp = await usgSearchTaxpayer.SearchTaxPayer();
                                        if (txnResp.IsSuccess)
                                        {
                                            if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdn.CtinTradeName = txnResp?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdn.CtinTradeName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            EvviTo.Core.SharedModel.GSTINMasterList record1 = this.SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == this.TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdn.Ctin.ToUpper().Trim()).FirstOrDefault();
                                            if (record1 == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList record2 = new EvviTo.Core.SharedModel.GSTINMasterList();
                                                record2.TPClientId = this.TaxPayerID;
                                                record2.GSTIN = recordCdn.Ctin.Trim().ToUpper();
                                                record2.IsVerified = "Y";
                                                record2.Category = "Vendor";
                                                record2.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(record2);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                record1.IsVerified = "Y";
                                                record1.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(record1).State = System.Data.Entity.EntityState.Modified;
                                                this.SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            recordCdn.ErrorMessage = txnResp.TxnOutcome;
                                        }
                                        this.DatabaseContext.Entry(recordCdn).State = System.Data.Entity.EntityState.Modified;
                                    }

                                    await Task.Delay(10);
                                    break;
                                // Same lookup and master upsert as the CDN branch, applied to a
                                // CDNA row.
                                case nameof(GSTR6A.CDNAInvoices):
                                    var recordCdna = sfSelectedGrid.SelectedItems[i] as GSTR6A.CDNAInvoices;
                                    if (!String.IsNullOrEmpty(recordCdna.Ctin))
                                    {
                                        txnResp = new TxnRespWithObj<SearchTaxPayer>();
                                        usgSearchTaxpayer.SearchGSTIN = recordCdna.Ctin.ToUpper().Trim();
                                        txnResp = await usgSearchTaxpayer.SearchTaxPayer();
                                        if (txnResp.IsSuccess)
                                        {
                                            if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                            {
                                                recordCdna.CtinTradeName = txnResp?.RespObj?.TradeName ?? "";
                                            }
                                            else
                                            {
                                                recordCdna.CtinTradeName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                            }
                                            EvviTo.Core.SharedModel.GSTINMasterList record1 = this.SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == this.TaxPayerID && x.GSTIN.ToUpper().Trim() == recordCdna.Ctin.ToUpper().Trim()).FirstOrDefault();
                                            if (record1 == null)
                                            {
                                                EvviTo.Core.SharedModel.GSTINMasterList record2 = new EvviTo.Core.SharedModel.GSTINMasterList();
                                                record2.TPClientId = this.TaxPayerID;
                                                record2.GSTIN = recordCdna.Ctin.Trim().ToUpper();
                                                record2.IsVerified = "Y";
                                                record2.Category = "Vendor";
                                                record2.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record2.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                this.SearchTaxPayerDBContext.dbGSTINMasterList.Add(record2);
                                                SearchTaxPayerDBContext.SaveChanges();
                                            }
                                            else
                                            {
                                                record1.IsVerified = "Y";
                                                record1.LegalName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                if (!String.IsNullOrEmpty(txnResp?.RespObj?.TradeName ?? ""))
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.TradeName ?? "";
                                                }
                                                else
                                                {
                                                    record1.TraderName = txnResp?.RespObj?.BusinessLegalName ?? "";
                                                }
                                                SearchTaxPayerDBContext.Entry(record1).State = System.Data.Entity.EntityState.Modified;
                                                this.SearchTaxPayerDBContext.SaveChanges();
                                            }
                                        }
                                        else
                                        {
                                            recordCdna.ErrorMessage = txnResp.TxnOutcome;
                                        }
                                        this.DatabaseContext.Entry(recordCdna).State = System.Data.Entity.EntityState.Modified;
                                    }

                                    await Task.Delay(10);
                                    break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private void OnDeleteAllRowsClick(object sender, RoutedEventArgs e)
        {

        }

        private void sfError_CellDoubleTapped(object sender, GridCellDoubleTappedEventArgs e)
        {

        }

        #endregion
    }
}
