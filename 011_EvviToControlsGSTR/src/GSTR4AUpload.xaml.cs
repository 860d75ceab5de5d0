/*
 * Keeps a WPF control's GSTR4A records for one taxpayer and filing period in step with the host as
 * its dependency properties change, and builds a per-section summary of those records. FY and
 * Month changes recompute FilingPeriod. FilingPeriod and ViewMode changes first save pending edits
 * when IsFormDataChanged is set, then reload unless LoadEventOnlyOnButtonClick is true. The shared
 * flag blnPreventLoadDataEvent stops ViewModeCallBack from saving or reloading while
 * DataSourceCallBack copies the new record's mode into ViewMode. The save button raises begin and
 * completed events around SaveGSTR4AData, then LoadTotal recomputes row totals and fills in
 * counterparty names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AUpload.xaml
    /// </summary>
    public partial class GSTR4AUpload : ApiUCBase
    {
        #region class-level declarations

        Core.GSTR4A _DataSource { get; set; }
        /// <summary>
        /// LoadSummary clears and refills this list. Each section's saved-data row has Flag "0",
        /// and its auto-filled row follows with Flag "2".
        /// </summary>
        public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();

        private bool blnFormLoad { get; set; } = true;

        #region API Logs
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();
        #endregion

        /// <summary>
        /// Both flags are reset to false at the start of each LoadSummary call that gets past its
        /// null-context check. Each becomes true only when a record with the matching ViewMode
        /// string exists for TaxPayerID and FilingPeriod.
        /// </summary>
        public bool AutoFilledDataPresent { get; set; }
        public bool SavedDataPresent { get; set; }

        private int Gstr4AId = 0;

        private int SummaryLoadCallNo;

        /// <summary>
        /// Backed by a dependency property rather than a field; the constructor sets it to 1.
        /// </summary>
        private int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }

        /// <summary>
        /// ViewModeCallBack swaps this style for the group-drop area so it matches the selected
        /// view mode.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        /// <summary>
        /// While true, ViewModeCallBack only restyles the control and skips both its save and its
        /// reload. DataSourceCallBack sets it around its own ViewMode assignment.
        /// DatabaseContextCallBack sets it before loading but never clears it.
        /// </summary>
        private bool blnPreventLoadDataEvent { get; set; }

        #endregion class-level declarations
        #region Constructor

        /// <summary>
        /// Builds the visual tree, starts on tab index 1, and creates a fresh progress model and
        /// session for this instance.
        /// </summary>
        public GSTR4AUpload()
        {
            InitializeComponent();

            // Any exception from licence registration is swallowed, so a registration problem does
            // not stop the control from being constructed.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(EvviTo.Controls.SFLicense.SFLicenseKey);
            }
            catch (Exception) { }

            this.selectedTabIndex = 1;

            ProgressPanel = new ProgressControlModel();

            // Bindings inside the layout root resolve against this control's own properties.
            this.GSTR4ALayoutRoot.DataContext = this;

            // FYCallBack later copies FY into this session's ReturnFilingFY.
            this.GstSession = new GSTSession(this, true, true);
        }

        #endregion

        #region Events

        /// <summary>
        /// In the shown code, SaveDataBegin/SaveDataCompleted and LoadDataBegin/LoadDataCompleted
        /// are raised in pairs around SaveGSTR4AData and LoadGSTR4AData. The property callbacks
        /// pass this control as sender with null or empty args, whereas btnSave_Click forwards its
        /// own sender and args.
        /// </summary>
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler FYChanged;
        public event EventHandler ViewModeChanged;
        public event EventHandler DownloadDataCompleted;
        public event EventHandler MonthChanged;
        public event EventHandler AutoFillCompleted;
        public event EventHandler SendWhatsApp;

        #endregion

        #region Control Loaded Events and Functions

        /// <summary>
        /// Only forwards the selection change to subscribers. The filing period itself is
        /// recomputed by MonthCallBack when the Month property changes.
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
        /// The steps run strictly in order: begin event, awaited save, completed event, then
        /// totals. If the save throws, SaveDataCompleted and LoadTotal are skipped and the
        /// exception is only logged.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveDataBegin?.Invoke(sender, e);

                await SaveGSTR4AData();

                SaveDataCompleted?.Invoke(sender, e);

                // Runs after the save, so the totals and trade names reflect DataSource's rows as
                // they stand once SaveGSTR4AData has finished.
                LoadTotal(this);
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }
        }

        /// <summary>
        /// Walks the B2B, B2BA, CDNR, CDNRA and TDS collections of DataSource in turn and skips any
        /// that are null. For each row with a positive Id it stores a TotalAmount and, when a
        /// master context is available, looks up the counterparty's trade name.
        /// </summary>
        private static void LoadTotal(GSTR4AUpload gstr4aupload)
        {
            try
            {
                // With no master context, every name lookup is skipped, but totals are still
                // computed.
                MasterContext sqlContext = null;
                if (gstr4aupload.SearchTaxPayerDBContext != null)
                    sqlContext = gstr4aupload.SearchTaxPayerDBContext;

                if (gstr4aupload.DataSource.B2B != null)
                {
                    foreach (var itemB2b in gstr4aupload.DataSource.B2B)
                    {
                        // Rows whose Id is zero or negative get neither a total nor a name.
                        if (itemB2b.Id > 0)
                        {
                            // Null amounts count as zero. For example, taxable 1000, IGST 180,
                            // CGST and SGST null, and cess 10 give a total of 1190.
                            itemB2b.TotalAmount = (itemB2b?.TaxableValue ?? 0) + (itemB2b?.IgstAmount ?? 0) + (itemB2b?.CgstAmount ?? 0) + (itemB2b?.SgstAmount ?? 0) + (itemB2b?.CessAmount ?? 0);

                            if (sqlContext != null && !string.IsNullOrEmpty(itemB2b.Ctin))
                            {
                                // The match needs both the taxpayer's TPClientId and the
                                // counterparty GSTIN. A GSTIN listed only under another client
                                // yields no row, and then CtinTradeName keeps its current value.
                                var searchGstin = sqlContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr4aupload.TaxPayerID && x.GSTIN == itemB2b.Ctin);
                                if (searchGstin != null)
                                {
                                    // A non-empty TraderName is used first. Otherwise LegalName is
                                    // used, or an empty string when LegalName is null.
                                    if (!string.IsNullOrEmpty(searchGstin?.TraderName ?? ""))
                                    {
                                        itemB2b.CtinTradeName = searchGstin?.TraderName ?? "";
                                    }
                                    else
                                        itemB2b.CtinTradeName = searchGstin?.LegalName ?? "";
                                }
                            }
                        }
                    }
                }
                // Amended B2B rows get the same total and name lookup as B2B rows, keyed on Ctin.
                if (gstr4aupload.DataSource.B2BA != null)
                {
                    foreach (var itemB2ba in gstr4aupload.DataSource.B2BA)
                    {
                        if (itemB2ba.Id > 0)
                        {
                            itemB2ba.TotalAmount = (itemB2ba?.TaxableValue ?? 0) + (itemB2ba?.IgstAmount ?? 0) + (itemB2ba?.CgstAmount ?? 0) + (itemB2ba?.SgstAmount ?? 0) + (itemB2ba?.CessAmount ?? 0);

                            if (sqlContext != null && !string.IsNullOrEmpty(itemB2ba.Ctin))
                            {
                                var searchGstin = sqlContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr4aupload.TaxPayerID && x.GSTIN == itemB2ba.Ctin);
                                if (searchGstin != null)
                                {
                                    if (!string.IsNullOrEmpty(searchGstin?.TraderName ?? ""))
                                    {
                                        itemB2ba.CtinTradeName = searchGstin?.TraderName ?? "";
                                    }
                                    else
                                        itemB2ba.CtinTradeName = searchGstin?.LegalName ?? "";
                                }
                            }
                        }
                    }
                }
                // Credit/debit note rows use the same five-part total and Ctin lookup.
                if (gstr4aupload.DataSource.CDNR != null)
                {
                    foreach (var itemCdnr in gstr4aupload.DataSource.CDNR)
                    {
                        if (itemCdnr.Id > 0)
                        {
                            itemCdnr.TotalAmount = (itemCdnr?.TaxableValue ?? 0) + (itemCdnr?.IgstAmount ?? 0) + (itemCdnr?.CgstAmount ?? 0) + (itemCdnr?.SgstAmount ?? 0) + (itemCdnr?.CessAmount ?? 0);

                            if (sqlContext != null && !string.IsNullOrEmpty(itemCdnr.Ctin))
                            {
                                var searchGstin = sqlContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr4aupload.TaxPayerID && x.GSTIN == itemCdnr.Ctin);
                                if (searchGstin != null)
                                {
                                    if (!string.IsNullOrEmpty(searchGstin?.TraderName ?? ""))
                                    {
                                        itemCdnr.CtinTradeName = searchGstin?.TraderName ?? "";
                                    }
                                    else
                                        itemCdnr.CtinTradeName = searchGstin?.LegalName ?? "";
                                }
                            }
                        }
                    }
                }
                // Amended credit/debit note rows follow the same pattern as CDNR.
                if (gstr4aupload.DataSource.CDNRA != null)
                {
                    foreach (var itemCdnra in gstr4aupload.DataSource.CDNRA)
                    {
                        if (itemCdnra.Id > 0)
                        {
                            // This total adds taxable value, IGST, CGST, SGST and cess.
                            itemCdnra.TotalAmount = (itemCdnra?.TaxableValue ?? 0) + (itemCdnra?.IgstAmount ?? 0) + (itemCdnra?.CgstAmount ?? 0) + (itemCdnra?.SgstAmount ?? 0) + (itemCdnra?.CessAmount ?? 0);

                            if (sqlContext != null && !string.IsNullOrEmpty(itemCdnra.Ctin))
                            {
                                var searchGstin = sqlContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr4aupload.TaxPayerID && x.GSTIN == itemCdnra.Ctin);
                                if (searchGstin != null)
                                {
                                    if (!string.IsNullOrEmpty(searchGstin?.TraderName ?? ""))
                                    {
                                        itemCdnra.CtinTradeName = searchGstin?.TraderName ?? "";
                                    }
                                    else
                                        itemCdnra.CtinTradeName = searchGstin?.LegalName ?? "";
                                }
                            }
                        }
                    }
                }
                if (gstr4aupload.DataSource.TDS != null)
                {
                    foreach (var itemTDS in gstr4aupload.DataSource.TDS)
                    {
                        if (itemTDS.Id > 0)
                        {
                            // TDS totals use only three parts, with null counted as zero. For
                            // example, deducted 500, CGST 45 and SGST 45 give 590; IGST and cess
                            // are not part of this total.
                            itemTDS.TotalAmount = (itemTDS?.AmountDeducted ?? 0) + (itemTDS?.CgstAmount ?? 0) + (itemTDS?.SgstAmount ?? 0);

                            // TDS rows are keyed on Gstin and write GstinTradeName instead of the
                            // Ctin fields.
                            if (sqlContext != null && !string.IsNullOrEmpty(itemTDS.Gstin))
                            {
                                var searchGstin = sqlContext.dbGSTINMasterList.FirstOrDefault(x => x.TPClientId == gstr4aupload.TaxPayerID && x.GSTIN == itemTDS.Gstin);
                                if (searchGstin != null)
                                {
                                    if (!string.IsNullOrEmpty(searchGstin?.TraderName ?? ""))
                                    {
                                        itemTDS.GstinTradeName = searchGstin?.TraderName ?? "";
                                    }
                                    else
                                        itemTDS.GstinTradeName = searchGstin?.LegalName ?? "";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // One exception ends processing of all remaining rows and sections. Rows already
                // updated keep their new values.
                Logger.Error(exp);
            }
        }

        #endregion

        #region Control Functions - Non UI DB Operations

        /// <summary>
        /// Reads at most one "Saved Data" record and one "Auto Filled Data" record for the current
        /// taxpayer and period. From each, GSTR4ATool builds one summary row per section, and the
        /// rows are added to Summary.
        /// </summary>
        internal async System.Threading.Tasks.Task LoadSummary()
        {
            try
            {
                // Without a context nothing is queried, and Summary and both presence flags keep
                // their previous values.
                if (DatabaseContext == null)
                    return;

                if (Summary == null)
                {
                    Summary = new ObservableCollection<GSTRSummaryPanelModel>();
                }
                // Clearing before the queries means a failure part-way through leaves only the
                // rows added so far.
                Summary.Clear();

                AutoFilledDataPresent = false;
                SavedDataPresent = false;


                // Each query takes only the first match. The ViewMode strings must equal the
                // stored values exactly for a record to be found.
                var gstr4ASavedData = await DatabaseContext.dbGstr4A.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                var gstr4AAutoFilledData = await DatabaseContext.dbGstr4A.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Auto Filled Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();

                // Sections are added in the order B2B, B2BA, CDN, CDNA, TDS, with the saved row
                // before the auto-filled row in each. That gives ten rows when both records exist,
                // five when only one exists, and none when neither does.
                if (gstr4ASavedData != null)
                {
                    GSTRSummaryPanelModel savedDataB2bSummary = GSTR4ATool.GetB2bSummary(gstr4ASavedData);
                    savedDataB2bSummary.Flag = "0";
                    Summary.Add(savedDataB2bSummary);

                    SavedDataPresent = true;
                }

                if (gstr4AAutoFilledData != null)
                {
                    AutoFilledDataPresent = true;

                    GSTRSummaryPanelModel GstrSummaryB2b = GSTR4ATool.GetB2bSummary(gstr4AAutoFilledData);
                    GstrSummaryB2b.Flag = "2";
                    Summary.Add(GstrSummaryB2b);
                }


                if (gstr4ASavedData != null)
                {
                    GSTRSummaryPanelModel savedDataB2baSummary = GSTR4ATool.GetB2baSummary(gstr4ASavedData);
                    savedDataB2baSummary.Flag = "0";
                    Summary.Add(savedDataB2baSummary);

                    SavedDataPresent = true;
                }

                if (gstr4AAutoFilledData != null)
                {
                    AutoFilledDataPresent = true;

                    GSTRSummaryPanelModel GstrSummaryB2ba = GSTR4ATool.GetB2baSummary(gstr4AAutoFilledData);
                    GstrSummaryB2ba.Flag = "2";
                    Summary.Add(GstrSummaryB2ba);
                }


                if (gstr4ASavedData != null)
                {
                    GSTRSummaryPanelModel savedDataCdnSummary = GSTR4ATool.GetCdnSummary(gstr4ASavedData);
                    savedDataCdnSummary.Flag = "0";
                    Summary.Add(savedDataCdnSummary);

                    SavedDataPresent = true;
                }

                if (gstr4AAutoFilledData != null)
                {
                    GSTRSummaryPanelModel GstrSummaryCdn = GSTR4ATool.GetCdnSummary(gstr4AAutoFilledData);
                    GstrSummaryCdn.Flag = "2";
                    Summary.Add(GstrSummaryCdn);
                }


                if (gstr4ASavedData != null)
                {
                    GSTRSummaryPanelModel savedDataCdnaSummary = GSTR4ATool.GetCdnaSummary(gstr4ASavedData);
                    savedDataCdnaSummary.Flag = "0";
                    Summary.Add(savedDataCdnaSummary);

                    SavedDataPresent = true;
                }

                if (gstr4AAutoFilledData != null)
                {
                    GSTRSummaryPanelModel GstrSummaryCdna = GSTR4ATool.GetCdnaSummary(gstr4AAutoFilledData);
                    GstrSummaryCdna.Flag = "2";
                    Summary.Add(GstrSummaryCdna);
                }


                if (gstr4ASavedData != null)
                {
                    GSTRSummaryPanelModel savedDataTdsSummary = GSTR4ATool.GetTDSSummary(gstr4ASavedData);
                    savedDataTdsSummary.Flag = "0";
                    Summary.Add(savedDataTdsSummary);

                    SavedDataPresent = true;
                }

                if (gstr4AAutoFilledData != null)
                {
                    GSTRSummaryPanelModel GstrSummaryTds = GSTR4ATool.GetTDSSummary(gstr4AAutoFilledData);
                    GstrSummaryTds.Flag = "2";
                    Summary.Add(GstrSummaryTds);
                }
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }
        }
        #endregion
        #region DependencyRegion
        #region DependencyProperty

        private List<string> lstAutoFillSchedules = new List<string>();

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public EvviTo.Core.MasterContext SearchTaxPayerDBContext
        {
            get { return (EvviTo.Core.MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// Changes to FY recompute FilingPeriod, may save pending edits, and pass the new year to
        /// the session.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var app = (GSTR4AUpload)d;
            if (app.FY == null || app.FY.Length < 5)
                return;

            // The period is "03" followed by everything from the sixth character of FY on, so an
            // FY shaped like "abcd-ef" gives "03ef". A null or shorter FY returns above, so
            // Substring never throws here.
            string oldPeriod = app.FilingPeriod;
            app.FilingPeriod = "03" + app.FY.Substring(5);

            // Saves here only when edits are pending and the recomputed period equals the previous
            // one, so FY changed without the period moving.
            if (app.IsFormDataChanged && app.FilingPeriod == oldPeriod)
            {
                app.SaveDataBegin?.Invoke(app, null);

                await app.SaveGSTR4AData();

                app.SaveDataCompleted?.Invoke(app, null);
            }
            // The session's year is updated whether or not a save happened.
            if (app.GstSession != null)
            {
                app.GstSession.ReturnFilingFY = app.FY;
            }
        }

        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        /// <summary>
        /// A Month of "00" leaves FilingPeriod as it is. Any other value recomputes it from Month
        /// and the current FY.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var app = (GSTR4AUpload)d;

            if (app.Month != "00")
            {
                app.FilingPeriod = Shared.GetReturnFilingPeriod(app.Month, app.FY);
            }
        }

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Awaiting the save before the load means pending edits are written before LoadGSTR4AData
        /// reads data for the new period.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var app = (GSTR4AUpload)d;

            if (app.IsFormDataChanged)
            {
                app.SaveDataBegin?.Invoke(app, null);

                await app.SaveGSTR4AData();

                app.SaveDataCompleted?.Invoke(app, null);
            }
            // When LoadEventOnlyOnButtonClick is true, a period change does not reload anything,
            // though pending edits are still saved above.
            if (app.LoadEventOnlyOnButtonClick == false)
            {
                app.LoadDataBegin?.Invoke(app, new EventArgs());

                await app.LoadGSTR4AData();

                app.LoadDataCompleted?.Invoke(app, new EventArgs());
            }
        }

        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Restyles the control for the new view mode and then, unless blnPreventLoadDataEvent is
        /// set, saves pending edits and reloads.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var app = (GSTR4AUpload)d;
            // The string forms are compared, so assigning the same mode again, or null to null,
            // does nothing at all.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;

            // Any mode other than the two named cases, such as "Saved Data" or null, gets the
            // default style and background.
            switch (app.ViewMode)
            {
                case "Download Data":
                    app.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    app.cboViewMode.Background = Brushes.Yellow;
                    break;
                case "Auto Filled Data":
                    app.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    app.cboViewMode.Background = Brushes.PaleTurquoise;
                    break;
                default:
                    app.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    BrushConverter bc = new BrushConverter();
                    Brush brush = (Brush)bc.ConvertFromString("#FFBF93F3");
                    app.cboViewMode.Background = brush;
                    break;
            }

            // DataSourceCallBack sets this flag while it assigns ViewMode, so a mode change that
            // comes from a new record only restyles the control.
            if (app.blnPreventLoadDataEvent == false)
            {
                if (app.IsFormDataChanged)
                {
                    app.SaveDataBegin?.Invoke(app, null);

                    await app.SaveGSTR4AData();

                    app.SaveDataCompleted?.Invoke(app, null);
                }

                // The reload comes after the awaited save, so it reads data that already includes
                // the saved edits.
                if (app.LoadEventOnlyOnButtonClick == false)
                {
                    app.LoadDataBegin?.Invoke(app, new EventArgs());

                    await app.LoadGSTR4AData();

                    app.LoadDataCompleted?.Invoke(app, new EventArgs());
                }
            }
        }

        public EvviTo.Core.GSTR4AContext DatabaseContext
        {
            get { return (EvviTo.Core.GSTR4AContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Loads data as soon as a new context is assigned, without checking IsFormDataChanged
        /// first.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var app = (GSTR4AUpload)d;

            // The flag is set here and not reset. In the shown code only DataSourceCallBack clears
            // it, so ViewMode changes made before the next DataSource assignment only restyle the
            // control.
            app.blnPreventLoadDataEvent = true;

            app.LoadDataBegin?.Invoke(app, new EventArgs());

            await app.LoadGSTR4AData();

            app.LoadDataCompleted?.Invoke(app, new EventArgs());


        }

        public EvviTo.Core.GSTR4A DataSource
        {
            get { return (EvviTo.Core.GSTR4A)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Copies the new record's ViewMode into the control and, when the first tab is showing,
        /// rebuilds the summary.
        /// </summary>
        private static async void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var app = (GSTR4AUpload)d;

            app.blnPreventLoadDataEvent = true;

            // A null value or a non-GSTR4A value leaves ViewMode unchanged, but the flag is still
            // cleared below.
            if (e.NewValue != null && e.NewValue is GSTR4A)
            {
                var dsNew = (GSTR4A)e.NewValue;

                app.ViewMode = dsNew.ViewMode;
            }

            app.blnPreventLoadDataEvent = false;

            // The summary is rebuilt only when tab 0 is selected; on other tabs Summary keeps its
            // previous rows.
            if (app.MainTab.SelectedIndex == 0)
            {
                await app.LoadSummary();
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
        /// Recomputes LicenseVersion from LicenseYear, the current FY and the existing
        /// LicenseVersion value, so the new result is passed its own previous state.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = (GSTR4AUpload)d;

            uc.LicenseVersion = Shared.CheckFYLicenseAvailable(uc.LicenseYear, uc.FY, uc.LicenseVersion);
        }

        /// <summary>
        /// When true, FilingPeriodCallBack and ViewModeCallBack skip their automatic reloads, but
        /// their saves of pending edits still run.
        /// </summary>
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
        #endregion
    }
}
