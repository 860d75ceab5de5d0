/*
 * A WPF user control that keeps one taxpayer's GST notices in an Entity Framework context,
 * refreshes them from the notice API, opens their attached documents and exports grids to PDF or
 * Excel. Setting DatabaseContext starts LoadNoticesData, which finds or creates the
 * NoticeMasterMain row for TaxPayerID and assigns it to DataSource. The Get Notices and Get Notice
 * Details handlers then merge API responses into that same object through NoticeMgmtTool and save
 * the context. After every load or fetch, readable descriptions are filled from the NoticeMgmt
 * code lists. Handlers share the inherited InProgress flag and ProgressPanel status texts, so the
 * context must be set before the API buttons are used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.GSTR.Tools;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;
using System.Linq;
using System.Data.Entity;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Drawing;
using Syncfusion.Pdf.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Licensing;
using EvviTo.JsonModels;
using static EvviTo.Core.NoticeMasterMain.NoticeMasterDB.NoticeDetailDB;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for NoticeManagementDashboard.xaml
    /// </summary>
    public partial class NoticeManagementDashboard : ApiUCBase
    {
        /// <summary>
        /// One logger shared by every instance; handlers log caught exceptions here instead of
        /// letting them reach the dispatcher.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(NoticeManagementDashboard));
        /// <summary>
        /// Holds the key of the NoticeMasterMain row that LoadNoticesData found or created for the
        /// current taxpayer.
        /// </summary>
        private int NoticeMasterMainId { get; set; }
        private GSTSession _Session { get; set; }

        #region View Variables


        /// <summary>
        /// The default value is looked up in application resources once, when the type is first
        /// used; Application.FindResource throws if the "GroupDropAreaStyleDefault" key is absent,
        /// so that resource must exist before this control is created.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground",
            typeof(Style), typeof(NoticeManagementDashboard), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));
        private Style GroupAreaBackground
        { get => (Style)GetValue(GroupAreaBackgroundProperty); set => SetValue(GroupAreaBackgroundProperty, value); }

        /// <summary>
        /// Financial year text, empty by default; it is copied into GstSession.ReturnFilingFY on
        /// Loaded and passed to the licence check together with LicenseYear.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string),
            typeof(NoticeManagementDashboard), new PropertyMetadata(String.Empty));
        public string FY { get => (string)GetValue(FYProperty); set => SetValue(FYProperty, value); }



        /// <summary>
        /// Plain string property with no change callback; setting it starts no reload.
        /// </summary>
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register("BranchName", typeof(string),
typeof(NoticeManagementDashboard), new PropertyMetadata(String.Empty));

        public string BranchName { get => (string)GetValue(BranchNameProperty); set => SetValue(BranchNameProperty, value); }

        /// <summary>
        /// Flag with no change callback; the code below never reads it.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled",
            typeof(bool), typeof(NoticeManagementDashboard), new PropertyMetadata(false));
        public bool IsWhatsAppEnabled { get => (bool)GetValue(IsWhatsAppEnabledProperty); set => SetValue(IsWhatsAppEnabledProperty, value); }


        /// <summary>
        /// Only a LicenseYear change reruns the licence check; a later FY change does not, which is
        /// why LoadNoticesData repeats the same check.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string),
            typeof(NoticeManagementDashboard), new PropertyMetadata(null, (s, e) => { LicenseYearCallBack(s, e); }));
        public string LicenseYear { get => (string)GetValue(LicenseYearProperty); set => SetValue(LicenseYearProperty, value); }
        /// <summary>
        /// Recomputes LicenseVersion from the new LicenseYear, the current FY and the current
        /// LicenseVersion, which is passed in as the starting value.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NoticeManagementDashboard view = (NoticeManagementDashboard)d;
            view.LicenseVersion = Shared.CheckFYLicenseAvailable(view.LicenseYear, view.FY, view.LicenseVersion);
        }


        /// <summary>
        /// Assigning a context is what triggers loading; the control does no loading in its
        /// constructor or Loaded handler.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext",
                    typeof(NoticeManagementContext), typeof(NoticeManagementDashboard), new PropertyMetadata(null, (s, e) => { DatabaseContextCallBack(s, e); }));

        public NoticeManagementContext DatabaseContext { get => (NoticeManagementContext)GetValue(DatabaseContextProperty); set => SetValue(DatabaseContextProperty, value); }

        /// <summary>
        /// Async void, so exceptions after the await cannot reach the caller; LoadNoticesData
        /// catches its own. Runs on every change, including a change to null, where LoadNoticesData
        /// raises LoadDataCompleted at once without loading.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NoticeManagementDashboard view = (NoticeManagementDashboard)d;

            // LoadDataBegin is raised here rather than inside LoadNoticesData, so a direct call to
            // LoadNoticesData raises only LoadDataCompleted.
            view.LoadDataBegin?.Invoke(view, new EventArgs());
            await view.LoadNoticesData();
        }


        /// <summary>
        /// Snapshot of DataSource taken at the start of Get Notices; the handler works on this
        /// reference, so replacing DataSource during its awaits does not change which object
        /// receives the fetched notices.
        /// </summary>
        private NoticeMasterMain _DataSource
        { get; set; }
        /// <summary>
        /// DataSource is the NoticeMasterMain entity that the grids bind to; LoadNoticesData sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource",
                typeof(NoticeMasterMain), typeof(NoticeManagementDashboard), new PropertyMetadata(null, (s, e) => { DataSourceCallBack(s, e); }));

        public NoticeMasterMain DataSource { get => (NoticeMasterMain)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }

        /// <summary>
        /// The callback body is empty, so assigning DataSource starts no load, save or description
        /// refresh.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        #endregion


        /// <summary>
        /// Licence registration failures are swallowed, so construction continues even if
        /// registration throws.
        /// </summary>
        public NoticeManagementDashboard()
        {
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception) { }

            // InitializeComponent must run first, because NoticeManagementDashboardLayoutRoot
            // exists only after the XAML has loaded.
            InitializeComponent();
            ProgressPanel = new ProgressControlModel();

            // Bindings in the layout resolve against this control's own dependency properties.
            NoticeManagementDashboardLayoutRoot.DataContext = this;
            // The session is bound to this control; ApiUCBase_Loaded later fills its return period
            // and filing year.
            GstSession = new GSTSession(this, true, true);


        }

        /// <summary>
        /// Raised around the Save button only; SaveNoticeData called from elsewhere raises neither
        /// event.
        /// </summary>
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;

        #region Save Data
        /// <summary>
        /// SaveNoticeData catches and logs its own failures, so SaveDataCompleted is raised even
        /// when the database save failed; the catch here only covers exceptions from the event
        /// handlers.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveDataBegin?.Invoke(sender, e);

                await SaveNoticeData();

                SaveDataCompleted?.Invoke(sender, e);
            }
            catch (Exception ex)
            { Logger.Error(ex); return; }
        }
        #endregion Save Data

        /// <summary>
        /// Set true whenever a grid row passes validation; nothing in this class sets it back to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(NoticeManagementDashboard), new PropertyMetadata(false));
        public bool IsFormDataChanged
        { get => (bool)GetValue(IsFormDataChangedProperty); set => SetValue(IsFormDataChangedProperty, value); }

        /// <summary>
        /// Passed to every NoticeAPI and DocumentAPI call in this control.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(NoticeManagementDashboard), new PropertyMetadata(false));
        public bool LogUploadDownloadJson
        { get => (bool)GetValue(LogUploadDownloadJsonProperty); set => SetValue(LogUploadDownloadJsonProperty, value); }




        /// <summary>
        /// Plain flag with no change callback; the shown handlers do not read it.
        /// </summary>
        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(NoticeManagementDashboard), new PropertyMetadata(false));
        public bool IsCorporateVersion
        { get => (bool)GetValue(IsCorporateVersionProperty); set => SetValue(IsCorporateVersionProperty, value); }

		 /// <summary>
		 /// Written by the licence check in LicenseYearCallBack and LoadNoticesData, each time
		 /// using its own previous value as input.
		 /// </summary>
		 public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(NoticeManagementDashboard), new PropertyMetadata(false));
        public bool LicenseVersion
        { get => (bool)GetValue(LicenseVersionProperty); set => SetValue(LicenseVersionProperty, value); }

        /// <summary>
        /// Runs on Loaded, so it can run again when the control is reloaded; FY must already hold
        /// its final value by then to reach the session.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                // Previous month as MMyyyy: a run in any March gives "02" plus the same year, and
                // a run in January gives "12" plus the previous year, because AddMonths rolls the
                // year back.
                GstSession.ReturnPeriod = DateTime.Now.AddMonths(-1).ToString("MMyyyy");
                GstSession.ReturnFilingFY = FY;
            }
        }
        #region View Events

        #region SF Grid Events
        /// <summary>
        /// Marks the form dirty after any validated row edit in a bound grid.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }
        #endregion

        #region Preview & Export Methods
        /// <summary>
        /// The target grid is found by walking from the clicked MenuItem to its ContextMenu and
        /// then to the ContextMenu's PlacementTarget; if the menu is not attached this way, the
        /// cast yields null or throws, and the exception is logged.
        /// </summary>
        private async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                // The short delay yields to the dispatcher so the cleared status texts can render
                // before the preview opens.
                await Task.Delay(10);
                MenuItem mi = sender as MenuItem;
                ContextMenu cm = mi.Parent as ContextMenu;
                SfDataGrid grd = cm.PlacementTarget as SfDataGrid;

                // The heading uses the grid's Tag as a sheet label, falling back to an empty
                // suffix when the grid or its Tag is null.
                SharedMethod.OnPreviewSheetClick(sender, new ReportHeaderDetailsEventArgs
                {
                    ReportHeading = $"Notice Management - {grd?.Tag ?? ""}",
                    GSTIN = GSTIN,
                    TaxpayerName = TaxPayerName,
                    TradeName = TradeName
                });
            }
            catch (Exception ex)
            { Logger.Error(ex); return; }
        }

        /// <summary>
        /// Synchronous handler: the export runs on the UI thread, and the grid's details views are
        /// expanded first so nested rows are included.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                MenuItem mi = sender as MenuItem;
                ContextMenu cm = mi.Parent as ContextMenu;
                SfDataGrid grd = cm.PlacementTarget as SfDataGrid;
                // Expanding here changes the on-screen grid as well; it stays expanded after the
                // export.
                grd.ExpandAllDetailsView();
                grd.AllowResizingColumns = true;
                PdfExportingOptions gridPdfExportingOptions = new PdfExportingOptions();
                gridPdfExportingOptions.AutoColumnWidth = true;
                gridPdfExportingOptions.ExportDetailsView = true;
                gridPdfExportingOptions.ExportAllDetails = true;
                gridPdfExportingOptions.AutoRowHeight = true;
                gridPdfExportingOptions.RepeatHeaders = true;
                // Columns are scaled to the page width instead of spilling onto extra pages
                // horizontally; Paginate with FitPage below lets rows continue onto further pages.
                gridPdfExportingOptions.FitAllColumnsInOnePage = true;
                gridPdfExportingOptions.ExportAllPages = true;
                gridPdfExportingOptions.ExportStackedHeaders = true;
                // The landscape document and its first page are built before the dialog, so
                // cancelling simply discards them.
                Syncfusion.Pdf.PdfDocument doc = new Syncfusion.Pdf.PdfDocument();
                doc.PageSettings.Orientation = Syncfusion.Pdf.PdfPageOrientation.Landscape;
                Syncfusion.Pdf.PdfPage page = doc.Pages.Add();
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "PDF Files (*.pdf)|*.pdf";
                // Cancel returns without writing anything; any other result, including a closed
                // dialog with another result, proceeds to save to sfd.FileName.
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
                PdfGrid pdfGrid = grd.ExportToPdfGrid(grd.View, gridPdfExportingOptions);
                PdfGridLayoutFormat layoutFormat = new PdfGridLayoutFormat()
                {
                    Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate,
                    Break = Syncfusion.Pdf.Graphics.PdfLayoutBreakType.FitPage,
                };
                pdfGrid.Draw(page, new PointF(), layoutFormat);
                doc.Save(sfd.FileName);
                MessageBox.Show("Export to PDF Successful");
            }
            catch (Exception ex)
            { Logger.Error(ex); return; }
        }

        /// <summary>
        /// Mirrors the PDF export but writes an .xlsx workbook through the Syncfusion Excel engine.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                MenuItem mi = sender as MenuItem;
                ContextMenu cm = mi.Parent as ContextMenu;
                SfDataGrid grd = cm.PlacementTarget as SfDataGrid;
                grd.ExpandAllDetailsView();
                ExcelExportingOptions gridPdfExportingOptions = new ExcelExportingOptions();
                gridPdfExportingOptions.ExcelVersion = ExcelVersion.Excel2007;
                // ExportMode.Value writes the underlying cell values rather than their displayed
                // text, so formatting done by converters in the grid is not carried over.
                gridPdfExportingOptions.ExportMode = ExportMode.Value;
                gridPdfExportingOptions.ExportStackedHeaders = true;
                gridPdfExportingOptions.ExportMergedCells = true;
                gridPdfExportingOptions.ExportAllPages = true;
                // Outlining lets detail rows export as collapsible groups under their parent rows.
                gridPdfExportingOptions.AllowOutlining = true;
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
                // The export engine holds one workbook, index 0, which is saved directly to the
                // chosen path.
                grd.ExportToExcel(grd.View, gridPdfExportingOptions).Excel.Workbooks[0].SaveAs(sfd.FileName);
                MessageBox.Show("Export to Excel Successful");
            }
            catch (Exception ex)
            { Logger.Error(ex); return; }

        }


        #endregion

        #region  Get Notices

        /// <summary>
        /// Flow: take a snapshot of DataSource, call the notice list API, merge the response into
        /// the snapshot, save the context, then refresh descriptions. A null DataSource throws at
        /// the Notices access; the exception message appears in dbLastAction and InProgress is
        /// cleared.
        /// </summary>
        private async void btnGetNotices_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _DataSource = this.DataSource;
                string apiLastAction = string.Empty;
                InProgress = true;
                ProgressPanel.progressText = "Please Wait ...Fetching Notices using API...";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                await Task.Delay(20);

                // Two empty-string arguments are passed as they stand; the API result carries
                // IsSuccess, RespObj and TxnOutcome, which are used below.
                var txnResp = await NoticeAPI.GetListOfNoticesAsync(GstSession, "", LogUploadDownloadJson, "");

                if (txnResp.IsSuccess && txnResp.RespObj != null)
                {
                    // The collection is created before extraction so NoticeMgmtTool always has a
                    // non-null Notices list to add into.
                    if (_DataSource.Notices == null)
                    {
                        _DataSource.Notices = new System.Collections.ObjectModel.ObservableCollection<NoticeMasterMain.NoticeMasterDB>();
                    }
                    NoticeMgmtTool.ExtractNoticesFromJSon(txnResp.RespObj, _DataSource);
                    // The save runs before the description loop, so the description fields set
                    // afterwards stay in memory until the next save.
                    await this.DatabaseContext.SaveChangesAsync();
                    if (_DataSource.Notices != null && _DataSource.Notices.Count() > 0)
                    {

                        foreach (var item in _DataSource.Notices)
                        {
                            if (!string.IsNullOrEmpty(item.AlertType))
                            {
                                // Code-to-name lookup with fallback: if the list is null or has no
                                // entry whose Code equals AlertType, AlertDesc shows the raw code,
                                // so a code "A1" with no match displays as "A1".
                                item.AlertDesc = NoticeMgmt.AlertCodeList?.FirstOrDefault(x => x.Code == item.AlertType)?.Name ?? item.AlertType;

                            }
                            if (!string.IsNullOrEmpty(item.UniqueModuleCode))
                            {
                                item.UniqueModuleDesc = NoticeMgmt.ModuleCodeList?.FirstOrDefault(x => x.Code == item.UniqueModuleCode)?.Name ?? item.UniqueModuleCode;
                            }

                            if (item.NoticeDetails != null && item.NoticeDetails.Count() > 0) {
                                foreach (var ntDetail in item.NoticeDetails)
                                {
                                    if (!string.IsNullOrEmpty(ntDetail.NoticeType))
                                    {
                                        // Detail notice types are looked up in AlertCodeList, the
                                        // same list as the master AlertType, not in a separate
                                        // list.
                                        ntDetail.NoticeDesc = NoticeMgmt.AlertCodeList?.FirstOrDefault(x => x.Code == ntDetail.NoticeType)?.Name ?? ntDetail.NoticeType;
                                    }  
                                }
                            }
                        }
                    }
                    apiLastAction = "Get Notices Success";

                }
                else
                {
                    // On failure the API outcome text goes to the status panel and the method
                    // returns early, clearing InProgress itself.
                    apiLastAction = $"Get Notices : Failed - {txnResp.TxnOutcome}";
                    this.ProgressPanel.apiLastAction = apiLastAction;
                    InProgress = false;
                    return;
                }
                this.ProgressPanel.apiLastAction = apiLastAction;
            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = ex.Message;
                Logger.Error(ex);
            }
            InProgress = false;
        }



        #endregion

        /// <summary>
        /// The clicked element's DataContext is the supporting-document row. If its NoticeB64 is
        /// empty, the content is downloaded and cached on the row; otherwise the cached base64 is
        /// reused without an API call. Either way, the bytes are written under "Downloaded
        /// Document" next to the executable and opened with its associated program.
        /// </summary>
        private async void btnViewSuppDocument_click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A click from an element whose DataContext is not a NoticeSuppDocDB gives null,
                // and the handler then does nothing beyond toggling InProgress.
                var suppRecord = ((FrameworkElement)e.OriginalSource).DataContext as NoticeSuppDocDB;
                InProgress = true;
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                await Task.Delay(20);

                if (suppRecord != null)
                {

                    if (string.IsNullOrEmpty(suppRecord.NoticeB64))
                    {
                        ProgressPanel.progressText = $"Please Wait ...Downloading Document for Document ID {suppRecord.DocumentID} ...";
                        await Task.Delay(20);
                        // The "NA" argument is passed as it stands; the typed response exposes
                        // data (base64), doc_nam (name) and ct (content type).
                        var txnResp = await DocumentAPI.DownloadDocumentAsync<UploadDocumentJson>(GstSession, suppRecord.DocumentID, LogUploadDownloadJson, "NA");
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        ProgressPanel.progressText = "Opening Document...";
                        await Task.Delay(20);
                        if (txnResp.IsSuccess && txnResp.RespObj != null)
                        {
                            // Only the base64 content is cached on the record; DocumentName and
                            // ContentTypes are not updated from the response, yet the cached
                            // branch below depends on them.
                            suppRecord.NoticeB64 = txnResp.RespObj.data;

                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document");
                            }
                            // The download branch names the file from the response's doc_nam,
                            // while the cached branch uses the record's DocumentName, so the two
                            // branches can produce different file names for the same document.
                            string filePath = BuildDownloadedDocumentPath(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document", GstSession.ApiLoginDetails.GSTIN, txnResp.RespObj.doc_nam);
                            // Extensions come from independent substring tests: "application/pdf"
                            // adds ".pdf". A type matching none leaves the file without an
                            // extension, and a type containing two of the words gets both
                            // suffixes.
                            if (txnResp.RespObj.ct.Contains("pdf"))
                            {
                                filePath += ".pdf";
                            }
                            if (txnResp.RespObj.ct.Contains("jpeg"))
                            {
                                filePath += ".jpeg";
                            }
                            if (txnResp.RespObj.ct.Contains("png"))
                            {
                                filePath += ".png";
                            }
                            // WriteAllBytes overwrites any earlier file at the same path; invalid
                            // base64 throws FormatException, which is shown in dbLastAction.
                            System.IO.File.WriteAllBytes(filePath, Convert.FromBase64String(txnResp.RespObj.data));
                            Process.Start(new ProcessStartInfo(filePath));
                        }
                        // Cleared only on the download path; the cached path never sets
                        // progressText.
                        ProgressPanel.progressText = "";
                        await Task.Delay(20);
                    }
                    else
                    {
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document"))
                        {
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document");
                        }
                        string filePath = BuildDownloadedDocumentPath(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document", GstSession.ApiLoginDetails.GSTIN, suppRecord.DocumentName);
                        // A null ContentTypes throws here; the exception message is shown in the
                        // status panel.
                        if (suppRecord.ContentTypes.Contains("pdf"))
                        {
                            filePath += ".pdf";
                        }
                        if (suppRecord.ContentTypes.Contains("jpeg"))
                        {
                            filePath += ".jpeg";
                        }
                        if (suppRecord.ContentTypes.Contains("png"))
                        {
                            filePath += ".png";
                        }
                        System.IO.File.WriteAllBytes(filePath, Convert.FromBase64String(suppRecord.NoticeB64));
                        Process.Start(new ProcessStartInfo(filePath));
                    }
                }
            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = ex.Message;
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Same flow as the supporting-document handler, applied to a NoticeMainDocDB row: download
        /// and cache the base64 when empty, then write the file and open it.
        /// </summary>
        private async void btnViewMainDocument_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var mainRecord = ((FrameworkElement)e.OriginalSource).DataContext as NoticeMainDocDB;
                InProgress = true;
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                await Task.Delay(20);

                if (mainRecord != null)
                {

                    if (string.IsNullOrEmpty(mainRecord.NoticeB64))
                    {
                        ProgressPanel.progressText = $"Please Wait ...Downloading Document for Document ID {mainRecord.DocumentID} ...";
                        await Task.Delay(20);
                        var txnResp = await DocumentAPI.DownloadDocumentAsync<UploadDocumentJson>(GstSession, mainRecord.DocumentID, LogUploadDownloadJson, "NA");
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        ProgressPanel.progressText = "Opening Document...";
                        await Task.Delay(20);
                        if (txnResp.IsSuccess && txnResp.RespObj != null)
                        {
                            // Caches only the base64 content; the record's name and content type
                            // stay as they were.
                            mainRecord.NoticeB64 = txnResp.RespObj.data;

                            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document"))
                            {
                                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document");
                            }
                            string filePath = BuildDownloadedDocumentPath(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document", GstSession.ApiLoginDetails.GSTIN, txnResp.RespObj.doc_nam);
                            if (txnResp.RespObj.ct.Contains("pdf"))
                            {
                                filePath += ".pdf";
                            }
                            if (txnResp.RespObj.ct.Contains("jpeg"))
                            {
                                filePath += ".jpeg";
                            }
                            if (txnResp.RespObj.ct.Contains("png"))
                            {
                                filePath += ".png";
                            }
                            System.IO.File.WriteAllBytes(filePath, Convert.FromBase64String(txnResp.RespObj.data));
                            Process.Start(new ProcessStartInfo(filePath));
                        }
                        ProgressPanel.progressText = "";
                        await Task.Delay(20);
                    }
                    else
                    {
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document"))
                        {
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document");
                        }
                        // Cached path: file name and extension come from the record, not from any
                        // API response.
                        string filePath = BuildDownloadedDocumentPath(AppDomain.CurrentDomain.BaseDirectory + "Downloaded Document", GstSession.ApiLoginDetails.GSTIN, mainRecord.DocumentName);
                        if (mainRecord.ContentTypes.Contains("pdf"))
                        {
                            filePath += ".pdf";
                        }
                        if (mainRecord.ContentTypes.Contains("jpeg"))
                        {
                            filePath += ".jpeg";
                        }
                        if (mainRecord.ContentTypes.Contains("png"))
                        {
                            filePath += ".png";
                        }
                        System.IO.File.WriteAllBytes(filePath, Convert.FromBase64String(mainRecord.NoticeB64));
                        Process.Start(new ProcessStartInfo(filePath));
                    }
                }
            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = ex.Message;
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Keeps only the file-name part of documentName, prefixes the GSTIN and a hyphen, and
        /// resolves the result against the folder. For example, folder "X\Downloaded Document",
        /// GSTIN "G" and name "sub\notice" give "X\Downloaded Document\G-notice". A null name gives
        /// "G-". If the resolved path does not start with the folder, InvalidOperationException is
        /// thrown and the calling handler reports it.
        /// </summary>
        private static string BuildDownloadedDocumentPath(string folder, string gstin, string documentName)
        {
            // The trailing separator makes the prefix test exact: a sibling such as "Downloaded
            // Document2" cannot pass as being inside "Downloaded Document".
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The GSTIN is not stripped of separators, so the check below is what keeps the final
            // path inside the folder.
            string fileName = gstin + "-" + Path.GetFileName(documentName ?? string.Empty);
            string filePath = Path.GetFullPath(Path.Combine(fullFolder, fileName));
            if (!filePath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Invalid document name.");
            }
            return filePath;
        }

        #region  Notice Details
        /// <summary>
        /// Fetches details for the clicked notice row by its ReferenceId and merges them into
        /// DataSource. It then copies the stored entity's keys back onto the clicked row, saves,
        /// and refreshes descriptions for every notice. Unlike Get Notices, it works on DataSource
        /// directly rather than on a snapshot.
        /// </summary>
        private async void btnGetNoticeDetails_click(object sender, RoutedEventArgs e)
        {
            try
            {
                var record = ((FrameworkElement)e.OriginalSource).DataContext as NoticeMasterMain.NoticeMasterDB;
                if (record != null)
                {
                    string apiLastAction = string.Empty;
                    InProgress = true;
                    ProgressPanel.progressText = $"Please Wait ...Fetching Notices Details for Rreference ID {record.ReferenceId} ...";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    await Task.Delay(20);

                    var txnResp = await NoticeAPI.GetNoticeDetailsAsync(GstSession, record.ReferenceId, LogUploadDownloadJson, "");

                    if (txnResp.IsSuccess && txnResp.RespObj != null)
                    {
                        if (DataSource.Notices == null)
                        {
                            DataSource.Notices = new System.Collections.ObjectModel.ObservableCollection<NoticeMasterMain.NoticeMasterDB>();
                        }
                        NoticeMgmtTool.ExtractNoticeDetailsFromJSon(txnResp.RespObj, DataSource, record.ReferenceId);
                        // Takes the first notice with the same ReferenceId after the merge; if
                        // none exists, tempNoticeRecord is null, the next line throws, and the
                        // message appears in dbLastAction before the save runs.
                        var tempNoticeRecord = DataSource.Notices.FirstOrDefault(x => x.ReferenceId == record.ReferenceId);
                        // Copying both keys lets the grid row, which may be a separate object from
                        // the stored entity, carry the same identifiers before the save.
                        record.NoticeMasterId = tempNoticeRecord.NoticeMasterId;
                        record.NoticeMasterMainId = tempNoticeRecord.NoticeMasterMainId;
                        await this.DatabaseContext.SaveChangesAsync();
                        // Descriptions are refreshed for all notices, not only the clicked one,
                        // because the merge may have added or replaced detail rows.
                        if (DataSource.Notices != null && DataSource.Notices.Count() > 0)
                        {
                            foreach (var item in DataSource.Notices)
                            {
                                if (!string.IsNullOrEmpty(item.AlertType))
                                {
                                    item.AlertDesc = NoticeMgmt.AlertCodeList?.FirstOrDefault(x => x.Code == item.AlertType)?.Name ?? item.AlertType;

                                }
                                if (!string.IsNullOrEmpty(item.UniqueModuleCode))
                                {
                                    item.UniqueModuleDesc = NoticeMgmt.ModuleCodeList?.FirstOrDefault(x => x.Code == item.UniqueModuleCode)?.Name ?? item.UniqueModuleCode;
                                }

                                if (item.NoticeDetails != null && item.NoticeDetails.Count() > 0)
                                {
                                    foreach (var ntDetail in item.NoticeDetails)
                                    {
                                        if (!string.IsNullOrEmpty(ntDetail.NoticeType))
                                        {
                                            ntDetail.NoticeDesc = NoticeMgmt.AlertCodeList?.FirstOrDefault(x => x.Code == ntDetail.NoticeType)?.Name ?? ntDetail.NoticeType;
                                        }
                                    }
                                }

                            }
                        }
                        apiLastAction = $"Notice Details fetched successfully for Rreference ID {record.ReferenceId}";

                    }
                    else
                    {
                        // Same early-return pattern as Get Notices: the outcome text is shown and
                        // InProgress is cleared before returning.
                        apiLastAction = $"Get Notice Detail : Failed - {txnResp.TxnOutcome}";
                        this.ProgressPanel.apiLastAction = apiLastAction;
                        InProgress = false;
                        return;
                    }
                    this.ProgressPanel.apiLastAction = apiLastAction;

                }

            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = ex.Message;
                Logger.Error(ex);
            }
            InProgress = false;
        }


        #endregion

        #endregion

        #region Save Data
        /// <summary>
        /// Saves every pending change tracked by DatabaseContext, including edits made in the grids
        /// and description fields. Failures are logged through Logger.DBError with the progress
        /// panel and are not rethrown, so awaiting callers cannot tell success from failure. A null
        /// DatabaseContext also ends in that catch.
        /// </summary>
        public async Task SaveNoticeData()
        {
            try
            {

                Logger.Debug($"Entered SaveNoticeData");

                InProgress = true;
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.progressText = "Saving...";
                await this.DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = $"Local: Notice Management Data Saved to Database.";

                // Reached only on success; after a failure "Saving..." remains as progressText.
                ProgressPanel.progressText = "";
                Logger.Debug($"Exited SaveNoticeData");
            }

            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }

            // Runs after both success and failure, so the busy state is always cleared.
            InProgress = false;
        }
        #endregion

        #region Load Data
        /// <summary>
        /// Runs when DatabaseContext changes. It loads or creates the master row for TaxPayerID,
        /// fills description fields and assigns the result to DataSource. LoadDataCompleted is
        /// raised on every path, including the null-context exit and after a caught exception.
        /// </summary>
        public async Task LoadNoticesData()
        {
            try
            {
                // With no context, it reports completion without touching InProgress or the status
                // texts.
                if(DatabaseContext == null)
                {
                    LoadDataCompleted?.Invoke(this, null);
                    return;
                }

                // Repeats the licence check because FY may have changed since LicenseYear was last
                // set.
                LicenseVersion = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);

                Logger.Debug($"Entered LoadNoticesData");
                InProgress = true;
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.progressText = "Loading...";
                // The delay yields to the dispatcher so "Loading..." can render before the query.
                await Task.Delay(100);

                // Matches on ClientId only; if several rows share a TaxPayerID, whichever
                // FirstOrDefaultAsync returns first is used.
                var NoticeData = await DatabaseContext.dbNoticeMasterMain.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID);
                if (NoticeData != null)
                {
                    NoticeMasterMainId = NoticeData.NoticeMasterMainId;
                    ProgressPanel.dbLastAction = $"Notices Data Loaded";
                }
                else
                {
                    // A new master row is created through the set and saved at once, so the
                    // database-generated NoticeMasterMainId is available on the next line.
                    NoticeData = this.DatabaseContext.dbNoticeMasterMain.Create();
                    NoticeData.ClientId = TaxPayerID;
                    NoticeData.GSTIN = this.GSTIN;
                    DatabaseContext.dbNoticeMasterMain.Add(NoticeData);
                    await DatabaseContext.SaveChangesAsync();
                    NoticeMasterMainId = NoticeData.NoticeMasterMainId;
                    ProgressPanel.dbLastAction = $"Notices Data Loaded";
                }

                // GSTIN is reassigned on every load, but this change is only tracked and stays
                // unsaved until the next SaveChangesAsync.
                NoticeData.GSTIN = this.GSTIN;
                if (NoticeData.Notices != null && NoticeData.Notices.Count() > 0)
                {

                    // Same code-to-name fallback as the API handlers: an unmatched or missing list
                    // entry leaves the raw code as the description.
                    foreach (var item in NoticeData.Notices)
                    {
                        if (!string.IsNullOrEmpty(item.AlertType))
                        {
                            item.AlertDesc = NoticeMgmt.AlertCodeList?.FirstOrDefault(x => x.Code == item.AlertType)?.Name ?? item.AlertType;

                        }
                        if (!string.IsNullOrEmpty(item.UniqueModuleCode))
                        {
                            item.UniqueModuleDesc = NoticeMgmt.ModuleCodeList?.FirstOrDefault(x => x.Code == item.UniqueModuleCode)?.Name ?? item.UniqueModuleCode;
                        }

                        if (item.NoticeDetails != null && item.NoticeDetails.Count() > 0)
                        {
                            foreach (var ntDetail in item.NoticeDetails)
                            {
                                if (!string.IsNullOrEmpty(ntDetail.NoticeType))
                                {
                                    ntDetail.NoticeDesc = NoticeMgmt.AlertCodeList?.FirstOrDefault(x => x.Code == ntDetail.NoticeType)?.Name ?? ntDetail.NoticeType;
                                }
                            }
                        }
                    }
                }

                // Descriptions are filled before this assignment, so the grids bind to an object
                // that already shows readable names.
                this.DataSource = NoticeData;
                InProgress = true;

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, this.ProgressPanel);
            }
            InProgress = false;

            // Raised with null event args, so handlers must not rely on the args object.
            LoadDataCompleted?.Invoke(this, null);
        }
        #endregion
    }
}
