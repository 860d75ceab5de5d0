/*
 * Creates the GSTR-3B screen's whole control tree. InitializeComponent makes a seven-row root grid
 * and calls BuildTopPanel and BuildFilingPanels, which fill rows 0 to 4 with toolbars. It then
 * adds a tab control whose pages each come from their own builder. Every builder stores the
 * controls it makes in the fields declared above, binds them to paths on the inherited
 * DataContext, and attaches handlers that live elsewhere in the class. Small static factories give
 * buttons, text boxes and amount boxes the same width and margin, and AddRow and AddHeaderRow use
 * fixed widths so captions, headings and boxes line up. The builders depend on GSTR3BLayoutRoot
 * already existing, because toolbar rows are added to it directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        #region Layout Elements
        /// <summary>
        /// Each field in this region is assigned by InitializeComponent or by one of the builders
        /// it calls. Until InitializeComponent has run, all of them are null.
        /// </summary>
        internal Grid GSTR3BLayoutRoot;
        internal DockPanel docTopPanel;
        internal ComboBox cboYear;
        internal ComboBox cboMonth;
        internal ComboBoxAdv cboViewMode;
        internal ButtonAdv btnSave;
        internal ButtonAdv btnAutoFill;
        internal ButtonAdv btnAutoFill2A;
        internal ButtonAdv btnGenerateJson;
        internal ButtonAdv btnPrint;
        internal ButtonAdv btnImportJson;
        internal ButtonAdv btnUploadOnPortal;
        internal ComboBox cboSignType;
        internal ComboBox cboSignName;
        internal TextBox txtSignID;
        internal ButtonAdv btnGetEVCOTP;
        internal TextBox txtEVCOTP;
        internal TextBox txtAckNo;
        internal Button btnSendWhatsApp;
        internal CheckBox chkIsNil;
        internal ButtonAdv btnAutoFillFromGSTN;
        internal ButtonAdv btnPreviewSystemGenerated3B;
        internal ButtonAdv btnUpload;
        internal ButtonAdv btnDownLoad;
        internal ButtonAdv btnOffSet;
        internal ButtonAdv btnTaxLiabilityBreakup;
        internal ButtonAdv btnFinalData;
        internal ButtonAdv btnFileReturn;
        internal TabControlExt MainTab;
        internal Button btnRefreshSummary;
        internal SfDataGrid sfSummary;
        internal ButtonAdv btnCheckReturnStatus;
        internal SfDataGrid sfReturnStatus;
        internal DockPanel docOutInSupply;
        internal ButtonAdv btnViewAddedBackLiability;
        /// <summary>
        /// The Out, Zero, Nil, In and NonGstOut boxes are made by NewAmountBox. Each one binds the
        /// DataSource member whose name matches the path passed for it, such as
        /// DataSource.OutTaxableValue.
        /// </summary>
        internal CurrencyTextBox txtOutTaxableValue;
        internal CurrencyTextBox txtOutIGSTAmt;
        internal CurrencyTextBox txtOutCGSTAmt;
        internal CurrencyTextBox txtOutSGSTAmt;
        internal CurrencyTextBox txtOutInvCessAmt;
        internal CurrencyTextBox txtZeroTaxableValue;
        internal CurrencyTextBox txtZeroIGSTAmt;
        internal CurrencyTextBox txtZeroInvCessAmt;
        internal CurrencyTextBox txtNilTaxableValue;
        internal CurrencyTextBox txtInTaxableValue;
        internal CurrencyTextBox txtInIGSTAmt;
        internal CurrencyTextBox txtInCGSTAmt;
        internal CurrencyTextBox txtInSGSTAmt;
        internal CurrencyTextBox txtInInvCessAmt;
        internal CurrencyTextBox txtNonGstOutTaxableValue;
        internal DockPanel EcomSupply;
        internal CurrencyTextBox txtEcomSuppliesTaxableValue;
        internal CurrencyTextBox txtEcomSuppliesIgstAmt;
        internal CurrencyTextBox txtEcomSuppliesCgstAmt;
        internal CurrencyTextBox txtEcomSuppliesSgstAmt;
        internal CurrencyTextBox txtEcomSuppliesCessAmt;
        internal CurrencyTextBox txtEcomSuppliesMadeByRegPersonTaxableValue;
        internal SfDataGrid sfUnregDetail;
        internal DockPanel docEligibleITC;
        /// <summary>
        /// These labels are kept as fields. In the Eligible ITC tab each one is passed to AddRow
        /// with a null caption and takes the caption's place.
        /// </summary>
        internal TextBlock lbl4B1;
        internal TextBlock lbl4B2;
        internal TextBlock lbl4D;
        internal TextBlock lbl4D1;
        internal TextBlock lbl4D2;
        /// <summary>
        /// The Eligible ITC boxes from import of goods through 4(B)(2) each carry their own
        /// TextChanged handler, as well as a DataSource binding.
        /// </summary>
        internal CurrencyTextBox txtIMPGIGST;
        internal CurrencyTextBox txtIMPGCess;
        internal CurrencyTextBox txtIMPSIGST;
        internal CurrencyTextBox txtIMPSCess;
        internal CurrencyTextBox txtISRCIGST;
        internal CurrencyTextBox txtISRCCGST;
        internal CurrencyTextBox txtISRCSGST;
        internal CurrencyTextBox txtISRCCess;
        internal CurrencyTextBox txtISDIGST;
        internal CurrencyTextBox txtISDCGST;
        internal CurrencyTextBox txtISDSGST;
        internal CurrencyTextBox txtISDCCess;
        internal CurrencyTextBox txtOtherIGST;
        internal CurrencyTextBox txtOtherCGST;
        internal CurrencyTextBox txtOtherSGST;
        internal CurrencyTextBox txtOtherCess;
        internal CurrencyTextBox txtRuleIGST;
        internal CurrencyTextBox txtRuleCGST;
        internal CurrencyTextBox txtRuleSGST;
        internal CurrencyTextBox txtRuleCess;
        internal CurrencyTextBox txtRuleOthIGST;
        internal CurrencyTextBox txtRuleOthCGST;
        internal CurrencyTextBox txtRuleOthSGST;
        internal CurrencyTextBox txtRuleOthCess;
        /// <summary>
        /// The net ITC boxes are bound to DataSource Net members and have no handler.
        /// </summary>
        internal CurrencyTextBox txtNetIGST;
        internal CurrencyTextBox txtNetCGST;
        internal CurrencyTextBox txtNetSGST;
        internal CurrencyTextBox txtNetCess;
        internal Border NoteForRreclaimITC;
        internal Border ITCReversalDetails;
        internal Button btnAdvisoryOnReportingITCReversalOpeningBalance;
        internal Button btnGetItcReversalBalance;
        internal Border RCMDetails;
        internal Button btnAdvisoryOnRCMOpeningBalance;
        internal Button btnGetRCMBalance;
        internal DockPanel docNilOrExempt;
        internal ButtonAdv btnSystemComputedInterest;
        internal ButtonAdv btnReComputeInterest;
        internal Grid grdInterest;
        internal CurrencyTextBox txtIGSTInterestPaid;
        internal CurrencyTextBox txtCGSTInterestPaid;
        internal CurrencyTextBox txtSGSTInterestPaid;
        internal CurrencyTextBox txtCessInterestPaid;
        /// <summary>
        /// This is a TextBlock, not a TextBox. It only shows text, has no binding, and cannot be
        /// typed into.
        /// </summary>
        internal TextBlock txtSystemComputedInterestResponse;
        internal CheckBox chkRule86B;
        internal Button btnNotesRule86B;
        internal TextBlock txbSetOffOption;
        /// <summary>
        /// The set-off option radios and the ITC order radios have no binding. Their checked state
        /// exists only in the controls themselves.
        /// </summary>
        internal RadioButton radOptimise;
        internal RadioButton radCgstFirst;
        internal RadioButton radSgstFirst;
        internal RadioButton radEqualProportion;
        internal Button btnGetBalance;
        internal Button btnAutoSetOffWithAPI;
        internal RadioButton radITCOrderCgstFirst;
        internal RadioButton radITCOrderSgstFirst;
        /// <summary>
        /// In the Set-off tab, the ledger, available and provisional rows are unbound and carry
        /// TextChanged handlers. The ITC balance row is unbound and has no handler. The set-off,
        /// balance-after and utilised rows bind to EstimateTaxCalculation members.
        /// </summary>
        internal TextBox txtLedgerIGSTITC;
        internal TextBox txtLedgerCGSTITC;
        internal TextBox txtLedgerSGSTITC;
        internal TextBox txtLedgerCessITC;
        internal TextBox txtAvailITCIGSTBalance;
        internal TextBox txtAvailITCCGSTBalance;
        internal TextBox txtAvailITCSGSTBalance;
        internal TextBox txtAvailITCCessBalance;
        internal TextBox txtProvisionalIGSTITC;
        internal TextBox txtProvisionalCGSTITC;
        internal TextBox txtProvisionalSGSTITC;
        internal TextBox txtProvisionalCessITC;
        internal TextBox txtITCIGSTBalance;
        internal TextBox txtITCCGSTBalance;
        internal TextBox txtITCSGSTBalance;
        internal TextBox txtITCCessBalance;
        internal TextBox txtTotalItcIgstSetOff;
        internal TextBox txtTotalItcCgstSetOff;
        internal TextBox txtTotalItcSgstSetOff;
        internal TextBox txtTotalItcCessSetOff;
        internal TextBox txtTotalItcIgstBalanceAfterSetOff;
        internal TextBox txtTotalItcCgstBalanceAfterSetOff;
        internal TextBox txtTotalItcSgstBalanceAfterSetOff;
        internal TextBox txtTotalItcCessBalanceAfterSetOff;
        internal TextBox txtTotalItcIgstUtilizedInReturn;
        internal TextBox txtTotalItcCgstUtilizedInReturn;
        internal TextBox txtTotalItcSgstUtilizedInReturn;
        internal TextBox txtTotalItcCessUtilizedInReturn;
        internal Button btnBalanceAndAutoSetOffWithAPI;
        internal DockPanel docPaymentOfTax;
        /// <summary>
        /// All Payment Of Tax boxes are plain unbound TextBoxes. The cash and reverse-charge boxes
        /// carry per-box TextChanged handlers, and the Balance boxes carry none.
        /// </summary>
        internal TextBox txtTotalBalIGST;
        internal TextBox txtTotalBalCGST;
        internal TextBox txtTotalBalSGST;
        internal TextBox txtTotalBalCess;
        internal TextBox txtTotalBalInterest;
        internal TextBox txtTotalBalLateFees;
        internal TextBox txtTotalBalRevIGST;
        internal TextBox txtTotalBalRevCGST;
        internal TextBox txtTotalBalRevSGST;
        internal TextBox txtTotalBalRevCess;
        internal TextBox txtTotalBalRevInterest;
        internal TextBox txtTotalBalRevLateFees;
        internal TextBox txtTotalIGSTBalance;
        internal TextBox txtTotalCGSTBalance;
        internal TextBox txtTotalSGSTBalance;
        internal TextBox txtTotalCessBalance;
        internal TextBox txtTotalInterestBalance;
        internal TextBox txtTotalLateFeesBalance;
        /// <summary>
        /// The tab item is stored here and also returned to InitializeComponent, so it can be
        /// reached without searching MainTab.Items.
        /// </summary>
        internal TabItemExt taxTaxLiabilityBreakup;
        internal Button btnRefreshBreakupSummary;
        internal SfDataGrid sfBreakupSummary;
        internal TextBlock TaxLiabilityBreakupStatus;
        internal ButtonAdv btnDownloadCurrentData;
        internal ButtonAdv btnUploadPastLiabilityBreakup;
        internal SfDataGrid sfLiabilityBreakup;
        internal Button btnViewGstr3BChanges;
        internal Button btnPMT09UserManual;
        internal ListBox ErrorList;
        internal SfDataGrid sfDownloadLog;
        internal ButtonAdv btnGetAddedBackLiability;
        /// <summary>
        /// BuildRejectedTab assigns each rejected tab and its grid together, returning the grid
        /// through its out parameter.
        /// </summary>
        internal TabItemExt TabB2BARejected;
        internal SfDataGrid sfb2ba;
        internal TabItemExt TabCDNRRejected;
        internal SfDataGrid sfCdn;
        internal TabItemExt TabCDNRARejected;
        internal SfDataGrid sfCdna;
        internal TabItemExt TabEcomaRejected;
        internal SfDataGrid sfecoma;
        #endregion

        #region Layout
        /// <summary>
        /// Builds the whole screen in code. The context menu resource is added before any grid
        /// exists, so grids that look up "GridContextMenu" can find it. Rows 0 to 4 hold the
        /// toolbars, row 5 holds the tabs and row 6 the progress control.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += ApiUCBase_Loaded;
            Resources.Add("GridContextMenu", BuildGridContextMenu());

            GSTR3BLayoutRoot = new Grid();
            for (int i = 0; i < 7; i++) GSTR3BLayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            GSTR3BLayoutRoot.RowDefinitions[5].Height = new GridLength(1, GridUnitType.Star);
            Content = GSTR3BLayoutRoot;

            BuildTopPanel();
            BuildFilingPanels();

            MainTab = new TabControlExt();
            MainTab.SelectionChanged += MainTab_SelectionChanged;
            Grid.SetRow(MainTab, 5);
            GSTR3BLayoutRoot.Children.Add(MainTab);
            var prgBar = new ProgressControl();
            prgBar.SetBinding(DataContextProperty, "ProgressPanel");
            Grid.SetRow(prgBar, 6);
            GSTR3BLayoutRoot.Children.Add(prgBar);
            MainTab.Items.Add(BuildSummaryTab());
            MainTab.Items.Add(BuildReturnStatusTab());
            MainTab.Items.Add(BuildSuppliesTab());
            MainTab.Items.Add(BuildEligibleITCTab());
            MainTab.Items.Add(BuildNilOrExemptTab());
            MainTab.Items.Add(BuildInterestTab());
            MainTab.Items.Add(BuildSetOffTab());
            MainTab.Items.Add(BuildPaymentOfTaxTab());
            MainTab.Items.Add(BuildTaxLiabilityBreakupTab());
            MainTab.Items.Add(BuildLogTab());
            TabB2BARejected = BuildRejectedTab("B2BA Rejected", "DataSource.SupB2BARejectedInvs", out sfb2ba);
            MainTab.Items.Add(TabB2BARejected);
            TabCDNRRejected = BuildRejectedTab("CDNR Rejected", "DataSource.SupCDNRRejected", out sfCdn);
            MainTab.Items.Add(TabCDNRRejected);
            TabCDNRARejected = BuildRejectedTab("CDNRA Rejected", "DataSource.SupCDNRARejected", out sfCdna);
            MainTab.Items.Add(TabCDNRARejected);
            TabEcomaRejected = BuildRejectedTab("ECOMA Rejected", "DataSource.SupEcomaRejectedInvs", out sfecoma);
            MainTab.Items.Add(TabEcomaRejected);
        }

        /// <summary>
        /// Builds one ContextMenu instance, which InitializeComponent stores under the key
        /// "GridContextMenu". Every lookup of that key returns this same object, so the items and
        /// their Click handlers are shared, not copied for each grid.
        /// </summary>
        private ContextMenu BuildGridContextMenu()
        {
            var menu = new ContextMenu();
            // All grids that use this shared menu get the same five commands. The handlers must
            // work out which grid to act on.
            menu.Items.Add(NewMenuItem("Delete", OnDeleteClick));
            // Items appear in the menu in the order of these Add calls. NewMenuItem sets only the
            // Header and one Click handler on each.
            menu.Items.Add(NewMenuItem("Delete All Rows", OnDeleteAllRowsClick));
            menu.Items.Add(NewMenuItem("Preview Sheet", OnPreviewSheetClick));
            menu.Items.Add(NewMenuItem("Export To PDF", OnExportToPDFClick));
            menu.Items.Add(NewMenuItem("Export To Excel", OnExportToExcelClick));
            return menu;
        }

        /// <summary>
        /// Builds the row 0 strip: year, month and view-mode selectors followed by the main action
        /// buttons. It adds the strip straight to GSTR3BLayoutRoot, so it must run after that grid
        /// is created.
        /// </summary>
        private void BuildTopPanel()
        {
            // With LastChildFill off, the last button keeps its natural width instead of
            // stretching across the remaining space.
            docTopPanel = new DockPanel { LastChildFill = false };
            // cboYear has no SelectedValuePath, so its SelectedValue is the list item itself. That
            // item is what FY receives. SelectedValue binds two-way by default, so a user's pick
            // is written back to FY.
            cboYear = new ComboBox { Width = 100, Margin = new Thickness(2), ItemsSource = SharedLists.YearList };
            cboYear.SetBinding(Selector.SelectedValueProperty, "FY");
            // The handler is attached before the FY binding can deliver a value through the
            // inherited DataContext. A selection change caused by that binding can therefore also
            // raise FYSelectionChanged, not only a user's pick.
            cboYear.SelectionChanged += FYSelectionChanged;
            // cboMonth shows each item's Name but uses its Code as SelectedValue. For an item with
            // Name N and Code C, the box shows N and writes C to Month.
            cboMonth = new ComboBox { Width = 120, Margin = new Thickness(2), ItemsSource = SharedLists.MonthList, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboMonth.SetBinding(Selector.SelectedValueProperty, "Month");
            cboMonth.SelectionChanged += MonthSelectionChanged;
            // cboViewMode offers two fixed strings and has no SelectionChanged handler. It only
            // writes the chosen string to ViewMode.
            cboViewMode = new ComboBoxAdv { Width = 120, Margin = new Thickness(2), ItemsSource = new[] { "Saved Data", "Download Data" } };
            cboViewMode.SetBinding(Selector.SelectedValueProperty, "ViewMode");
            // Each NewButtonAdv call wires exactly one Click handler. Labels and handler names do
            // not always match: Print uses btnPrintForm_Click, and Offset On Portal is
            // btnUploadOnPortal wired to btnOffsetOnGSTPortal_Click.
            btnSave = NewButtonAdv("Save", btnSave_Click);
            btnAutoFill = NewButtonAdv("Auto Fill", btnAutoFill_Click);
            btnAutoFill2A = NewButtonAdv("Auto Fill 2A", btnAutoFill2A_Click);
            btnGenerateJson = NewButtonAdv("Generate JSON", btnGenerateJson_Click);
            btnPrint = NewButtonAdv("Print", btnPrintForm_Click);
            btnImportJson = NewButtonAdv("Import JSON", btnImportJson_Click);
            btnUploadOnPortal = NewButtonAdv("Offset On Portal", btnOffsetOnGSTPortal_Click);
            // DockPanel docks children to the left by default, so the items appear left to right
            // in the order of this array. Reordering the array reorders the toolbar.
            foreach (var item in new UIElement[] { cboYear, cboMonth, cboViewMode, btnSave, btnAutoFill, btnAutoFill2A, btnGenerateJson, btnPrint, btnImportJson, btnUploadOnPortal })
                docTopPanel.Children.Add(item);
            // The top panel has no Grid.Row set, so it sits in row 0 by default. Rows 1 to 4 are
            // set explicitly in BuildFilingPanels.
            GSTR3BLayoutRoot.Children.Add(docTopPanel);
        }

        /// <summary>
        /// Builds toolbar rows 1 to 4: signing, acknowledgement, nil return with GSTN auto fill,
        /// then the upload, download, pay and file buttons. AddToLayoutRow turns each group into a
        /// horizontal StackPanel and places it in the row number given.
        /// </summary>
        private void BuildFilingPanels()
        {
            // cboSignType has fixed items and no SelectedValuePath, so SignType receives the
            // chosen string itself: DSC, EVC or ESign.
            cboSignType = new ComboBox { Width = 100, Margin = new Thickness(2), ItemsSource = new[] { "DSC", "EVC", "ESign" } };
            cboSignType.SetBinding(Selector.SelectedValueProperty, "SignType");
            cboSignName = new ComboBox { Width = 200, Margin = new Thickness(2), DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            // Only ItemsSource is bound on cboSignName. Its selection has no binding, so a choice
            // of signatory is picked up through the SelectionChanged handler attached next.
            cboSignName.SetBinding(ItemsControl.ItemsSourceProperty, "AuthSignatory");
            // Changing the selected signatory name raises PANFromName_SelectionChanged.
            cboSignName.SelectionChanged += PANFromName_SelectionChanged;
            // NewTextBox binds the path as given, relative to the DataContext: SignID and EVCOTP,
            // not DataSource members as in the amount boxes. The text reaches the source when the
            // box loses focus, not on each keystroke.
            txtSignID = NewTextBox("SignID");
            btnGetEVCOTP = NewButtonAdv("Get EVC OTP", btnGetEVCOTP_Click);
            txtEVCOTP = NewTextBox("EVCOTP");
            // The Sign row places its controls left to right in the order given: sign type, name,
            // ID, then the OTP button and its entry box.
            AddToLayoutRow(1, new TextBlock { Text = "Sign", VerticalAlignment = VerticalAlignment.Center }, cboSignType, cboSignName, txtSignID, btnGetEVCOTP, txtEVCOTP);

            // ReturnAckNo is a DataContext member, not a DataSource one. A value assigned to it
            // reaches this box through the binding.
            txtAckNo = NewTextBox("ReturnAckNo");
            // The acknowledgement number is read-only: the user cannot type it, and only code sets
            // it.
            txtAckNo.IsReadOnly = true;
            // This is a plain Button, so it takes its text through Content rather than Label.
            // NewButton gives it the same margin as the ButtonAdv buttons.
            btnSendWhatsApp = NewButton("Send On WhatsApp", btnSendWhatsApp_Click);
            AddToLayoutRow(2, new TextBlock { Text = "Acknowledgement No.", VerticalAlignment = VerticalAlignment.Center }, txtAckNo, btnSendWhatsApp);

            // IsChecked binds two-way by default, so ticking Nil Return writes straight to
            // IsNilReturn. No Click or Checked handler is attached here.
            chkIsNil = new CheckBox { Content = "Nil Return", Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
            chkIsNil.SetBinding(ToggleButton.IsCheckedProperty, "IsNilReturn");
            btnAutoFillFromGSTN = NewButtonAdv("Auto Fill From GSTN", btnAutoFillFromGSTN_Click);
            btnPreviewSystemGenerated3B = NewButtonAdv("Preview System Generated", btnPreviewSystemGenerated3B_Click);
            AddToLayoutRow(3, chkIsNil, btnAutoFillFromGSTN, btnPreviewSystemGenerated3B);

            // btnUpload is wired to btnUpLoad_Click. When searching for the handler, note the
            // different capitalisation.
            btnUpload = NewButtonAdv("Upload", btnUpLoad_Click);
            btnDownLoad = NewButtonAdv("Download", btnDownLoad_Click);
            // The field btnOffSet carries the label Pay Liability and is wired to
            // btnPayLiability_Click.
            btnOffSet = NewButtonAdv("Pay Liability", btnPayLiability_Click);
            btnTaxLiabilityBreakup = NewButtonAdv("Tax Liability Breakup", btnDownLoad_Click);
            // Four buttons share btnDownLoad_Click: three in this row and Download Current Data in
            // the breakup tab. Only btnTaxLiabilityBreakup and btnDownloadCurrentData are given a
            // Name, so the sender's Name tells those two apart. btnDownLoad and btnFinalData get
            // no Name and differ only as object references.
            btnTaxLiabilityBreakup.Name = "btnTaxLiabilityBreakup";
            // "Final Data" uses the same handler as "Download". Anything that differs between the
            // two must be worked out from the sender.
            btnFinalData = NewButtonAdv("Final Data", btnDownLoad_Click);
            btnFileReturn = NewButtonAdv("File Return", File3BReturn_Click);
            // Row 4 is the last Auto-height toolbar row, directly above the tabs in the
            // star-height row 5.
            AddToLayoutRow(4, btnUpload, btnDownLoad, btnOffSet, btnTaxLiabilityBreakup, btnFinalData, btnFileReturn);
        }

        /// <summary>
        /// A DockPanel fills its last child, so the Refresh button docks at the top and sfSummary
        /// takes the rest of the tab's height. Summary is bound on the DataContext itself, not
        /// under DataSource.
        /// </summary>
        private TabItemExt BuildSummaryTab()
        {
            var panel = new DockPanel();
            btnRefreshSummary = NewButton("Refresh", btnRefreshSummary_Click);
            DockPanel.SetDock(btnRefreshSummary, Dock.Top);
            btnRefreshSummary.HorizontalAlignment = HorizontalAlignment.Right;
            sfSummary = new SfDataGrid();
            sfSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "Summary");
            // QueryCoveredRange lets the summary grid merge cells across rows or columns.
            sfSummary.QueryCoveredRange += sfSummary_QueryCoveredRange;
            panel.Children.Add(btnRefreshSummary);
            panel.Children.Add(sfSummary);
            return new TabItemExt { Header = "Summary", Content = panel };
        }

        /// <summary>
        /// Same layout as the summary tab: the button docks on top and the grid fills the rest.
        /// DataSourceReturnStatus is read from the DataContext directly.
        /// </summary>
        private TabItemExt BuildReturnStatusTab()
        {
            var panel = new DockPanel();
            btnCheckReturnStatus = NewButtonAdv("Check Return Status", btnCheckReturnStatus_Click);
            DockPanel.SetDock(btnCheckReturnStatus, Dock.Top);
            btnCheckReturnStatus.HorizontalAlignment = HorizontalAlignment.Right;
            sfReturnStatus = new SfDataGrid();
            sfReturnStatus.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSourceReturnStatus");
            // The return status grid gets row validation but none of the paste or new-row hooks,
            // because rows are not entered here.
            sfReturnStatus.RowValidated += Schedule_RowValidated;
            panel.Children.Add(btnCheckReturnStatus);
            panel.Children.Add(sfReturnStatus);
            return new TabItemExt { Header = "Return Status", Content = panel };
        }

        /// <summary>
        /// Builds the outward and inward supplies tab. It stacks a table of amount boxes per supply
        /// type, a second table for e-commerce supplies, and the editable unregistered-details
        /// grid, and they all scroll together.
        /// </summary>
        private TabItemExt BuildSuppliesTab()
        {
            var stack = new StackPanel();

            docOutInSupply = new DockPanel();
            var outInRows = new StackPanel();
            btnViewAddedBackLiability = NewButtonAdv("View Added Back Liability", btnViewAddedBackLiability_Click);
            outInRows.Children.Add(btnViewAddedBackLiability);
            // In each row, boxes fill the heading columns from the left with no gaps. A row that
            // passes fewer boxes than there are headings leaves the rightmost headings with
            // nothing beneath them.
            AddHeaderRow(outInRows, "Nature of supplies", "Taxable Value", "IGST", "CGST", "SGST", "Cess");
            // NewAmountBox prefixes each path with "DataSource.", so this box binds
            // DataSource.OutTaxableValue and updates it on every keystroke.
            txtOutTaxableValue = NewAmountBox("OutTaxableValue");
            txtOutIGSTAmt = NewAmountBox("OutIGSTAmt");
            txtOutCGSTAmt = NewAmountBox("OutCGSTAmt");
            txtOutSGSTAmt = NewAmountBox("OutSGSTAmt");
            txtOutInvCessAmt = NewAmountBox("OutInvCessAmt");
            AddRow(outInRows, "Outward taxable supplies", txtOutTaxableValue, txtOutIGSTAmt, txtOutCGSTAmt, txtOutSGSTAmt, txtOutInvCessAmt);
            txtZeroTaxableValue = NewAmountBox("ZeroTaxableValue");
            txtZeroIGSTAmt = NewAmountBox("ZeroIGSTAmt");
            txtZeroInvCessAmt = NewAmountBox("ZeroInvCessAmt");
            AddRow(outInRows, "Outward taxable supplies (zero rated)", txtZeroTaxableValue, txtZeroIGSTAmt, txtZeroInvCessAmt);
            txtNilTaxableValue = NewAmountBox("NilTaxableValue");
            AddRow(outInRows, "Other outward supplies (nil rated, exempted)", txtNilTaxableValue);
            txtInTaxableValue = NewAmountBox("InTaxableValue");
            txtInIGSTAmt = NewAmountBox("InIGSTAmt");
            txtInCGSTAmt = NewAmountBox("InCGSTAmt");
            txtInSGSTAmt = NewAmountBox("InSGSTAmt");
            txtInInvCessAmt = NewAmountBox("InInvCessAmt");
            AddRow(outInRows, "Inward supplies (liable to reverse charge)", txtInTaxableValue, txtInIGSTAmt, txtInCGSTAmt, txtInSGSTAmt, txtInInvCessAmt);
            txtNonGstOutTaxableValue = NewAmountBox("NonGstOutTaxableValue");
            AddRow(outInRows, "Non-GST outward supplies", txtNonGstOutTaxableValue);
            // docOutInSupply holds a single StackPanel of rows. As the DockPanel's last child,
            // that StackPanel fills the panel.
            docOutInSupply.Children.Add(outInRows);
            stack.Children.Add(docOutInSupply);

            // EcomSupply follows the same pattern: a DockPanel holding one StackPanel of
            // caption-and-box rows bound to DataSource EcomSupplies members.
            EcomSupply = new DockPanel();
            var ecomRows = new StackPanel();
            txtEcomSuppliesTaxableValue = NewAmountBox("EcomSuppliesTaxableValue");
            txtEcomSuppliesIgstAmt = NewAmountBox("EcomSuppliesIgstAmt");
            txtEcomSuppliesCgstAmt = NewAmountBox("EcomSuppliesCgstAmt");
            txtEcomSuppliesSgstAmt = NewAmountBox("EcomSuppliesSgstAmt");
            txtEcomSuppliesCessAmt = NewAmountBox("EcomSuppliesCessAmt");
            AddRow(ecomRows, "Supplies through e-commerce operator", txtEcomSuppliesTaxableValue, txtEcomSuppliesIgstAmt, txtEcomSuppliesCgstAmt, txtEcomSuppliesSgstAmt, txtEcomSuppliesCessAmt);
            txtEcomSuppliesMadeByRegPersonTaxableValue = NewAmountBox("EcomSuppliesMadeByRegPersonTaxableValue");
            AddRow(ecomRows, "Supplies made by registered person through e-commerce operator", txtEcomSuppliesMadeByRegPersonTaxableValue);
            EcomSupply.Children.Add(ecomRows);
            stack.Children.Add(EcomSupply);

            // A StackPanel gives its children unlimited height. MinHeight keeps the grid visibly
            // sized even when it has no rows.
            sfUnregDetail = new SfDataGrid { MinHeight = 150 };
            // The grid binds DataSource.InterUnregisteredDetails. HookChildGridEvents then
            // attaches the shared validation, paste, new-row, key and cell-activation hooks that
            // every editable schedule grid uses.
            sfUnregDetail.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.InterUnregisteredDetails");
            HookChildGridEvents(sfUnregDetail);
            stack.Children.Add(sfUnregDetail);

            // The tab stacks several panels and a grid, which can be taller than the window, so it
            // is wrapped to scroll.
            return new TabItemExt { Header = "Outward And Inward Supplies", Content = new ScrollViewer { Content = stack } };
        }

        /// <summary>
        /// Builds the eligible ITC tab. First come the component rows, whose amount boxes are bound
        /// to DataSource and each carry a TextChanged handler. Then come the net and ineligible
        /// rows, and finally two bordered blocks for ITC reversal and RCM balances, each with its
        /// own buttons and unbound boxes.
        /// </summary>
        private TabItemExt BuildEligibleITCTab()
        {
            var stack = new StackPanel();

            docEligibleITC = new DockPanel();
            var itcRows = new StackPanel();
            AddHeaderRow(itcRows, "Details", "IGST", "CGST", "SGST", "Cess");
            // Every ITC input box has its own TextChanged handler, so editing any one component
            // can update dependent totals. The net boxes below have no handler.
            txtIMPGIGST = NewAmountBox(txtIMPGIGST_TextChanged, "IMPGIGSTAmt");
            txtIMPGCess = NewAmountBox(txtIMPGCess_TextChanged, "IMPGInvCessAmt");
            AddRow(itcRows, "Import of goods", txtIMPGIGST, txtIMPGCess);
            txtIMPSIGST = NewAmountBox(txtIMPSIGST_TextChanged, "IMPSIGSTAmt");
            txtIMPSCess = NewAmountBox(txtIMPSCess_TextChanged, "IMPSInvCessAmt");
            AddRow(itcRows, "Import of services", txtIMPSIGST, txtIMPSCess);
            txtISRCIGST = NewAmountBox(txtISRCIGST_TextChanged, "ISRCIGSTAmt");
            txtISRCCGST = NewAmountBox(txtISRCCGST_TextChanged, "ISRCCGSTAmt");
            txtISRCSGST = NewAmountBox(txtISRCSGST_TextChanged, "ISRCSGSTAmt");
            txtISRCCess = NewAmountBox(txtISRCCess_TextChanged, "ISRCInvCessAmt");
            AddRow(itcRows, "Inward supplies liable to reverse charge", txtISRCIGST, txtISRCCGST, txtISRCSGST, txtISRCCess);
            txtISDIGST = NewAmountBox(txtISDIGST_TextChanged, "ISDIGSTAmt");
            txtISDCGST = NewAmountBox(txtISDCGST_TextChanged, "ISDCGSTAmt");
            txtISDSGST = NewAmountBox(txtISDSGST_TextChanged, "ISDSGSTAmt");
            txtISDCCess = NewAmountBox(txtISDCess_TextChanged, "ISDInvCessAmt");
            AddRow(itcRows, "Inward supplies from ISD", txtISDIGST, txtISDCGST, txtISDSGST, txtISDCCess);
            txtOtherIGST = NewAmountBox(txtOtherIGST_TextChanged, "OtherIGSTAmt");
            txtOtherCGST = NewAmountBox(txtOtherCGST_TextChanged, "OtherCGSTAmt");
            txtOtherSGST = NewAmountBox(txtOtherSGST_TextChanged, "OtherSGSTAmt");
            txtOtherCess = NewAmountBox(txtOtherCess_TextChanged, "OtherInvCessAmt");
            AddRow(itcRows, "All other ITC", txtOtherIGST, txtOtherCGST, txtOtherSGST, txtOtherCess);
            // The row is added with a null caption and this label in its place, so the label stays
            // reachable as a field. Its width of 320 matches the caption column.
            lbl4B1 = new TextBlock { Text = "4(B)(1)", Width = 320, VerticalAlignment = VerticalAlignment.Center };
            // The 4(B)(1) boxes bind the RuleXAmt paths. The 4(B)(2) boxes below bind OtherRevXAmt
            // paths, which differ from their txtRuleOth field names. Follow the binding path when
            // tracing a value.
            txtRuleIGST = NewAmountBox(txtRuleIGST_TextChanged, "RuleIGSTAmt");
            txtRuleCGST = NewAmountBox(txtRuleCGST_TextChanged, "RuleCGSTAmt");
            txtRuleSGST = NewAmountBox(txtRuleSGST_TextChanged, "RuleSGSTAmt");
            txtRuleCess = NewAmountBox(txtRuleCess_TextChanged, "RuleInvCessAmt");
            AddRow(itcRows, null, lbl4B1, txtRuleIGST, txtRuleCGST, txtRuleSGST, txtRuleCess);
            lbl4B2 = new TextBlock { Text = "4(B)(2)", Width = 320, VerticalAlignment = VerticalAlignment.Center };
            txtRuleOthIGST = NewAmountBox(txtRuleOthIGST_TextChanged, "OtherRevIGSTAmt");
            txtRuleOthCGST = NewAmountBox(txtRuleOthCGST_TextChanged, "OtherRevCGSTAmt");
            txtRuleOthSGST = NewAmountBox(txtRuleOthSGST_TextChanged, "OtherRevSGSTAmt");
            txtRuleOthCess = NewAmountBox(txtRuleOthCess_TextChanged, "OtherRevInvCessAmt");
            AddRow(itcRows, null, lbl4B2, txtRuleOthIGST, txtRuleOthCGST, txtRuleOthSGST, txtRuleOthCess);
            // The net ITC boxes have no change handler. They receive values rather than driving
            // calculations.
            txtNetIGST = NewAmountBox("NetIGSTAmt");
            txtNetCGST = NewAmountBox("NetCGSTAmt");
            txtNetSGST = NewAmountBox("NetSGSTAmt");
            txtNetCess = NewAmountBox("NetInvCessAmt");
            AddRow(itcRows, "Net ITC available", txtNetIGST, txtNetCGST, txtNetSGST, txtNetCess);
            // lbl4D is a section heading on its own line with no fixed width. lbl4D1 and lbl4D2
            // are 320 wide because they take the caption position in their rows.
            lbl4D = new TextBlock { Text = "4(D)", Margin = new Thickness(2) };
            lbl4D1 = new TextBlock { Text = "4(D)(1)", Width = 320, VerticalAlignment = VerticalAlignment.Center };
            lbl4D2 = new TextBlock { Text = "4(D)(2)", Width = 320, VerticalAlignment = VerticalAlignment.Center };
            itcRows.Children.Add(lbl4D);
            // The ineligible ITC boxes are created inline and no field holds them. Their values
            // can be read through the DataSource members they bind: the Inelgibile and InelgOth
            // paths, spelled as written here.
            AddRow(itcRows, null, lbl4D1, NewAmountBox("InelgibileIGSTAmt"), NewAmountBox("InelgibileCGSTAmt"), NewAmountBox("InelgibileSGSTAmt"), NewAmountBox("InelgibileInvCessAmt"));
            AddRow(itcRows, null, lbl4D2, NewAmountBox("InelgOthIGSTAmt"), NewAmountBox("InelgOthCGSTAmt"), NewAmountBox("InelgOthSGSTAmt"), NewAmountBox("InelgOthInvCessAmt"));
            docEligibleITC.Children.Add(itcRows);
            stack.Children.Add(docEligibleITC);

            NoteForRreclaimITC = new Border { BorderThickness = new Thickness(1), Margin = new Thickness(2) };
            stack.Children.Add(NoteForRreclaimITC);

            // A Border holds a single child, so the reversal rows are collected in one StackPanel
            // and set as its Child.
            ITCReversalDetails = new Border { BorderThickness = new Thickness(1), Margin = new Thickness(2) };
            var reversalRows = new StackPanel();
            btnAdvisoryOnReportingITCReversalOpeningBalance = NewButton("Advisory On ITC Reversal Opening Balance", btnAdvisoryOnReportingITCReversalOpeningBalance_Click);
            btnGetItcReversalBalance = NewButton("Get ITC Reversal Balance", btnGetItcReversalBalance_Click);
            // With a null caption, the two buttons start at the left edge instead of after a
            // 320-wide caption column.
            AddRow(reversalRows, null, btnAdvisoryOnReportingITCReversalOpeningBalance, btnGetItcReversalBalance);
            AddHeaderRow(reversalRows, "ITC reversal balance", "IGST", "CGST", "SGST", "Cess");
            // Each of these three rows hooks the same closing calculator for its column. The boxes
            // are not kept in fields, so a handler can reach them only through the sender or the
            // visual tree.
            AddRow(reversalRows, "Opening balance", NewAmountBox(CalculateITCReversalIgstClosing), NewAmountBox(CalculateITCReversalCgstClosing), NewAmountBox(CalculateITCReversalSgstClosing), NewAmountBox(CalculateITCReversalCessClosing));
            // These boxes pass no path, so NewAmountBox binds nothing to them. Their values exist
            // only in the controls and are not saved through DataSource.
            AddRow(reversalRows, "Reversed during the period", NewAmountBox(CalculateITCReversalIgstClosing), NewAmountBox(CalculateITCReversalCgstClosing), NewAmountBox(CalculateITCReversalSgstClosing), NewAmountBox(CalculateITCReversalCessClosing));
            AddRow(reversalRows, "Reclaimed during the period", NewAmountBox(CalculateITCReversalIgstClosing), NewAmountBox(CalculateITCReversalCgstClosing), NewAmountBox(CalculateITCReversalSgstClosing), NewAmountBox(CalculateITCReversalCessClosing));
            ITCReversalDetails.Child = reversalRows;
            stack.Children.Add(ITCReversalDetails);

            // The RCM block has the same shape as the reversal block: a row of buttons, a header,
            // then unbound boxes grouped by column through their shared handler.
            RCMDetails = new Border { BorderThickness = new Thickness(1), Margin = new Thickness(2) };
            var rcmRows = new StackPanel();
            btnAdvisoryOnRCMOpeningBalance = NewButton("Advisory On RCM Opening Balance", btnAdvisoryOnRCMOpeningBalance_Click);
            btnGetRCMBalance = NewButton("Get RCM Balance", btnGetRCMBalance_Click);
            AddRow(rcmRows, null, btnAdvisoryOnRCMOpeningBalance, btnGetRCMBalance);
            AddHeaderRow(rcmRows, "RCM balance", "IGST", "CGST", "SGST", "Cess");
            // Both RCM rows share the per-column handler, so editing either the opening balance or
            // the claimed amount reruns the same column's calculation. These boxes are not stored
            // in fields either.
            AddRow(rcmRows, "Opening balance", NewAmountBox(CalculateRCMITCAvailableIgstForClaim), NewAmountBox(CalculateRCMITCAvailableCgstForClaim), NewAmountBox(CalculateRCMITCAvailableSgstForClaim), NewAmountBox(CalculateRCMITCAvailableCessForClaim));
            // These eight boxes also pass no path and are bound to nothing, like the reversal
            // boxes above.
            AddRow(rcmRows, "ITC claimed", NewAmountBox(CalculateRCMITCAvailableIgstForClaim), NewAmountBox(CalculateRCMITCAvailableCgstForClaim), NewAmountBox(CalculateRCMITCAvailableSgstForClaim), NewAmountBox(CalculateRCMITCAvailableCessForClaim));
            RCMDetails.Child = rcmRows;
            stack.Children.Add(RCMDetails);

            return new TabItemExt { Header = "Eligible ITC", Content = new ScrollViewer { Content = stack } };
        }

        /// <summary>
        /// Builds the nil and exempt inward supplies tab: two rows of inter-state and intra-state
        /// boxes bound to the DataSource GST and NonGST members. Unlike the other amount-box tabs,
        /// its content is not wrapped in a ScrollViewer.
        /// </summary>
        private TabItemExt BuildNilOrExemptTab()
        {
            docNilOrExempt = new DockPanel();
            var nilRows = new StackPanel();
            AddHeaderRow(nilRows, "Nature of supplies", "Inter-State", "Intra-State");
            // The two boxes in each row fall under the Inter-State and Intra-State headings, in
            // that order.
            AddRow(nilRows, "From a supplier under composition scheme, exempt and nil rated supply", NewAmountBox("GSTInter"), NewAmountBox("GSTIntra"));
            AddRow(nilRows, "Non GST supply", NewAmountBox("NonGSTInter"), NewAmountBox("NonGSTIntra"));
            docNilOrExempt.Children.Add(nilRows);
            return new TabItemExt { Header = "Exempt, Nil And Non-GST Inward Supplies", Content = docNilOrExempt };
        }

        /// <summary>
        /// Builds the interest tab: two action buttons, a grid holding the interest paid row bound
        /// to DataSource Interest members, and a wrapping TextBlock for a response message.
        /// </summary>
        private TabItemExt BuildInterestTab()
        {
            var stack = new StackPanel();
            btnSystemComputedInterest = NewButtonAdv("System Computed Interest", btnSystemComputedInterest_Click);
            btnReComputeInterest = NewButtonAdv("Re-compute Interest", btnReComputeInterest_Click);
            AddRow(stack, null, btnSystemComputedInterest, btnReComputeInterest);

            // grdInterest has no row or column definitions, so its single StackPanel child
            // occupies its one cell. The Grid acts as a named container around the rows.
            grdInterest = new Grid();
            var interestRows = new StackPanel();
            AddHeaderRow(interestRows, "Interest", "IGST", "CGST", "SGST", "Cess");
            txtIGSTInterestPaid = NewAmountBox("InterestIGSTAmt");
            txtCGSTInterestPaid = NewAmountBox("InterestCGSTAmt");
            txtSGSTInterestPaid = NewAmountBox("InterestSGSTAmt");
            txtCessInterestPaid = NewAmountBox("InterestInvCessAmt");
            AddRow(interestRows, "Interest paid", txtIGSTInterestPaid, txtCGSTInterestPaid, txtSGSTInterestPaid, txtCessInterestPaid);
            grdInterest.Children.Add(interestRows);
            stack.Children.Add(grdInterest);

            // A ScrollViewer turns off horizontal scrolling by default, so the TextBlock is held
            // to the tab's width and TextWrapping breaks a long message onto several lines.
            txtSystemComputedInterestResponse = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(2) };
            stack.Children.Add(txtSystemComputedInterestResponse);

            return new TabItemExt { Header = "Interest And Late Fee", Content = new ScrollViewer { Content = stack } };
        }

        /// <summary>
        /// Builds the set-off tab. It holds the Rule 86B toggle, the set-off option radios, the
        /// balance and auto set-off buttons, the ITC utilisation order radios, and a four-column
        /// block of ITC text boxes, followed by one more combined button.
        /// </summary>
        private TabItemExt BuildSetOffTab()
        {
            var stack = new StackPanel();
            // Rule 86B reacts to Click rather than Checked or Unchecked, so only user clicks raise
            // it. Setting IsChecked in code does not.
            chkRule86B = new CheckBox { Content = "Rule 86B", Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
            chkRule86B.Click += chkRule86B_Click;
            btnNotesRule86B = NewButton("Notes", btnNotesRule86B_Click);
            AddRow(stack, null, chkRule86B, btnNotesRule86B);

            txbSetOffOption = new TextBlock { Text = "Set-off option", Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
            // The four set-off options share the group "SetOffOption", so at most one is checked
            // at a time. They are created without a Checked handler.
            radOptimise = NewRadioButton("Optimise", "SetOffOption");
            radCgstFirst = NewRadioButton("CGST First", "SetOffOption");
            radSgstFirst = NewRadioButton("SGST First", "SetOffOption");
            radEqualProportion = NewRadioButton("Equal Proportion", "SetOffOption");
            // txbSetOffOption is passed as an item with a null caption. It takes the caption
            // position without the 320 width a caption gets, so the radios start right after its
            // text.
            AddRow(stack, null, txbSetOffOption, radOptimise, radCgstFirst, radSgstFirst, radEqualProportion);

            btnGetBalance = NewButton("Get Balance", btnGetBalance_Click);
            btnAutoSetOffWithAPI = NewButton("Auto Set-off", btnAutoSetOffWithAPI_Click);
            AddRow(stack, null, btnGetBalance, btnAutoSetOffWithAPI);

            // The ITC order radios use a different group from the set-off options. Choosing one
            // does not clear a set-off option choice.
            radITCOrderCgstFirst = NewRadioButton("CGST First", "ITCOrder");
            radITCOrderSgstFirst = NewRadioButton("SGST First", "ITCOrder");
            // This row does pass a caption, so its two radios start after the 320-wide caption
            // column.
            AddRow(stack, "ITC utilisation order", radITCOrderCgstFirst, radITCOrderSgstFirst);

            // The rows below use NewTextBox, whose width of 110 plus margin matches the 114-wide
            // headings, just as the amount boxes do.
            AddHeaderRow(stack, "Input tax credit", "IGST", "CGST", "SGST", "Cess");
            // Ledger, available and provisional ITC rows raise TextChanged on every edit. The
            // balance, set-off and utilised rows below have no handlers.
            txtLedgerIGSTITC = NewTextBox(txtLedgerIGSTITC_TextChanged);
            txtLedgerCGSTITC = NewTextBox(txtLedgerCGSTITC_TextChanged);
            txtLedgerSGSTITC = NewTextBox(txtLedgerSGSTITC_TextChanged);
            txtLedgerCessITC = NewTextBox(txtLedgerCessITC_TextChanged);
            AddRow(stack, "Ledger balance", txtLedgerIGSTITC, txtLedgerCGSTITC, txtLedgerSGSTITC, txtLedgerCessITC);
            txtAvailITCIGSTBalance = NewTextBox(txtAvailITCIGSTBalance_TextChanged);
            txtAvailITCCGSTBalance = NewTextBox(txtAvailITCCGSTBalance_TextChanged);
            txtAvailITCSGSTBalance = NewTextBox(txtAvailITCSGSTBalance_TextChanged);
            txtAvailITCCessBalance = NewTextBox(txtAvailITCCessBalance_TextChanged);
            AddRow(stack, "ITC available in return", txtAvailITCIGSTBalance, txtAvailITCCGSTBalance, txtAvailITCSGSTBalance, txtAvailITCCessBalance);
            txtProvisionalIGSTITC = NewTextBox(txtProvisionalIGSTITC_TextChanged);
            txtProvisionalCGSTITC = NewTextBox(txtProvisionalCGSTITC_TextChanged);
            txtProvisionalSGSTITC = NewTextBox(txtProvisionalSGSTITC_TextChanged);
            txtProvisionalCessITC = NewTextBox(txtProvisionalCessITC_TextChanged);
            AddRow(stack, "Provisional ITC", txtProvisionalIGSTITC, txtProvisionalCGSTITC, txtProvisionalSGSTITC, txtProvisionalCessITC);
            // The ITC balance boxes have no path and no handler. They hold whatever is typed or
            // assigned to their fields, and nothing binds them.
            txtITCIGSTBalance = NewTextBox();
            txtITCCGSTBalance = NewTextBox();
            txtITCSGSTBalance = NewTextBox();
            txtITCCessBalance = NewTextBox();
            AddRow(stack, "ITC balance", txtITCIGSTBalance, txtITCCGSTBalance, txtITCSGSTBalance, txtITCCessBalance);
            // These three rows bind EstimateTaxCalculation members on the DataContext, not under
            // DataSource. Edits reach the source when the box loses focus.
            txtTotalItcIgstSetOff = NewTextBox("EstimateTaxCalculation.TotalItcIgstSetOff");
            txtTotalItcCgstSetOff = NewTextBox("EstimateTaxCalculation.TotalItcCgstSetOff");
            txtTotalItcSgstSetOff = NewTextBox("EstimateTaxCalculation.TotalItcSgstSetOff");
            txtTotalItcCessSetOff = NewTextBox("EstimateTaxCalculation.TotalItcCessSetOff");
            AddRow(stack, "ITC set-off", txtTotalItcIgstSetOff, txtTotalItcCgstSetOff, txtTotalItcSgstSetOff, txtTotalItcCessSetOff);
            txtTotalItcIgstBalanceAfterSetOff = NewTextBox("EstimateTaxCalculation.TotalItcIgstBalanceAfterSetOff");
            txtTotalItcCgstBalanceAfterSetOff = NewTextBox("EstimateTaxCalculation.TotalItcCgstBalanceAfterSetOff");
            txtTotalItcSgstBalanceAfterSetOff = NewTextBox("EstimateTaxCalculation.TotalItcSgstBalanceAfterSetOff");
            txtTotalItcCessBalanceAfterSetOff = NewTextBox("EstimateTaxCalculation.TotalItcCessBalanceAfterSetOff");
            AddRow(stack, "ITC balance after set-off", txtTotalItcIgstBalanceAfterSetOff, txtTotalItcCgstBalanceAfterSetOff, txtTotalItcSgstBalanceAfterSetOff, txtTotalItcCessBalanceAfterSetOff);
            txtTotalItcIgstUtilizedInReturn = NewTextBox("EstimateTaxCalculation.TotalItcIgstUtilizedInReturn");
            txtTotalItcCgstUtilizedInReturn = NewTextBox("EstimateTaxCalculation.TotalItcCgstUtilizedInReturn");
            txtTotalItcSgstUtilizedInReturn = NewTextBox("EstimateTaxCalculation.TotalItcSgstUtilizedInReturn");
            txtTotalItcCessUtilizedInReturn = NewTextBox("EstimateTaxCalculation.TotalItcCessUtilizedInReturn");
            AddRow(stack, "ITC utilised in return", txtTotalItcIgstUtilizedInReturn, txtTotalItcCgstUtilizedInReturn, txtTotalItcSgstUtilizedInReturn, txtTotalItcCessUtilizedInReturn);

            // This button has a null caption and sits alone on the last row of the tab.
            btnBalanceAndAutoSetOffWithAPI = NewButton("Get Balance And Auto Set-off", btnBalanceAndAutoSetOffWithAPI_Click);
            AddRow(stack, null, btnBalanceAndAutoSetOffWithAPI);

            return new TabItemExt { Header = "Set-off", Content = new ScrollViewer { Content = stack } };
        }

        /// <summary>
        /// Builds the payment of tax tab: six columns (four taxes, interest and late fee) and three
        /// rows of unbound text boxes. They sit inside a DockPanel that is itself wrapped in a
        /// ScrollViewer.
        /// </summary>
        private TabItemExt BuildPaymentOfTaxTab()
        {
            docPaymentOfTax = new DockPanel();
            var stack = new StackPanel();
            // Seven header cells: the 320-wide caption and six 114-wide columns, one for each of
            // the six boxes in the rows below.
            AddHeaderRow(stack, "Payment of tax", "IGST", "CGST", "SGST", "Cess", "Interest", "Late Fee");
            // In the cash and reverse-charge rows, each box has its own TextChanged handler. The
            // Balance row has none.
            txtTotalBalIGST = NewTextBox(txtTotalBalIGST_TextChanged);
            txtTotalBalCGST = NewTextBox(txtTotalBalCGST_TextChanged);
            txtTotalBalSGST = NewTextBox(txtTotalBalSGST_TextChanged);
            txtTotalBalCess = NewTextBox(txtTotalBalCess_TextChanged);
            txtTotalBalInterest = NewTextBox(txtTotalBalInterest_TextChanged);
            txtTotalBalLateFees = NewTextBox(txtTotalBalLateFees_TextChanged);
            AddRow(stack, "Cash balance", txtTotalBalIGST, txtTotalBalCGST, txtTotalBalSGST, txtTotalBalCess, txtTotalBalInterest, txtTotalBalLateFees);
            txtTotalBalRevIGST = NewTextBox(txtTotalBalRevIGST_TextChanged);
            txtTotalBalRevCGST = NewTextBox(txtTotalBalRevCGST_TextChanged);
            txtTotalBalRevSGST = NewTextBox(txtTotalBalRevSGST_TextChanged);
            txtTotalBalRevCess = NewTextBox(txtTotalBalRevCess_TextChanged);
            txtTotalBalRevInterest = NewTextBox(txtTotalBalRevInterest_TextChanged);
            txtTotalBalRevLateFees = NewTextBox(txtTotalBalRevLateFees_TextChanged);
            AddRow(stack, "Reverse charge payable", txtTotalBalRevIGST, txtTotalBalRevCGST, txtTotalBalRevSGST, txtTotalBalRevCess, txtTotalBalRevInterest, txtTotalBalRevLateFees);
            // The Balance boxes have no binding and no handler. Their text comes only from typing
            // or from assignment to these fields.
            txtTotalIGSTBalance = NewTextBox();
            txtTotalCGSTBalance = NewTextBox();
            txtTotalSGSTBalance = NewTextBox();
            txtTotalCessBalance = NewTextBox();
            txtTotalInterestBalance = NewTextBox();
            txtTotalLateFeesBalance = NewTextBox();
            AddRow(stack, "Balance", txtTotalIGSTBalance, txtTotalCGSTBalance, txtTotalSGSTBalance, txtTotalCessBalance, txtTotalInterestBalance, txtTotalLateFeesBalance);
            docPaymentOfTax.Children.Add(stack);
            return new TabItemExt { Header = "Payment Of Tax", Content = new ScrollViewer { Content = docPaymentOfTax } };
        }

        /// <summary>
        /// Builds the breakup tab. It holds a summary grid bound to TotalSummary, a status line,
        /// download and upload buttons, the editable past liability grid, and two help buttons.
        /// </summary>
        private TabItemExt BuildTaxLiabilityBreakupTab()
        {
            var stack = new StackPanel();
            btnRefreshBreakupSummary = NewButton("Refresh", btnRefreshBreakupSummary_Click);
            btnRefreshBreakupSummary.HorizontalAlignment = HorizontalAlignment.Right;
            stack.Children.Add(btnRefreshBreakupSummary);
            // Inside a StackPanel the grid gets no stretched height, so MinHeight keeps it visible
            // when TotalSummary is empty.
            sfBreakupSummary = new SfDataGrid { MinHeight = 120 };
            sfBreakupSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "TotalSummary");
            stack.Children.Add(sfBreakupSummary);
            TaxLiabilityBreakupStatus = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(2) };
            stack.Children.Add(TaxLiabilityBreakupStatus);
            // "Download Current Data" shares its handler with the top "Tax Liability Breakup"
            // button, so both start the same download.
            btnDownloadCurrentData = NewButtonAdv("Download Current Data", btnDownLoad_Click);
            // The Name is set so a shared Click handler can tell this button apart from
            // btnDownLoad and btnFinalData by the sender's Name.
            btnDownloadCurrentData.Name = "btnDownloadCurrentData";
            btnUploadPastLiabilityBreakup = NewButtonAdv("Upload Past Liability Breakup", btnUploadPastLiabilityBreakup_Click);
            AddRow(stack, null, btnDownloadCurrentData, btnUploadPastLiabilityBreakup);
            sfLiabilityBreakup = new SfDataGrid { MinHeight = 200 };
            // Like the other schedule grids, this one binds under DataSource. sfBreakupSummary
            // above instead binds TotalSummary on the DataContext.
            sfLiabilityBreakup.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.Gstr3BPastLiabilityBreakupDetails");
            HookChildGridEvents(sfLiabilityBreakup);
            // Only the liability breakup grid reacts when a cell edit ends. The other editable
            // grids share only the common hooks.
            sfLiabilityBreakup.CurrentCellEndEdit += LiabilityBreakupCurrentCellEndEditEvent;
            stack.Children.Add(sfLiabilityBreakup);
            btnViewGstr3BChanges = NewButton("View Changes", btnViewGstr3BChanges_Click);
            btnPMT09UserManual = NewButton("PMT-09 User Manual", btnPMT09UserManual_Click);
            AddRow(stack, null, btnViewGstr3BChanges, btnPMT09UserManual);

            taxTaxLiabilityBreakup = new TabItemExt { Header = "Tax Liability Breakup", Content = new ScrollViewer { Content = stack } };
            return taxTaxLiabilityBreakup;
        }

        /// <summary>
        /// Builds the errors and log tab: an error ListBox, an API calling log grid bound to
        /// DsAPICallingLog, and one action button.
        /// </summary>
        private TabItemExt BuildLogTab()
        {
            var stack = new StackPanel();
            // No ItemsSource is set, so entries can be added to ErrorList.Items directly. Setting
            // ItemsSource would make that collection read-only.
            ErrorList = new ListBox { MinHeight = 120, Margin = new Thickness(2) };
            stack.Children.Add(ErrorList);
            sfDownloadLog = new SfDataGrid { MinHeight = 150 };
            sfDownloadLog.SetBinding(SfDataGrid.ItemsSourceProperty, "DsAPICallingLog");
            stack.Children.Add(sfDownloadLog);
            btnGetAddedBackLiability = NewButtonAdv("Get Added Back Liability", btnGetAddedBackLiability_Click);
            AddRow(stack, null, btnGetAddedBackLiability);
            return new TabItemExt { Header = "Errors And Log", Content = new ScrollViewer { Content = stack } };
        }

        /// <summary>
        /// Static because it touches no instance state. The grid is the tab's entire content, with
        /// no toolbar.
        /// </summary>
        private static TabItemExt BuildRejectedTab(string header, string path, out SfDataGrid grid)
        {
            // The grid goes out through the out parameter, so InitializeComponent can store both
            // the tab and its grid in their fields with one call.
            grid = new SfDataGrid();
            // The path is bound exactly as given. Every caller passes a path under DataSource.
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, path);
            return new TabItemExt { Header = header, Content = grid };
        }

        /// <summary>
        /// Applies the same editing behaviour to every editable schedule grid: row validation,
        /// paste, new-row setup, key handling and adding a row when a cell is activated. Grids that
        /// only display data are left unhooked.
        /// </summary>
        private void HookChildGridEvents(SfDataGrid grid)
        {
            // The same Schedule_RowValidated handler also serves the return status grid, which
            // gets no other hook.
            grid.RowValidated += Schedule_RowValidated;
            grid.GridPasteContent += SfGrid_GridPasteContent;
            // AddNewRowInitiating lets AddNewRowInChildGrid set up each new row object before the
            // grid adds it.
            grid.AddNewRowInitiating += AddNewRowInChildGrid;
            // KeyDown is attached through AddHandler without handledEventsToo. If the grid has
            // already handled a key, GridKeyDownEvent is not called for it.
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            // AddRowOnKeyDown is attached to CurrentCellActivated, which is raised when a cell
            // becomes current by mouse or by keyboard. It is not attached to a key event.
            grid.CurrentCellActivated += AddRowOnKeyDown;
        }

        /// <summary>
        /// Each call adds a new StackPanel to the root grid at the given row. Calling it twice for
        /// the same row would draw two panels on top of each other in that cell.
        /// </summary>
        private void AddToLayoutRow(int row, params UIElement[] items)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            foreach (var item in items) panel.Children.Add(item);
            Grid.SetRow(panel, row);
            GSTR3BLayoutRoot.Children.Add(panel);
        }

        /// <summary>
        /// Accepts any Panel as parent. The items follow the caption, left to right, in the order
        /// passed.
        /// </summary>
        private static void AddRow(Panel parent, string caption, params UIElement[] items)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            // The caption is 320 wide to match the heading caption in AddHeaderRow. A null caption
            // adds nothing, so callers that pass their own 320-wide label (see lbl4B1) stay
            // aligned.
            if (caption != null) row.Children.Add(new TextBlock { Text = caption, Width = 320, VerticalAlignment = VerticalAlignment.Center });
            foreach (var item in items) row.Children.Add(item);
            parent.Children.Add(row);
        }

        /// <summary>
        /// The caption is bold and 320 wide, like AddRow's caption, so each heading starts directly
        /// above the first box in its rows.
        /// </summary>
        private static void AddHeaderRow(Panel parent, string caption, params string[] columns)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            row.Children.Add(new TextBlock { Text = caption, Width = 320, FontWeight = FontWeights.Bold });
            // Each column heading is 114 wide: a 110-wide amount box plus its 2 left and 2 right
            // margin. This keeps the headings over their boxes. Change NewAmountBox, NewTextBox or
            // this width together.
            foreach (var column in columns) row.Children.Add(new TextBlock { Text = column, Width = 114, FontWeight = FontWeights.Bold });
            parent.Children.Add(row);
        }

        /// <summary>
        /// Creates a menu item whose only behaviour is the Click handler it is given.
        /// </summary>
        private static MenuItem NewMenuItem(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            item.Click += click;
            return item;
        }

        /// <summary>
        /// ButtonAdv shows its text through Label, not Content. The margin of 2 matches the other
        /// factories.
        /// </summary>
        private static ButtonAdv NewButtonAdv(string label, RoutedEventHandler click)
        {
            var button = new ButtonAdv { Label = label, Margin = new Thickness(2) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// A WPF Button with the same margin as NewButtonAdv, so mixed button types keep the same
        /// spacing.
        /// </summary>
        private static Button NewButton(string content, RoutedEventHandler click)
        {
            var button = new Button { Content = content, Margin = new Thickness(2) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Radios that share a groupName in the same window form one exclusive group, whichever
        /// panel holds them. This factory attaches no handler.
        /// </summary>
        private static RadioButton NewRadioButton(string content, string groupName)
        {
            return new RadioButton { Content = content, GroupName = groupName, Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
        }

        /// <summary>
        /// Hooks AutoSetoffOptionSelected to Checked only when asked. The two-argument overload
        /// never does.
        /// </summary>
        private RadioButton NewRadioButton(string content, string groupName, bool hookSetOffOption)
        {
            // Reuses the two-argument factory, so layout and grouping stay identical. The only
            // addition is the Checked hook.
            var radio = NewRadioButton(content, groupName);
            if (hookSetOffOption) radio.Checked += AutoSetoffOptionSelected;
            return radio;
        }

        /// <summary>A text box; given a path, it shows and edits that member of the control.</summary>
        private static TextBox NewTextBox(string path = null)
        {
            // A width of 110 with a margin of 2 on each side takes 114, the heading column width
            // in AddHeaderRow.
            var box = new TextBox { Width = 110, Margin = new Thickness(2) };
            // The path is relative to the DataContext and gets no "DataSource." prefix.
            // TextBox.Text binds two-way by default and writes back when the box loses focus.
            if (path != null) box.SetBinding(TextBox.TextProperty, path);
            return box;
        }

        /// <summary>
        /// TextChanged fires both for typed text and for text assigned in code, so the handler also
        /// runs whenever code sets Text on the box.
        /// </summary>
        private static TextBox NewTextBox(TextChangedEventHandler textChanged)
        {
            var box = NewTextBox();
            box.TextChanged += textChanged;
            return box;
        }

        /// <summary>
        /// An amount box; given a path, it shows and edits that member of DataSource (the layout
        /// root's DataContext is the control), which save, upload, auto fill and print use.
        /// </summary>
        private static CurrencyTextBox NewAmountBox(string path = null)
        {
            // Same 110 width and margin of 2 as NewTextBox, so amount boxes and text boxes line up
            // under the same headings.
            var box = new CurrencyTextBox { Width = 110, Margin = new Thickness(2) };
            // The PropertyChanged trigger pushes each keystroke to DataSource, so partial input
            // reaches the source as it is typed. For example, typing 150 updates the source after
            // 1, again after 15, and again after 150.
            if (path != null) box.SetBinding(TextBox.TextProperty, new Binding("DataSource." + path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return box;
        }

        private static CurrencyTextBox NewAmountBox(TextChangedEventHandler textChanged, string path = null)
        {
            var box = NewAmountBox(path);
            // The binding is set before the handler is attached, but its value arrives only once
            // the box inherits a DataContext, so that first bound value can also raise the
            // handler.
            box.TextChanged += textChanged;
            return box;
        }
        #endregion
    }
}
