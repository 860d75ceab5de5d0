/*
 * Builds the GSTR6 upload screen entirely in code: InitializeComponent creates every control,
 * wires it to the class's handlers, binds it by path to properties of the data context, and sets a
 * four-row root grid as the control's Content. From top to bottom, the rows hold the period and
 * signatory fields, the action buttons, a wrapping note, and a tab control that takes the
 * remaining height. Every schedule grid reuses one record context menu instance, while each
 * dropdown action button gets its own checklist from CreateSelectAllList. AddField and
 * CreateSchedulePanel only arrange controls and add no behaviour of their own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using System.Windows.Forms;
using EvviTo.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using GenerateUDIN;
using System.Data.SqlClient;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Security.Cryptography;

namespace EvviTo.Controls.GSTR
{	
	/// <summary>
	/// Interaction logic for EvviTo.Controls.GSTR.GSTR6Upload.xaml
	/// </summary>
	public partial class GSTR6Upload : ApiUCBase
	{
		/// <summary>
		/// Root of the visual tree: three Auto rows sized to their content, then a star row that
		/// MainTab fills from row 3.
		/// </summary>
		internal System.Windows.Controls.Grid GSTR6LayoutRoot;
		internal System.Windows.Controls.ComboBox cboYear;
		internal System.Windows.Controls.ComboBox cboMonth;
		internal System.Windows.Controls.ComboBox cboViewMode;
		internal System.Windows.Controls.ComboBox cboSignName;
		internal System.Windows.Controls.TextBox txtSignID;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnGetEVCOTP;
		internal System.Windows.Controls.TextBox txtEVCOTP;
		internal System.Windows.Controls.TextBox txtAckNo;
		internal System.Windows.Controls.Button btnSendWhatsApp;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnImportJson;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnImportErrorFile;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnValidate;
		/// <summary>
		/// Dropdown whose content is a checklist of Select All plus the six schedules; its handler
		/// runs on DropDownClosed, not on a click.
		/// </summary>
		internal Syncfusion.Windows.Tools.Controls.DropDownButtonAdv btnAutoFillGSTR6;
		internal Syncfusion.Windows.Tools.Controls.DropDownButtonAdv btnUpload;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnGenerateITC;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnSaveCrossITC;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnSubmitGSTR6;
		/// <summary>
		/// Both this button and btnFinalData run btnDownloadData_Click, so any difference between
		/// their actions can come only from the sender passed to that handler.
		/// </summary>
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnGetGSTR6FileSummary;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnGetLateFee;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnOffSet;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnFinalData;
		internal System.Windows.Controls.ComboBox cboSignType;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnFileGSTR6;
		internal System.Windows.Controls.TextBlock txtNote;
		internal Syncfusion.Windows.Tools.Controls.TabControlExt MainTab;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt tabSummary;
		internal System.Windows.Controls.CheckBox chkIncludeRejectPending;
		internal System.Windows.Controls.Button btnRefreshSummary;
		/// <summary>
		/// Bound to the context's Summary list; sfSummary_QueryCoveredRange decides, cell by cell,
		/// which cells are merged.
		/// </summary>
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfSummary;
		internal Syncfusion.Windows.Tools.Controls.ButtonAdv btnCheckReturnStatus;
		/// <summary>
		/// Docked at the bottom of the summary tab and capped at 200 units high, so sfSummary,
		/// which is added after it, fills whatever space is left.
		/// </summary>
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfReturnStatus;
		internal System.Windows.Controls.TextBox txtGSTIN;
		internal System.Windows.Controls.TextBox txtLegalName;
		internal System.Windows.Controls.TextBox txtTradeName;
		internal Syncfusion.Windows.Shared.CurrencyTextBox txtAgrTurnover;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabB2B;
		internal System.Windows.Controls.Button btnB2BErrorRecord;
		internal System.Windows.Controls.Button btnB2BAllRecord;
		/// <summary>
		/// A single ContextMenu instance is the RecordContextMenu of all six schedule grids, so its
		/// Delete, preview and export items run the same handlers whichever grid opened the menu.
		/// </summary>
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfb2binv;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabB2BA;
		internal System.Windows.Controls.Button btnB2BAErrorRecord;
		internal System.Windows.Controls.Button btnB2BAAllRecord;
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfb2bainv;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabCDN;
		internal System.Windows.Controls.Button btnCDNRErrorRecord;
		internal System.Windows.Controls.Button btnCDNRAllRecord;
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfcdninv;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabCDNA;
		internal System.Windows.Controls.Button btnCDNRAErrorRecord;
		internal System.Windows.Controls.Button btnCDNRAAllRecord;
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfcdnainv;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabISD;
		internal System.Windows.Controls.Button btnISDErrorRecord;
		internal System.Windows.Controls.Button btnISDAllRecord;
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfISD;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabISDA;
		internal System.Windows.Controls.Button btnISDAErrorRecord;
		internal System.Windows.Controls.Button btnISDAAllRecord;
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfISDA;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabITC;
		internal System.Windows.Controls.TextBox txtTotalItcIGSTAmt;
		internal System.Windows.Controls.TextBox txtTotalItcCGSTAmt;
		internal System.Windows.Controls.TextBox txtTotalItcSGSTAmt;
		internal System.Windows.Controls.TextBox txtTotalItcInvCessAmt;
		internal System.Windows.Controls.TextBox txtIneligibleItcIGSTAmt;
		internal System.Windows.Controls.TextBox txtIneligibleItcCGSTAmt;
		internal System.Windows.Controls.TextBox IneligibleItcSGSTAmt;
		internal System.Windows.Controls.TextBox txtIneligibleItcInvCessAmt;
		internal System.Windows.Controls.TextBox txtEligibleItcIGSTAmt;
		internal System.Windows.Controls.TextBox txtEligibleItcCGSTAmt;
		internal System.Windows.Controls.TextBox txtEligibleItcSGSTAmt;
		internal System.Windows.Controls.TextBox txtEligibleItcInvCessAmt;
		internal Syncfusion.Windows.Tools.Controls.TabItemExt TabLateFees;
		internal System.Windows.Controls.Button btnBalanceAndAutoSetOff;
		internal System.Windows.Controls.TextBox txtLiabilityId;
		internal System.Windows.Controls.TextBox txtTranCode;
		internal System.Windows.Controls.TextBox txtDate;
		internal System.Windows.Controls.TextBox txtDebitId;
		internal System.Windows.Controls.TextBox txtlatefeesCGST;
		internal System.Windows.Controls.TextBox txtlatefeesSGST;
		/// <summary>
		/// Bound under CashBalance rather than DataSource, so the two cash-available fields read
		/// from a different object than the other late-fee fields.
		/// </summary>
		internal System.Windows.Controls.TextBox txtCashCGSTAvailable;
		internal System.Windows.Controls.TextBox txtCashSGSTAvailable;
		internal System.Windows.Controls.TextBox txtPaidCashCGST;
		internal System.Windows.Controls.TextBox txtPaidCashSGST;
		internal System.Windows.Controls.TextBox txtRemainingBallatefeesCGST;
		internal System.Windows.Controls.TextBox txtRemainingBallatefeesSGST;
		/// <summary>
		/// Shows the section summaries of only the first entry in DataSourceReturn.Gstr6Summaries;
		/// if that list is empty or missing, the binding resolves to nothing and the grid stays
		/// empty.
		/// </summary>
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfDownloadedSecSummary;
		/// <summary>
		/// Bound to SelectedItem.CounterPartySummaries of sfDownloadedSecSummary, so selecting a
		/// section row replaces this grid's rows, and with no selection it has no items.
		/// </summary>
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfDownloadedCPSummary;
		/// <summary>
		/// Docked to the top of the Errors tab and holds ErrorList, while
		/// docSoftwareValidationError, added last, fills the rest of the tab.
		/// </summary>
		internal System.Windows.Controls.DockPanel docSchemaValidationError;
		internal System.Windows.Controls.ListBox ErrorList;
		internal System.Windows.Controls.DockPanel docSoftwareValidationError;
		/// <summary>
		/// Shows ValidationErrorList; double-tapping a cell runs sfError_CellDoubleTapped.
		/// </summary>
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfError;
		internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfDownloadLog;

		/// <summary>
		/// Builds the whole screen in code, so every field declared above is assigned here and
		/// stays null until this runs. The Loaded handler is attached before any control exists, so
		/// it runs only once the finished tree is shown.
		/// </summary>
		private void InitializeComponent()
		{
			Loaded += ApiUCBase_Loaded;

			// Record context menu shared by the schedule grids
			var gridContextMenu = new System.Windows.Controls.ContextMenu();
			gridContextMenu.Items.Add(CreateMenuItem("Delete", OnDeleteClick));
			gridContextMenu.Items.Add(CreateMenuItem("Preview Sheet", OnPreviewSheetClick));
			gridContextMenu.Items.Add(CreateMenuItem("Export To PDF", OnExportToPDFClick));
			gridContextMenu.Items.Add(CreateMenuItem("Export To Excel", OnExportToExcelClick));

			GSTR6LayoutRoot = new System.Windows.Controls.Grid();
			GSTR6LayoutRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = System.Windows.GridLength.Auto });
			GSTR6LayoutRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = System.Windows.GridLength.Auto });
			GSTR6LayoutRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = System.Windows.GridLength.Auto });
			GSTR6LayoutRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });

			// Period and signatory
			var periodPanel = new System.Windows.Controls.WrapPanel();
			cboYear = new System.Windows.Controls.ComboBox { MinWidth = 90 };
			cboYear.ItemsSource = SharedLists.YearList; cboYear.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "FY"); cboYear.SelectionChanged += FYSelectionChanged;
			AddField(periodPanel, "Year", cboYear);
			cboMonth = new System.Windows.Controls.ComboBox { MinWidth = 90 };
			cboMonth.ItemsSource = SharedLists.MonthList; cboMonth.DisplayMemberPath = "Name"; cboMonth.SelectedValuePath = "Code"; cboMonth.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "Month");
			AddField(periodPanel, "Month", cboMonth);
			cboViewMode = new System.Windows.Controls.ComboBox { MinWidth = 90 };
			cboViewMode.ItemsSource = new[] { "Saved Data", "Download Data", "Auto Filled Data" }; cboViewMode.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, "ViewMode");
			AddField(periodPanel, "View", cboViewMode);
			cboSignName = new System.Windows.Controls.ComboBox { MinWidth = 150 };
			cboSignName.DisplayMemberPath = "Name"; cboSignName.SelectedValuePath = "Code"; cboSignName.SetBinding(ItemsControl.ItemsSourceProperty, "AuthSignatory");
			cboSignName.SelectionChanged += PANFromName_SelectionChanged;
			AddField(periodPanel, "Signatory", cboSignName);
			txtSignID = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtSignID.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding { Path = new PropertyPath(SignIDProperty), UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
			AddField(periodPanel, "PAN", txtSignID);
			btnGetEVCOTP = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Get EVC OTP" };
			btnGetEVCOTP.Click += btnGetEVCOTP_Click;
			periodPanel.Children.Add(btnGetEVCOTP);
			txtEVCOTP = new System.Windows.Controls.TextBox { MinWidth = 80 };
			txtEVCOTP.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding { Path = new PropertyPath(EVCOTPProperty), UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
			AddField(periodPanel, "OTP", txtEVCOTP);
			txtAckNo = new System.Windows.Controls.TextBox { MinWidth = 120 };
			txtAckNo.SetBinding(System.Windows.Controls.TextBox.TextProperty, "ReturnAckNo");
			AddField(periodPanel, "Ack No", txtAckNo);
			btnSendWhatsApp = new System.Windows.Controls.Button { Content = "Send WhatsApp" };
			btnSendWhatsApp.Click += btnSendWhatsApp_Click;
			periodPanel.Children.Add(btnSendWhatsApp);
			System.Windows.Controls.Grid.SetRow(periodPanel, 0);
			GSTR6LayoutRoot.Children.Add(periodPanel);

			// Actions
			var actionPanel = new System.Windows.Controls.WrapPanel();
			var btnSave = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Save" };
			btnSave.Click += btnSave_Click;
			actionPanel.Children.Add(btnSave);

			var btnGenerateGSTR6JSon = new Syncfusion.Windows.Tools.Controls.DropDownButtonAdv { Label = "Generate JSON", Content = CreateSelectAllList() };
			btnGenerateGSTR6JSon.DropDownClosed += btnGenerateGSTR6JSon_DropDownClosed;
			actionPanel.Children.Add(btnGenerateGSTR6JSon);

			btnImportJson = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Import JSON" };
			btnImportJson.Click += btnImportJson_Click;
			actionPanel.Children.Add(btnImportJson);

			var btnMarkAsUploaded = new Syncfusion.Windows.Tools.Controls.DropDownButtonAdv { Label = "Mark As Uploaded", Content = CreateSelectAllList() };
			btnMarkAsUploaded.DropDownClosed += btnMarkAsUploaded_DropDownClosed;
			actionPanel.Children.Add(btnMarkAsUploaded);

			var btnUnmarkAsUploaded = new Syncfusion.Windows.Tools.Controls.DropDownButtonAdv { Label = "Unmark As Uploaded", Content = CreateSelectAllList() };
			btnUnmarkAsUploaded.DropDownClosed += btnUnmarkAsUploaded_DropDownClosed;
			actionPanel.Children.Add(btnUnmarkAsUploaded);

			btnImportErrorFile = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Import Error File" };
			btnImportErrorFile.Click += btnImportError_Click;
			actionPanel.Children.Add(btnImportErrorFile);

			btnValidate = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Validate" };
			btnValidate.Click += btnValidate_Click;
			actionPanel.Children.Add(btnValidate);

			btnAutoFillGSTR6 = new Syncfusion.Windows.Tools.Controls.DropDownButtonAdv { Label = "Auto Fill", Content = CreateSelectAllList() };
			btnAutoFillGSTR6.DropDownClosed += btnAutoFillGSTR6_DropDownClosed;
			actionPanel.Children.Add(btnAutoFillGSTR6);

			btnUpload = new Syncfusion.Windows.Tools.Controls.DropDownButtonAdv { Label = "Upload", Content = CreateSelectAllList() };
			btnUpload.DropDownClosed += btnUploadGSTR6_DropDownClosed;
			actionPanel.Children.Add(btnUpload);

			btnGenerateITC = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Generate ITC" };
			btnGenerateITC.Click += btnGenerateITC_Click;
			actionPanel.Children.Add(btnGenerateITC);

			var btnDownloadData = new Syncfusion.Windows.Tools.Controls.DropDownButtonAdv { Label = "Download Data", Content = CreateSelectAllList() };
			btnDownloadData.DropDownClosed += DownloadData_DropDownClosed;
			actionPanel.Children.Add(btnDownloadData);

			btnSaveCrossITC = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Save Cross ITC" };
			btnSaveCrossITC.Click += btnSaveCrossITC_Click;
			actionPanel.Children.Add(btnSaveCrossITC);

			btnSubmitGSTR6 = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Submit" };
			btnSubmitGSTR6.Click += btnSubmitGSTR6_Click;
			actionPanel.Children.Add(btnSubmitGSTR6);

			btnGetGSTR6FileSummary = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Get File Summary" };
			btnGetGSTR6FileSummary.Click += btnDownloadData_Click;
			actionPanel.Children.Add(btnGetGSTR6FileSummary);

			btnGetLateFee = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Get Late Fee" };
			btnGetLateFee.Click += btnGetLateFee_Click;
			actionPanel.Children.Add(btnGetLateFee);

			btnOffSet = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Pay Liability" };
			btnOffSet.Click += btnPayLiability_Click;
			actionPanel.Children.Add(btnOffSet);

			btnFinalData = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Final Data" };
			btnFinalData.Click += btnDownloadData_Click;
			actionPanel.Children.Add(btnFinalData);

			cboSignType = new System.Windows.Controls.ComboBox { MinWidth = 80 };
			cboSignType.ItemsSource = new[] { "DSC", "EVC", "ESign" }; cboSignType.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, "SignType");
			AddField(actionPanel, "Sign Type", cboSignType);

			btnFileGSTR6 = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "File" };
			btnFileGSTR6.Click += btnFileGSTR6_Click;
			actionPanel.Children.Add(btnFileGSTR6);
			var prgBar = new ProgressControl();
			prgBar.SetBinding(DataContextProperty, "ProgressPanel");
			actionPanel.Children.Add(prgBar);
			System.Windows.Controls.Grid.SetRow(actionPanel, 1);
			GSTR6LayoutRoot.Children.Add(actionPanel);

			txtNote = new System.Windows.Controls.TextBlock { TextWrapping = System.Windows.TextWrapping.Wrap };
			System.Windows.Controls.Grid.SetRow(txtNote, 2);
			GSTR6LayoutRoot.Children.Add(txtNote);

			MainTab = new Syncfusion.Windows.Tools.Controls.TabControlExt();

			// Summary
			tabSummary = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "Summary" };
			var summaryPanel = new System.Windows.Controls.DockPanel();
			var summaryToolbar = new System.Windows.Controls.WrapPanel();
			chkIncludeRejectPending = new System.Windows.Controls.CheckBox { Content = "Include Rejected / Pending" };
			summaryToolbar.Children.Add(chkIncludeRejectPending);
			btnRefreshSummary = new System.Windows.Controls.Button { Content = "Refresh" };
			btnRefreshSummary.Click += btnRefreshSummary_Click;
			summaryToolbar.Children.Add(btnRefreshSummary);
			btnCheckReturnStatus = new Syncfusion.Windows.Tools.Controls.ButtonAdv { Label = "Check Return Status" };
			btnCheckReturnStatus.Click += btnCheckReturnStatus_Click;
			summaryToolbar.Children.Add(btnCheckReturnStatus);
			System.Windows.Controls.DockPanel.SetDock(summaryToolbar, System.Windows.Controls.Dock.Top);
			summaryPanel.Children.Add(summaryToolbar);

			var taxpayerPanel = new System.Windows.Controls.WrapPanel();
			txtGSTIN = new System.Windows.Controls.TextBox { MinWidth = 140 };
			txtGSTIN.SetBinding(System.Windows.Controls.TextBox.TextProperty, "GSTIN");
			AddField(taxpayerPanel, "GSTIN", txtGSTIN);
			txtLegalName = new System.Windows.Controls.TextBox { MinWidth = 200 };
			txtLegalName.SetBinding(System.Windows.Controls.TextBox.TextProperty, "LegalName");
			AddField(taxpayerPanel, "Legal Name", txtLegalName);
			txtTradeName = new System.Windows.Controls.TextBox { MinWidth = 200 };
			txtTradeName.SetBinding(System.Windows.Controls.TextBox.TextProperty, "TradeName");
			AddField(taxpayerPanel, "Trade Name", txtTradeName);
			txtAgrTurnover = new Syncfusion.Windows.Shared.CurrencyTextBox { MinWidth = 120 };
			txtAgrTurnover.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.GrossTurnOver");
			AddField(taxpayerPanel, "Aggregate Turnover", txtAgrTurnover);
			System.Windows.Controls.DockPanel.SetDock(taxpayerPanel, System.Windows.Controls.Dock.Top);
			summaryPanel.Children.Add(taxpayerPanel);

			sfReturnStatus = new Syncfusion.UI.Xaml.Grid.SfDataGrid { MaxHeight = 200 };
			sfReturnStatus.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSourceReturnStatus");
			sfReturnStatus.RowValidated += Schedule_RowValidated;
			sfReturnStatus.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
			System.Windows.Controls.DockPanel.SetDock(sfReturnStatus, System.Windows.Controls.Dock.Bottom);
			summaryPanel.Children.Add(sfReturnStatus);

			sfSummary = new Syncfusion.UI.Xaml.Grid.SfDataGrid();
			sfSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "Summary");
			sfSummary.QueryCoveredRange += sfSummary_QueryCoveredRange;
			summaryPanel.Children.Add(sfSummary);
			tabSummary.Content = summaryPanel;
			MainTab.Items.Add(tabSummary);

			// B2B
			TabB2B = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "B2B" };
			btnB2BErrorRecord = new System.Windows.Controls.Button { Content = "Error Records" };
			btnB2BErrorRecord.Click += btnB2BErrorRecord_Click;
			btnB2BAllRecord = new System.Windows.Controls.Button { Content = "All Records" };
			btnB2BAllRecord.Click += btnB2BAllRecord_Click;
			sfb2binv = new Syncfusion.UI.Xaml.Grid.SfDataGrid { RecordContextMenu = gridContextMenu };
			sfb2binv.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.B2BInvs");
			sfb2binv.RowValidated += Schedule_RowValidated;
			sfb2binv.GridPasteContent += SfGrid_GridPasteContent;
			sfb2binv.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
			sfb2binv.CurrentCellEndEdit += CurrentCellEndEditB2BEvent;
			sfb2binv.AddNewRowInitiating += AddNewRowInChildGrid;
			sfb2binv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(GridKeyDownEvent));
			sfb2binv.CurrentCellActivated += AddRowOnKeyDown;
			sfb2binv.ItemsSourceChanged += Grid_ItemsSourceChanged;
			TabB2B.Content = CreateSchedulePanel(btnB2BErrorRecord, btnB2BAllRecord, sfb2binv);
			MainTab.Items.Add(TabB2B);

			// B2BA
			TabB2BA = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "B2BA" };
			btnB2BAErrorRecord = new System.Windows.Controls.Button { Content = "Error Records" };
			btnB2BAErrorRecord.Click += btnB2BAErrorRecord_Click;
			btnB2BAAllRecord = new System.Windows.Controls.Button { Content = "All Records" };
			btnB2BAAllRecord.Click += btnB2BAAllRecord_Click;
			sfb2bainv = new Syncfusion.UI.Xaml.Grid.SfDataGrid { RecordContextMenu = gridContextMenu };
			sfb2bainv.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.B2BAInvs");
			sfb2bainv.RowValidated += Schedule_RowValidated;
			sfb2bainv.GridPasteContent += SfGrid_GridPasteContent;
			sfb2bainv.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
			sfb2bainv.CurrentCellEndEdit += CurrentCellEndEditB2BAEvent;
			sfb2bainv.AddNewRowInitiating += AddNewRowInChildGrid;
			sfb2bainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(GridKeyDownEvent));
			sfb2bainv.CurrentCellActivated += AddRowOnKeyDown;
			sfb2bainv.ItemsSourceChanged += Grid_ItemsSourceChanged;
			TabB2BA.Content = CreateSchedulePanel(btnB2BAErrorRecord, btnB2BAAllRecord, sfb2bainv);
			MainTab.Items.Add(TabB2BA);

			// CDN
			TabCDN = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "CDN" };
			btnCDNRErrorRecord = new System.Windows.Controls.Button { Content = "Error Records" };
			btnCDNRErrorRecord.Click += btnCDNRErrorRecord_Click;
			btnCDNRAllRecord = new System.Windows.Controls.Button { Content = "All Records" };
			btnCDNRAllRecord.Click += btnCDNRAllRecord_Click;
			sfcdninv = new Syncfusion.UI.Xaml.Grid.SfDataGrid { RecordContextMenu = gridContextMenu };
			sfcdninv.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.CreditDebit");
			sfcdninv.RowValidated += Schedule_RowValidated;
			sfcdninv.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
			sfcdninv.GridPasteContent += SfGrid_GridPasteContent;
			sfcdninv.ItemsSourceChanged += Grid_ItemsSourceChanged;
			sfcdninv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(GridKeyDownEvent));
			sfcdninv.CurrentCellActivated += AddRowOnKeyDown;
			sfcdninv.CurrentCellEndEdit += CurrentCellEndEditCDNEvent;
			TabCDN.Content = CreateSchedulePanel(btnCDNRErrorRecord, btnCDNRAllRecord, sfcdninv);
			MainTab.Items.Add(TabCDN);

			// CDNA
			TabCDNA = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "CDNA" };
			btnCDNRAErrorRecord = new System.Windows.Controls.Button { Content = "Error Records" };
			btnCDNRAErrorRecord.Click += btnCDNRAErrorRecord_Click;
			btnCDNRAAllRecord = new System.Windows.Controls.Button { Content = "All Records" };
			btnCDNRAAllRecord.Click += btnCDNRAAllRecord_Click;
			sfcdnainv = new Syncfusion.UI.Xaml.Grid.SfDataGrid { RecordContextMenu = gridContextMenu };
			sfcdnainv.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.CreditDebitAmedment");
			sfcdnainv.RowValidated += Schedule_RowValidated;
			sfcdnainv.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
			sfcdnainv.GridPasteContent += SfGrid_GridPasteContent;
			sfcdnainv.ItemsSourceChanged += Grid_ItemsSourceChanged;
			sfcdnainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(GridKeyDownEvent));
			sfcdnainv.CurrentCellActivated += AddRowOnKeyDown;
			sfcdnainv.CurrentCellEndEdit += CurrentCellEndEditCDNAEvent;
			TabCDNA.Content = CreateSchedulePanel(btnCDNRAErrorRecord, btnCDNRAAllRecord, sfcdnainv);
			MainTab.Items.Add(TabCDNA);

			// ISD
			TabISD = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "ISD" };
			btnISDErrorRecord = new System.Windows.Controls.Button { Content = "Error Records" };
			btnISDErrorRecord.Click += btnISDErrorRecord_Click;
			btnISDAllRecord = new System.Windows.Controls.Button { Content = "All Records" };
			btnISDAllRecord.Click += btnISDAllRecord_Click;
			sfISD = new Syncfusion.UI.Xaml.Grid.SfDataGrid { RecordContextMenu = gridContextMenu };
			sfISD.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.Isd");
			sfISD.RowValidated += Schedule_RowValidated;
			sfISD.GridPasteContent += SfGrid_GridPasteContent;
			sfISD.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
			sfISD.AddNewRowInitiating += AddNewRowInChildGrid;
			sfISD.CurrentCellEndEdit += CurrentCellEndEditISDEvent;
			sfISD.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(GridKeyDownEvent));
			sfISD.CurrentCellActivated += AddRowOnKeyDown;
			sfISD.ItemsSourceChanged += Grid_ItemsSourceChanged;
			TabISD.Content = CreateSchedulePanel(btnISDErrorRecord, btnISDAllRecord, sfISD);
			MainTab.Items.Add(TabISD);

			// ISDA
			TabISDA = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "ISDA" };
			btnISDAErrorRecord = new System.Windows.Controls.Button { Content = "Error Records" };
			btnISDAErrorRecord.Click += btnISDAErrorRecord_Click;
			btnISDAAllRecord = new System.Windows.Controls.Button { Content = "All Records" };
			btnISDAAllRecord.Click += btnISDAAllRecord_Click;
			sfISDA = new Syncfusion.UI.Xaml.Grid.SfDataGrid { RecordContextMenu = gridContextMenu };
			sfISDA.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSource.Isda");
			sfISDA.RowValidated += Schedule_RowValidated;
			sfISDA.GridPasteContent += SfGrid_GridPasteContent;
			sfISDA.CurrentCellBeginEdit += CurrentCellBeginEditEvent;
			sfISDA.AddNewRowInitiating += AddNewRowInChildGrid;
			sfISDA.CurrentCellEndEdit += CurrentCellEndEditISDAEvent;
			sfISDA.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(GridKeyDownEvent));
			sfISDA.CurrentCellActivated += AddRowOnKeyDown;
			sfISDA.ItemsSourceChanged += Grid_ItemsSourceChanged;
			TabISDA.Content = CreateSchedulePanel(btnISDAErrorRecord, btnISDAAllRecord, sfISDA);
			MainTab.Items.Add(TabISDA);

			// ITC
			TabITC = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "ITC" };
			var itcPanel = new System.Windows.Controls.StackPanel();
			var totalItcPanel = new System.Windows.Controls.WrapPanel();
			txtTotalItcIGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtTotalItcIGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.TotalItcIGSTAmt");
			AddField(totalItcPanel, "Total ITC IGST", txtTotalItcIGSTAmt);
			txtTotalItcCGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtTotalItcCGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.TotalItcCGSTAmt");
			AddField(totalItcPanel, "CGST", txtTotalItcCGSTAmt);
			txtTotalItcSGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtTotalItcSGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.TotalItcSGSTAmt");
			AddField(totalItcPanel, "SGST", txtTotalItcSGSTAmt);
			txtTotalItcInvCessAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtTotalItcInvCessAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.TotalItcInvCessAmt");
			AddField(totalItcPanel, "Cess", txtTotalItcInvCessAmt);
			itcPanel.Children.Add(totalItcPanel);
			var ineligibleItcPanel = new System.Windows.Controls.WrapPanel();
			txtIneligibleItcIGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtIneligibleItcIGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.IneligibleItcIGSTAmt");
			AddField(ineligibleItcPanel, "Ineligible ITC IGST", txtIneligibleItcIGSTAmt);
			txtIneligibleItcCGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtIneligibleItcCGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.IneligibleItcCGSTAmt");
			AddField(ineligibleItcPanel, "CGST", txtIneligibleItcCGSTAmt);
			IneligibleItcSGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			IneligibleItcSGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.IneligibleItcSGSTAmt");
			AddField(ineligibleItcPanel, "SGST", IneligibleItcSGSTAmt);
			txtIneligibleItcInvCessAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtIneligibleItcInvCessAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.IneligibleItcInvCessAmt");
			AddField(ineligibleItcPanel, "Cess", txtIneligibleItcInvCessAmt);
			itcPanel.Children.Add(ineligibleItcPanel);
			var eligibleItcPanel = new System.Windows.Controls.WrapPanel();
			txtEligibleItcIGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtEligibleItcIGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.EligibleItcIGSTAmt");
			AddField(eligibleItcPanel, "Eligible ITC IGST", txtEligibleItcIGSTAmt);
			txtEligibleItcCGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtEligibleItcCGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.EligibleItcCGSTAmt");
			AddField(eligibleItcPanel, "CGST", txtEligibleItcCGSTAmt);
			txtEligibleItcSGSTAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtEligibleItcSGSTAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.EligibleItcSGSTAmt");
			AddField(eligibleItcPanel, "SGST", txtEligibleItcSGSTAmt);
			txtEligibleItcInvCessAmt = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtEligibleItcInvCessAmt.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.EligibleItcInvCessAmt");
			AddField(eligibleItcPanel, "Cess", txtEligibleItcInvCessAmt);
			itcPanel.Children.Add(eligibleItcPanel);
			TabITC.Content = itcPanel;
			MainTab.Items.Add(TabITC);

			// Late fees
			TabLateFees = new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "Late Fees" };
			var lateFeesPanel = new System.Windows.Controls.StackPanel();
			btnBalanceAndAutoSetOff = new System.Windows.Controls.Button { Content = "Balance And Auto Set Off", HorizontalAlignment = System.Windows.HorizontalAlignment.Left };
			btnBalanceAndAutoSetOff.Click += btnBalanceAndAutoSetOff_Click;
			lateFeesPanel.Children.Add(btnBalanceAndAutoSetOff);
			var liabilityPanel = new System.Windows.Controls.WrapPanel();
			txtLiabilityId = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtLiabilityId.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.LiabilityId");
			AddField(liabilityPanel, "Liability Id", txtLiabilityId);
			txtTranCode = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtTranCode.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.TransactionId");
			AddField(liabilityPanel, "Transaction Code", txtTranCode);
			txtDate = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtDate.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.LateFeeDate");
			AddField(liabilityPanel, "Date", txtDate);
			txtDebitId = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtDebitId.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.latefeesDebitNo");
			AddField(liabilityPanel, "Debit Id", txtDebitId);
			lateFeesPanel.Children.Add(liabilityPanel);
			var cgstPanel = new System.Windows.Controls.WrapPanel();
			txtlatefeesCGST = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtlatefeesCGST.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.latefeesCGST");
			AddField(cgstPanel, "Late Fees CGST", txtlatefeesCGST);
			txtCashCGSTAvailable = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtCashCGSTAvailable.SetBinding(System.Windows.Controls.TextBox.TextProperty, "CashBalance.Cash_CgstFee");
			AddField(cgstPanel, "Cash Available", txtCashCGSTAvailable);
			txtPaidCashCGST = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtPaidCashCGST.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.PaidCashCGST");
			AddField(cgstPanel, "Paid In Cash", txtPaidCashCGST);
			txtRemainingBallatefeesCGST = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtRemainingBallatefeesCGST.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.RemainingBallatefeesCGST");
			AddField(cgstPanel, "Remaining Balance", txtRemainingBallatefeesCGST);
			lateFeesPanel.Children.Add(cgstPanel);
			var sgstPanel = new System.Windows.Controls.WrapPanel();
			txtlatefeesSGST = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtlatefeesSGST.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.latefeesSGST");
			AddField(sgstPanel, "Late Fees SGST", txtlatefeesSGST);
			txtCashSGSTAvailable = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtCashSGSTAvailable.SetBinding(System.Windows.Controls.TextBox.TextProperty, "CashBalance.Cash_SgstFee");
			AddField(sgstPanel, "Cash Available", txtCashSGSTAvailable);
			txtPaidCashSGST = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtPaidCashSGST.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.PaidCashSGST");
			AddField(sgstPanel, "Paid In Cash", txtPaidCashSGST);
			txtRemainingBallatefeesSGST = new System.Windows.Controls.TextBox { MinWidth = 100 };
			txtRemainingBallatefeesSGST.SetBinding(System.Windows.Controls.TextBox.TextProperty, "DataSource.RemainingBallatefeesSGST");
			AddField(sgstPanel, "Remaining Balance", txtRemainingBallatefeesSGST);
			lateFeesPanel.Children.Add(sgstPanel);
			TabLateFees.Content = lateFeesPanel;
			MainTab.Items.Add(TabLateFees);

			// Downloaded summary
			var downloadedSummaryPanel = new System.Windows.Controls.StackPanel();
			sfDownloadedSecSummary = new Syncfusion.UI.Xaml.Grid.SfDataGrid();
			sfDownloadedSecSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSourceReturn.Gstr6Summaries[0].SectionSummaries");
			sfDownloadedSecSummary.RowValidated += Schedule_RowValidated;
			downloadedSummaryPanel.Children.Add(sfDownloadedSecSummary);
			sfDownloadedCPSummary = new Syncfusion.UI.Xaml.Grid.SfDataGrid();
			sfDownloadedCPSummary.SetBinding(SfDataGrid.ItemsSourceProperty, new System.Windows.Data.Binding("SelectedItem.CounterPartySummaries") { Source = sfDownloadedSecSummary });
			sfDownloadedCPSummary.RowValidated += Schedule_RowValidated;
			downloadedSummaryPanel.Children.Add(sfDownloadedCPSummary);
			MainTab.Items.Add(new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "Downloaded Summary", Content = downloadedSummaryPanel });

			// Errors
			var errorPanel = new System.Windows.Controls.DockPanel();
			docSchemaValidationError = new System.Windows.Controls.DockPanel();
			ErrorList = new System.Windows.Controls.ListBox();
			docSchemaValidationError.Children.Add(ErrorList);
			System.Windows.Controls.DockPanel.SetDock(docSchemaValidationError, System.Windows.Controls.Dock.Top);
			errorPanel.Children.Add(docSchemaValidationError);
			docSoftwareValidationError = new System.Windows.Controls.DockPanel();
			sfError = new Syncfusion.UI.Xaml.Grid.SfDataGrid();
			sfError.SetBinding(SfDataGrid.ItemsSourceProperty, "ValidationErrorList");
			sfError.CellDoubleTapped += sfError_CellDoubleTapped;
			docSoftwareValidationError.Children.Add(sfError);
			errorPanel.Children.Add(docSoftwareValidationError);
			MainTab.Items.Add(new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "Errors", Content = errorPanel });

			// Download log
			sfDownloadLog = new Syncfusion.UI.Xaml.Grid.SfDataGrid();
			sfDownloadLog.SetBinding(SfDataGrid.ItemsSourceProperty, "DsAPICallingLog");
			MainTab.Items.Add(new Syncfusion.Windows.Tools.Controls.TabItemExt { Header = "Download Log", Content = sfDownloadLog });

			System.Windows.Controls.Grid.SetRow(MainTab, 3);
			GSTR6LayoutRoot.Children.Add(MainTab);

			Content = GSTR6LayoutRoot;
		}

		/// <summary>
		/// Creates a menu entry wired to its click handler.
		/// </summary>
		private static System.Windows.Controls.MenuItem CreateMenuItem(string header, System.Windows.RoutedEventHandler handler)
		{
			var menuItem = new System.Windows.Controls.MenuItem { Header = header };
			// The handler is attached once here, and every grid that shows the shared menu fires
			// this same item.
			menuItem.Click += handler;
			return menuItem;
		}

		/// <summary>
		/// Returns a fresh checklist holding the "Select All" entry and the six schedules the
		/// dropdown handlers look for; the selected and unselected handlers of "Select All" are
		/// shared by every dropdown that uses one of these lists.
		/// </summary>
		private Syncfusion.Windows.Tools.Controls.CheckListBox CreateSelectAllList()
		{
			// Each call builds a new CheckListBox because a WPF element can have only one logical
			// parent, so one list could not serve as the Content of several dropdown buttons.
			var list = new Syncfusion.Windows.Tools.Controls.CheckListBox();
			var selectAllItem = new Syncfusion.Windows.Tools.Controls.CheckListBoxItem { Content = "Select All" };
			// Only the Select All item gets Selected and Unselected handlers; the schedule entries
			// carry no handlers of their own.
			selectAllItem.Selected += CheckListBoxItem_Selected;
			selectAllItem.Unselected += CheckListBoxItem_Unselected;
			list.Items.Add(selectAllItem);
			// Schedule names follow Select All in a fixed order, so Select All is always at index
			// 0 and B2B through ISDA sit at indexes 1 to 6.
			foreach (var schedule in new[] { "B2B", "B2BA", "CDN", "CDNA", "ISD", "ISDA" }) list.Items.Add(new Syncfusion.Windows.Tools.Controls.CheckListBoxItem { Content = schedule });
			return list;
		}

		/// <summary>
		/// Adds a caption followed by its control, in that order, so in a WrapPanel the caption
		/// stays on the left of the control unless the line wraps between them.
		/// </summary>
		private static void AddField(System.Windows.Controls.Panel panel, string label, System.Windows.UIElement control)
		{
			// Vertical centring keeps the caption level with taller controls such as combo boxes.
			panel.Children.Add(new System.Windows.Controls.TextBlock { Text = label, Margin = new System.Windows.Thickness(6, 0, 4, 0), VerticalAlignment = System.Windows.VerticalAlignment.Center });
			// The control goes in straight after its caption, so the control must not already have
			// a parent panel.
			panel.Children.Add(control);
		}

		/// <summary>
		/// Lays out a schedule tab with its two filter buttons across the top and the grid below.
		/// </summary>
		private static System.Windows.Controls.DockPanel CreateSchedulePanel(System.Windows.Controls.Button errorRecordButton, System.Windows.Controls.Button allRecordButton, Syncfusion.UI.Xaml.Grid.SfDataGrid grid)
		{
			var panel = new System.Windows.Controls.DockPanel();
			// Horizontal stacking places the error-records button to the left of the all-records
			// button, in argument order.
			var buttons = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
			buttons.Children.Add(errorRecordButton);
			buttons.Children.Add(allRecordButton);
			// Docked to the top, the button strip takes only its own height and leaves the rest of
			// the panel to the grid.
			System.Windows.Controls.DockPanel.SetDock(buttons, System.Windows.Controls.Dock.Top);
			panel.Children.Add(buttons);
			// The grid has to be the last child, because a DockPanel stretches its last child over
			// the remaining area.
			panel.Children.Add(grid);
			return panel;
		}
	}
}
