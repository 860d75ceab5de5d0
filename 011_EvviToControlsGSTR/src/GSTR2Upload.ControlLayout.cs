/*
 * Builds the GSTR2 upload screen entirely in code and wires every control to the class's event
 * handlers. InitializeComponent creates a top bar of period selectors and action buttons, and a
 * tab control with one SfDataGrid per schedule. It also creates three overlay views for
 * reconciliation, invoice matching and credit/debit note matching. Controls bind by relative path
 * to the inherited DataContext, so values such as FY, Month or DataSource.B2BInvs come from
 * whatever object is set there. The helper methods give every grid, tab, checklist and amount box
 * of one kind the same handlers. InitializeComponent therefore has to run before any field or
 * handler touches a control.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Data.Entity;
using System.IO.Compression;
using System.Media;
using System.Runtime.Serialization.Json;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Binding = System.Windows.Data.Binding;
using System.Windows.Forms;
using System.Windows.Input;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// These controls are built in code by InitializeComponent, so each one is null until that
        /// method has run.
        /// </summary>
        internal System.Windows.Controls.Grid GSTR2LayoutRoot;
        /// <summary>
        /// Holds the main DockPanel. It is the only view not collapsed at start, and the other
        /// three views share its grid cell.
        /// </summary>
        internal System.Windows.Controls.ContentControl GSTR2Main;
        internal System.Windows.Controls.DockPanel docTopPanel;
        internal System.Windows.Controls.ComboBox cboYear;
        internal System.Windows.Controls.ComboBox cboMonth;
        internal ComboBoxAdv cboViewMode;
        /// <summary>
        /// Wraps only mskFromDate, so hiding this panel hides the date box.
        /// </summary>
        internal System.Windows.Controls.DockPanel docFromDate;
        internal Syncfusion.Windows.Shared.MaskedTextBox mskFromDate;
        internal ButtonAdv btnImportJSonFile;
        internal System.Windows.Controls.Button btnAdvanceReconciliation;
        internal System.Windows.Controls.Button btnGetNameFromGSTIN;
        internal DropDownButtonAdv btnAutoFillGSTR2;
        internal ButtonAdv btnReconcileData;
        internal System.Windows.Controls.Button btnViewFormsAsPerRule;
        internal TabControlExt MainTab;
        internal TabItemExt tabInstruction;
        internal TabItemExt tabSummary;
        internal System.Windows.Controls.Button btnRefreshSummary;
        /// <summary>
        /// QueryCoveredRange is its one extra handler, used to merge cells in the summary.
        /// </summary>
        internal SfDataGrid sfSummary;
        internal TabItemExt tabReturnStatus;
        /// <summary>
        /// The "Download Data From Token" button takes this grid's SelectedItem as its DataContext,
        /// so its click handler reads the chosen token row from the sender.
        /// </summary>
        internal SfDataGrid sfTokenDetail;
        internal ButtonAdv btnCheckReturnStatus;
        internal SfDataGrid sfReturnStatus;
        internal TabItemExt tabB2B;
        internal SfDataGrid sfb2binv;
        internal TabItemExt tabB2BA;
        internal SfDataGrid sfb2bainv;
        internal TabItemExt tabB2BUR;
        internal SfDataGrid sfb2burinv;
        internal TabItemExt tabIMPG;
        internal SfDataGrid sfimpg;
        /// <summary>
        /// Shows the same "IMPG" header as tabIMPG but binds DataSource.Impg rather than
        /// DataSource.importGoods. Like sfimpgsez, its grid has no end-edit handler.
        /// </summary>
        internal TabItemExt tabIMPGNew;
        internal SfDataGrid sfimpgnew;
        internal TabItemExt tabIMPGSez;
        internal SfDataGrid sfimpgsez;
        internal TabItemExt tabIMPS;
        internal SfDataGrid sfimps;
        internal TabItemExt tabCDN;
        internal SfDataGrid sfcdn;
        internal TabItemExt tabCDNA;
        internal SfDataGrid sfcdna;
        internal TabItemExt tabCDNUR;
        internal SfDataGrid sfcdnur;
        internal TabItemExt tabNil;
        internal SfDataGrid sfnil;
        internal TabItemExt tabAdvTaxPaid;
        internal SfDataGrid sftxi;
        internal TabItemExt tabAdvAdjust;
        internal SfDataGrid sftaxpaid;
        internal TabItemExt tabITCRevrsl;
        /// <summary>
        /// Every ITC Reversal control binds into DataSource.ItcReversal[0], so this tab edits only
        /// the first element of that list.
        /// </summary>
        internal System.Windows.Controls.ComboBox cboActionFlag;
        /// <summary>
        /// The rule numbers in these field names differ from the members they bind; txtRule22*
        /// binds Rule372*, txtRule71* binds Rule421m* and txtRule81* binds Rule431h*. Go by the
        /// binding paths in InitializeComponent.
        /// </summary>
        internal CurrencyTextBox txtRule22IGSTAMT;
        internal CurrencyTextBox txtRule22CGSTAMT;
        internal CurrencyTextBox txtRule22SGSTAMT;
        internal CurrencyTextBox txtRule22CESSAMT;
        internal CurrencyTextBox txtRule71IGSTAMT;
        internal CurrencyTextBox txtRule71CGSTAMT;
        internal CurrencyTextBox txtRule71SGSTAMT;
        internal CurrencyTextBox txtRule71CESSAMT;
        internal CurrencyTextBox txtRule81IGSTAMT;
        internal CurrencyTextBox txtRule81CGSTAMT;
        internal CurrencyTextBox txtRule81SGSTAMT;
        internal CurrencyTextBox txtRule81CESSAMT;
        internal CurrencyTextBox txtRule72IGSTAMT;
        internal CurrencyTextBox txtRule72CGSTAMT;
        /// <summary>
        /// Binds Rule422aSGSTAmt; txtRule72bISGSTAMT likewise binds Rule422bSGSTAmt.
        /// </summary>
        internal CurrencyTextBox txtRule72ISGSTAMT;
        internal CurrencyTextBox txtRule72CESSAMT;
        internal CurrencyTextBox txtRule72bIGSTAMT;
        internal CurrencyTextBox txtRule72bCGSTAMT;
        internal CurrencyTextBox txtRule72bISGSTAMT;
        internal CurrencyTextBox txtRule72bCESSAMT;
        internal CurrencyTextBox txtITCRevIGSTAMT;
        internal CurrencyTextBox txtITCRevCGSTAMT;
        internal CurrencyTextBox txtITCRevSGSTAMT;
        internal CurrencyTextBox txtITCRevCESSAMT;
        internal CurrencyTextBox txtOtherLiaIGSTAMT;
        internal CurrencyTextBox txtOtherLiaCGSTAMT;
        internal CurrencyTextBox txtOtherLiaSGSTAMT;
        internal CurrencyTextBox txtOtherLiaCESSAMT;
        internal TabItemExt tabHSN;
        internal SfDataGrid sfhsn;
        internal TabItemExt tabGSTNSummary;
        /// <summary>
        /// Lists GStr2ReturnDataSource.Gstr2Summaries. The section and nil grids below read only
        /// element [0] of that list, whatever row is selected here.
        /// </summary>
        internal SfDataGrid sfDownloadedSummary;
        internal SfDataGrid sfDownloadedSecSummary;
        /// <summary>
        /// Bound to the SelectedItem of sfDownloadedSecSummary, so it shows the counterparties of
        /// whichever section row is selected.
        /// </summary>
        internal SfDataGrid sfDownloadedCPSummary;
        internal SfDataGrid sfNilSecSummary;
        internal TabItemExt tabValidation;
        /// <summary>
        /// No ItemsSource is bound when it is created, so entries are added to it directly.
        /// </summary>
        internal System.Windows.Controls.ListBox ErrorList;
        internal TabItemExt tabISD;
        internal SfDataGrid sfIsd;
        internal TabItemExt tabECOM;
        internal SfDataGrid sfecominv;
        internal TabItemExt tabECOMA;
        internal SfDataGrid sfecomainv;
        /// <summary>
        /// Its tab is not kept in a field, and the grid gets none of the schedule-grid handlers.
        /// </summary>
        internal SfDataGrid sfDownloadLog;
        /// <summary>
        /// Starts collapsed. Its Close button plays SlideRightAnimation on GSTR2Main and
        /// DisappearAnimation on this panel, looking both storyboards up in Resources only when
        /// clicked.
        /// </summary>
        internal System.Windows.Controls.StackPanel spReconcilation;
        internal System.Windows.Controls.Button CloseReconcilationView;
        internal System.Windows.Controls.TextBlock MsgStatusBar;
        /// <summary>
        /// Starts collapsed and holds the invoice toolbar, B2BPager and lvB2B, in that docking
        /// order.
        /// </summary>
        internal System.Windows.Controls.ContentControl InvoiceView;
        internal ComboBoxAdv cboPRInvType;
        internal ComboBoxAdv cboInvType;
        internal ComboBoxAdv cboB2BAction;
        /// <summary>
        /// Rows come from RecB2BInvAP.b2bReconsile. Each row carries an ITC eligibility combo whose
        /// SelectionChanged goes to cboB2BItcElgType_SelectionChanged.
        /// </summary>
        internal System.Windows.Controls.ListView lvB2B;
        /// <summary>
        /// Only raises PrevClick and NextClick; the paging itself is done by those handlers.
        /// </summary>
        internal PagerControl B2BPager;
        internal System.Windows.Controls.TextBox txtSearchInv;
        internal System.Windows.Controls.Button btnSearchInv;
        internal System.Windows.Controls.ContentControl CdnView;
        internal ComboBoxAdv cboCDNActionFlag;
        /// <summary>
        /// Built like lvB2B but bound to RecCdnInvAP.cdnReconsile, with note columns and
        /// cboCDNItcElgType_SelectionChanged on the ITC combo.
        /// </summary>
        internal System.Windows.Controls.ListView lvCDN;
        internal PagerControl CDNPager;
        internal System.Windows.Controls.TextBox txtSearchNoteNo;
        internal System.Windows.Controls.Button btnSearchNoteNo;

        /// <summary>
        /// Builds the whole screen in code. In each DockPanel the docked children are added before
        /// the child meant to fill the remaining space. With the default LastChildFill, MainTab,
        /// lvB2B and lvCDN take the leftover area only because they are added last. docTopPanel
        /// turns LastChildFill off so its last button is not stretched. The four views added to
        /// GSTR2LayoutRoot share one grid cell, and only GSTR2Main starts visible, so switching
        /// views means changing Visibility. One context menu instance is shared by every schedule
        /// grid, so its handlers must work out which grid they act on.
        /// </summary>
        public void InitializeComponent()
        {
            Loaded += ApiUCBase_Loaded;

            var recordMenu = new System.Windows.Controls.ContextMenu();
            AddMenuItem(recordMenu, "Get Name From GSTIN", GetNameFromGSTINForSelectedRow);
            AddMenuItem(recordMenu, "Delete", OnDeleteClick);
            AddMenuItem(recordMenu, "Delete All Rows", OnDeleteAllRowsClick);
            AddMenuItem(recordMenu, "Preview Sheet", OnPreviewSheetClick);
            AddMenuItem(recordMenu, "Export To PDF", OnExportToPDFClick);
            AddMenuItem(recordMenu, "Export To Excel", OnExportToExcelClick);
            AddMenuItem(recordMenu, "Mark Record Uploaded", OnMarkRecordUploadedClick);
            AddMenuItem(recordMenu, "Unmark Record Uploaded", OnUnmarkRecordUploadedClick);

            // Period selection and actions
            docTopPanel = new System.Windows.Controls.DockPanel { LastChildFill = false };
            System.Windows.Controls.DockPanel.SetDock(docTopPanel, System.Windows.Controls.Dock.Top);

            cboYear = new System.Windows.Controls.ComboBox { Width = 90, ItemsSource = SharedLists.YearList };
            cboYear.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "FY");
            cboYear.SelectionChanged += FYSelectionChanged;
            docTopPanel.Children.Add(cboYear);

            cboMonth = new System.Windows.Controls.ComboBox { Width = 110, ItemsSource = SharedLists.MonthList, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboMonth.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "Month");
            cboMonth.SelectionChanged += MonthSelectionChanged;
            docTopPanel.Children.Add(cboMonth);

            cboViewMode = new ComboBoxAdv { Width = 120, ItemsSource = GstrLists.ViewModeGSTR2List };
            cboViewMode.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "ViewMode");
            cboViewMode.SelectionChanged += ViewModeSelectionChanged;
            docTopPanel.Children.Add(cboViewMode);

            docFromDate = new System.Windows.Controls.DockPanel();
            mskFromDate = new Syncfusion.Windows.Shared.MaskedTextBox { Width = 90 };
            docFromDate.Children.Add(mskFromDate);
            docTopPanel.Children.Add(docFromDate);

            var btnLoad = new ButtonAdv { Label = "Load" };
            btnLoad.Click += btnLoad_Click;
            docTopPanel.Children.Add(btnLoad);

            var btnSave = new ButtonAdv { Label = "Save" };
            btnSave.Click += btnSave_Click;
            docTopPanel.Children.Add(btnSave);

            var btnGenerateGSTR2JSon = new DropDownButtonAdv { Label = "Generate JSON" };
            btnGenerateGSTR2JSon.DropDownClosed += btnGenerateGSTR2JSon_DropDownClosed;
            var jsonOptions = new CheckListBox();
            var jsonOption = new CheckListBoxItem { Content = "Select All" };
            jsonOption.Selected += CheckListBoxItem_Selected;
            jsonOption.Unselected += CheckListBoxItem_Unselected;
            jsonOptions.Items.Add(jsonOption);
            AddSchedules(jsonOptions, "B2B", "B2BA", "CDN", "CDNA", "IMPG", "IMPGSEZ", "ISD", "ECOM", "ECOMA");
            btnGenerateGSTR2JSon.Content = jsonOptions;
            docTopPanel.Children.Add(btnGenerateGSTR2JSon);

            // Each handler reads the checked schedule names from the list in its Content
            var btnUploadGSTR2 = new DropDownButtonAdv { Label = "Upload", Content = CreateScheduleList("B2B", "B2BA", "CDN", "CDNA") };
            btnUploadGSTR2.DropDownClosed += btnUploadGSTR2_DropDownClosed;
            docTopPanel.Children.Add(btnUploadGSTR2);
            var btnDownloadData = new DropDownButtonAdv { Label = "Download Data", Content = CreateScheduleList("B2B", "B2BA", "B2BUR", "IMPG", "IMPS", "CDN", "CDNUR", "Nil Supplies", "Advance Tax Paid", "Advance Adjusted", "HSN Summary", "ITC Reversal", "ECOM", "ECOMA") };
            btnDownloadData.DropDownClosed += DownloadData_DropDownClosed;
            docTopPanel.Children.Add(btnDownloadData);
            var btnMarkAsUploaded = new DropDownButtonAdv { Label = "Mark As Uploaded", Content = CreateScheduleList("B2B", "B2BA", "B2BUR", "IMPG", "IMPGSEZ", "IMPS", "CDN", "CDNA", "CDNUR", "Nil_Supplies", "Advance Tax Paid", "Advance Adjusted", "HSN Summary", "ITC Reversal", "ECOM", "ECOMA") };
            btnMarkAsUploaded.DropDownClosed += btnMarkAsUploaded_DropDownClosed;
            docTopPanel.Children.Add(btnMarkAsUploaded);
            var btnUnmarkAsUploaded = new DropDownButtonAdv { Label = "Unmark As Uploaded", Content = CreateScheduleList("B2B", "B2BA", "B2BUR", "IMPG", "IMPGSEZ", "IMPS", "CDN", "CDNA", "CDNUR", "Nil_Supplies", "Advance Tax Paid") };
            btnUnmarkAsUploaded.DropDownClosed += btnUnmarkAsUploaded_DropDownClosed;
            docTopPanel.Children.Add(btnUnmarkAsUploaded);

            btnImportJSonFile = new ButtonAdv { Label = "Import JSON" };
            btnImportJSonFile.Click += btnImportJson_Click;
            docTopPanel.Children.Add(btnImportJSonFile);

            btnAdvanceReconciliation = new System.Windows.Controls.Button { Content = "Advance Reconciliation" };
            btnAdvanceReconciliation.Click += btnAdvanceReconciliation_Click;
            docTopPanel.Children.Add(btnAdvanceReconciliation);

            btnGetNameFromGSTIN = new System.Windows.Controls.Button { Content = "Get Name From GSTIN" };
            btnGetNameFromGSTIN.Click += btnGetNameFromGSTIN_Click;
            docTopPanel.Children.Add(btnGetNameFromGSTIN);

            btnAutoFillGSTR2 = new DropDownButtonAdv { Label = "Auto Fill" };
            btnAutoFillGSTR2.DropDownClosed += btnAutoFillGSTR2_DropDownClosed;
            docTopPanel.Children.Add(btnAutoFillGSTR2);

            btnReconcileData = new ButtonAdv { Label = "Reconcile Data" };
            btnReconcileData.Click += btnReconcileData_Click;
            docTopPanel.Children.Add(btnReconcileData);

            var btnAcceptReconciliation = new ButtonAdv { Label = "Accept Reconciliation" };
            btnAcceptReconciliation.Click += btnAcceptReconcilation_Click;
            docTopPanel.Children.Add(btnAcceptReconciliation);

            var btnReconcilationView = new ButtonAdv { Label = "Reconciliation View" };
            btnReconcilationView.Click += (s, e) => LoadData();
            docTopPanel.Children.Add(btnReconcilationView);

            var btnDownloadSummary = new ButtonAdv { Label = "Get GSTR2 File Summary" };
            btnDownloadSummary.Click += btnDownloadData_Click;
            docTopPanel.Children.Add(btnDownloadSummary);

            var btnSubmitGSTR2 = new ButtonAdv { Label = "Submit" };
            btnSubmitGSTR2.Click += btnSubmitGSTR2_Click;
            docTopPanel.Children.Add(btnSubmitGSTR2);

            // Filing sends SignID and the EVC OTP the portal sends to the signatory
            var txtSignID = new System.Windows.Controls.TextBox { Width = 110 };
            txtSignID.SetBinding(System.Windows.Controls.TextBox.TextProperty, "SignID");
            docTopPanel.Children.Add(txtSignID);
            var btnGetEVCOTP = new ButtonAdv { Label = "Get EVC OTP" };
            btnGetEVCOTP.Click += btnGetEVCOTP_Click;
            docTopPanel.Children.Add(btnGetEVCOTP);
            var txtEVCOTP = new System.Windows.Controls.TextBox { Width = 80, MaxLength = 6 };
            txtEVCOTP.SetBinding(System.Windows.Controls.TextBox.TextProperty, new Binding("EVCOTP") { UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
            docTopPanel.Children.Add(txtEVCOTP);
            var btnFileGSTR2 = new ButtonAdv { Label = "File GSTR2" };
            btnFileGSTR2.Click += btnFileGSTR2_Click;
            docTopPanel.Children.Add(btnFileGSTR2);

            btnViewFormsAsPerRule = new System.Windows.Controls.Button { Content = "Help" };
            btnViewFormsAsPerRule.Click += btnHowToGenerateGstr2AJsonFromTally_Click;
            docTopPanel.Children.Add(btnViewFormsAsPerRule);

            // Schedule tabs
            MainTab = new TabControlExt();
            MainTab.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, "selectedTabIndex");
            MainTab.SelectionChanged += MainTab_SelectionChanged;

            tabInstruction = AddTab("Instructions", null);

            var summaryPanel = new System.Windows.Controls.DockPanel();
            btnRefreshSummary = new System.Windows.Controls.Button { Content = "Refresh" };
            btnRefreshSummary.Click += btnRefreshSummary_Click;
            System.Windows.Controls.DockPanel.SetDock(btnRefreshSummary, System.Windows.Controls.Dock.Top);
            summaryPanel.Children.Add(btnRefreshSummary);
            sfSummary = new SfDataGrid();
            sfSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "Summary");
            sfSummary.QueryCoveredRange += sfSummary_QueryCoveredRange;
            summaryPanel.Children.Add(sfSummary);
            tabSummary = AddTab("Summary", summaryPanel);

            var returnStatusPanel = new System.Windows.Controls.StackPanel();
            sfTokenDetail = CreateStatusGrid("DataSourceTokenDetails");
            returnStatusPanel.Children.Add(sfTokenDetail);
            var btnDownloadFromToken = new System.Windows.Controls.Button { Content = "Download Data From Token" };
            btnDownloadFromToken.SetBinding(System.Windows.FrameworkElement.DataContextProperty, new Binding("SelectedItem") { Source = sfTokenDetail });
            btnDownloadFromToken.Click += DownloadDataFromToten;
            returnStatusPanel.Children.Add(btnDownloadFromToken);
            btnCheckReturnStatus = new ButtonAdv { Label = "Check Return Status" };
            btnCheckReturnStatus.Click += btnCheckReturnStatus_Click;
            returnStatusPanel.Children.Add(btnCheckReturnStatus);
            sfReturnStatus = CreateStatusGrid("DataSourceReturnStatus");
            returnStatusPanel.Children.Add(sfReturnStatus);
            tabReturnStatus = AddTab("Return Status", returnStatusPanel);

            sfb2binv = CreateScheduleGrid(recordMenu, CurrentCellEndEditB2BEvent, "DataSource.B2BInvs");
            tabB2B = AddTab("B2B", sfb2binv);
            sfb2bainv = CreateScheduleGrid(recordMenu, CurrentCellEndEditB2BAEvent, "DataSource.B2BAInvs");
            tabB2BA = AddTab("B2BA", sfb2bainv);
            sfb2burinv = CreateScheduleGrid(recordMenu, CurrentCellEndEditB2BUREvent, "DataSource.B2burs");
            tabB2BUR = AddTab("B2BUR", sfb2burinv);
            sfimpg = CreateScheduleGrid(recordMenu, CurrentCellEndEditImpgEvent, "DataSource.importGoods");
            tabIMPG = AddTab("IMPG", sfimpg);
            sfimpgnew = CreateScheduleGrid(recordMenu, null, "DataSource.Impg");
            tabIMPGNew = AddTab("IMPG", sfimpgnew);
            sfimpgsez = CreateScheduleGrid(recordMenu, null, "DataSource.ImpgSez");
            tabIMPGSez = AddTab("IMPG SEZ", sfimpgsez);
            sfimps = CreateScheduleGrid(recordMenu, CurrentCellEndEditImpsEvent, "DataSource.ImportServices");
            tabIMPS = AddTab("IMPS", sfimps);
            sfcdn = CreateScheduleGrid(recordMenu, CurrentCellEndEditCDNEvent, "DataSource.CreditDebits");
            tabCDN = AddTab("CDN", sfcdn);
            sfcdna = CreateScheduleGrid(recordMenu, CurrentCellEndEditCDNAEvent, "DataSource.CreditDebitsAmendment");
            tabCDNA = AddTab("CDNA", sfcdna);
            sfcdnur = CreateScheduleGrid(recordMenu, CurrentCellEndEditCDNUREvent, "DataSource.CreditDebitsUnregister");
            tabCDNUR = AddTab("CDNUR", sfcdnur);
            sfnil = CreateScheduleGrid(recordMenu, CurrentCellEndEditNilEvent, "DataSource.nilData");
            tabNil = AddTab("Nil Rated", sfnil);
            sftxi = CreateScheduleGrid(recordMenu, CurrentCellEndEditAdvTaxPaidEvent, "DataSource.AdvTaxPaidForReverseCharge");
            tabAdvTaxPaid = AddTab("Advance Tax Paid", sftxi);
            sftaxpaid = CreateScheduleGrid(recordMenu, CurrentCellEndEditAdvTaxAdjustedEvent, "DataSource.AdvanceAdjustedForReverseCharge");
            tabAdvAdjust = AddTab("Advance Adjusted", sftaxpaid);

            var itcPanel = new System.Windows.Controls.StackPanel();
            cboActionFlag = new System.Windows.Controls.ComboBox { Width = 120, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, ItemsSource = GSTR2List.B2BActionFlag, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboActionFlag.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "DataSource.ItcReversal[0].ActionFlag");
            itcPanel.Children.Add(cboActionFlag);
            var itcAmounts = new System.Windows.Controls.Primitives.UniformGrid { Columns = 4 };
            txtRule22IGSTAMT = AddAmountBox(itcAmounts, "Rule372IGSTAmt");
            txtRule22CGSTAMT = AddAmountBox(itcAmounts, "Rule372CGSTAmt");
            txtRule22SGSTAMT = AddAmountBox(itcAmounts, "Rule372SGSTAmt");
            txtRule22CESSAMT = AddAmountBox(itcAmounts, "Rule372InvCessAmt");
            txtRule71IGSTAMT = AddAmountBox(itcAmounts, "Rule421mIGSTAmt");
            txtRule71CGSTAMT = AddAmountBox(itcAmounts, "Rule421mCGSTAmt");
            txtRule71SGSTAMT = AddAmountBox(itcAmounts, "Rule421mSGSTAmt");
            txtRule71CESSAMT = AddAmountBox(itcAmounts, "Rule421mInvCessAmt");
            txtRule81IGSTAMT = AddAmountBox(itcAmounts, "Rule431hIGSTAmt");
            txtRule81CGSTAMT = AddAmountBox(itcAmounts, "Rule431hCGSTAmt");
            txtRule81SGSTAMT = AddAmountBox(itcAmounts, "Rule431hSGSTAmt");
            txtRule81CESSAMT = AddAmountBox(itcAmounts, "Rule431hInvCessAmt");
            txtRule72IGSTAMT = AddAmountBox(itcAmounts, "Rule422aIGSTAmt");
            txtRule72CGSTAMT = AddAmountBox(itcAmounts, "Rule422aCGSTAmt");
            txtRule72ISGSTAMT = AddAmountBox(itcAmounts, "Rule422aSGSTAmt");
            txtRule72CESSAMT = AddAmountBox(itcAmounts, "Rule422aInvCessAmt");
            txtRule72bIGSTAMT = AddAmountBox(itcAmounts, "Rule422bIGSTAmt");
            txtRule72bCGSTAMT = AddAmountBox(itcAmounts, "Rule422bCGSTAmt");
            txtRule72bISGSTAMT = AddAmountBox(itcAmounts, "Rule422bSGSTAmt");
            txtRule72bCESSAMT = AddAmountBox(itcAmounts, "Rule422bInvCessAmt");
            txtITCRevIGSTAMT = AddAmountBox(itcAmounts, "RevItcIGSTAmt");
            txtITCRevCGSTAMT = AddAmountBox(itcAmounts, "RevItcCGSTAmt");
            txtITCRevSGSTAMT = AddAmountBox(itcAmounts, "RevItcSGSTAmt");
            txtITCRevCESSAMT = AddAmountBox(itcAmounts, "RevItcInvCessAmt");
            txtOtherLiaIGSTAMT = AddAmountBox(itcAmounts, "OtherIGSTAmt");
            txtOtherLiaCGSTAMT = AddAmountBox(itcAmounts, "OtherCGSTAmt");
            txtOtherLiaSGSTAMT = AddAmountBox(itcAmounts, "OtherSGSTAmt");
            txtOtherLiaCESSAMT = AddAmountBox(itcAmounts, "OtherInvCessAmt");
            itcPanel.Children.Add(itcAmounts);
            tabITCRevrsl = AddTab("ITC Reversal", itcPanel);

            sfhsn = CreateScheduleGrid(recordMenu, CurrentCellEndEditHSNSummaryEvent, "DataSource.HsnSummary");
            tabHSN = AddTab("HSN Summary", sfhsn);

            var gstnSummaryPanel = new System.Windows.Controls.StackPanel();
            sfDownloadedSummary = CreateSummaryGrid(gstnSummaryPanel, new Binding("GStr2ReturnDataSource.Gstr2Summaries"));
            sfDownloadedSecSummary = CreateSummaryGrid(gstnSummaryPanel, new Binding("GStr2ReturnDataSource.Gstr2Summaries[0].SectionSummaries"));
            sfDownloadedCPSummary = CreateSummaryGrid(gstnSummaryPanel, new Binding("SelectedItem.CounterPartySummaries") { Source = sfDownloadedSecSummary });
            sfNilSecSummary = CreateSummaryGrid(gstnSummaryPanel, new Binding("GStr2ReturnDataSource.Gstr2Summaries[0].NilSectionSummaries"));
            tabGSTNSummary = AddTab("GSTN Summary", gstnSummaryPanel);

            ErrorList = new System.Windows.Controls.ListBox();
            tabValidation = AddTab("Validation", ErrorList);

            sfIsd = CreateScheduleGrid(recordMenu, CurrentCellEndEditISDSummaryEvent, "DataSource.IsdDetail");
            tabISD = AddTab("ISD", sfIsd);
            sfecominv = CreateScheduleGrid(recordMenu, CurrentCellEndEditECOMEvent, "DataSource.EcomInvs");
            tabECOM = AddTab("ECOM", sfecominv);
            sfecomainv = CreateScheduleGrid(recordMenu, CurrentCellEndEditECOMAEvent, "DataSource.EcomaInvs");
            tabECOMA = AddTab("ECOMA", sfecomainv);

            sfDownloadLog = new SfDataGrid();
            sfDownloadLog.SetBinding(SfDataGrid.ItemsSourceProperty, "DsAPICallingLog");
            AddTab("Download Log", sfDownloadLog);

            MsgStatusBar = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.DockPanel.SetDock(MsgStatusBar, System.Windows.Controls.Dock.Bottom);

            var mainPanel = new System.Windows.Controls.DockPanel();
            mainPanel.Children.Add(docTopPanel);
            mainPanel.Children.Add(MsgStatusBar);
            var prgBar = new ProgressControl();
            prgBar.SetBinding(DataContextProperty, "ProgressPanel");
            System.Windows.Controls.DockPanel.SetDock(prgBar, System.Windows.Controls.Dock.Bottom);
            mainPanel.Children.Add(prgBar);
            mainPanel.Children.Add(MainTab);
            GSTR2Main = new System.Windows.Controls.ContentControl { Content = mainPanel };

            // Reconciliation view
            spReconcilation = new System.Windows.Controls.StackPanel { Visibility = System.Windows.Visibility.Collapsed };
            CloseReconcilationView = new System.Windows.Controls.Button { Content = "Close", HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            CloseReconcilationView.Click += (s, e) =>
            {
                (Resources["SlideRightAnimation"] as System.Windows.Media.Animation.Storyboard).Begin(GSTR2Main);
                (Resources["DisappearAnimation"] as System.Windows.Media.Animation.Storyboard).Begin(spReconcilation);
            };
            spReconcilation.Children.Add(CloseReconcilationView);

            // Invoice view
            var invoiceToolbar = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            System.Windows.Controls.DockPanel.SetDock(invoiceToolbar, System.Windows.Controls.Dock.Top);
            cboPRInvType = new ComboBoxAdv { Width = 120, ItemsSource = GSTR2List.B2BInvoiceType, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboPRInvType.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "RecB2BInvPR.InvoiceType");
            invoiceToolbar.Children.Add(cboPRInvType);
            var btnDeleteB2B = new System.Windows.Controls.Button { Content = "Delete" };
            btnDeleteB2B.Click += DeleteB2BRecordInPurchaseRegister;
            invoiceToolbar.Children.Add(btnDeleteB2B);
            cboInvType = new ComboBoxAdv { Width = 120, ItemsSource = GSTR2List.B2BInvoiceType, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboInvType.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "RecB2BInvAP.InvoiceType");
            invoiceToolbar.Children.Add(cboInvType);
            cboB2BAction = new ComboBoxAdv { Width = 120, ItemsSource = GSTR2List.RenconciliationActionFlag, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboB2BAction.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "RecB2BInvAP.ActionFlag");
            invoiceToolbar.Children.Add(cboB2BAction);
            txtSearchInv = new System.Windows.Controls.TextBox { Width = 150 };
            txtSearchInv.TextChanged += txtSearchInv_TextChanged;
            invoiceToolbar.Children.Add(txtSearchInv);
            btnSearchInv = new System.Windows.Controls.Button { Content = "Search" };
            btnSearchInv.Click += btnSearchInv_Click;
            invoiceToolbar.Children.Add(btnSearchInv);

            B2BPager = new PagerControl();
            B2BPager.PrevClick += B2BPager_PrevClick;
            B2BPager.NextClick += B2BPager_NextClick;
            System.Windows.Controls.DockPanel.SetDock(B2BPager, System.Windows.Controls.Dock.Bottom);

            // A reconcile row's columns: the given members, the ITC eligibility combo (its handler
            // takes the ComboBoxAdv and its DataContext row), then the ITC available amounts it sets.
            System.Windows.Controls.GridView ReconcileView(SelectionChangedEventHandler itcChanged, params string[] members)
            {
                var view = new System.Windows.Controls.GridView();
                var cboItcElgType = new FrameworkElementFactory(typeof(ComboBoxAdv));
                cboItcElgType.SetValue(System.Windows.Controls.ItemsControl.ItemsSourceProperty, GSTR2List.ITCEligibilityType);
                cboItcElgType.SetValue(System.Windows.Controls.ItemsControl.DisplayMemberPathProperty, "Name");
                cboItcElgType.SetValue(System.Windows.Controls.Primitives.Selector.SelectedValuePathProperty, "Code");
                cboItcElgType.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, new Binding("ITCEligibilityType"));
                cboItcElgType.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, itcChanged);
                foreach (var member in members)
                    view.Columns.Add(new System.Windows.Controls.GridViewColumn { Header = member, DisplayMemberBinding = new Binding(member) });
                view.Columns.Add(new System.Windows.Controls.GridViewColumn { Header = "ITCEligibilityType", CellTemplate = new DataTemplate { VisualTree = cboItcElgType } });
                foreach (var member in new[] { "TotalITCAvailableIGST", "TotalITCAvailableCGST", "TotalITCAvailableSGST", "TotalITCAvailableCess" })
                    view.Columns.Add(new System.Windows.Controls.GridViewColumn { Header = member, DisplayMemberBinding = new Binding(member) });
                return view;
            }

            lvB2B = new System.Windows.Controls.ListView { View = ReconcileView(cboB2BItcElgType_SelectionChanged, "InvoiceDate", "InvoiceValue", "POS", "ReverseCharge", "Rate", "TaxableValue", "IGSTAmt", "CGSTAmt", "SGSTAmt", "InvCessAmt") };
            lvB2B.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, "RecB2BInvAP.b2bReconsile");

            var invoicePanel = new System.Windows.Controls.DockPanel();
            invoicePanel.Children.Add(invoiceToolbar);
            invoicePanel.Children.Add(B2BPager);
            invoicePanel.Children.Add(lvB2B);
            InvoiceView = new System.Windows.Controls.ContentControl { Content = invoicePanel, Visibility = System.Windows.Visibility.Collapsed };

            // Credit/debit note view
            var cdnToolbar = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            System.Windows.Controls.DockPanel.SetDock(cdnToolbar, System.Windows.Controls.Dock.Top);
            var btnDeleteCDN = new System.Windows.Controls.Button { Content = "Delete" };
            btnDeleteCDN.Click += DeleteCDNRecordInPurchaseRegister;
            cdnToolbar.Children.Add(btnDeleteCDN);
            cboCDNActionFlag = new ComboBoxAdv { Width = 120, ItemsSource = GSTR2List.RenconciliationActionFlag, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboCDNActionFlag.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "RecCdnInvAP.ActionFlag");
            cdnToolbar.Children.Add(cboCDNActionFlag);
            txtSearchNoteNo = new System.Windows.Controls.TextBox { Width = 150 };
            txtSearchNoteNo.TextChanged += txtSearchNoteNo_TextChanged;
            cdnToolbar.Children.Add(txtSearchNoteNo);
            btnSearchNoteNo = new System.Windows.Controls.Button { Content = "Search" };
            btnSearchNoteNo.Click += btnSearchNoteNo_Click;
            cdnToolbar.Children.Add(btnSearchNoteNo);

            CDNPager = new PagerControl();
            CDNPager.PrevClick += CDNPager_PrevClick;
            CDNPager.NextClick += CDNPager_NextClick;
            System.Windows.Controls.DockPanel.SetDock(CDNPager, System.Windows.Controls.Dock.Bottom);

            lvCDN = new System.Windows.Controls.ListView { View = ReconcileView(cboCDNItcElgType_SelectionChanged, "NoteDate", "NoteValue", "Reason", "PreGSTRegime", "InvoiceNum", "InvoiceDate", "Rate", "TaxableValue", "IGSTAmt", "CGSTAmt", "SGSTAmt", "InvCessAmt") };
            lvCDN.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, "RecCdnInvAP.cdnReconsile");

            var cdnPanel = new System.Windows.Controls.DockPanel();
            cdnPanel.Children.Add(cdnToolbar);
            cdnPanel.Children.Add(CDNPager);
            cdnPanel.Children.Add(lvCDN);
            CdnView = new System.Windows.Controls.ContentControl { Content = cdnPanel, Visibility = System.Windows.Visibility.Collapsed };

            GSTR2LayoutRoot = new System.Windows.Controls.Grid();
            GSTR2LayoutRoot.Children.Add(GSTR2Main);
            GSTR2LayoutRoot.Children.Add(spReconcilation);
            GSTR2LayoutRoot.Children.Add(InvoiceView);
            GSTR2LayoutRoot.Children.Add(CdnView);
            Content = GSTR2LayoutRoot;
            AddAnimationResources();
        }

        /// <summary>
        /// The menu shows items in the order this method is called, so the order of the calls sets
        /// the menu order.
        /// </summary>
        private static void AddMenuItem(System.Windows.Controls.ContextMenu menu, string header, RoutedEventHandler click)
        {
            var item = new System.Windows.Controls.MenuItem { Header = header };
            item.Click += click;
            menu.Items.Add(item);
        }

        /// <summary>
        /// "Select All" first (its handlers tick or untick the rest), then one item per schedule
        /// name, spelled as the drop-down's handler tests it.
        /// </summary>
        private CheckListBox CreateScheduleList(params string[] schedules)
        {
            // Each call builds a new CheckListBox, so every drop-down keeps its own ticks. The
            // Generate JSON list has the same shape but is built inline.
            var list = new CheckListBox();
            var selectAll = new CheckListBoxItem { Content = "Select All" };
            selectAll.Selected += CheckListBoxItem_Selected;
            selectAll.Unselected += CheckListBoxItem_Unselected;
            list.Items.Add(selectAll);
            AddSchedules(list, schedules);
            return list;
        }

        /// <summary>
        /// Items are added exactly as passed, with no check for duplicates. "Nil Supplies" in the
        /// download list and "Nil_Supplies" in the mark and unmark lists therefore stay different
        /// strings.
        /// </summary>
        private static void AddSchedules(CheckListBox list, params string[] schedules)
        {
            foreach (var schedule in schedules)
                list.Items.Add(new CheckListBoxItem { Content = schedule });
        }

        /// <summary>
        /// Tabs appear in the order this method is called. Content may be null, as it is for the
        /// Instructions tab.
        /// </summary>
        private TabItemExt AddTab(string header, object content)
        {
            // MainTab must exist before the first call. Its SelectedIndex is bound to
            // selectedTabIndex, so a tab's index is its call position: Instructions 0, Summary 1,
            // Return Status 2, B2B 3. Inserting a call shifts every later index.
            var tab = new TabItemExt { Header = header, Content = content };
            MainTab.Items.Add(tab);
            return tab;
        }

        /// <summary>
        /// Status grids get row validation and begin-edit handling only. They have no paste
        /// handler, no context menu and no add-row behaviour.
        /// </summary>
        private SfDataGrid CreateStatusGrid(string itemsSourcePath)
        {
            // The path is resolved against the DataContext this grid inherits from the user
            // control.
            var grid = new SfDataGrid();
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, itemsSourcePath);
            grid.RowValidated += Schedule_RowValidated;
            grid.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
            return grid;
        }

        /// <summary>
        /// Each grid is appended to host as it is created, so the order of the calls sets the order
        /// in which the grids stack.
        /// </summary>
        private SfDataGrid CreateSummaryGrid(System.Windows.Controls.Panel host, Binding itemsSource)
        {
            // Takes a Binding rather than a path so a caller can set Source, as the counterparty
            // grid does with sfDownloadedSecSummary.
            var grid = new SfDataGrid();
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, itemsSource);
            grid.RowValidated += Schedule_RowValidated;
            host.Children.Add(grid);
            return grid;
        }

        /// <summary>
        /// All record grids share these handlers, which tell grids apart by the sender. A null
        /// endEdit leaves the grid with no end-edit handler, as for the two IMPG grids created with
        /// null. KeyDown is registered with AddHandler on the grid, so key presses in its cells
        /// reach GridKeyDownEvent as the event bubbles up.
        /// </summary>
        private SfDataGrid CreateScheduleGrid(System.Windows.Controls.ContextMenu recordMenu, EventHandler<CurrentCellEndEditEventArgs> endEdit, string itemsSourcePath)
        {
            // Every schedule grid receives the same menu instance passed in by
            // InitializeComponent.
            var grid = new SfDataGrid { RecordContextMenu = recordMenu };
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, itemsSourcePath);
            grid.RowValidated += Schedule_RowValidated;
            grid.GridPasteContent += SfGrid_GridPasteContent;
            grid.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
            if (endEdit != null)
            {
                grid.CurrentCellEndEdit += endEdit;
            }
            // This AddHandler overload does not set handledEventsToo, so a key press that a cell
            // editor marks handled never reaches GridKeyDownEvent.
            grid.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(GridKeyDownEvent));
            // This runs on CurrentCellActivated, not on a key event, despite the handler's name.
            grid.CurrentCellActivated += AddRowOnKeyDown;
            // Raised whenever the binding supplies a different collection, for example after the
            // DataSource object is replaced.
            grid.ItemsSourceChanged += Grid_ItemsSourceChanged;
            return grid;
        }

        /// <summary>
        /// The host is a four-column UniformGrid, so each call fills the next cell. Every four
        /// calls form one row in the order IGST, CGST, SGST, CESS. With 28 boxes that makes 7 rows,
        /// and inserting or reordering a single call shifts every later amount into the wrong
        /// column.
        /// </summary>
        private static CurrencyTextBox AddAmountBox(System.Windows.Controls.Panel host, string itcReversalMember)
        {
            var box = new CurrencyTextBox();
            // The member name is joined into a path string, so a misspelled member is not caught
            // at compile time; the binding simply fails and the box stays empty.
            box.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.ItcReversal[0]." + itcReversalMember);
            host.Children.Add(box);
            return box;
        }
    }
}
