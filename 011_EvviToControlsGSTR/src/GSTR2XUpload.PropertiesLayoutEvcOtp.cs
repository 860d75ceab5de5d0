/*
 * Declares the state and layout of the GSTR2XUpload control and runs its EVC OTP request flow.
 * Statically registered dependency properties hold the filing period, signatory, data contexts,
 * return status and license flags, and several of them run change callbacks. InitializeComponent
 * builds the whole visual tree in code: toolbar, period and signatory panel, portal actions, note,
 * a tab control of schedule and summary grids, and a progress overlay. It binds each control to
 * these properties or to DataContext paths and wires the click and grid handlers. Requesting an
 * EVC OTP calls the portal and stores the session. When email forwarding is on, it starts a
 * countdown timer that queues CheckForOTPonCloud on the dispatcher until a 6-character OTP arrives
 * or the countdown ends. The timer, stored session, fetch flag, attempt counter and EVCOTP are
 * state shared by the request handler, the tick handler and the fetch.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using WinForms = System.Windows.Forms;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2XUpload : ApiUCBase
    {

        /// <summary>
        /// One static logger serves every instance. The OTP handlers use it for failed portal
        /// calls, failed email lookups and unreadable error payloads.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR2XUpload));

        #region Dependency Properties

       
        /// <summary>
        /// FindResource runs when the type is first used, so Application.Current must already exist
        /// with the "GroupDropAreaStyleDefault" resource. Otherwise the lookup throws during static
        /// initialization.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(Style),
            typeof(GSTR2XUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// The field is private, but the property is registered under the name "signIDDesc", so a
        /// binding by that name still resolves.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(String),
            typeof(GSTR2XUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ReturnDateProperty = DependencyProperty.Register("ReturnDate",
           typeof(String), typeof(GSTR2XUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled",
         typeof(bool), typeof(GSTR2XUpload), new PropertyMetadata(false));

      
        /// <summary>
        /// cboYear binds SelectedValue to the path "FY" without an explicit Source, so it resolves
        /// against the combo box's DataContext. FYCallBack runs on each change of this property.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(String),
            typeof(GSTR2XUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FYCallBack)));

        /// <summary>
        /// Unlike the other string properties, this one defaults to null, so callers can tell
        /// "never set" apart from an empty value.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear",
            typeof(string), typeof(GSTR2XUpload), new PropertyMetadata
            (null, new PropertyChangedCallback(LicenseYearCallBack)));

        /// <summary>
        /// cboMonth uses SelectedValuePath "Code", so a value arriving through its binding is a
        /// month code, not the display name.
        /// </summary>
        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register("Month", typeof(String),
            typeof(GSTR2XUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)));

        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register("FilingPeriod", typeof(String),
            typeof(GSTR2XUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));

        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register("ViewMode", typeof(String),
          typeof(GSTR2XUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));

        /// <summary>
        /// Typed as GSTR2XContext. The change callback runs whenever a different context instance
        /// is assigned.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext", typeof(GSTR2XContext),
          typeof(GSTR2XUpload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));

        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext),
          typeof(GSTR2XUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext),
        typeof(GSTR2XUpload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseReturnStatusContextCallBack)));

        /// <summary>
        /// The schedule and summary grids bind to subpaths of "DataSource", such as
        /// "DataSource.TDS" or "DataSource.Gstr2xSummary[0].TdsSummary", relative to their
        /// DataContext.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(Gstr2x),
          typeof(GSTR2XUpload), new PropertyMetadata(null, new PropertyChangedCallback(DataSourceCallBack)));


        /// <summary>
        /// Collection properties default to null, because a collection given as metadata default
        /// would be one instance shared by every control.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>),
         typeof(GSTR2XUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty GSTR2XErrorDetailsProperty = DependencyProperty.Register("GSTR2XErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>),
         typeof(GSTR2XUpload), new PropertyMetadata(null));
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged",
          typeof(bool), typeof(GSTR2XUpload), new PropertyMetadata(false));

        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson",
          typeof(bool), typeof(GSTR2XUpload), new PropertyMetadata(false));

        /// <summary>
        /// Tax payer actions are hidden unless this is set to false.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register("HideTaxPayerAction",
          typeof(bool), typeof(GSTR2XUpload), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to false. This file only registers it and does not read it.
        /// </summary>
        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register("LoadEventOnlyOnButtonClick",
        typeof(bool), typeof(GSTR2XUpload), new PropertyMetadata(false));

        /// <summary>
        /// The tab index starts at 2.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty
            = DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR2XUpload),
                new PropertyMetadata(2));

        #endregion

        #region Public Properties

        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register("IsCorporateVersion", typeof(bool),
          typeof(GSTR2XUpload), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to false, so btnGetEVCOTP_Click refuses OTP requests until a host sets this to
        /// true.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool),
         typeof(GSTR2XUpload), new PropertyMetadata(false));
        /// <summary>
        /// cboSignType binds its SelectedValue to "SignType", and SignTypeCallBack runs on each
        /// change.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register("SignType", typeof(string), typeof(GSTR2XUpload),
          new PropertyMetadata(string.Empty, new PropertyChangedCallback(SignTypeCallBack)));

        /// <summary>
        /// Supplies the items of cboSignName, which shows "Name" and selects by "Code".
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListCodeItem>),
       typeof(GSTR2XUpload), new PropertyMetadata(null));

        /// <summary>
        /// txtSignID binds to this with Source set to the control itself, so typed text lands here
        /// directly. btnGetEVCOTP_Click passes it to the OTP request.
        /// </summary>
        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register("SignID", typeof(string), typeof(GSTR2XUpload),
          new PropertyMetadata(string.Empty));

        /// <summary>
        /// txtEVCOTP updates this on every keystroke and caps input at 6 characters.
        /// CheckForOTPonCloud treats a 6-character value here as a finished OTP and stops polling.
        /// </summary>
        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR2XUpload),
         new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register("BranchName",
          typeof(string), typeof(GSTR2XUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ConstitutionProperty = DependencyProperty.Register("Constitution",
          typeof(string), typeof(GSTR2XUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to null. AuthPersonNameCallback runs on each change.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register("AuthPersonName",
         typeof(string), typeof(GSTR2XUpload), new PropertyMetadata
         (null, new PropertyChangedCallback(AuthPersonNameCallback)));

        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register("AuthPersonPAN",
          typeof(string), typeof(GSTR2XUpload), new PropertyMetadata
          (string.Empty, new PropertyChangedCallback(AuthPANCallback)));

        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register("AuthPersonAadhaar",
          typeof(string), typeof(GSTR2XUpload), new PropertyMetadata
          (string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack)));

        /// <summary>
        /// txtAckNo is read-only, so its TwoWay binding only carries values from this property into
        /// the box.
        /// </summary>
        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register("ReturnAckNo",
        typeof(string), typeof(GSTR2XUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// ReturnStatusCallBack runs when the status string changes.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register("ReturnStatus",
        typeof(string), typeof(GSTR2XUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));
        #endregion

        #region Layout

        /// <summary>
        /// Doubles as the "already built" marker that InitializeComponent checks before building
        /// anything.
        /// </summary>
        internal System.Windows.Controls.Grid GSTR2XLayoutRoot;
        internal ButtonAdv btnSave;
        internal ButtonAdv btnGenerateGSTR2XJSon;
        internal ButtonAdv btnImportJson;
        internal ButtonAdv btnGetNameFromGSTIN;
        internal ButtonAdv btnPrint;
        internal System.Windows.Controls.ComboBox cboYear;
        internal System.Windows.Controls.ComboBox cboMonth;
        internal System.Windows.Controls.ComboBox cboSignName;
        internal System.Windows.Controls.TextBox txtSignID;
        internal ButtonAdv btnGetEVCOTP;
        internal System.Windows.Controls.TextBox txtEVCOTP;
        internal ComboBoxAdv cboViewMode;
        internal System.Windows.Controls.TextBox txtAckNo;
        /// <summary>
        /// Shares the btnDownLoad_Click handler with btnDownLoad, so Auto Fill and Download run the
        /// same code.
        /// </summary>
        internal ButtonAdv btnAutoFillGSTR2X;
        internal ButtonAdv btnUpload;
        internal ButtonAdv btnDownLoad;
        /// <summary>
        /// Labelled "Proceed to File" in the UI and wired to btnProceedToFile_Click.
        /// </summary>
        internal ButtonAdv btnFreezeGSTR2X;
        internal System.Windows.Controls.ComboBox cboSignType;
        internal ButtonAdv btnFileGSTR2X;
        internal System.Windows.Controls.TextBlock txtNote;
        /// <summary>
        /// Its DataContext is bound to "ProgressPanel". It is added to the layout root last, so it
        /// draws above the rows it spans.
        /// </summary>
        internal ProgressControl prgBar;
        /// <summary>
        /// SelectedIndex is bound to "selectedTabIndex", and MainTab_SelectionChanged runs on each
        /// tab switch.
        /// </summary>
        internal TabControlExt MainTab;
        internal ButtonAdv btnCheckReturnStatus;
        internal SfDataGrid sfReturnStatus;
        internal System.Windows.Controls.TextBox txtGSTIN;
        internal System.Windows.Controls.TextBox txtLegalName;
        internal System.Windows.Controls.TextBox txtTradeName;
        internal TabItemExt TabTDS;
        internal SfDataGrid sfTds;
        internal TabItemExt TabTDSA;
        internal SfDataGrid sfTdsa;
        internal TabItemExt TabTCS;
        internal SfDataGrid sfTcs;
        internal TabItemExt TabTCSA;
        internal SfDataGrid sfTcsa;
        internal TabItemExt TabGSTNSummary;
        internal SfDataGrid sfDownloadedSummary;
        internal SfDataGrid sfTdsSummry;
        internal SfDataGrid sfTdsaSummry;
        internal SfDataGrid sfTcsSummry;
        internal SfDataGrid sfTcsaSummry;
        internal TabItemExt TabValidation;
        internal System.Windows.Controls.DockPanel docSchemaValidationError;
        /// <summary>
        /// Placed alone inside docSchemaValidationError, which is the content of the Validation
        /// tab.
        /// </summary>
        internal System.Windows.Controls.ListBox ErrorList;
        internal SfDataGrid sfDownloadLog;

        /// <summary>
        /// The null check on the layout root makes repeated calls do nothing. Rows 0 to 3 size to
        /// content and row 4 takes the remaining height for the tabs. The progress control spans
        /// all five rows so it can cover the whole screen.
        /// </summary>
        public void InitializeComponent()
        {
            if (GSTR2XLayoutRoot != null)
                return;

            Loaded += ApiUCBase_Loaded;

            var mnuDelete = new System.Windows.Controls.MenuItem { Header = "Delete" };
            mnuDelete.Click += OnDeleteClick;
            var mnuPreviewSheet = new System.Windows.Controls.MenuItem { Header = "Preview Sheet" };
            mnuPreviewSheet.Click += OnPreviewSheetClick;
            var mnuExportToPDF = new System.Windows.Controls.MenuItem { Header = "Export to PDF" };
            mnuExportToPDF.Click += OnExportToPDFClick;
            var mnuExportToExcel = new System.Windows.Controls.MenuItem { Header = "Export to Excel" };
            mnuExportToExcel.Click += OnExportToExcelClick;
            var gridMenu = new System.Windows.Controls.ContextMenu();
            gridMenu.Items.Add(mnuDelete);
            gridMenu.Items.Add(mnuPreviewSheet);
            gridMenu.Items.Add(mnuExportToPDF);
            gridMenu.Items.Add(mnuExportToExcel);

            GSTR2XLayoutRoot = new System.Windows.Controls.Grid();
            for (int row = 0; row < 4; row++)
                GSTR2XLayoutRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = GridLength.Auto });
            GSTR2XLayoutRoot.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // Toolbar
            var toolBar = new System.Windows.Controls.WrapPanel { Margin = new Thickness(2) };
            btnSave = NewButton("Save", btnSave_Click);
            btnGenerateGSTR2XJSon = NewButton("Generate JSON", btnGenerateGSTR2XJSon_DropDownClosed);
            btnImportJson = NewButton("Import JSON", btnImportJson_Click);
            btnGetNameFromGSTIN = NewButton("Get Name from GSTIN", btnValidateGSTIN_Click);

            var markAsUploadedItem = new CheckListBoxItem { Content = "Select All" };
            markAsUploadedItem.Selected += CheckListBoxItem_Selected;
            markAsUploadedItem.Unselected += CheckListBoxItem_Unselected;
            var btnMarkAsUploaded = new DropDownButtonAdv { Label = "Mark As Uploaded", Margin = new Thickness(2), Content = new CheckListBox { Items = { markAsUploadedItem, new CheckListBoxItem { Content = "TDS" }, new CheckListBoxItem { Content = "TDSA" }, new CheckListBoxItem { Content = "TCS" }, new CheckListBoxItem { Content = "TCSA" } } } };
            btnMarkAsUploaded.DropDownClosed += btnMarkAsUploaded_DropDownClosed;

            var unmarkAsUploadedItem = new CheckListBoxItem { Content = "Select All" };
            unmarkAsUploadedItem.Selected += CheckListBoxItem_Selected;
            unmarkAsUploadedItem.Unselected += CheckListBoxItem_Unselected;
            var btnUnmarkAsUploaded = new DropDownButtonAdv { Label = "Unmark As Uploaded", Margin = new Thickness(2), Content = new CheckListBox { Items = { unmarkAsUploadedItem, new CheckListBoxItem { Content = "TDS" }, new CheckListBoxItem { Content = "TDSA" }, new CheckListBoxItem { Content = "TCS" }, new CheckListBoxItem { Content = "TCSA" } } } };
            btnUnmarkAsUploaded.DropDownClosed += btnUnmarkAsUploaded_DropDownClosed;

            btnPrint = NewButton("Print", btnPrint_Click);
            toolBar.Children.Add(NewButton("Load", btnLoad_Click));
            toolBar.Children.Add(btnSave);
            toolBar.Children.Add(btnGenerateGSTR2XJSon);
            toolBar.Children.Add(btnImportJson);
            toolBar.Children.Add(btnGetNameFromGSTIN);
            toolBar.Children.Add(btnMarkAsUploaded);
            toolBar.Children.Add(btnUnmarkAsUploaded);
            toolBar.Children.Add(btnPrint);
            System.Windows.Controls.Grid.SetRow(toolBar, 0);
            GSTR2XLayoutRoot.Children.Add(toolBar);

            // Period and signatory
            var periodPanel = new System.Windows.Controls.WrapPanel { Margin = new Thickness(2) };
            cboYear = new System.Windows.Controls.ComboBox { MinWidth = 90, Margin = new Thickness(2), ItemsSource = SharedLists.YearList };
            cboYear.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "FY");
            cboYear.SelectionChanged += FYSelectionChanged;
            cboMonth = new System.Windows.Controls.ComboBox { MinWidth = 90, Margin = new Thickness(2), ItemsSource = SharedLists.MonthList, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboMonth.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "Month");
            cboMonth.SelectionChanged += MonthSelectionChanged;
            cboSignName = new System.Windows.Controls.ComboBox { MinWidth = 150, Margin = new Thickness(2), DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            cboSignName.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, "AuthSignatory");
            cboSignName.SelectionChanged += PANFromName_SelectionChanged;
            txtSignID = new System.Windows.Controls.TextBox { MinWidth = 110, Margin = new Thickness(2) };
            txtSignID.SetBinding(System.Windows.Controls.TextBox.TextProperty,
                new System.Windows.Data.Binding("SignID") { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
            btnGetEVCOTP = NewButton("Get EVC OTP", btnGetEVCOTP_Click);
            txtEVCOTP = new System.Windows.Controls.TextBox { MinWidth = 80, MaxLength = 6, Margin = new Thickness(2) };
            txtEVCOTP.SetBinding(System.Windows.Controls.TextBox.TextProperty,
                new System.Windows.Data.Binding("EVCOTP")
                {
                    Source = this,
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                    UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
                });
            cboViewMode = new ComboBoxAdv { MinWidth = 110, Margin = new Thickness(2), ItemsSource = GstrLists.ViewModeGSTR2XList };
            cboViewMode.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "ViewMode");
            cboViewMode.SelectionChanged += ViewModeSelectionChanged;
            txtAckNo = new System.Windows.Controls.TextBox { MinWidth = 140, IsReadOnly = true, Margin = new Thickness(2) };
            txtAckNo.SetBinding(System.Windows.Controls.TextBox.TextProperty,
                new System.Windows.Data.Binding("ReturnAckNo") { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
            periodPanel.Children.Add(NewLabel("Year"));
            periodPanel.Children.Add(cboYear);
            periodPanel.Children.Add(NewLabel("Month"));
            periodPanel.Children.Add(cboMonth);
            periodPanel.Children.Add(NewLabel("Signatory"));
            periodPanel.Children.Add(cboSignName);
            periodPanel.Children.Add(txtSignID);
            periodPanel.Children.Add(btnGetEVCOTP);
            periodPanel.Children.Add(NewLabel("OTP"));
            periodPanel.Children.Add(txtEVCOTP);
            periodPanel.Children.Add(NewLabel("View"));
            periodPanel.Children.Add(cboViewMode);
            periodPanel.Children.Add(NewLabel("Ack. No."));
            periodPanel.Children.Add(txtAckNo);
            System.Windows.Controls.Grid.SetRow(periodPanel, 1);
            GSTR2XLayoutRoot.Children.Add(periodPanel);

            // Portal actions
            var actionPanel = new System.Windows.Controls.WrapPanel { Margin = new Thickness(2) };
            btnAutoFillGSTR2X = NewButton("Auto Fill GSTR-2X", btnDownLoad_Click);
            btnUpload = NewButton("Upload", btnUpLoad_Click);
            btnDownLoad = NewButton("Download", btnDownLoad_Click);
            btnFreezeGSTR2X = NewButton("Proceed to File", btnProceedToFile_Click);
            cboSignType = new System.Windows.Controls.ComboBox { MinWidth = 90, Margin = new Thickness(2), ItemsSource = SharedLists.SignType };
            cboSignType.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, "SignType");
            btnFileGSTR2X = NewButton("File GSTR-2X", btnGSTR2XReturn_Click);
            actionPanel.Children.Add(btnAutoFillGSTR2X);
            actionPanel.Children.Add(btnUpload);
            actionPanel.Children.Add(btnDownLoad);
            actionPanel.Children.Add(btnFreezeGSTR2X);
            actionPanel.Children.Add(NewLabel("Sign Type"));
            actionPanel.Children.Add(cboSignType);
            actionPanel.Children.Add(btnFileGSTR2X);
            System.Windows.Controls.Grid.SetRow(actionPanel, 2);
            GSTR2XLayoutRoot.Children.Add(actionPanel);

            txtNote = new System.Windows.Controls.TextBlock { Margin = new Thickness(4, 2, 4, 2), TextWrapping = TextWrapping.Wrap };
            System.Windows.Controls.Grid.SetRow(txtNote, 3);
            GSTR2XLayoutRoot.Children.Add(txtNote);

            // Tabs
            MainTab = new TabControlExt();
            MainTab.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, "selectedTabIndex");
            MainTab.SelectionChanged += MainTab_SelectionChanged;

            btnCheckReturnStatus = NewButton("Check Return Status", btnCheckReturnStatus_Click);
            sfReturnStatus = new SfDataGrid();
            sfReturnStatus.SetBinding(SfDataGrid.ItemsSourceProperty, "DataSourceReturnStatus");
            sfReturnStatus.RowValidated += Schedule_RowValidated;
            var returnStatusPanel = new System.Windows.Controls.DockPanel();
            System.Windows.Controls.DockPanel.SetDock(btnCheckReturnStatus, System.Windows.Controls.Dock.Top);
            btnCheckReturnStatus.HorizontalAlignment = HorizontalAlignment.Left;
            returnStatusPanel.Children.Add(btnCheckReturnStatus);
            returnStatusPanel.Children.Add(sfReturnStatus);
            MainTab.Items.Add(new TabItemExt { Header = "Return Status", Content = returnStatusPanel });

            txtGSTIN = new System.Windows.Controls.TextBox { MinWidth = 160, Margin = new Thickness(2) };
            txtGSTIN.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding("GSTIN") { Mode = System.Windows.Data.BindingMode.OneWay });
            txtLegalName = new System.Windows.Controls.TextBox { MinWidth = 300, Margin = new Thickness(2) };
            txtLegalName.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding("LegalName") { Mode = System.Windows.Data.BindingMode.OneWay });
            txtTradeName = new System.Windows.Controls.TextBox { MinWidth = 300, Margin = new Thickness(2) };
            txtTradeName.SetBinding(System.Windows.Controls.TextBox.TextProperty, new System.Windows.Data.Binding("TradeName") { Mode = System.Windows.Data.BindingMode.OneWay });
            var taxPayerPanel = new System.Windows.Controls.StackPanel { Margin = new Thickness(4) };
            taxPayerPanel.Children.Add(NewLabel("GSTIN"));
            taxPayerPanel.Children.Add(txtGSTIN);
            taxPayerPanel.Children.Add(NewLabel("Legal Name"));
            taxPayerPanel.Children.Add(txtLegalName);
            taxPayerPanel.Children.Add(NewLabel("Trade Name"));
            taxPayerPanel.Children.Add(txtTradeName);
            MainTab.Items.Add(new TabItemExt { Header = "Tax Payer", Content = taxPayerPanel });

            sfTds = NewScheduleGrid(CurrentCellEndEditTDSEvent, gridMenu, "DataSource.TDS");
            TabTDS = new TabItemExt { Header = "TDS", Content = sfTds };
            MainTab.Items.Add(TabTDS);

            sfTdsa = NewScheduleGrid(CurrentCellEndEditTDSAEvent, gridMenu, "DataSource.TDSA");
            TabTDSA = new TabItemExt { Header = "TDS Amendment", Content = sfTdsa };
            MainTab.Items.Add(TabTDSA);

            sfTcs = NewScheduleGrid(CurrentCellEndEditTCSEvent, gridMenu, "DataSource.TCS");
            TabTCS = new TabItemExt { Header = "TCS", Content = sfTcs };
            MainTab.Items.Add(TabTCS);

            sfTcsa = NewScheduleGrid(CurrentCellEndEditTCSAEvent, gridMenu, "DataSource.TCSA");
            TabTCSA = new TabItemExt { Header = "TCS Amendment", Content = sfTcsa };
            MainTab.Items.Add(TabTCSA);

            sfDownloadedSummary = NewSummaryGrid("DataSource.Gstr2xSummary");
            sfTdsSummry = NewSummaryGrid("DataSource.Gstr2xSummary[0].TdsSummary");
            sfTdsaSummry = NewSummaryGrid("DataSource.Gstr2xSummary[0].TdsaSummary");
            sfTcsSummry = NewSummaryGrid("DataSource.Gstr2xSummary[0].TcsSummary");
            sfTcsaSummry = NewSummaryGrid("DataSource.Gstr2xSummary[0].TcsaSummary");
            var summaryPanel = new System.Windows.Controls.StackPanel();
            summaryPanel.Children.Add(sfDownloadedSummary);
            summaryPanel.Children.Add(NewLabel("TDS"));
            summaryPanel.Children.Add(sfTdsSummry);
            summaryPanel.Children.Add(NewLabel("TDS Amendment"));
            summaryPanel.Children.Add(sfTdsaSummry);
            summaryPanel.Children.Add(NewLabel("TCS"));
            summaryPanel.Children.Add(sfTcsSummry);
            summaryPanel.Children.Add(NewLabel("TCS Amendment"));
            summaryPanel.Children.Add(sfTcsaSummry);
            TabGSTNSummary = new TabItemExt
            {
                Header = "GSTN Summary",
                Content = new System.Windows.Controls.ScrollViewer { Content = summaryPanel }
            };
            MainTab.Items.Add(TabGSTNSummary);

            ErrorList = new System.Windows.Controls.ListBox();
            docSchemaValidationError = new System.Windows.Controls.DockPanel();
            docSchemaValidationError.Children.Add(ErrorList);
            TabValidation = new TabItemExt { Header = "Validation", Content = docSchemaValidationError };
            MainTab.Items.Add(TabValidation);

            sfDownloadLog = new SfDataGrid();
            sfDownloadLog.SetBinding(SfDataGrid.ItemsSourceProperty, "DsAPICallingLog");
            MainTab.Items.Add(new TabItemExt { Header = "Download Log", Content = sfDownloadLog });

            System.Windows.Controls.Grid.SetRow(MainTab, 4);
            GSTR2XLayoutRoot.Children.Add(MainTab);

            prgBar = new ProgressControl();
            prgBar.SetBinding(DataContextProperty, "ProgressPanel");
            System.Windows.Controls.Grid.SetRowSpan(prgBar, 5);
            GSTR2XLayoutRoot.Children.Add(prgBar);

            Content = GSTR2XLayoutRoot;
        }

        /// <summary>
        /// Every action button uses this helper, so all of them get the same margin and exactly one
        /// click handler.
        /// </summary>
        private static ButtonAdv NewButton(string label, RoutedEventHandler click)
        {
            var button = new ButtonAdv { Label = label, Margin = new Thickness(2) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Labels are vertically centred so they line up with the combo boxes and text boxes beside
        /// them in the wrap panels.
        /// </summary>
        private static System.Windows.Controls.TextBlock NewLabel(string text)
        {
            return new System.Windows.Controls.TextBlock
            {
                Text = text,
                Margin = new Thickness(4, 2, 2, 2),
                VerticalAlignment = VerticalAlignment.Center
            };
        }

        /// <summary>
        /// All four schedule grids share one context menu and the same validation, paste, key and
        /// add-row handlers. Only the end-edit handler differs per schedule.
        /// </summary>
        private SfDataGrid NewScheduleGrid(EventHandler<CurrentCellEndEditEventArgs> endEdit, System.Windows.Controls.ContextMenu menu, string itemsSourcePath)
        {
            // Editing is on and a blank add-row sits at the bottom. The single ContextMenu
            // instance passed in is shared by all four schedule grids.
            var grid = new SfDataGrid
            {
                AllowEditing = true,
                AddNewRowPosition = AddNewRowPosition.Bottom,
                ContextMenu = menu
            };
            // The path is relative to the grid's DataContext, so the grid stays empty until
            // DataSource and the named collection exist.
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, itemsSourcePath);
            // Each row is validated as soon as its edit is committed.
            grid.RowValidated += Schedule_RowValidated;
            // Pasted content in any schedule grid goes through the one SfGrid_GridPasteContent
            // handler.
            grid.GridPasteContent += SfGrid_GridPasteContent;
            grid.CurrentCellEndEdit += endEdit;
            // New rows started from the add-row are initialized by AddNewRowInChildGrid.
            grid.AddNewRowInitiating += AddNewRowInChildGrid;
            // AddHandler is used so the key handler is attached through the routed KeyDown event.
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            // Grid_ItemsSourceChanged runs whenever the bound schedule collection is replaced.
            grid.ItemsSourceChanged += Grid_ItemsSourceChanged;
            return grid;
        }

        /// <summary>
        /// Summary grids keep SfDataGrid's default of no editing and get only row validation.
        /// </summary>
        private SfDataGrid NewSummaryGrid(string itemsSourcePath)
        {
            // Used for the downloaded summary and for the four per-schedule summaries under
            // Gstr2xSummary[0].
            var grid = new SfDataGrid();
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, itemsSourcePath);
            grid.RowValidated += Schedule_RowValidated;
            return grid;
        }

        #endregion

        #region First Row Button Events
        /// <summary>
        /// As an async void event handler, any exception escaping it would not reach the caller, so
        /// the portal call sits inside try/catch.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            // Fetching an EVC OTP needs the license version and is refused before any portal call.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            // The last-action text is cleared so a stale result does not show while the request
            // runs.
            ProgressPanel.apiLastAction = "";

            // Marks the control busy for the duration of the portal request. Every exit path below
            // clears it.
            InProgress = true;
            // The OTP is requested for this return type ("R2X"), for the current GSTIN and the
            // signatory's SignID.
            TxnRespWithRefAck loginRespData;
            try
            {
                // The await resumes on the UI thread, so the property writes after it are safe for
                // the dependency properties.
                loginRespData = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R2X", SignID);
            }
            catch (Exception ex)
            {
                // The early return skips the final InProgress reset, so the flag is cleared here
                // as well.
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            // A reply that is not successful only shows "Failed". It starts no timer and changes
            // no OTP state.
            if (loginRespData.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Receive Succesfully";
                // This stored session reference is what the timer and CheckForOTPonCloud read
                // afterwards, including the polling interval set next.
                _Session = GstSession;
                // The polling interval is set on the session before the timer can start reading
                // it.
                _Session.TryFetchOTPEverySeconds = 15;
                // Polling for a forwarded OTP only starts when auto OTP is enabled and OTP email
                // forwarding is on. Otherwise the user types the OTP.
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // The transaction id used for the email lookup drops the first 10 characters
                    // of TxnID. Substring throws if TxnID is shorter than 10.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // The handler is removed before it is added and the countdown restarts, so a
                    // repeated OTP request leaves one subscription and a full five-minute window.
                    // The fetch flag and the OTP of an earlier request are cleared, so the polls
                    // fetch the new OTP.
                    timOTP.Elapsed -= OTPTimerTick;
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += OTPTimerTick;
                    timOTP.Start();
                }
            }
            else
            { ProgressPanel.apiLastAction = "Failed"; }
            // Cleared once the request finishes. Any polling started above goes on and sets its
            // own busy flags on each fetch.
            InProgress = false;

        }
        #region Common Function used in EVC OTP Fetch OTP from Email


        /// <summary>
        /// Each tick takes one unit off SecondsElapsed. With the value starting at 300 in the
        /// request handler, the first tick leaves 299.
        /// </summary>
        private void OTPTimerTick(object sender, EventArgs e)
        {
            // SecondsElapsed counts down; it is the time left, not the time used.
            --this.SecondsElapsed;
            // At zero the timer is stopped, but the rest of this tick still runs. Because 0 is
            // divisible by any interval, one last fetch can still be queued here.
            if (this.SecondsElapsed == 0)
            {
                // The completion message is set before the timer stops, so it remains as the last
                // action unless a queued fetch overwrites it.
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                this.timOTP.Stop();
            }
            // The remaining time is kept as a TimeSpan for display.
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            // A fetch starts only when the remaining seconds divide evenly by the interval. With
            // 15 it fires at 45, 30, 15 and 0 remaining. The > 0 check keeps the modulo from
            // dividing by zero, and the in-progress flag keeps fetches from overlapping.
            if (this._Session.TryFetchOTPEverySeconds > 0 && !this.OTPFetchInProgress && this.SecondsElapsed % this._Session.TryFetchOTPEverySeconds == 0)
            {
                // Starting from 300 with an interval of 15, fetches fall due at 285, 270 and so on
                // down to 0, up to 20 times. A due tick is skipped while an earlier fetch is still
                // running.
                this.OTPFetchInProgress = true;
                // The fetch is queued to the Dispatcher so the call and the EVCOTP update run on
                // the UI thread that owns the dependency properties.
                this.Dispatcher.BeginInvoke(() =>
                {
                    // CheckForOTPonCloud is async void, so the callback returns at its first
                    // await. OTPFetchInProgress stays true until the lookup resolves.
                    this.CheckForOTPonCloud();
                }, Array.Empty<object>());
            }
        }
        /// <summary>
        /// Each call counts one attempt, which is shown in the error text when the lookup fails.
        /// </summary>
        private async void CheckForOTPonCloud()
        {
            // The progress text shows the trimmed transaction id, the same value sent to the
            // lookup.
            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", this.EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            // The request handler does not reset this counter, so attempt numbers keep rising
            // across OTP requests.
            ++this.FetchOTPAttempt;
            // The session passed here is the one stored when the OTP was requested, not a fresh
            // read of GstSession.
            string str;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                // The awaited call resumes on the UI thread, where EVCOTP and the progress flags
                // are written.
                str = await GspAPI.GetEmailFwdOTPAsync(_Session, this.EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Setting null sends the flow into the failure branch, which reports a missing
                // response and allows the next retry.
                str = null;
            }
            string emailFwdOtpResp;
            // && binds tighter than ||, so this succeeds when the fetched response is exactly 6
            // characters or when a 6-character OTP is already in EVCOTP. Either case stops the
            // timer, but EVCOTP is only overwritten when the fetched value itself has 6
            // characters.
            if (!string.IsNullOrEmpty(emailFwdOtpResp = str) && emailFwdOtpResp.Length == 6 || !string.IsNullOrEmpty(this.EVCOTP) && this.EVCOTP.Length == 6)
            {
                // Also reached when the user has already typed six characters. The message then
                // reports success even though the lookup returned nothing usable.
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                this.timOTP.Stop();
                if (!string.IsNullOrEmpty(emailFwdOtpResp) && emailFwdOtpResp.Length == 6)
                    this.EVCOTP = emailFwdOtpResp;
            }
            else
            {
                // The in-progress flag is cleared only on failure, so the next matching tick can
                // try again. After a success it stays set and no further fetch is queued.
                this.OTPFetchInProgress = false;
                // An empty or null response skips parsing and reports that no reply came from the
                // OTP server.
                if (!string.IsNullOrEmpty(emailFwdOtpResp))
                {
                    // A non-empty response that is not a 6-character OTP is read as an error
                    // payload with error.error_cd and error.message.
                    RespErrPl errPl = null;
                    try
                    {
                        // If the text is not valid JSON, the exception is logged and errPl stays
                        // null.
                        errPl = JsonConvert.DeserializeObject<RespErrPl>(emailFwdOtpResp);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    // With errPl null on the third attempt, the text becomes "Fetch OTP from eMail
                    // attempt: 3", a new line, then a lone ":", because the null-conditional reads
                    // yield empty code and message.
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + this.FetchOTPAttempt.ToString() + Environment.NewLine + errPl?.error?.error_cd + ":" + errPl?.error?.message;
                }
                else
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
            }
            // Both busy indicators are cleared on every path, whether the fetch succeeded, failed
            // or threw.
            this.ProgressPanel.inProgress = false;
            this.InProgress = false;
        }
        #endregion


        /// <summary>
        /// The selection change is passed on to MonthChanged, and nothing is raised when there are
        /// no subscribers.
        /// </summary>
        private void MonthSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The period change is only forwarded here. The Month value itself changes through
            // cboMonth's binding and MonthCallBack.
            MonthChanged?.Invoke(sender, e);
        }


        #endregion
    }
}
