/*
 * Builds in code the whole visual tree of the GSTR4 upload control. The root is a four-row grid: a
 * tool bar of period, signing and action controls, a wrapping note, a progress panel, and a tab
 * control that takes all remaining height. The tabs hold instructions, a summary, one tab per
 * schedule, TDS, payment of tax, debit entries, downloaded summaries and errors. Every element
 * binds by path to the control's data context, so properties such as FY, Month, DataSource.B2BInvs
 * or TaxPayableSummary must exist there for the views to fill. InitializeComponent must run before
 * any internal field is read, and MainTab must exist before CreateScheduleTab runs, because that
 * method appends each tab to it and the tab order follows the call order.
 */
namespace EvviTo.Controls.GSTR
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.Windows.Tools.Controls;
    using API;
    using Newtonsoft.Json.Linq;
    using Properties;

    /// <summary>
    /// Upload GSTR4
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this control rather than kept per
        /// instance.
        /// </summary>
        static string navigatedFrom;

        /// <summary>
        /// Root of the layout and the control's Content. Its rows hold the tool bar, note, progress
        /// panel and tabs, and only the last row is star-sized.
        /// </summary>
        internal Grid GSTR4LayoutRoot;
        internal ComboBox cboYear;
        internal ComboBox cboMonth;
        /// <summary>
        /// Unlike the other period selectors this is a ComboBoxAdv, and its items come from the
        /// GSTR1 view-mode list.
        /// </summary>
        internal ComboBoxAdv cboViewMode;
        internal ComboBox cboSignType;
        internal TextBox txtSignID;
        internal TextBox txtAckNo;
        internal ButtonAdv btnSave;
        internal ButtonAdv btnImportjson;
        internal ButtonAdv btnImportErrorFile;
        /// <summary>
        /// The only check-list drop-down kept in a field. The Generate JSON, Mark, Unmark and
        /// Download drop-downs exist only as locals of CreateToolBar.
        /// </summary>
        internal DropDownButtonAdv btnUpload;
        internal ButtonAdv btnGetGSTR4Summary;
        internal ButtonAdv btnProceedToFile;
        internal ButtonAdv btnGetLiability;
        internal ButtonAdv btnFileGSTR4;
        internal ButtonAdv btnGetGSTR4FileSummary;
        internal TextBlock txtNote;
        /// <summary>
        /// Its DataContext is bound to ProgressPanel, so its own bindings resolve against that
        /// object rather than the control's data context.
        /// </summary>
        internal ProgressControl prgBar;
        internal TabControlExt MainTab;
        internal TabItemExt tabInstruction;
        internal TabItemExt tabSummary;
        internal SfDataGrid sfSummary;
        internal ButtonAdv btnCheckReturnStatus;
        internal SfDataGrid sfReturnStatus;
        internal DockPanel docTurnover;
        /// <summary>
        /// Holds the GSTIN, legal name and trade name boxes, docked left to right.
        /// </summary>
        internal TextBox txtGSTIN;
        internal TextBox txtLegalName;
        internal TextBox txtTradeName;
        internal TabItemExt TabB2B;
        internal Button btnB2BErrorRecord;
        internal Button btnB2BAllRecord;
        internal SfDataGrid sfb2binv;
        internal TabItemExt TabB2BA;
        internal Button btnB2BAErrorRecord;
        internal Button btnB2BAAllRecord;
        internal SfDataGrid sfb2bainv;
        internal TabItemExt TabB2BUR;
        internal Button btnB2BURErrorRecord;
        internal Button btnB2BURAllRecord;
        internal SfDataGrid sfb2bur;
        internal TabItemExt TabB2BURA;
        internal Button btnB2BURAErrorRecord;
        internal Button btnB2BURAAllRecord;
        internal SfDataGrid sfb2bura;
        internal TabItemExt TabImps;
        internal Button btnIMPSErrorRecord;
        internal Button btnIMPSAllRecord;
        internal SfDataGrid sfimps;
        internal TabItemExt TabImpsa;
        internal Button btnIMPSAErrorRecord;
        internal Button btnIMPSAAllRecord;
        internal SfDataGrid sfimpsa;
        internal TabItemExt TabCDNR;
        internal Button btnCDNRErrorRecord;
        internal Button btnCDNRAllRecord;
        internal SfDataGrid sfcdninv;
        internal TabItemExt TabCDNRA;
        internal Button btnCDNRAErrorRecord;
        internal Button btnCDNRAAllRecord;
        internal SfDataGrid sfcdnainv;
        internal TabItemExt TabCDNUR;
        internal Button btnCDNURErrorRecord;
        internal Button btnCDNURAllRecord;
        internal SfDataGrid sfcdnurinv;
        internal TabItemExt TabCDNURA;
        internal Button btnCDNURAErrorRecord;
        internal Button btnCDNURAAllRecord;
        internal SfDataGrid sfcdnurainv;
        internal TabItemExt TabTXOS;
        internal Button btnTXOSErrorRecord;
        internal Button btnTXOSAllRecord;
        internal SfDataGrid sftxos;
        internal TabItemExt TabTXOSA;
        internal Button btnTXOSAErrorRecord;
        internal Button btnTXOSAAllRecord;
        internal SfDataGrid sftxosa;
        internal TabItemExt TabAT;
        internal Button btnATErrorRecord;
        internal Button btnATAllRecord;
        internal SfDataGrid sfAT;
        internal TabItemExt TabATA;
        internal Button btnATAErrorRecord;
        internal Button btnATAAllRecord;
        internal SfDataGrid sfATA;
        internal TabItemExt TabAtadj;
        internal Button btnATADJErrorRecord;
        internal Button btnATADJAllRecord;
        internal SfDataGrid sfAdadj;
        internal TabItemExt TabAtAadj;
        internal Button btnATAADJErrorRecord;
        internal Button btnATAADJAllRecord;
        internal SfDataGrid sfATAadj;
        internal TabItemExt TabTDS;
        /// <summary>
        /// The TDS grid gets no error/all buttons and no end-edit handler, but it still allows new
        /// rows.
        /// </summary>
        internal SfDataGrid sfTDS;
        internal TabItemExt TabPaymentOfTax;
        internal Button btnAutoSetOffWithAPI;
        /// <summary>
        /// A read-only list view, not a data grid. It shows the same TaxPayableSummary collection
        /// as sfTaxPayableSummary.
        /// </summary>
        internal ListView lstTaxPayment;
        internal TabItemExt TabDebitEntries;
        internal SfDataGrid sfDebitEntries;
        /// <summary>
        /// Together with the five grids below it, this grid only raises RowValidated and has no
        /// edit, paste or key handlers.
        /// </summary>
        internal SfDataGrid sfDownloadedSummary;
        internal SfDataGrid sfDownloadedSecSummary;
        internal SfDataGrid sfDownloadedCPSummary;
        internal SfDataGrid sfDownloadedSCSummary;
        internal SfDataGrid sfTaxPayableSummary;
        internal SfDataGrid sfTaxPaidSummary;
        internal DockPanel docSchemaValidationError;
        internal ListBox ErrorList;
        internal DockPanel docSoftwareValidationError;
        internal SfDataGrid sfError;

        /// <summary>
        /// Builds the layout of the control and wires its events
        /// </summary>
        public void InitializeComponent()
        {
            this.Loaded += this.ApiUCBase_Loaded;
            this.ContextMenu = this.CreateContextMenu();

            this.GSTR4LayoutRoot = new Grid();
            this.GSTR4LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.GSTR4LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.GSTR4LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.GSTR4LayoutRoot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var toolBar = this.CreateToolBar();
            Grid.SetRow(toolBar, 0);
            this.GSTR4LayoutRoot.Children.Add(toolBar);

            this.txtNote = new TextBlock { TextWrapping = TextWrapping.Wrap };
            Grid.SetRow(this.txtNote, 1);
            this.GSTR4LayoutRoot.Children.Add(this.txtNote);

            this.prgBar = new ProgressControl();
            this.prgBar.SetBinding(DataContextProperty, "ProgressPanel");
            Grid.SetRow(this.prgBar, 2);
            this.GSTR4LayoutRoot.Children.Add(this.prgBar);

            this.MainTab = new TabControlExt();
            MainTab.SelectionChanged += this.MainTab_SelectionChanged;
            Grid.SetRow(this.MainTab, 3);
            this.GSTR4LayoutRoot.Children.Add(this.MainTab);

            this.tabInstruction = new TabItemExt { Header = "Instructions" };
            this.MainTab.Items.Add(this.tabInstruction);

            this.tabSummary = this.CreateSummaryTab();
            this.MainTab.Items.Add(this.tabSummary);

            this.btnB2BErrorRecord = this.CreateButton("Error Records", this.btnB2BErrorRecord_Click);
            this.btnB2BAllRecord = this.CreateButton("All Records", this.btnB2BAllRecord_Click);
            this.sfb2binv = this.CreateScheduleGrid(this.CurrentCellEndEditB2BEvent, true, "DataSource.B2BInvs");
            this.TabB2B = this.CreateScheduleTab("B2B", this.btnB2BErrorRecord, this.btnB2BAllRecord, this.sfb2binv);

            this.btnB2BAErrorRecord = this.CreateButton("Error Records", this.btnB2BAErrorRecord_Click);
            this.btnB2BAAllRecord = this.CreateButton("All Records", this.btnB2BAAllRecord_Click);
            this.sfb2bainv = this.CreateScheduleGrid(this.CurrentCellEndEditB2BAEvent, true, "DataSource.B2BAInvs");
            this.TabB2BA = this.CreateScheduleTab("B2BA", this.btnB2BAErrorRecord, this.btnB2BAAllRecord, this.sfb2bainv);

            this.btnB2BURErrorRecord = this.CreateButton("Error Records", this.btnB2BURErrorRecord_Click);
            this.btnB2BURAllRecord = this.CreateButton("All Records", this.btnB2BURAllRecord_Click);
            this.sfb2bur = this.CreateScheduleGrid(this.CurrentCellEndEditB2BUREvent, true, "DataSource.B2burs");
            this.TabB2BUR = this.CreateScheduleTab("B2BUR", this.btnB2BURErrorRecord, this.btnB2BURAllRecord, this.sfb2bur);

            this.btnB2BURAErrorRecord = this.CreateButton("Error Records", this.btnB2BURAErrorRecord_Click);
            this.btnB2BURAAllRecord = this.CreateButton("All Records", this.btnB2BURAAllRecord_Click);
            this.sfb2bura = this.CreateScheduleGrid(this.CurrentCellEndEditB2BURAEvent, true, "DataSource.B2burAs");
            this.TabB2BURA = this.CreateScheduleTab("B2BURA", this.btnB2BURAErrorRecord, this.btnB2BURAAllRecord, this.sfb2bura);

            this.btnIMPSErrorRecord = this.CreateButton("Error Records", this.btnIMPSErrorRecord_Click);
            this.btnIMPSAllRecord = this.CreateButton("All Records", this.btnIMPSAllRecord_Click);
            this.sfimps = this.CreateScheduleGrid(this.CurrentCellEndEditIMPSEvent, true, "DataSource.ImportServices");
            this.TabImps = this.CreateScheduleTab("IMPS", this.btnIMPSErrorRecord, this.btnIMPSAllRecord, this.sfimps);

            this.btnIMPSAErrorRecord = this.CreateButton("Error Records", this.btnIMPSAErrorRecord_Click);
            this.btnIMPSAAllRecord = this.CreateButton("All Records", this.btnIMPSAAllRecord_Click);
            this.sfimpsa = this.CreateScheduleGrid(this.CurrentCellEndEditIMPSAEvent, true, "DataSource.ImportServiceAmedments");
            this.TabImpsa = this.CreateScheduleTab("IMPSA", this.btnIMPSAErrorRecord, this.btnIMPSAAllRecord, this.sfimpsa);

            this.btnCDNRErrorRecord = this.CreateButton("Error Records", this.btnCDNRErrorRecord_Click);
            this.btnCDNRAllRecord = this.CreateButton("All Records", this.btnCDNRAllRecord_Click);
            this.sfcdninv = this.CreateScheduleGrid(this.CurrentCellEndEdiCDNREvent, false, "DataSource.CreditDebits");
            this.TabCDNR = this.CreateScheduleTab("CDNR", this.btnCDNRErrorRecord, this.btnCDNRAllRecord, this.sfcdninv);

            this.btnCDNRAErrorRecord = this.CreateButton("Error Records", this.btnCDNRAErrorRecord_Click);
            this.btnCDNRAAllRecord = this.CreateButton("All Records", this.btnCDNRAAllRecord_Click);
            this.sfcdnainv = this.CreateScheduleGrid(this.CurrentCellEndEdiCDNRAEvent, false, "DataSource.CreditDebitAmedments");
            this.TabCDNRA = this.CreateScheduleTab("CDNRA", this.btnCDNRAErrorRecord, this.btnCDNRAAllRecord, this.sfcdnainv);

            this.btnCDNURErrorRecord = this.CreateButton("Error Records", this.btnCDNURErrorRecord_Click);
            this.btnCDNURAllRecord = this.CreateButton("All Records", this.btnCDNURAllRecord_Click);
            this.sfcdnurinv = this.CreateScheduleGrid(this.CurrentCellEndEditCDNUREvent, false, "DataSource.CreditDebitsUnregister");
            this.TabCDNUR = this.CreateScheduleTab("CDNUR", this.btnCDNURErrorRecord, this.btnCDNURAllRecord, this.sfcdnurinv);

            this.btnCDNURAErrorRecord = this.CreateButton("Error Records", this.btnCDNURAErrorRecord_Click);
            this.btnCDNURAAllRecord = this.CreateButton("All Records", this.btnCDNURAAllRecord_Click);
            this.sfcdnurainv = this.CreateScheduleGrid(this.CurrentCellEndEditCDNURAEvent, false, "DataSource.CDNURA");
            this.TabCDNURA = this.CreateScheduleTab("CDNURA", this.btnCDNURAErrorRecord, this.btnCDNURAAllRecord, this.sfcdnurainv);

            this.btnTXOSErrorRecord = this.CreateButton("Error Records", this.btnTXOSErrorRecord_Click);
            this.btnTXOSAllRecord = this.CreateButton("All Records", this.btnTXOSAllRecord_Click);
            this.sftxos = this.CreateScheduleGrid(this.CurrentCellEndEditTxOsEvent, true, "DataSource.TaxOnOutwardSupply");
            this.TabTXOS = this.CreateScheduleTab("TXOS", this.btnTXOSErrorRecord, this.btnTXOSAllRecord, this.sftxos);

            this.btnTXOSAErrorRecord = this.CreateButton("Error Records", this.btnTXOSAErrorRecord_Click);
            this.btnTXOSAAllRecord = this.CreateButton("All Records", this.btnTXOSAAllRecord_Click);
            this.sftxosa = this.CreateScheduleGrid(this.CurrentCellEndEditTxOsAEvent, true, "DataSource.TaxOnOutwardSupplyAmedment");
            this.TabTXOSA = this.CreateScheduleTab("TXOSA", this.btnTXOSAErrorRecord, this.btnTXOSAAllRecord, this.sftxosa);

            this.btnATErrorRecord = this.CreateButton("Error Records", this.btnATErrorRecord_Click);
            this.btnATAllRecord = this.CreateButton("All Records", this.btnATAllRecord_Click);
            this.sfAT = this.CreateScheduleGrid(this.CurrentCellEndEditAdvTaxPaidEvent, true, "DataSource.AdvTaxPaidForReverseCharge");
            this.TabAT = this.CreateScheduleTab("AT", this.btnATErrorRecord, this.btnATAllRecord, this.sfAT);

            this.btnATAErrorRecord = this.CreateButton("Error Records", this.btnATAErrorRecord_Click);
            this.btnATAAllRecord = this.CreateButton("All Records", this.btnATAAllRecord_Click);
            this.sfATA = this.CreateScheduleGrid(this.CurrentCellEndEditAdvTaxPaidAmedmentEvent, true, "DataSource.AdvTaxPaidForReverseChargeAmedment");
            this.TabATA = this.CreateScheduleTab("ATA", this.btnATAErrorRecord, this.btnATAAllRecord, this.sfATA);

            this.btnATADJErrorRecord = this.CreateButton("Error Records", this.btnATADJErrorRecord_Click);
            this.btnATADJAllRecord = this.CreateButton("All Records", this.btnATADJAllRecord_Click);
            this.sfAdadj = this.CreateScheduleGrid(this.CurrentCellEndEditAdvTaxAdjustedEvent, true, "DataSource.AdvanceAdjusted");
            this.TabAtadj = this.CreateScheduleTab("ATADJ", this.btnATADJErrorRecord, this.btnATADJAllRecord, this.sfAdadj);

            this.btnATAADJErrorRecord = this.CreateButton("Error Records", this.btnATAADJErrorRecord_Click);
            this.btnATAADJAllRecord = this.CreateButton("All Records", this.btnATAADJAllRecord_Click);
            this.sfATAadj = this.CreateScheduleGrid(this.CurrentCellEndEditAdvTaxAdjustedAmedmentEvent, true, "DataSource.AdvanceAdjustedAmedment");
            this.TabAtAadj = this.CreateScheduleTab("ATAADJ", this.btnATAADJErrorRecord, this.btnATAADJAllRecord, this.sfATAadj);

            this.sfTDS = this.CreateScheduleGrid(null, true, "DataSource.TDSDetails");
            this.TabTDS = new TabItemExt { Header = "TDS", Content = this.sfTDS };
            this.MainTab.Items.Add(this.TabTDS);

            this.TabPaymentOfTax = this.CreatePaymentTab();
            this.MainTab.Items.Add(this.TabPaymentOfTax);

            this.sfDebitEntries = new SfDataGrid();
            this.sfDebitEntries.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSourceReturn.Gstr4Summaries[0].TaxPaidSummaryDetails");
            this.TabDebitEntries = new TabItemExt { Header = "Debit Entries", Content = this.sfDebitEntries };
            this.MainTab.Items.Add(this.TabDebitEntries);

            this.MainTab.Items.Add(this.CreateDownloadedSummaryTab());
            this.MainTab.Items.Add(this.CreateErrorTab());

            this.Content = this.GSTR4LayoutRoot;
        }

        /// <summary>
        /// Creates the context menu of the control
        /// </summary>
        /// <returns>Context menu</returns>
        private ContextMenu CreateContextMenu()
        {
            // Shared by the whole control, so each action applies wherever the menu is opened,
            // whatever tab or grid is under the pointer.
            var menu = new ContextMenu();
            menu.Items.Add(this.CreateMenuItem("Delete", this.OnDeleteClick));
            menu.Items.Add(this.CreateMenuItem("Preview Sheet", this.OnPreviewSheetClick));
            menu.Items.Add(this.CreateMenuItem("Export to PDF", this.OnExportToPDFClick));
            menu.Items.Add(this.CreateMenuItem("Export to Excel", this.OnExportToExcelClick));
            menu.Items.Add(this.CreateMenuItem("Mark Records as Uploaded", this.OnMarkRecordUploadedClick));
            menu.Items.Add(this.CreateMenuItem("Unmark Records as Uploaded", this.OnUnmarkRecordUploadedClick));
            return menu;
        }

        /// <summary>
        /// Wires the click handler before returning, so the item is live as soon as it is added to
        /// the menu.
        /// </summary>
        private MenuItem CreateMenuItem(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            item.Click += click;
            return item;
        }

        /// <summary>
        /// Creates the period selection and action bar
        /// </summary>
        /// <returns>Tool bar panel</returns>
        private WrapPanel CreateToolBar()
        {
            // Binds the selected year to FY and also listens to SelectionChanged. Changing the
            // year both updates FY and runs FYSelectionChanged.
            this.cboYear = new ComboBox { MinWidth = 100, ItemsSource = SharedLists.YearList };
            this.cboYear.SetBinding(Selector.SelectedValueProperty, "FY");
            this.cboYear.SelectionChanged += this.FYSelectionChanged;
            // Shows each quarter's Name but writes its Code into Month.
            this.cboMonth = new ComboBox { MinWidth = 100, ItemsSource = SharedLists.QuarterListNew, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            this.cboMonth.SetBinding(Selector.SelectedValueProperty, "Month");
            this.cboViewMode = new ComboBoxAdv { MinWidth = 100, ItemsSource = GstrLists.ViewModeGSTR1List };
            this.cboViewMode.SetBinding(Selector.SelectedValueProperty, "ViewMode");
            this.cboSignType = new ComboBox { MinWidth = 80, ItemsSource = SharedLists.SignType };
            this.cboSignType.SetBinding(Selector.SelectedValueProperty, "SignType");
            this.txtSignID = new TextBox { MinWidth = 120 };
            this.txtSignID.SetBinding(TextBox.TextProperty, "SignID");
            var getEVCOTP = this.CreateButtonAdv("Get EVC OTP", this.btnGetEVCOTP_Click);
            // Holds at most six characters. PropertyChanged makes EVCOTP update on each keystroke
            // instead of when the box loses focus.
            var txtEVCOTP = new TextBox { MinWidth = 80, MaxLength = 6 };
            txtEVCOTP.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("EVCOTP") { UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
            // Read-only, so the acknowledgement number comes only from ReturnAckNo and is never
            // typed in.
            this.txtAckNo = new TextBox { MinWidth = 120, IsReadOnly = true };
            this.txtAckNo.SetBinding(TextBox.TextProperty, "ReturnAckNo");
            this.btnSave = this.CreateButtonAdv("Save", this.btnSave_Click);
            // The schedule names as the handlers test them: generate and upload name the
            // amendments of advances "_ATA" / "_ATAADJ", download, marking and unmarking "Amedment".
            var schedules = new[] { "B2B", "B2BA", "B2BUR", "B2BURA", "IMPS", "IMPSA", "CDNR", "CDNRA", "CDNUR", "CDNURA", "TXOS", "TXOSA", "Advance Paid Reverse Charge", "Advance Paid Reverse Charge_ATA", "Advance Adjusted", "Advance Adjusted_ATAADJ", "TDS" };
            // Used for marking, unmarking and download. It has the same count and order as
            // schedules and differs only in the two advance amendment names.
            var flagSchedules = new[] { "B2B", "B2BA", "B2BUR", "B2BURA", "IMPS", "IMPSA", "CDNR", "CDNRA", "CDNUR", "CDNURA", "TXOS", "TXOSA", "Advance Paid Reverse Charge", "Advance Paid Reverse Charge Amedment", "Advance Adjusted", "Advance Adjusted Amedment", "TDS" };
            // Generate JSON and Upload get the list with the "_ATA" / "_ATAADJ" names, so the same
            // schedule shows different text in those two drop-downs.
            var generateJson = this.CreateCheckDropDown("Generate JSON", this.btnGenerateGSTR4JSon_DropDownClosed, true, schedules);
            this.btnImportjson = this.CreateButtonAdv("Import JSON", this.btnImportJson_Click);
            var markAsUploaded = this.CreateCheckDropDown("Mark as Uploaded", this.btnMarkAsUploaded_DropDownClosed, true, flagSchedules);
            var unmarkAsUploaded = this.CreateCheckDropDown("Unmark as Uploaded", this.btnUnmarkAsUploaded_DropDownClosed, true, flagSchedules);
            this.btnImportErrorFile = this.CreateButtonAdv("Import Error File", this.btnImportError_Click);
            var validate = this.CreateButtonAdv("Validate", this.btnValidate_Click);
            this.btnUpload = this.CreateCheckDropDown("Upload", this.btnUploadGSTR4_DropDownClosed, true, schedules);
            // Download Data is the only drop-down built without Select All. Item positions in its
            // list are therefore one lower than in the other drop-downs.
            var downloadData = this.CreateCheckDropDown("Download Data", this.DownloadData_DropDownClosed, false, flagSchedules);
            this.btnGetGSTR4Summary = this.CreateButtonAdv("Get Summary", this.btnDownloadSummary_Click);
            this.btnProceedToFile = this.CreateButtonAdv("Proceed to File", this.btnProceedToFile_Click);
            var submit = this.CreateButtonAdv("Submit", this.btnSubmitGSTR4_Click);
            this.btnGetLiability = this.CreateButtonAdv("Get Liability", this.btnGetLiability_Click);
            this.btnFileGSTR4 = this.CreateButtonAdv("File Return", this.btnGSTR4Return_Click);
            this.btnGetGSTR4FileSummary = this.CreateButtonAdv("Final Data", this.btnFinalData_Click);

            // The array order below is the visual order. The WrapPanel moves controls that do not
            // fit onto a new line rather than clipping them.
            var panel = new WrapPanel();
            foreach (var element in new UIElement[]
            {
                this.cboYear, this.cboMonth, this.cboViewMode, this.cboSignType, this.txtSignID, getEVCOTP, txtEVCOTP, this.txtAckNo,
                this.btnSave, generateJson, this.btnImportjson, markAsUploaded, unmarkAsUploaded,
                this.btnImportErrorFile, validate, this.btnUpload, downloadData, this.btnGetGSTR4Summary,
                this.btnProceedToFile, submit, this.btnGetLiability, this.btnFileGSTR4, this.btnGetGSTR4FileSummary
            })
            {
                panel.Children.Add(element);
            }

            return panel;
        }

        /// <summary>
        /// ButtonAdv shows its text through Label, while the plain Button helper below uses
        /// Content.
        /// </summary>
        private ButtonAdv CreateButtonAdv(string label, RoutedEventHandler click)
        {
            var button = new ButtonAdv { Label = label };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Used for the error/all record buttons and payment actions inside tabs, which are plain
        /// WPF buttons rather than ButtonAdv.
        /// </summary>
        private Button CreateButton(string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Creates a drop down holding a check list of schedules
        /// </summary>
        /// <param name="label">Caption</param>
        /// <param name="closed">Handler called when the drop down closes</param>
        /// <param name="withSelectAll">Whether the list holds a select all item</param>
        /// <param name="schedules">The schedule items, named as the handler tests them</param>
        /// <returns>Drop down button</returns>
        private DropDownButtonAdv CreateCheckDropDown(string label, RoutedEventHandler closed, bool withSelectAll, string[] schedules)
        {
            // The given handler runs when the drop-down closes, not when an item is checked, so
            // one action covers every item ticked before closing.
            var dropDown = new DropDownButtonAdv { Label = label };
            dropDown.DropDownClosed += closed;
            // Holds the check items shown when the drop-down opens.
            var list = new CheckListBox();
            // When present, Select All is always the first item of the list, ahead of the schedule
            // items.
            if (withSelectAll)
            {
                var item = new CheckListBoxItem { Content = "Select All" };
                // Only the Select All item gets Selected/Unselected handlers. The schedule items
                // added below have none of their own.
                item.Selected += this.CheckListBoxItem_Selected;
                item.Unselected += this.CheckListBoxItem_Unselected;
                list.Items.Add(item);
            }

            foreach (var schedule in schedules)
            {
                // The item content is the schedule string exactly as passed, e.g. "Advance
                // Adjusted_ATAADJ" in the upload list.
                list.Items.Add(new CheckListBoxItem { Content = schedule });
            }

            dropDown.Content = list;
            return dropDown;
        }

        /// <summary>
        /// Creates the summary tab with return status and taxpayer details
        /// </summary>
        /// <returns>Summary tab</returns>
        private TabItemExt CreateSummaryTab()
        {
            this.txtGSTIN = new TextBox { MinWidth = 150 };
            // OneWay, so text typed into these boxes never writes back to GSTIN, LegalName or
            // TradeName.
            this.txtGSTIN.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("GSTIN") { Mode = System.Windows.Data.BindingMode.OneWay });
            this.txtLegalName = new TextBox { MinWidth = 200 };
            this.txtLegalName.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("LegalName") { Mode = System.Windows.Data.BindingMode.OneWay });
            this.txtTradeName = new TextBox { MinWidth = 200 };
            this.txtTradeName.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding("TradeName") { Mode = System.Windows.Data.BindingMode.OneWay });
            // A left-docked panel, so the three boxes sit side by side at their minimum widths.
            this.docTurnover = new DockPanel();
            foreach (var box in new[] { this.txtGSTIN, this.txtLegalName, this.txtTradeName })
            {
                DockPanel.SetDock(box, Dock.Left);
                this.docTurnover.Children.Add(box);
            }

            this.btnCheckReturnStatus = this.CreateButtonAdv("Check Return Status", this.btnCheckReturnStatus_Click);
            this.sfReturnStatus = new SfDataGrid();
            // Shares the schedule grids' RowValidated and begin-edit handlers, but gets no
            // end-edit, paste, key or new-row handling.
            this.sfReturnStatus.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSourceReturnStatus");
            this.sfReturnStatus.RowValidated += this.Schedule_RowValidated;
            this.sfReturnStatus.CurrentCellBeginEdit += this.CurrentCellBeginEditEvent;

            this.sfSummary = new SfDataGrid();
            this.sfSummary.SetBinding(SfDataGrid.ItemsSourceProperty, "Summary");
            // QueryCoveredRange lets the summary grid merge cells across rows or columns as the
            // handler decides.
            this.sfSummary.QueryCoveredRange += this.sfSummary_QueryCoveredRange;

            // Children docked Top stack downward in the order added. sfSummary is added last
            // without a dock, so it fills the remaining space.
            var panel = new DockPanel();
            DockPanel.SetDock(this.docTurnover, Dock.Top);
            DockPanel.SetDock(this.btnCheckReturnStatus, Dock.Top);
            DockPanel.SetDock(this.sfReturnStatus, Dock.Top);
            panel.Children.Add(this.docTurnover);
            panel.Children.Add(this.btnCheckReturnStatus);
            panel.Children.Add(this.sfReturnStatus);
            panel.Children.Add(this.sfSummary);

            return new TabItemExt { Header = "Summary", Content = panel };
        }

        /// <summary>
        /// Creates an editable schedule grid
        /// </summary>
        /// <param name="endEdit">Handler for the end of a cell edit, if any</param>
        /// <param name="allowNewRow">Whether new rows are initialised by the control</param>
        /// <param name="itemsSourcePath">The DataSource schedule the grid shows</param>
        /// <returns>Schedule grid</returns>
        private SfDataGrid CreateScheduleGrid(EventHandler<CurrentCellEndEditEventArgs> endEdit, bool allowNewRow, string itemsSourcePath)
        {
            var grid = new SfDataGrid();
            // The path is relative to the control's data context, e.g. "DataSource.B2BInvs" reads
            // the B2BInvs property of DataSource.
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, itemsSourcePath);
            grid.RowValidated += this.Schedule_RowValidated;
            grid.GridPasteContent += this.SfGrid_GridPasteContent;
            grid.CurrentCellBeginEdit += this.CurrentCellBeginEditEvent;
            // Null only for the TDS grid, which then has no end-edit handling.
            if (endEdit != null)
            {
                grid.CurrentCellEndEdit += endEdit;
            }

            // False for the CDNR, CDNRA, CDNUR and CDNURA grids, so AddNewRowInChildGrid never
            // runs when new rows start in those four.
            if (allowNewRow)
            {
                grid.AddNewRowInitiating += this.AddNewRowInChildGrid;
            }

            // Registered through the routed KeyDown event on the grid, so key presses raised
            // inside its cells reach GridKeyDownEvent as they bubble up.
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(this.GridKeyDownEvent));
            // AddRowOnKeyDown runs each time a cell becomes current, not only on key presses.
            grid.CurrentCellActivated += this.AddRowOnKeyDown;
            // Lets the control react when the bound schedule collection is replaced, for example
            // after DataSource changes.
            grid.ItemsSourceChanged += this.Grid_ItemsSourceChanged;
            return grid;
        }

        /// <summary>
        /// Creates a schedule tab and adds it to the main tab
        /// </summary>
        /// <param name="header">Tab header</param>
        /// <param name="errorButton">Button showing error records</param>
        /// <param name="allButton">Button showing all records</param>
        /// <param name="grid">Schedule grid</param>
        /// <returns>Schedule tab</returns>
        private TabItemExt CreateScheduleTab(string header, Button errorButton, Button allButton, SfDataGrid grid)
        {
            // The error and all record buttons sit side by side above the grid.
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(errorButton);
            buttons.Children.Add(allButton);
            DockPanel.SetDock(buttons, Dock.Top);

            // The grid is the last, undocked child, so it fills the space below the buttons.
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(grid);

            var tab = new TabItemExt { Header = header, Content = panel };
            // The tab is already in MainTab when returned, so callers must not add it again or it
            // would be inserted twice.
            this.MainTab.Items.Add(tab);
            return tab;
        }

        /// <summary>
        /// Creates the payment of tax tab
        /// </summary>
        /// <returns>Payment tab</returns>
        private TabItemExt CreatePaymentTab()
        {
            // Get Balance is only a local; its handler is the sole link to it.
            var getBalance = this.CreateButton("Get Balance", this.btnGetBalance_Click);
            this.btnAutoSetOffWithAPI = this.CreateButton("Auto Set Off", this.btnAutoSetOffWithAPI_Click);
            var offsetLiability = this.CreateButton("Offset Liability", this.btnOffsetLiability_Click);
            // Each payable row: its description, then per tax and head the amount payable and the
            // amount Auto Set Off pays for it.
            var taxPaymentView = new GridView();
            // Builds one column name per tax, head and paid flag, with tax outermost and the paid
            // flag innermost: IGSTTax, IGSTTaxPaid, IGSTIntrest, IGSTIntrestPaid and so on, up to
            // CessOtherPaid. That gives 4 × 5 × 2 = 40 columns plus TransactionDescription, 41 in
            // all.
            foreach (var member in new[] { "TransactionDescription" }.Concat(from tax in new[] { "IGST", "CGST", "SGST", "Cess" } from head in new[] { "Tax", "Intrest", "Penalty", "Fees", "Other" } from paid in new[] { "", "Paid" } select tax + head + paid))
            {
                // The header text is the bound property name itself. DisplayMemberBinding renders
                // each cell as plain text, so the list cannot be edited.
                taxPaymentView.Columns.Add(new GridViewColumn { Header = member, DisplayMemberBinding = new System.Windows.Data.Binding(member) });
            }

            this.lstTaxPayment = new ListView { View = taxPaymentView };
            // The same collection feeds sfTaxPayableSummary on the downloaded summary tab, so both
            // views show the same rows.
            this.lstTaxPayment.SetBinding(ItemsControl.ItemsSourceProperty, "TaxPayableSummary");

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(getBalance);
            buttons.Children.Add(this.btnAutoSetOffWithAPI);
            buttons.Children.Add(offsetLiability);
            DockPanel.SetDock(buttons, Dock.Top);

            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(this.lstTaxPayment);

            return new TabItemExt { Header = "Payment of Tax", Content = panel };
        }

        /// <summary>
        /// Takes a Binding rather than a path so callers can set its Source. The grid only gets
        /// RowValidated, with no editing handlers.
        /// </summary>
        private SfDataGrid CreateValidatedGrid(System.Windows.Data.Binding itemsSource)
        {
            var grid = new SfDataGrid();
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, itemsSource);
            grid.RowValidated += this.Schedule_RowValidated;
            return grid;
        }

        /// <summary>
        /// Creates the tab showing the summaries downloaded from the portal
        /// </summary>
        /// <returns>Downloaded summary tab</returns>
        private TabItemExt CreateDownloadedSummaryTab()
        {
            // Each Gstr4Summaries item becomes one row here.
            this.sfDownloadedSummary = this.CreateValidatedGrid(new System.Windows.Data.Binding("DataSourceReturn.Gstr4Summaries"));
            // Indexes the first summary only. If Gstr4Summaries is empty or null, the path does
            // not resolve and this grid stays empty.
            this.sfDownloadedSecSummary = this.CreateValidatedGrid(new System.Windows.Data.Binding("DataSourceReturn.Gstr4Summaries[0].SectionSummaries"));
            // Bound to the section grid itself rather than the data context. Selecting a section
            // row lists its counterparty summaries, and with no selection SelectedItem is null and
            // this grid shows nothing.
            this.sfDownloadedCPSummary = this.CreateValidatedGrid(new System.Windows.Data.Binding("SelectedItem.CounterPartySummaries") { Source = this.sfDownloadedSecSummary });
            // Follows the same selected section row as the counterparty grid, showing its
            // PosSummaries instead.
            this.sfDownloadedSCSummary = this.CreateValidatedGrid(new System.Windows.Data.Binding("SelectedItem.PosSummaries") { Source = this.sfDownloadedSecSummary });
            this.sfTaxPayableSummary = this.CreateValidatedGrid(new System.Windows.Data.Binding("TaxPayableSummary"));
            // Same path as sfDebitEntries, so the Debit Entries tab and this grid show the same
            // first-summary tax-paid details.
            this.sfTaxPaidSummary = this.CreateValidatedGrid(new System.Windows.Data.Binding("DataSourceReturn.Gstr4Summaries[0].TaxPaidSummaryDetails"));

            // A vertical StackPanel gives each grid all the height it asks for. The ScrollViewer
            // then scrolls the whole stack instead of each grid scrolling on its own.
            var panel = new StackPanel();
            foreach (var grid in new[]
            {
                this.sfDownloadedSummary, this.sfDownloadedSecSummary, this.sfDownloadedCPSummary,
                this.sfDownloadedSCSummary, this.sfTaxPayableSummary, this.sfTaxPaidSummary
            })
            {
                panel.Children.Add(grid);
            }

            return new TabItemExt { Header = "Downloaded Summary", Content = new ScrollViewer { Content = panel } };
        }

        /// <summary>
        /// Creates the tab listing schema and software validation errors
        /// </summary>
        /// <returns>Error tab</returns>
        private TabItemExt CreateErrorTab()
        {
            // Schema validation errors go into this ListBox, which has no binding of its own here.
            this.ErrorList = new ListBox();
            this.docSchemaValidationError = new DockPanel();
            this.docSchemaValidationError.Children.Add(this.ErrorList);

            this.sfError = new SfDataGrid();
            this.sfError.SetBinding(SfDataGrid.ItemsSourceProperty, "ValidationErrorList");
            // Double-tapping a cell in the software validation error grid runs
            // sfError_CellDoubleTapped.
            this.sfError.CellDoubleTapped += this.sfError_CellDoubleTapped;
            this.docSoftwareValidationError = new DockPanel();
            this.docSoftwareValidationError.Children.Add(this.sfError);

            var panel = new DockPanel();
            // The schema error panel is docked at the top and sized to its list. The software
            // error panel, added last, fills the rest of the tab.
            DockPanel.SetDock(this.docSchemaValidationError, Dock.Top);
            panel.Children.Add(this.docSchemaValidationError);
            panel.Children.Add(this.docSoftwareValidationError);

            return new TabItemExt { Header = "Errors", Content = panel };
        }
    }
}
