/*
 * Builds the whole GSTR-9 upload screen in code and handles the EVC OTP button and saving of the
 * reference ID. InitializeComponent hooks the Loaded event, attaches a context menu, and lays out
 * a toolbar, a progress bar and a tab control. The Build methods and AddTableTab then fill that
 * tab control, and the internal fields keep each control so the class's event handlers can reach
 * it. Call order matters: tabs appear in the order they are added, and the Table 7 and Table 16
 * builders need the Border that AddTableTab has already stored. btnGetEVCOTP_Click and ReferenceID
 * share the RefereceID value and pass it to Compliance.DataExchange.SaveOTP under a file name
 * built from the return year.
 */
using Syncfusion.CompoundFile.XlsIO.Native;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO.Implementation.Shapes;
using System;
using System.Data.Entity;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.Data.DBOperations;
using static EvviTo.Core.AppHelper;
using static EvviTo.Core.CommonAPIMethods;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        string FilePath = null;

        /// <summary>
        /// Root of the control's content. InitializeComponent gives it three rows: two Auto rows,
        /// holding the toolbar WrapPanel (row 0 by default) and the progress bar, and a third
        /// RowDefinition with the default star height, so MainTab takes all remaining space.
        /// </summary>
        internal Grid GSTR9LayoutRoot;
        /// <summary>
        /// Toolbar controls, added to one WrapPanel in the order these fields are listed, so they
        /// wrap left to right as width runs out. Generate JSON sits between Save and Import JSON,
        /// but that button is kept only in a local, so no field refers to it.
        /// </summary>
        internal Button btnSave;
        internal Button btnImportJson;
        internal Button btnPrint;
        internal Button btnExportToWord;
        internal ComboBox cboYear;
        internal ComboBox cboSignName;
        internal TextBox txtSignID;
        internal ComboBoxAdv cboViewMode;
        /// <summary>
        /// Its Click runs btnGetEVCOTP_Click below; outside file mode that handler writes the value
        /// returned by GetEVCOTP into txtEVCOTP.
        /// </summary>
        internal Button btnGetEVCOTP;
        internal TextBox txtEVCOTP;
        internal TextBox txtAckNo;
        internal Button btnSendWhatsApp;
        internal Button btnAutoFillGSTR9;
        internal Button btnUpload;
        internal Button btnDownLoad;
        internal Button btnFreezeGSTR9;
        /// <summary>
        /// Wired to btnDownLoad_Click, the same handler as btnDownLoad, so both buttons run one
        /// routine.
        /// </summary>
        internal Button btnGetLiability;
        /// <summary>
        /// No event handler is attached to cboSignType in InitializeComponent.
        /// </summary>
        internal ComboBox cboSignType;
        internal Button btnFileGSTR9;
        /// <summary>
        /// Placed in the layout root's second Auto row, between the toolbar and MainTab.
        /// </summary>
        internal ProgressControl prgBar;
        /// <summary>
        /// Holds every top-level tab in the order the builders add them: Summary, Return Status,
        /// Basic Details, Tables 4 to 8, Table 8A Details, Tables 9, 10, 14, 15, 16, 17 and 18,
        /// Payment Of Tax, Offset Summary, Validation and Instruction. Any lookup of a tab by index
        /// depends on this order.
        /// </summary>
        internal TabControlExt MainTab;
        /// <summary>
        /// Summary tab action row: the check box has no handler wired here, while the two buttons
        /// call their Click handlers.
        /// </summary>
        internal CheckBox chkAgreeWithSummary;
        internal Button btnRecalculateSummary;
        internal Button btnPreviewSummary;

        /// <summary>
        /// Summary figures named by GSTR-9 table number, each a plain TextBox with MinWidth 100.
        /// BuildSummaryTab puts each table's Saved set and Download set on two consecutive
        /// WrapPanel rows. Table 5 is the exception: its two boxes share one row.
        /// </summary>
        internal TextBox txtSumm4SavedTaxableValue;
        internal TextBox txtSumm4SavedIgst;
        internal TextBox txtSumm4SavedCgst;
        internal TextBox txtSumm4SavedSgst;
        internal TextBox txtSumm4SavedCess;
        internal TextBox txtSumm4DownloadTaxableValue;
        internal TextBox txtSumm4DownloadIgst;
        internal TextBox txtSumm4DownloadCgst;
        internal TextBox txtSumm4DownloadSgst;
        internal TextBox txtSumm4DownloadCess;
        internal TextBox txtSumm5SavedTaxableValue;
        internal TextBox txtSumm5DownloadTaxableValue;
        internal TextBox txtSumm6SavedIgst;
        internal TextBox txtSumm6SavedCgst;
        internal TextBox txtSumm6SavedSgst;
        internal TextBox txtSumm6SavedCess;
        internal TextBox txtSumm6DownloadIgst;
        internal TextBox txtSumm6DownloadCgst;
        internal TextBox txtSumm6DownloadSgst;
        internal TextBox txtSumm6DownloadCess;
        internal TextBox txtSumm7SavedIgst;
        internal TextBox txtSumm7SavedCgst;
        internal TextBox txtSumm7SavedSgst;
        internal TextBox txtSumm7SavedCess;
        internal TextBox txtSumm7DownloadIgst;
        internal TextBox txtSumm7DownloadCgst;
        internal TextBox txtSumm7DownloadSgst;
        internal TextBox txtSumm7DownloadCess;
        internal TextBox txtSumm8SavedIgst;
        internal TextBox txtSumm8SavedCgst;
        internal TextBox txtSumm8SavedSgst;
        internal TextBox txtSumm8SavedCess;
        internal TextBox txtSumm8DownloadIgst;
        internal TextBox txtSumm8DownloadCgst;
        internal TextBox txtSumm8DownloadSgst;
        internal TextBox txtSumm8DownloadCess;
        internal TextBox txtSumm9SavedTaxPayable;
        internal TextBox txtSumm9SavedTaxPaidByCash;
        internal TextBox txtSumm9SavedTaxPaidByITC;
        internal TextBox txtSumm9DownloadTaxPayable;
        internal TextBox txtSumm9DownloadTaxPaidByCash;
        internal TextBox txtSumm9DownloadTaxPaidByITC;
        internal TextBox txtSumm10SavedTaxableValue;
        internal TextBox txtSumm10SavedIgst;
        internal TextBox txtSumm10SavedCgst;
        internal TextBox txtSumm10SavedSgst;
        internal TextBox txtSumm10SavedCess;
        internal TextBox txtSumm10DownloadTaxableValue;
        internal TextBox txtSumm10DownloadIgst;
        internal TextBox txtSumm10DownloadCgst;
        internal TextBox txtSumm10DownloadSgst;
        internal TextBox txtSumm10DownloadCess;
        internal TextBox txtSumm14SavedTaxableValue;
        internal TextBox txtSumm14SavedTaxPaid;
        internal TextBox txtSumm14DownloadTaxableValue;
        internal TextBox txtSumm14DownloadTaxPaid;
        internal TextBox txtSumm15SavedRfdClaimed;
        internal TextBox txtSumm15SavedRfdSactioned;
        internal TextBox txtSumm15SavedRfdRejected;
        internal TextBox txtSumm15SavedRfdPending;
        internal TextBox txtSumm15SavedDmdOfTax;
        internal TextBox txtSumm15SavedDmdPaid;
        internal TextBox txtSumm15SavedDmdPending;
        internal TextBox txtSumm15DownloadRfdClaimed;
        internal TextBox txtSumm15DownloadRfdSactioned;
        internal TextBox txtSumm15DownloadRfdRejected;
        internal TextBox txtSumm15DownloadRfdPending;
        internal TextBox txtSumm15DownloadDmdOfTax;
        internal TextBox txtSumm15DownloadDmdPaid;
        internal TextBox txtSumm15DownloadDmdPending;
        internal TextBox txtSumm16SavedTaxableValue;
        internal TextBox txtSumm16SavedIgst;
        internal TextBox txtSumm16SavedCgst;
        internal TextBox txtSumm16SavedSgst;
        internal TextBox txtSumm16SavedCess;
        internal TextBox txtSumm16DownloadTaxableValue;
        internal TextBox txtSumm16DownloadIgst;
        internal TextBox txtSumm16DownloadCgst;
        internal TextBox txtSumm16DownloadSgst;
        internal TextBox txtSumm16DownloadCess;
        internal TextBox txtSumm17SavedNoOfRecords;
        internal TextBox txtSumm17SavedTaxableValue;
        internal TextBox txtSumm17SavedIgst;
        internal TextBox txtSumm17SavedCgst;
        internal TextBox txtSumm17SavedSgst;
        internal TextBox txtSumm17SavedCess;
        internal TextBox txtSumm17DownloadNoOfRecords;
        internal TextBox txtSumm17DownloadTaxableValue;
        internal TextBox txtSumm17DownloadIgst;
        internal TextBox txtSumm17DownloadCgst;
        internal TextBox txtSumm17DownloadSgst;
        internal TextBox txtSumm17DownloadCess;
        internal TextBox txtSumm18SavedNoOfRecords;
        internal TextBox txtSumm18SavedTaxableValue;
        internal TextBox txtSumm18SavedIgst;
        internal TextBox txtSumm18SavedCgst;
        internal TextBox txtSumm18SavedSgst;
        internal TextBox txtSumm18SavedCess;
        internal TextBox txtSumm18DownloadNoOfRecords;
        internal TextBox txtSumm18DownloadTaxableValue;
        internal TextBox txtSumm18DownloadIgst;
        internal TextBox txtSumm18DownloadCgst;
        internal TextBox txtSumm18DownloadSgst;
        internal TextBox txtSumm18DownloadCess;

        /// <summary>
        /// Return Status and Basic Details controls. The status grid fills the DockPanel below its
        /// button.
        /// </summary>
        internal ButtonAdv btnCheckReturnStatus;
        internal SfDataGrid sfReturnStatus;
        internal TextBox txtGSTIN;
        internal TextBox txtLegalName;
        internal TextBox txtTradeName;
        internal ComboBox cboNil;

        /// <summary>
        /// For Tables 4 to 10, 14, 15 and 16, AddTableTab creates the tab item, its DockPanel, the
        /// action-flag ComboBox docked at the top and the Border that later holds the table body.
        /// </summary>
        internal TabItemExt TabTable4;
        internal DockPanel Tab4;
        internal Border BrdTable4;
        internal ComboBox cboTable4ActionFlag;
        internal TabItemExt TabTable5;
        internal DockPanel Tab5;
        internal Border BrdTable5;
        internal ComboBox cboTable5ActionFlag;
        internal TabItemExt TabTable6;
        internal DockPanel Tab6;
        internal Border BrdTable6;
        internal ComboBox cboTable6ActionFlag;
        internal TabItemExt TabTable7;
        internal DockPanel Tab7;
        internal Border BrdTable7;
        internal ComboBox cboTable7ActionFlag;
        /// <summary>
        /// Table 7 reversal inputs, created through Table7Box so that every text change raises
        /// CalculateTotalForTable7. The rule and section rows hold Cgst, Sgst, Igst and Cess, while
        /// the two Tran credit rows hold only Cgst and Sgst.
        /// </summary>
        internal CurrencyTextBox txtTable7Rule37Cgst;
        internal CurrencyTextBox txtTable7Rule37Sgst;
        internal CurrencyTextBox txtTable7Rule37Igst;
        internal CurrencyTextBox txtTable7Rule37Cess;
        internal CurrencyTextBox txtTable7Rule39Cgst;
        internal CurrencyTextBox txtTable7Rule39Sgst;
        internal CurrencyTextBox txtTable7Rule39Igst;
        internal CurrencyTextBox txtTable7Rule39Cess;
        internal CurrencyTextBox txtTable7Rule42Cgst;
        internal CurrencyTextBox txtTable7Rule42Sgst;
        internal CurrencyTextBox txtTable7Rule42Igst;
        internal CurrencyTextBox txtTable7Rule42Cess;
        internal CurrencyTextBox txtTable7Rule43Cgst;
        internal CurrencyTextBox txtTable7Rule43Sgst;
        internal CurrencyTextBox txtTable7Rule43Igst;
        internal CurrencyTextBox txtTable7Rule43Cess;
        internal CurrencyTextBox txtTable7Sec17Cgst;
        internal CurrencyTextBox txtTable7Sec17Sgst;
        internal CurrencyTextBox txtTable7Sec17Igst;
        internal CurrencyTextBox txtTable7Sec17Cess;
        internal CurrencyTextBox txtTable7ReversalTran1CreditCgst;
        internal CurrencyTextBox txtTable7ReversalTran1CreditSgst;
        internal CurrencyTextBox txtTable7ReversalTran2CreditCgst;
        internal CurrencyTextBox txtTable7ReversalTran2CreditSgst;
        /// <summary>
        /// Editable grid inside Table 7. Its handlers are attached one by one in
        /// BuildTable7Content, not through WireEditableGrid.
        /// </summary>
        internal SfDataGrid sfTable7Other;
        /// <summary>
        /// Total and net boxes are made with plain Add rather than Table7Box. Writing into them
        /// does not raise CalculateTotalForTable7.
        /// </summary>
        internal CurrencyTextBox txtTable7TotalItcReversedCgst;
        internal CurrencyTextBox txtTable7TotalItcReversedSgst;
        internal CurrencyTextBox txtTable7TotalItcReversedIgst;
        internal CurrencyTextBox txtTable7TotalItcReversedCess;
        internal CurrencyTextBox txtTable7NetItcAvailableCgst;
        internal CurrencyTextBox txtTable7NetItcAvailableSgst;
        internal CurrencyTextBox txtTable7NetItcAvailableIgst;
        internal CurrencyTextBox txtTable7NetItcAvailableCess;
        internal TabItemExt TabTable8;
        internal DockPanel Tab8;
        internal Border BrdTable8;
        internal ComboBox cboTable8ActionFlag;
        /// <summary>
        /// Table 8A Details tab: three action buttons and four read grids (B2B, B2BA, CDN, CDNA) on
        /// a nested tab control.
        /// </summary>
        internal TabItemExt TabTable8ADetails;
        internal ButtonAdv btnGetTable8ADetails;
        internal ButtonAdv btnGetNameFromGSTINForAllSchedule;
        internal ButtonAdv btnExport8ADetailsToExcel;
        internal TabItemExt TabTable8AB2bDetails;
        internal SfDataGrid sfb2b;
        internal TabItemExt TabTable8AB2baDetails;
        internal SfDataGrid sfb2ba;
        internal TabItemExt TabTable8ACdnDetails;
        internal SfDataGrid sfCdn;
        internal TabItemExt TabTable8ACdnaDetails;
        internal SfDataGrid sfCdna;
        internal TabItemExt TabTable9;
        internal DockPanel Tab9;
        internal Border BrdTable9;
        internal ComboBox cboTable9ActionFlag;
        internal TabItemExt TabTable10;
        internal DockPanel Tab10;
        internal Border BrdTable10;
        internal ComboBox cboTable10ActionFlag;
        internal TabItemExt TabTable14;
        internal DockPanel Tab14;
        internal Border BrdTable14;
        internal ComboBox cboTable14ActionFlag;
        internal TabItemExt TabTable15;
        internal DockPanel Tab15;
        internal Border BrdTable15;
        internal ComboBox cboTable15ActionFlag;
        internal TabItemExt TabTable16;
        internal DockPanel Tab16;
        internal Border BrdTable16;
        internal ComboBox cboTable16ActionFlag;
        /// <summary>
        /// Table 16 inputs. The composition row has only a taxable value, and the other two rows
        /// have taxable value, Cgst, Sgst, Igst and Cess. No change handler is attached to them.
        /// </summary>
        internal CurrencyTextBox txtTable16CompositionSupplyTaxableValue;
        internal CurrencyTextBox txtTable16DeemedSupplyTaxableValue;
        internal CurrencyTextBox txtTable16DeemedSupplyCgst;
        internal CurrencyTextBox txtTable16DeemedSupplySgst;
        internal CurrencyTextBox txtTable16DeemedSupplyIgst;
        internal CurrencyTextBox txtTable16DeemedSupplyCess;
        internal CurrencyTextBox txtTable16GoodsSentNotReturnedTaxableValue;
        internal CurrencyTextBox txtTable16GoodsSentNotReturnedCgst;
        internal CurrencyTextBox txtTable16GoodsSentNotReturnedSgst;
        internal CurrencyTextBox txtTable16GoodsSentNotReturnedIgst;
        internal CurrencyTextBox txtTable16GoodsSentNotReturnedCess;
        /// <summary>
        /// Tables 17 and 18 are built without AddTableTab, so they have no action-flag ComboBox or
        /// Border. Their button rows and HSN grids sit directly in Tab17 and Tab18.
        /// </summary>
        internal TabItemExt TabTable17;
        internal DockPanel Tab17;
        internal ButtonAdv btnFillFromGSTR1;
        internal ButtonAdv btnDownloadTemplate17;
        internal ButtonAdv btnImportHsnExcelTable17;
        internal ButtonAdv btnImportHsnCsvTable17;
        internal ButtonAdv btnValidateTable17;
        internal ButtonAdv btnMergeTable17;
        internal SfDataGrid sfb2binv;
        internal TabItemExt TabTable18;
        internal DockPanel Tab18;
        internal ButtonAdv btnDownloadTemplate18;
        internal ButtonAdv btnImportHsnExcelTable18;
        internal ButtonAdv btnImportHsnCsvTable18;
        internal ButtonAdv btnValidateTable18;
        internal ButtonAdv btnMergeTable18;
        internal SfDataGrid sfb2biv;
        /// <summary>
        /// Payment Of Tax and Offset Summary grids, both wired as editable through
        /// WireEditableGrid.
        /// </summary>
        internal TabItemExt TabPaymentOfTax;
        internal Button btnAutoSetOffWithAPI;
        internal SfDataGrid sfTaxPayable;
        internal TabItemExt TabOffsetSummary;
        internal SfDataGrid sfOffsetSummary;
        /// <summary>
        /// Validation tab: schema errors go in ErrorList and software validation errors in sfError,
        /// each in its own DockPanel stacked vertically.
        /// </summary>
        internal TabItemExt TabValidation;
        internal DockPanel docSchemaValidationError;
        internal ListBox ErrorList;
        internal DockPanel docSoftwareValidationError;
        internal SfDataGrid sfError;
        /// <summary>
        /// The Instruction tab is added last; its whole content is this WebBrowser.
        /// </summary>
        internal TabItemExt TabInstruction;
        internal WebBrowser pdfWebViewer;

        /// <summary>
        /// Builds the control's visual tree and must run before any handler touches the fields
        /// above, because every field starts null until this method assigns it. It hooks Loaded,
        /// sets the context menu (Delete, Delete All Rows, Preview Sheet, Export To PDF, Export To
        /// Excel, in that order), lays out the root grid and toolbar, then adds the tabs. Fields
        /// are passed directly as out arguments to AddTableTab. BuildTable7Content and
        /// BuildTable16Content are each called right after their table's AddTableTab, because they
        /// write into BrdTable7 and BrdTable16.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += ApiUCBase_Loaded;

            var gridMenu = new ContextMenu();
            AddMenuItem(gridMenu, "Delete", OnDeleteClick);
            AddMenuItem(gridMenu, "Delete All Rows", OnDeleteAllRowsClick);
            AddMenuItem(gridMenu, "Preview Sheet", OnPreviewSheetClick);
            AddMenuItem(gridMenu, "Export To PDF", OnExportToPDFClick);
            AddMenuItem(gridMenu, "Export To Excel", OnExportToExcelClick);
            ContextMenu = gridMenu;

            GSTR9LayoutRoot = new Grid();
            GSTR9LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GSTR9LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GSTR9LayoutRoot.RowDefinitions.Add(new RowDefinition());
            Content = GSTR9LayoutRoot;

            var toolbar = new WrapPanel();
            GSTR9LayoutRoot.Children.Add(toolbar);

            btnSave = Add(toolbar, new Button { Content = "Save" });
            btnSave.Click += btnSave_Click;
            var btnGenerateJson = Add(toolbar, new Button { Content = "Generate JSON" });
            btnGenerateJson.Click += btnGenerateJson_Click;
            btnImportJson = Add(toolbar, new Button { Content = "Import JSON" });
            btnImportJson.Click += btnImportJson_Click;
            btnPrint = Add(toolbar, new Button { Content = "Print" });
            btnPrint.Click += btnPrint_Click;
            btnExportToWord = Add(toolbar, new Button { Content = "Export To Word" });
            btnExportToWord.Click += btnExportToWord_Click;
            cboYear = Add(toolbar, new ComboBox { MinWidth = 100 });
            cboYear.SelectionChanged += FYSelectionChanged;
            cboSignName = Add(toolbar, new ComboBox { MinWidth = 150 });
            cboSignName.SelectionChanged += PANFromName_SelectionChanged;
            txtSignID = Add(toolbar, new TextBox { MinWidth = 100 });
            cboViewMode = Add(toolbar, new ComboBoxAdv { MinWidth = 100 });
            cboViewMode.SelectionChanged += ViewModeSelectionChanged;
            btnGetEVCOTP = Add(toolbar, new Button { Content = "Get EVC OTP" });
            btnGetEVCOTP.Click += btnGetEVCOTP_Click;
            txtEVCOTP = Add(toolbar, new TextBox { MinWidth = 80 });
            txtAckNo = Add(toolbar, new TextBox { MinWidth = 120 });
            btnSendWhatsApp = Add(toolbar, new Button { Content = "Send WhatsApp" });
            btnSendWhatsApp.Click += btnSendWhatsApp_Click;
            btnAutoFillGSTR9 = Add(toolbar, new Button { Content = "Auto Fill GSTR9" });
            btnAutoFillGSTR9.Click += btnAutoFillGSTR9_Click;
            btnUpload = Add(toolbar, new Button { Content = "Upload" });
            btnUpload.Click += btnUpLoad_Click;
            btnDownLoad = Add(toolbar, new Button { Content = "Download" });
            btnDownLoad.Click += btnDownLoad_Click;
            btnFreezeGSTR9 = Add(toolbar, new Button { Content = "Freeze GSTR9" });
            btnFreezeGSTR9.Click += btnFreezeGSTR9_Click;
            btnGetLiability = Add(toolbar, new Button { Content = "Get Liability" });
            btnGetLiability.Click += btnDownLoad_Click;
            cboSignType = Add(toolbar, new ComboBox { MinWidth = 80 });
            btnFileGSTR9 = Add(toolbar, new Button { Content = "File GSTR9" });
            btnFileGSTR9.Click += btnGSTR9Return_Click;

            prgBar = new ProgressControl();
            Grid.SetRow(prgBar, 1);
            GSTR9LayoutRoot.Children.Add(prgBar);

            MainTab = new TabControlExt();
            Grid.SetRow(MainTab, 2);
            GSTR9LayoutRoot.Children.Add(MainTab);
            MainTab.SelectionChanged += MainTab_SelectionChanged;

            BuildSummaryTab();
            BuildReturnStatusTab();
            BuildBasicDetailsTab();

            AddTableTab("Table 4", out TabTable4, out Tab4, out BrdTable4, out cboTable4ActionFlag);
            AddTableTab("Table 5", out TabTable5, out Tab5, out BrdTable5, out cboTable5ActionFlag);
            AddTableTab("Table 6", out TabTable6, out Tab6, out BrdTable6, out cboTable6ActionFlag);
            AddTableTab("Table 7", out TabTable7, out Tab7, out BrdTable7, out cboTable7ActionFlag);
            BuildTable7Content();
            AddTableTab("Table 8", out TabTable8, out Tab8, out BrdTable8, out cboTable8ActionFlag);
            BuildTable8ADetailsTab();
            AddTableTab("Table 9", out TabTable9, out Tab9, out BrdTable9, out cboTable9ActionFlag);
            AddTableTab("Table 10", out TabTable10, out Tab10, out BrdTable10, out cboTable10ActionFlag);
            AddTableTab("Table 14", out TabTable14, out Tab14, out BrdTable14, out cboTable14ActionFlag);
            AddTableTab("Table 15", out TabTable15, out Tab15, out BrdTable15, out cboTable15ActionFlag);
            AddTableTab("Table 16", out TabTable16, out Tab16, out BrdTable16, out cboTable16ActionFlag);
            BuildTable16Content();
            BuildTable17Tab();
            BuildTable18Tab();
            BuildPaymentOfTaxTab();
            BuildOffsetSummaryTab();
            BuildValidationTab();

            TabInstruction = new TabItemExt { Header = "Instruction" };
            pdfWebViewer = new WebBrowser();
            TabInstruction.Content = pdfWebViewer;
            MainTab.Items.Add(TabInstruction);
        }

        /// <summary>
        /// Adds the Summary tab to MainTab, so it must run after MainTab exists and becomes the
        /// first tab, since it is the first builder called.
        /// </summary>
        private void BuildSummaryTab()
        {
            var summaryPanel = new StackPanel();
            // The tall stack of rows sits inside a ScrollViewer so it can scroll when it is taller
            // than the tab.
            MainTab.Items.Add(new TabItemExt { Header = "Summary", Content = new ScrollViewer { Content = summaryPanel } });

            // Add returns the panel it created, so it can be passed straight on as the parent of
            // the next controls.
            var summaryActions = Add(summaryPanel, new WrapPanel());
            chkAgreeWithSummary = Add(summaryActions, new CheckBox { Content = "Agree with summary" });
            btnRecalculateSummary = Add(summaryActions, new Button { Content = "Recalculate Summary" });
            btnRecalculateSummary.Click += btnRecalculateSummary_Click;
            btnPreviewSummary = Add(summaryActions, new Button { Content = "Preview Summary" });
            btnPreviewSummary.Click += btnPreviewSummary_Click;

            // Boxes fill each row left to right in call order, so the field assigned first is the
            // leftmost box. Swapping two assignments swaps which on-screen box each field points
            // to.
            var row = Add(summaryPanel, new WrapPanel());
            txtSumm4SavedTaxableValue = SummaryBox(row);
            txtSumm4SavedIgst = SummaryBox(row);
            txtSumm4SavedCgst = SummaryBox(row);
            txtSumm4SavedSgst = SummaryBox(row);
            txtSumm4SavedCess = SummaryBox(row);
            // Reassigning row starts a new WrapPanel below the last one; the row just filled keeps
            // its boxes because it is already a child of summaryPanel.
            row = Add(summaryPanel, new WrapPanel());
            txtSumm4DownloadTaxableValue = SummaryBox(row);
            txtSumm4DownloadIgst = SummaryBox(row);
            txtSumm4DownloadCgst = SummaryBox(row);
            txtSumm4DownloadSgst = SummaryBox(row);
            txtSumm4DownloadCess = SummaryBox(row);

            // Both Table 5 boxes, Saved then Download, go into this single row.
            row = Add(summaryPanel, new WrapPanel());
            txtSumm5SavedTaxableValue = SummaryBox(row);
            txtSumm5DownloadTaxableValue = SummaryBox(row);

            row = Add(summaryPanel, new WrapPanel());
            txtSumm6SavedIgst = SummaryBox(row);
            txtSumm6SavedCgst = SummaryBox(row);
            txtSumm6SavedSgst = SummaryBox(row);
            txtSumm6SavedCess = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm6DownloadIgst = SummaryBox(row);
            txtSumm6DownloadCgst = SummaryBox(row);
            txtSumm6DownloadSgst = SummaryBox(row);
            txtSumm6DownloadCess = SummaryBox(row);

            row = Add(summaryPanel, new WrapPanel());
            txtSumm7SavedIgst = SummaryBox(row);
            txtSumm7SavedCgst = SummaryBox(row);
            txtSumm7SavedSgst = SummaryBox(row);
            txtSumm7SavedCess = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm7DownloadIgst = SummaryBox(row);
            txtSumm7DownloadCgst = SummaryBox(row);
            txtSumm7DownloadSgst = SummaryBox(row);
            txtSumm7DownloadCess = SummaryBox(row);

            row = Add(summaryPanel, new WrapPanel());
            txtSumm8SavedIgst = SummaryBox(row);
            txtSumm8SavedCgst = SummaryBox(row);
            txtSumm8SavedSgst = SummaryBox(row);
            txtSumm8SavedCess = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm8DownloadIgst = SummaryBox(row);
            txtSumm8DownloadCgst = SummaryBox(row);
            txtSumm8DownloadSgst = SummaryBox(row);
            txtSumm8DownloadCess = SummaryBox(row);

            // Table 9 rows have three boxes each: tax payable, paid by cash and paid by ITC.
            row = Add(summaryPanel, new WrapPanel());
            txtSumm9SavedTaxPayable = SummaryBox(row);
            txtSumm9SavedTaxPaidByCash = SummaryBox(row);
            txtSumm9SavedTaxPaidByITC = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm9DownloadTaxPayable = SummaryBox(row);
            txtSumm9DownloadTaxPaidByCash = SummaryBox(row);
            txtSumm9DownloadTaxPaidByITC = SummaryBox(row);

            row = Add(summaryPanel, new WrapPanel());
            txtSumm10SavedTaxableValue = SummaryBox(row);
            txtSumm10SavedIgst = SummaryBox(row);
            txtSumm10SavedCgst = SummaryBox(row);
            txtSumm10SavedSgst = SummaryBox(row);
            txtSumm10SavedCess = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm10DownloadTaxableValue = SummaryBox(row);
            txtSumm10DownloadIgst = SummaryBox(row);
            txtSumm10DownloadCgst = SummaryBox(row);
            txtSumm10DownloadSgst = SummaryBox(row);
            txtSumm10DownloadCess = SummaryBox(row);

            row = Add(summaryPanel, new WrapPanel());
            txtSumm14SavedTaxableValue = SummaryBox(row);
            txtSumm14SavedTaxPaid = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm14DownloadTaxableValue = SummaryBox(row);
            txtSumm14DownloadTaxPaid = SummaryBox(row);

            // Table 15 rows have seven boxes: four refund figures followed by three demand
            // figures.
            row = Add(summaryPanel, new WrapPanel());
            txtSumm15SavedRfdClaimed = SummaryBox(row);
            txtSumm15SavedRfdSactioned = SummaryBox(row);
            txtSumm15SavedRfdRejected = SummaryBox(row);
            txtSumm15SavedRfdPending = SummaryBox(row);
            txtSumm15SavedDmdOfTax = SummaryBox(row);
            txtSumm15SavedDmdPaid = SummaryBox(row);
            txtSumm15SavedDmdPending = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm15DownloadRfdClaimed = SummaryBox(row);
            txtSumm15DownloadRfdSactioned = SummaryBox(row);
            txtSumm15DownloadRfdRejected = SummaryBox(row);
            txtSumm15DownloadRfdPending = SummaryBox(row);
            txtSumm15DownloadDmdOfTax = SummaryBox(row);
            txtSumm15DownloadDmdPaid = SummaryBox(row);
            txtSumm15DownloadDmdPending = SummaryBox(row);

            row = Add(summaryPanel, new WrapPanel());
            txtSumm16SavedTaxableValue = SummaryBox(row);
            txtSumm16SavedIgst = SummaryBox(row);
            txtSumm16SavedCgst = SummaryBox(row);
            txtSumm16SavedSgst = SummaryBox(row);
            txtSumm16SavedCess = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm16DownloadTaxableValue = SummaryBox(row);
            txtSumm16DownloadIgst = SummaryBox(row);
            txtSumm16DownloadCgst = SummaryBox(row);
            txtSumm16DownloadSgst = SummaryBox(row);
            txtSumm16DownloadCess = SummaryBox(row);

            // Table 17 and 18 rows start with a record-count box, making six boxes per row.
            row = Add(summaryPanel, new WrapPanel());
            txtSumm17SavedNoOfRecords = SummaryBox(row);
            txtSumm17SavedTaxableValue = SummaryBox(row);
            txtSumm17SavedIgst = SummaryBox(row);
            txtSumm17SavedCgst = SummaryBox(row);
            txtSumm17SavedSgst = SummaryBox(row);
            txtSumm17SavedCess = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm17DownloadNoOfRecords = SummaryBox(row);
            txtSumm17DownloadTaxableValue = SummaryBox(row);
            txtSumm17DownloadIgst = SummaryBox(row);
            txtSumm17DownloadCgst = SummaryBox(row);
            txtSumm17DownloadSgst = SummaryBox(row);
            txtSumm17DownloadCess = SummaryBox(row);

            row = Add(summaryPanel, new WrapPanel());
            txtSumm18SavedNoOfRecords = SummaryBox(row);
            txtSumm18SavedTaxableValue = SummaryBox(row);
            txtSumm18SavedIgst = SummaryBox(row);
            txtSumm18SavedCgst = SummaryBox(row);
            txtSumm18SavedSgst = SummaryBox(row);
            txtSumm18SavedCess = SummaryBox(row);
            row = Add(summaryPanel, new WrapPanel());
            txtSumm18DownloadNoOfRecords = SummaryBox(row);
            txtSumm18DownloadTaxableValue = SummaryBox(row);
            txtSumm18DownloadIgst = SummaryBox(row);
            txtSumm18DownloadCgst = SummaryBox(row);
            txtSumm18DownloadSgst = SummaryBox(row);
            txtSumm18DownloadCess = SummaryBox(row);
        }

        /// <summary>
        /// Adds the Return Status tab as the second tab.
        /// </summary>
        private void BuildReturnStatusTab()
        {
            var statusPanel = new DockPanel();
            MainTab.Items.Add(new TabItemExt { Header = "Return Status", Content = statusPanel });

            btnCheckReturnStatus = new ButtonAdv { Label = "Check Return Status" };
            btnCheckReturnStatus.Click += btnCheckReturnStatus_Click;
            // The button is docked to the top. The grid is added last, so DockPanel's default
            // LastChildFill gives it all remaining space.
            DockPanel.SetDock(btnCheckReturnStatus, Dock.Top);
            statusPanel.Children.Add(btnCheckReturnStatus);

            sfReturnStatus = new SfDataGrid();
            // Uses the same Schedule_RowValidated handler as the 8A, payment and offset grids.
            sfReturnStatus.RowValidated += Schedule_RowValidated;
            statusPanel.Children.Add(sfReturnStatus);
        }

        /// <summary>
        /// Basic Details tab: three text boxes and a combo box stacked vertically in this order.
        /// </summary>
        private void BuildBasicDetailsTab()
        {
            var detailsPanel = new StackPanel();
            MainTab.Items.Add(new TabItemExt { Header = "Basic Details", Content = detailsPanel });

            txtGSTIN = Add(detailsPanel, new TextBox());
            txtLegalName = Add(detailsPanel, new TextBox());
            txtTradeName = Add(detailsPanel, new TextBox());
            cboNil = Add(detailsPanel, new ComboBox());
        }

        /// <summary>
        /// Writes into BrdTable7, which AddTableTab assigns. If this ran before Table 7's
        /// AddTableTab, BrdTable7 would be null and setting Child would throw a
        /// NullReferenceException.
        /// </summary>
        private void BuildTable7Content()
        {
            var table7Panel = new StackPanel();
            // The Border holds a single child, so all Table 7 rows go into one StackPanel wrapped
            // in a ScrollViewer.
            BrdTable7.Child = new ScrollViewer { Content = table7Panel };

            var row = Add(table7Panel, new WrapPanel());
            txtTable7Rule37Cgst = Table7Box(row);
            txtTable7Rule37Sgst = Table7Box(row);
            txtTable7Rule37Igst = Table7Box(row);
            txtTable7Rule37Cess = Table7Box(row);

            row = Add(table7Panel, new WrapPanel());
            txtTable7Rule39Cgst = Table7Box(row);
            txtTable7Rule39Sgst = Table7Box(row);
            txtTable7Rule39Igst = Table7Box(row);
            txtTable7Rule39Cess = Table7Box(row);

            row = Add(table7Panel, new WrapPanel());
            txtTable7Rule42Cgst = Table7Box(row);
            txtTable7Rule42Sgst = Table7Box(row);
            txtTable7Rule42Igst = Table7Box(row);
            txtTable7Rule42Cess = Table7Box(row);

            row = Add(table7Panel, new WrapPanel());
            txtTable7Rule43Cgst = Table7Box(row);
            txtTable7Rule43Sgst = Table7Box(row);
            txtTable7Rule43Igst = Table7Box(row);
            txtTable7Rule43Cess = Table7Box(row);

            row = Add(table7Panel, new WrapPanel());
            txtTable7Sec17Cgst = Table7Box(row);
            txtTable7Sec17Sgst = Table7Box(row);
            txtTable7Sec17Igst = Table7Box(row);
            txtTable7Sec17Cess = Table7Box(row);

            row = Add(table7Panel, new WrapPanel());
            // The Tran credit rows create only two boxes each, Cgst then Sgst.
            txtTable7ReversalTran1CreditCgst = Table7Box(row);
            txtTable7ReversalTran1CreditSgst = Table7Box(row);

            row = Add(table7Panel, new WrapPanel());
            txtTable7ReversalTran2CreditCgst = Table7Box(row);
            txtTable7ReversalTran2CreditSgst = Table7Box(row);

            // Gets the same paste, key-down and cell-activation handlers that WireEditableGrid
            // attaches, plus add-new-row initiation and a Table 7 end-edit handler.
            sfTable7Other = Add(table7Panel, new SfDataGrid());
            sfTable7Other.AddNewRowInitiating += AddNewRowInChildGrid;
            sfTable7Other.CurrentCellActivated += AddRowOnKeyDown;
            sfTable7Other.CurrentCellEndEdit += CurrentCellEndEditTable7Event;
            sfTable7Other.GridPasteContent += SfGrid_GridPasteContent;
            // AddHandler without handledEventsToo means GridKeyDownEvent runs only for key presses
            // that no inner element has already marked handled.
            sfTable7Other.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));

            // The Total row is followed by the Net row. Their boxes keep the Cgst, Sgst, Igst,
            // Cess order of the input rows.
            row = Add(table7Panel, new WrapPanel());
            txtTable7TotalItcReversedCgst = Add(row, new CurrencyTextBox());
            txtTable7TotalItcReversedSgst = Add(row, new CurrencyTextBox());
            txtTable7TotalItcReversedIgst = Add(row, new CurrencyTextBox());
            txtTable7TotalItcReversedCess = Add(row, new CurrencyTextBox());

            row = Add(table7Panel, new WrapPanel());
            txtTable7NetItcAvailableCgst = Add(row, new CurrencyTextBox());
            txtTable7NetItcAvailableSgst = Add(row, new CurrencyTextBox());
            txtTable7NetItcAvailableIgst = Add(row, new CurrencyTextBox());
            txtTable7NetItcAvailableCess = Add(row, new CurrencyTextBox());
        }

        /// <summary>
        /// Adds Table 8A Details right after the Table 8 tab, because InitializeComponent calls it
        /// immediately after Table 8's AddTableTab.
        /// </summary>
        private void BuildTable8ADetailsTab()
        {
            TabTable8ADetails = new TabItemExt { Header = "Table 8A Details" };
            var detailsPanel = new DockPanel();
            TabTable8ADetails.Content = detailsPanel;
            MainTab.Items.Add(TabTable8ADetails);

            var buttons = new WrapPanel();
            // Buttons are docked to the top. detailTabs is added last, so it fills the rest of the
            // DockPanel.
            DockPanel.SetDock(buttons, Dock.Top);
            detailsPanel.Children.Add(buttons);

            btnGetTable8ADetails = Add(buttons, new ButtonAdv { Label = "Get 8A Details" });
            btnGetTable8ADetails.Click += btnGetTable8ADetails_Click;
            btnGetNameFromGSTINForAllSchedule = Add(buttons, new ButtonAdv { Label = "Get Names From GSTIN" });
            btnGetNameFromGSTINForAllSchedule.Click += btnGetNameFromGSTINForAllSchedule_Click;
            btnExport8ADetailsToExcel = Add(buttons, new ButtonAdv { Label = "Export To Excel" });
            btnExport8ADetailsToExcel.Click += btnExport8ADetailsToExcel_Click;

            var detailTabs = new TabControlExt();
            detailsPanel.Children.Add(detailTabs);

            // These four grids get only Schedule_RowValidated. They are not passed to
            // WireEditableGrid, so they lack the paste, key-down and add-row handling of the
            // editable grids.
            TabTable8AB2bDetails = new TabItemExt { Header = "B2B" };
            sfb2b = new SfDataGrid();
            sfb2b.RowValidated += Schedule_RowValidated;
            TabTable8AB2bDetails.Content = sfb2b;
            detailTabs.Items.Add(TabTable8AB2bDetails);

            TabTable8AB2baDetails = new TabItemExt { Header = "B2BA" };
            sfb2ba = new SfDataGrid();
            sfb2ba.RowValidated += Schedule_RowValidated;
            TabTable8AB2baDetails.Content = sfb2ba;
            detailTabs.Items.Add(TabTable8AB2baDetails);

            TabTable8ACdnDetails = new TabItemExt { Header = "CDN" };
            sfCdn = new SfDataGrid();
            sfCdn.RowValidated += Schedule_RowValidated;
            TabTable8ACdnDetails.Content = sfCdn;
            detailTabs.Items.Add(TabTable8ACdnDetails);

            TabTable8ACdnaDetails = new TabItemExt { Header = "CDNA" };
            sfCdna = new SfDataGrid();
            sfCdna.RowValidated += Schedule_RowValidated;
            TabTable8ACdnaDetails.Content = sfCdna;
            detailTabs.Items.Add(TabTable8ACdnaDetails);
        }

        /// <summary>
        /// Writes into BrdTable16, so it must run after Table 16's AddTableTab. Unlike Table 7, the
        /// panel is set as the Border's child directly, without a ScrollViewer.
        /// </summary>
        private void BuildTable16Content()
        {
            var table16Panel = new StackPanel();
            BrdTable16.Child = table16Panel;

            var row = Add(table16Panel, new WrapPanel());
            // The composition row holds only a taxable value box.
            txtTable16CompositionSupplyTaxableValue = Add(row, new CurrencyTextBox());

            row = Add(table16Panel, new WrapPanel());
            // Deemed supply and goods-sent rows hold five boxes in the order taxable value, Cgst,
            // Sgst, Igst, Cess.
            txtTable16DeemedSupplyTaxableValue = Add(row, new CurrencyTextBox());
            txtTable16DeemedSupplyCgst = Add(row, new CurrencyTextBox());
            txtTable16DeemedSupplySgst = Add(row, new CurrencyTextBox());
            txtTable16DeemedSupplyIgst = Add(row, new CurrencyTextBox());
            txtTable16DeemedSupplyCess = Add(row, new CurrencyTextBox());

            row = Add(table16Panel, new WrapPanel());
            txtTable16GoodsSentNotReturnedTaxableValue = Add(row, new CurrencyTextBox());
            txtTable16GoodsSentNotReturnedCgst = Add(row, new CurrencyTextBox());
            txtTable16GoodsSentNotReturnedSgst = Add(row, new CurrencyTextBox());
            txtTable16GoodsSentNotReturnedIgst = Add(row, new CurrencyTextBox());
            txtTable16GoodsSentNotReturnedCess = Add(row, new CurrencyTextBox());
        }

        /// <summary>
        /// Builds the Table 17 tab by hand. It has a row of six action buttons above an HSN grid
        /// that fills the rest of the DockPanel.
        /// </summary>
        private void BuildTable17Tab()
        {
            TabTable17 = new TabItemExt { Header = "Table 17" };
            Tab17 = new DockPanel();
            TabTable17.Content = Tab17;
            MainTab.Items.Add(TabTable17);

            var buttons = new WrapPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            Tab17.Children.Add(buttons);

            btnFillFromGSTR1 = Add(buttons, new ButtonAdv { Label = "Fill From GSTR1" });
            btnFillFromGSTR1.Click += btnFillFromGSTR1_Click;
            btnDownloadTemplate17 = Add(buttons, new ButtonAdv { Label = "Download Template" });
            btnDownloadTemplate17.Click += btnDownloadTemplate17_Click;
            btnImportHsnExcelTable17 = Add(buttons, new ButtonAdv { Label = "Import Excel" });
            btnImportHsnExcelTable17.Click += btnImportHsnExcelTable17_Click;
            btnImportHsnCsvTable17 = Add(buttons, new ButtonAdv { Label = "Import CSV" });
            btnImportHsnCsvTable17.Click += btnImportHsnCsvTable17_Click;
            btnValidateTable17 = Add(buttons, new ButtonAdv { Label = "Validate" });
            btnValidateTable17.Click += btnValidateTable17_Click;
            btnMergeTable17 = Add(buttons, new ButtonAdv { Label = "Merge" });
            btnMergeTable17.Click += btnMergeTable17_Click;

            sfb2binv = new SfDataGrid();
            // The grid has its own row-validation and end-edit handlers. New-row, paste, key-down
            // and cell-activation handling is shared with the other editable grids.
            sfb2binv.RowValidated += Table17_RowValidated;
            sfb2binv.AddNewRowInitiating += AddNewRowInChildGrid;
            WireEditableGrid(sfb2binv);
            sfb2binv.CurrentCellEndEdit += CurrentCellEndEditTable17HsnOutSupplySummaryEvent;
            Tab17.Children.Add(sfb2binv);
        }

        /// <summary>
        /// Same layout as Table 17 but without Fill From GSTR1, so it has five buttons and a grid
        /// with Table 18 handlers.
        /// </summary>
        private void BuildTable18Tab()
        {
            TabTable18 = new TabItemExt { Header = "Table 18" };
            Tab18 = new DockPanel();
            TabTable18.Content = Tab18;
            MainTab.Items.Add(TabTable18);

            var buttons = new WrapPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            Tab18.Children.Add(buttons);

            btnDownloadTemplate18 = Add(buttons, new ButtonAdv { Label = "Download Template" });
            btnDownloadTemplate18.Click += btnDownloadTemplate18_Click;
            btnImportHsnExcelTable18 = Add(buttons, new ButtonAdv { Label = "Import Excel" });
            btnImportHsnExcelTable18.Click += btnImportHsnExcelTable18_Click;
            btnImportHsnCsvTable18 = Add(buttons, new ButtonAdv { Label = "Import CSV" });
            btnImportHsnCsvTable18.Click += btnImportHsnCsvTable18_Click;
            btnValidateTable18 = Add(buttons, new ButtonAdv { Label = "Validate" });
            btnValidateTable18.Click += btnValidateTable18_Click;
            btnMergeTable18 = Add(buttons, new ButtonAdv { Label = "Merge" });
            btnMergeTable18.Click += btnMergeTable18_Click;

            sfb2biv = new SfDataGrid();
            // Only the row validation and end-edit handlers are specific to Table 18. The
            // remaining wiring is the same shared set as Table 17.
            sfb2biv.RowValidated += Table18_RowValidated;
            sfb2biv.AddNewRowInitiating += AddNewRowInChildGrid;
            WireEditableGrid(sfb2biv);
            sfb2biv.CurrentCellEndEdit += CurrentCellEndEditTable18HsnInSupplySummaryEvent;
            Tab18.Children.Add(sfb2biv);
        }

        /// <summary>
        /// Payment Of Tax tab: Get Balance and Auto Set Off buttons above the tax payable grid. Get
        /// Balance is kept only in a local.
        /// </summary>
        private void BuildPaymentOfTaxTab()
        {
            TabPaymentOfTax = new TabItemExt { Header = "Payment Of Tax" };
            var paymentPanel = new DockPanel();
            TabPaymentOfTax.Content = paymentPanel;
            MainTab.Items.Add(TabPaymentOfTax);

            var buttons = new WrapPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            paymentPanel.Children.Add(buttons);

            var btnGetBalance = Add(buttons, new Button { Content = "Get Balance" });
            btnGetBalance.Click += btnGetBalance_Click;
            btnAutoSetOffWithAPI = Add(buttons, new Button { Content = "Auto Set Off" });
            btnAutoSetOffWithAPI.Click += btnAutoSetOffWithAPI_Click;

            sfTaxPayable = new SfDataGrid();
            sfTaxPayable.RowValidated += Schedule_RowValidated;
            // The payable grid is editable through WireEditableGrid and validated with the shared
            // Schedule_RowValidated.
            WireEditableGrid(sfTaxPayable);
            paymentPanel.Children.Add(sfTaxPayable);
        }

        /// <summary>
        /// The Offset Summary tab's only content is its grid, which is editable and uses the shared
        /// row validation.
        /// </summary>
        private void BuildOffsetSummaryTab()
        {
            TabOffsetSummary = new TabItemExt { Header = "Offset Summary" };
            sfOffsetSummary = new SfDataGrid();
            sfOffsetSummary.RowValidated += Schedule_RowValidated;
            WireEditableGrid(sfOffsetSummary);
            TabOffsetSummary.Content = sfOffsetSummary;
            MainTab.Items.Add(TabOffsetSummary);
        }

        /// <summary>
        /// Validation tab: the schema error list and the software error grid are each wrapped in a
        /// DockPanel and stacked vertically.
        /// </summary>
        private void BuildValidationTab()
        {
            TabValidation = new TabItemExt { Header = "Validation" };
            var validationPanel = new StackPanel();
            TabValidation.Content = validationPanel;
            MainTab.Items.Add(TabValidation);

            docSchemaValidationError = Add(validationPanel, new DockPanel());
            ErrorList = new ListBox();
            docSchemaValidationError.Children.Add(ErrorList);

            docSoftwareValidationError = Add(validationPanel, new DockPanel());
            sfError = new SfDataGrid();
            docSoftwareValidationError.Children.Add(sfError);
        }

        /// <summary>
        /// Creates one table tab and returns its parts through out parameters, which callers bind
        /// directly to fields. The action-flag ComboBox is docked to the top, and the Border is
        /// added last so it fills the rest. The Border is left empty for the caller to fill, as
        /// BuildTable7Content and BuildTable16Content do.
        /// </summary>
        private void AddTableTab(string header, out TabItemExt tab, out DockPanel dock, out Border border, out ComboBox actionFlag)
        {
            tab = new TabItemExt { Header = header };
            dock = new DockPanel();
            actionFlag = new ComboBox();
            DockPanel.SetDock(actionFlag, Dock.Top);
            dock.Children.Add(actionFlag);
            border = new Border();
            dock.Children.Add(border);
            tab.Content = dock;
            MainTab.Items.Add(tab);
        }

        /// <summary>
        /// Appends a CurrencyTextBox to the panel and hooks its TextChanged to
        /// CalculateTotalForTable7, so every Table 7 input box triggers that handler when its text
        /// changes.
        /// </summary>
        private CurrencyTextBox Table7Box(Panel panel)
        {
            var box = Add(panel, new CurrencyTextBox());
            box.TextChanged += CalculateTotalForTable7;
            return box;
        }

        /// <summary>
        /// Attaches the shared paste, key-down and cell-activation handlers. The key handler is
        /// added without handledEventsToo, so it runs only for key presses not already marked
        /// handled.
        /// </summary>
        private void WireEditableGrid(SfDataGrid grid)
        {
            grid.GridPasteContent += SfGrid_GridPasteContent;
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            grid.CurrentCellActivated += AddRowOnKeyDown;
        }

        /// <summary>
        /// Appends a menu item with the given header and Click handler, so the order of calls sets
        /// the menu order.
        /// </summary>
        private static void AddMenuItem(ContextMenu menu, string header, RoutedEventHandler handler)
        {
            var item = new MenuItem { Header = header };
            item.Click += handler;
            menu.Items.Add(item);
        }

        /// <summary>
        /// Appends a plain TextBox with MinWidth 100; every summary figure box is made this way.
        /// </summary>
        private static TextBox SummaryBox(Panel panel)
        {
            return Add(panel, new TextBox { MinWidth = 100 });
        }

        /// <summary>
        /// Appends the element to the panel and returns the same instance. The generic type keeps
        /// the concrete control type, so callers can assign to a typed field without a cast.
        /// </summary>
        private static T Add<T>(Panel panel, T element) where T : UIElement
        {
            panel.Children.Add(element);
            return element;
        }

        /// <summary>
        /// In file mode, reads a reference ID from refID.txt in a user-chosen folder and saves it.
        /// Otherwise it requests an EVC OTP, shows it in txtEVCOTP and saves the current reference
        /// ID through ReferenceID.
        /// </summary>
        private void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from either branch, including the dialog, file read or save, is caught
            // below and shown in txtStatus instead of propagating.
            try
            {
                // The file branch never calls GetEVCOTP; it only loads and saves a reference ID.
                if (FUPGSTR9.Filing == FilingItem.file)
                {
                    // ProcessInfo is set before the checks, so an early return below leaves it at
                    // ProcessInProgress.
                    ProcessInfo = ProcessInProgress;
                    if (!CheckInternetAvailable())
                    {
                        // Without internet the user sees a warning and nothing is read or saved.
                        MessageBox.Show(InternetMsg, Zeta.Cloud.ProductCommon.Constants.EvviTo, MessageBoxButton.OK, MessageBoxImage.Warning); return;
                    }

                    // With no RETSTIN the handler returns silently, since that value is part of
                    // the saved file name.
                    if (string.IsNullOrEmpty(FUPGSTR9.RETSTIN))
                        return;

                    string filePath = string.Empty;
                    // A WinForms FolderBrowserDialog is used from this WPF control to let the user
                    // pick the folder that holds the reference file.
                    System.Windows.Forms.FolderBrowserDialog FBD = new System.Windows.Forms.FolderBrowserDialog();
                    FBD.Description = "Select a folder to Read Ref ID"; System.Windows.Forms.DialogResult result = FBD.ShowDialog();
                    // filePath is set only when the dialog returns OK with a non-blank path.
                    if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(FBD.SelectedPath))
                    {
                        filePath = FBD.SelectedPath;
                    }

                    // The fixed file name refID.txt is appended to the chosen folder.
                    filePath = filePath + "\\refID.txt";
                    if (File.Exists(filePath))
                    {
                        // Keeps only the text before the first space: for file content "ABC123
                        // xyz", RefereceID becomes "ABC123". If the file is missing, RefereceID is
                        // not assigned here and keeps whatever value it already had.
                        RefereceID = File.ReadAllText(filePath).Split(' ')[0];
                    }

                    // An empty or null RefereceID stops the save and asks the user to generate a
                    // reference ID first.
                    if (!string.IsNullOrEmpty(RefereceID))
                    {
                        Compliance.DataExchange excelReport = new Compliance.DataExchange();
                        string filename = string.Empty;

                        // The name joins a fixed prefix, the return year and the RETSTIN: with
                        // RTNYR "Y" and RETSTIN "S" it is "GSTR9Y_REF_FIL_S", the same form
                        // ReferenceID builds in file mode.
                        filename = "GSTR9" + FUPGSTR9.RTNYR + "_REF_FIL_" + FUPGSTR9.RETSTIN;

                        // This branch passes FUPGSTR9.OrgId and FUPGSTR9.BranchId, whereas
                        // ReferenceID passes CommonHelper.CompanyId and CommonHelper.BranchId.
                        excelReport.SaveOTP(RefereceID, FUPGSTR9.OrgId, FUPGSTR9.BranchId, filename, "BTOC", "GSTR09");
                    }
                    else
                    {
                        MessageBox.Show("Please generate Reference ID first");
                    }
                }
                else
                {
                    // Outside file mode, the API parameters are built with RetType.GSTR9C from
                    // FUPGSTR9, and the returned value is written straight into the OTP box.
                    txtEVCOTP.Text = API.GSTR1.OriginalGSTR1.GenerateUDIN.GetEVCOTP(string.Empty, string.Empty, CommonAPIMethods.GetGSTR9APICallingParameter(RetType.GSTR9C, FUPGSTR9));

                    // Progress messages bracket the save. The "Saved" message is reached only if
                    // GetEVCOTP and ReferenceID both finish without throwing.
                    workingmsg("Working on Reference ID - GSTR9");
                    ReferenceID();
                    workingmsg("Saved..!!", -1);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; the status text is the sole report of a
                // failure.
                txtStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Saves RefereceID with SaveOTP when it is non-empty and does nothing otherwise. The file
        /// name depends on FUPGSTR9.Filing.
        /// </summary>
        public void ReferenceID()
        {
            if (!string.IsNullOrEmpty(RefereceID))
            {

                Compliance.DataExchange excelReport = new Compliance.DataExchange();
                string filename = string.Empty;

                // The file-mode name ends with the RETSTIN, matching the one built in
                // btnGetEVCOTP_Click.
                if (FUPGSTR9.Filing == FilingItem.file)
                {
                    filename = "GSTR9" + FUPGSTR9.RTNYR + "_REF_FIL_" + FUPGSTR9.RETSTIN;
                }
                else
                {
                    // Outside file mode no RETSTIN is appended: with RTNYR "Y" the name is
                    // "GSTR9Y_REF_".
                    filename = "GSTR9" + FUPGSTR9.RTNYR + "_REF_";
                }
                // Company and branch come from CommonHelper here, not from FUPGSTR9, and the last
                // two arguments are the same fixed strings the click handler passes.
                excelReport.SaveOTP(RefereceID, CommonHelper.CompanyId, CommonHelper.BranchId, filename, "BTOC", "GSTR09");
            }
        }
    }
}
