namespace EvviTo.Controls.GSTR
{
    using Microsoft.SqlServer.Server;
    using Newtonsoft.Json;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Syncfusion.Windows.Tools.Controls;
    using Syncfusion.UI.Xaml.Grid;
    using EvviTo.Controls.Common;
    using EvviTo.Core;

    public partial class GSTR7Upload : ApiUCBase, IComponentConnector
    {
        internal Grid GSTR7LayoutRoot;

        internal ComboBox cboYear;

        internal ComboBox cboMonth;

        internal ComboBoxAdv cboViewMode;

        internal ComboBox cboSignName;

        internal TextBox txtSignID;

        internal ButtonAdv btnGetEVCOTP;

        internal TextBox txtEVCOTP;

        internal TextBox txtAckNo;

        internal System.Windows.Controls.Button btnSendWhatsApp;

        internal ButtonAdv btnSave;

        internal ButtonAdv btnImportJson;

        internal ButtonAdv btnValidateGSTIN;

        internal ButtonAdv btnImportErrorFile;

        internal ButtonAdv btnGetNameFromGSTIN;

        internal DropDownButtonAdv btnUpload;

        internal ButtonAdv btnGetGSTR7FileSummary;

        internal ButtonAdv btnFreezeGSTR7;

        internal ButtonAdv btnGetLiability;

        internal ComboBox cboSignType;

        internal ButtonAdv btnFileGSTR7;

        internal ProgressControl prgBar;

        internal TabControlExt MainTab;

        internal ButtonAdv btnCheckReturnStatus;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfReturnStatus;

        internal TextBox txtGSTIN;

        internal TextBox txtLegalName;

        internal TextBox txtTradeName;

        internal TabItemExt TabTDS;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sftdsinv;

        internal TabItemExt TabTDSA;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sftdsainv;

        internal TabItemExt TabPaymentOfTax;

        internal System.Windows.Controls.Button btnAutoSetOffWithAPI;

        internal System.Windows.Controls.ListView lstTaxPayment;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfDownloadedSummary;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfDownloadedtdsSummary;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfDownloadedtdsaSummary;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfoffsetSummary;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfTaxPayableSummary;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfTaxPaidSummary;

        internal System.Windows.Controls.DockPanel docSchemaValidationError;

        internal System.Windows.Controls.ListBox ErrorList;

        internal Syncfusion.UI.Xaml.Grid.SfDataGrid sfDownloadLog;

        private bool _contentLoaded;

        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register(
nameof(GroupAreaBackground), typeof(Style), typeof(GSTR7Upload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        private static NLogLogger Logger = new NLogLogger(typeof(GSTR7Upload));

        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register(
          nameof(IsWhatsAppEnabled), typeof(bool), typeof(GSTR7Upload),
          new PropertyMetadata(false));
        public bool IsWhatsAppEnabled
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(IsWhatsAppEnabledProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(IsWhatsAppEnabledProperty, value);
            }
        }

        public static readonly DependencyProperty ReturnDateProperty = DependencyProperty.Register(
        nameof(ReturnDate), typeof(string), typeof(GSTR7Upload),
        new PropertyMetadata(string.Empty));
        public string ReturnDate
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ReturnDateProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ReturnDateProperty, value);
            }
        }

        public static readonly DependencyProperty ITCCashBalanceProperty =
     DependencyProperty.Register(nameof(ITCCashBalance), typeof(EvviTo.Core.GSTR7.ITCCashBalanceDetails), typeof(GSTR7Upload));
        public EvviTo.Core.GSTR7.ITCCashBalanceDetails ITCCashBalance
        {
            get { return (EvviTo.Core.GSTR7.ITCCashBalanceDetails)GetValue(ITCCashBalanceProperty); }
            set { SetValue(ITCCashBalanceProperty, value); }
        }

        public static readonly DependencyProperty FYProperty = DependencyProperty.Register(
        nameof(FY), typeof(string), typeof(GSTR7Upload),
        new PropertyMetadata(string.Empty, new PropertyChangedCallback(FYCallBack)));
        public string FY
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(FYProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(FYProperty, value);
            }
        }

        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register(
          nameof(LicenseYear), typeof(string), typeof(GSTR7Upload),
          new PropertyMetadata(null));
        public string LicenseYear
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(LicenseYearProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LicenseYearProperty, value);
            }
        }

        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register(
     nameof(Month), typeof(string), typeof(GSTR7Upload),
     new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)));
        public string Month
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(MonthProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(MonthProperty, value);
            }
        }

        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register(
         nameof(FilingPeriod), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));
        public string FilingPeriod
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(FilingPeriodProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(FilingPeriodProperty, value);
            }
        }

        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
          nameof(ViewMode), typeof(string), typeof(GSTR7Upload),
          new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));
        public string ViewMode
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ViewModeProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ViewModeProperty, value);
            }
        }

        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register(
            nameof(DatabaseContext), typeof(GSTR7Context), typeof(GSTR7Upload),
            new PropertyMetadata(null, DatabaseContextCallBack));
        public GSTR7Context DatabaseContext
        {
            get
            {
#pragma warning disable IDE0004
                return (GSTR7Context)GetValue(DatabaseContextProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(DatabaseContextProperty, value);
            }
        }

        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register(
            nameof(SearchTaxPayerDBContext), typeof(MasterContext), typeof(GSTR7Upload),
            new PropertyMetadata());
        public MasterContext SearchTaxPayerDBContext
        {
            get
            {
#pragma warning disable IDE0004
                return (MasterContext)GetValue(SearchTaxPayerDBContextProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(SearchTaxPayerDBContextProperty, value);
            }
        }

        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register(
          nameof(DatabaseReturnStatusContext), typeof(ReturnStatusContext), typeof(GSTR7Upload), new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get
            {
#pragma warning disable IDE0004
                return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(DatabaseReturnStatusContextProperty, value);
            }
        }

        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
           nameof(DataSource), typeof(GSTR7), typeof(GSTR7Upload),
           new PropertyMetadata(null, DataSourceCallBack));

        public GSTR7 DataSource
        {
            get { return (GSTR7)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public static readonly DependencyProperty DataSourceReturnProperty = DependencyProperty.Register(
          nameof(DataSourceReturn), typeof(GSTR7Return), typeof(GSTR7Upload), new PropertyMetadata(null));
        public GSTR7Return DataSourceReturn
        {
            get { return (GSTR7Return)GetValue(DataSourceReturnProperty); }
            set { SetValue(DataSourceReturnProperty, value); }
        }

        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register(
          nameof(DataSourceReturnStatus), typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR7Upload), new PropertyMetadata(null));
        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        public static readonly DependencyProperty GstrErrorDetailsProperty = DependencyProperty.Register(
      nameof(GstrErrorDetails), typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR7Upload), new PropertyMetadata(null));
        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register(
      nameof(IsFormDataChanged), typeof(bool), typeof(GSTR7Upload),
      new PropertyMetadata(false));
        public bool IsFormDataChanged
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(IsFormDataChangedProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(IsFormDataChangedProperty, value);
            }
        }

        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register(
     nameof(LogUploadDownloadJson), typeof(bool), typeof(GSTR7Upload),
     new PropertyMetadata(false));

        public bool LogUploadDownloadJson
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(LogUploadDownloadJsonProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LogUploadDownloadJsonProperty, value);
            }
        }

        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register(
     nameof(HideTaxPayerAction), typeof(bool), typeof(GSTR7Upload),
     new PropertyMetadata(true));
        public bool HideTaxPayerAction
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(HideTaxPayerActionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(HideTaxPayerActionProperty, value);
            }
        }

        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register(
       nameof(LoadEventOnlyOnButtonClick), typeof(bool), typeof(GSTR7Upload),
       new PropertyMetadata(false));
        public bool LoadEventOnlyOnButtonClick
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(LoadEventOnlyOnButtonClickProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LoadEventOnlyOnButtonClickProperty, value);
            }
        }

        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register(
          nameof(selectedTabIndex), typeof(int), typeof(GSTR7Upload),
          new PropertyMetadata(2));
        public int selectedTabIndex
        {
            get
            {
#pragma warning disable IDE0004
                return (int)GetValue(selectedTabIndexProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(selectedTabIndexProperty, value);
            }
        }

        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register(
      nameof(IsCorporateVersion), typeof(bool), typeof(GSTR7Upload),
      new PropertyMetadata(false));
        public bool IsCorporateVersion
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(IsCorporateVersionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(IsCorporateVersionProperty, value);
            }
        }

        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register(
         nameof(LicenseVersion), typeof(bool), typeof(GSTR7Upload),
         new PropertyMetadata(false));
        public bool LicenseVersion
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(LicenseVersionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LicenseVersionProperty, value);
            }
        }

        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register(
        nameof(SignType), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty, SignTypeCallBack));
        public string SignType
        {
            get
            {
                return (string)GetValue(SignTypeProperty);
            }
            set
            {
                SetValue(SignTypeProperty, value);
            }
        }

        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register(
     nameof(AuthSignatory), typeof(ObservableCollection<ListCodeItem>), typeof(GSTR7Upload), new PropertyMetadata(null));
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }

        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register(
           nameof(SignID), typeof(string), typeof(GSTR7Upload),
           new PropertyMetadata(string.Empty));
        private string SignID
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(SignIDProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(SignIDProperty, value);
            }
        }

        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register(
         nameof(EVCOTP), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty));
        private string EVCOTP
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(EVCOTPProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(EVCOTPProperty, value);
            }
        }

        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register(
        nameof(BranchName), typeof(string), typeof(GSTR7Upload), new PropertyMetadata(string.Empty));
        public string BranchName
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(BranchNameProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(BranchNameProperty, value);
            }
        }

        public static readonly DependencyProperty ConstitutionProperty = DependencyProperty.Register(
        nameof(Constitution), typeof(string), typeof(GSTR7Upload), new PropertyMetadata(string.Empty));
        public string Constitution
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ConstitutionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ConstitutionProperty, value);
            }
        }

        public static readonly DependencyProperty AuthNameProperty = DependencyProperty.Register(
        nameof(AuthName), typeof(string), typeof(GSTR7Upload),
        new PropertyMetadata(string.Empty));
        private string AuthName
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthNameProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthNameProperty, value);
            }
        }

        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register(
         nameof(AuthPersonName), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(null, new PropertyChangedCallback(AuthPersonNameCallback)));
        public string AuthPersonName
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthPersonNameProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthPersonNameProperty, value);
            }
        }

        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register(
         nameof(AuthPersonPAN), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback)));
        public string AuthPersonPAN
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthPersonPANProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthPersonPANProperty, value);
            }
        }

        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register(
        nameof(AuthPersonAadhaar), typeof(string), typeof(GSTR7Upload),
       new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack)));
        public string AuthPersonAadhaar
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthPersonAadhaarProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthPersonAadhaarProperty, value);
            }
        }

        private static readonly DependencyProperty RegistrationDateProperty = DependencyProperty.Register(
        nameof(RegistrationDate), typeof(string), typeof(GSTR7Upload), new PropertyMetadata(string.Empty));
        public string RegistrationDate
        {
            get
            {
                return (string)GetValue(RegistrationDateProperty);
            }
            set
            {
                SetValue(RegistrationDateProperty, value);
            }
        }

        public static readonly DependencyProperty SummaryAsOnDateProperty = DependencyProperty.Register(
       nameof(SummaryAsOnDate), typeof(string), typeof(GSTR7Upload));
        public string SummaryAsOnDate
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(SummaryAsOnDateProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(SummaryAsOnDateProperty, value);
            }
        }

        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register(
            nameof(ReturnAckNo), typeof(string), typeof(GSTR7Upload),
            new PropertyMetadata(string.Empty));
        public string ReturnAckNo
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ReturnAckNoProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ReturnAckNoProperty, value);
            }
        }

        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register(
           nameof(ReturnStatus), typeof(string), typeof(GSTR7Upload),
           new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));
        public string ReturnStatus
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ReturnStatusProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ReturnStatusProperty, value);
            }
        }

        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register(
          nameof(signIDDesc), typeof(string), typeof(GSTR7Upload),
          new PropertyMetadata(string.Empty));
        private string signIDDesc
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(signIDDescProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(signIDDescProperty, value);
            }
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((EvviTo.Controls.GSTR.GSTR7Upload)(target)).Loaded += new System.Windows.RoutedEventHandler(this.ApiUCBase_Loaded);
                    return;
                case 2:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDeleteClick);
                    return;
                case 3:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MarkAsDeleted);
                    return;
                case 4:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDeleteAllRowsClick);
                    return;
                case 5:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnPreviewSheetClick);
                    return;
                case 6:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToPDFClick);
                    return;
                case 7:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnExportToExcelClick);
                    return;
                case 8:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnMarkRecordUploadedClick);
                    return;
                case 9:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.OnUnmarkRecordUploadedClick);
                    return;
                case 10:
                    this.GSTR7LayoutRoot = ((System.Windows.Controls.Grid)(target));
                    return;
                case 11:
                    this.cboYear = ((System.Windows.Controls.ComboBox)(target));
                    this.cboYear.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.FYSelectionChanged);
                    return;
                case 12:
                    this.cboMonth = ((System.Windows.Controls.ComboBox)(target));
                    this.cboMonth.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.MonthSelectionChanged);
                    return;
                case 13:
                    this.cboViewMode = ((Syncfusion.Windows.Tools.Controls.ComboBoxAdv)(target));
                    this.cboViewMode.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ViewModeSelectionChanged);
                    return;
                case 14:
                    this.cboSignName = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSignName.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.PANFromName_SelectionChanged);
                    return;
                case 15:
                    this.txtSignID = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 16:
                    this.btnGetEVCOTP = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnGetEVCOTP.Click += new System.Windows.RoutedEventHandler(this.btnGetEVCOTP_Click);
                    return;
                case 17:
                    this.txtEVCOTP = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 18:
                    this.txtAckNo = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 19:
                    this.btnSendWhatsApp = ((System.Windows.Controls.Button)(target));

                    this.btnSendWhatsApp.Click += new System.Windows.RoutedEventHandler(this.btnSendWhatsApp_Click);

                    return;
                case 20:
                    ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target)).Click += new System.Windows.RoutedEventHandler(this.btnLoad_Click);
                    return;
                case 21:
                    this.btnSave = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnSave.Click += new System.Windows.RoutedEventHandler(this.btnSave_Click);
                    return;
                case 22:
                    ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.btnGenerateGSTR7JSon_DropDownClosed);
                    return;
                case 23:
                    ((System.Windows.Controls.ListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
                    ((System.Windows.Controls.ListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
                    return;
                case 24:
                    this.btnImportJson = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnImportJson.Click += new System.Windows.RoutedEventHandler(this.btnImportJson_Click);
                    return;
                case 25:
                    this.btnValidateGSTIN = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));

                    this.btnValidateGSTIN.Click += new System.Windows.RoutedEventHandler(this.btnValidateGSTIN_Click);

                    return;
                case 26:
                    ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.btnMarkAsUploaded_DropDownClosed);
                    return;
                case 27:
                    ((System.Windows.Controls.ListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
                    ((System.Windows.Controls.ListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
                    return;
                case 28:
                    ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.btnUnmarkAsUploaded_DropDownClosed);
                    return;
                case 29:
                    ((System.Windows.Controls.ListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
                    ((System.Windows.Controls.ListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
                    return;
                case 30:
                    this.btnImportErrorFile = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnImportErrorFile.Click += new System.Windows.RoutedEventHandler(this.btnImportError_Click);
                    return;
                case 31:
                    this.btnGetNameFromGSTIN = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnGetNameFromGSTIN.Click += new System.Windows.RoutedEventHandler(this.btnGetNameFromGSTIN_Click);
                    return;
                case 32:
                    this.btnUpload = ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target));
                    this.btnUpload.DropDownClosed += new System.Windows.RoutedEventHandler(this.btnUploadGSTR7_DropDownClosed);
                    return;
                case 33:
                    ((System.Windows.Controls.ListBoxItem)(target)).Selected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Selected);
                    ((System.Windows.Controls.ListBoxItem)(target)).Unselected += new System.Windows.RoutedEventHandler(this.CheckListBoxItem_Unselected);
                    return;
                case 34:
                    ((Syncfusion.Windows.Tools.Controls.DropDownButtonAdv)(target)).DropDownClosed += new System.Windows.RoutedEventHandler(this.DownloadData_DropDownClosed);
                    return;
                case 35:
                    this.btnGetGSTR7FileSummary = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnGetGSTR7FileSummary.Click += new System.Windows.RoutedEventHandler(this.btnDownloadData_Click);
                    return;
                case 36:
                    this.btnFreezeGSTR7 = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnFreezeGSTR7.Click += new System.Windows.RoutedEventHandler(this.btnFreezeGSTR7_Click);
                    return;
                case 37:
                    this.btnGetLiability = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnGetLiability.Click += new System.Windows.RoutedEventHandler(this.btnDownloadData_Click);
                    return;
                case 38:
                    this.cboSignType = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 39:
                    this.btnFileGSTR7 = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));
                    this.btnFileGSTR7.Click += new System.Windows.RoutedEventHandler(this.btnGSTR7Return_Click);
                    return;
                case 40:
                    this.prgBar = ((ProgressControl)(target));
                    return;
                case 41:
                    this.MainTab = ((Syncfusion.Windows.Tools.Controls.TabControlExt)(target));
                    return;
                case 42:
                    this.btnCheckReturnStatus = ((Syncfusion.Windows.Tools.Controls.ButtonAdv)(target));

                    this.btnCheckReturnStatus.Click += new System.Windows.RoutedEventHandler(this.btnCheckReturnStatus_Click);

                    return;
                case 43:
                    this.sfReturnStatus = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sfReturnStatus.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    return;
                case 44:
                    this.txtGSTIN = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 45:
                    this.txtLegalName = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 46:
                    this.txtTradeName = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 47:
                    this.TabTDS = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
                    return;
                case 48:
                    this.sftdsinv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sftdsinv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    this.sftdsinv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
                    this.sftdsinv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
                    this.sftdsinv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
                    this.sftdsinv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
                    this.sftdsinv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
                    return;
                case 49:
                    this.TabTDSA = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
                    return;
                case 50:
                    this.sftdsainv = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sftdsainv.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    this.sftdsainv.GridPasteContent += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridCopyPasteEventArgs>(this.SfGrid_GridPasteContent);
                    this.sftdsainv.AddNewRowInitiating += new System.EventHandler<Syncfusion.UI.Xaml.Grid.AddNewRowInitiatingEventArgs>(this.AddNewRowInChildGrid);
                    this.sftdsainv.AddHandler(System.Windows.Input.Keyboard.KeyDownEvent, new System.Windows.Input.KeyEventHandler(this.GridKeyDownEvent));
                    this.sftdsainv.CurrentCellActivated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.CurrentCellActivatedEventArgs>(this.AddRowOnKeyDown);
                    this.sftdsainv.ItemsSourceChanged += new System.EventHandler<Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs>(this.Grid_ItemsSourceChanged);
                    return;
                case 51:
                    this.TabPaymentOfTax = ((Syncfusion.Windows.Tools.Controls.TabItemExt)(target));
                    return;
                case 52:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.btnGetBalance_Click);
                    return;
                case 53:
                    this.btnAutoSetOffWithAPI = ((System.Windows.Controls.Button)(target));

                    this.btnAutoSetOffWithAPI.Click += new System.Windows.RoutedEventHandler(this.btnAutoSetOffWithAPI_Click);

                    return;
                case 54:
                    this.lstTaxPayment = ((System.Windows.Controls.ListView)(target));
                    return;
                case 55:
                    this.sfDownloadedSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sfDownloadedSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    return;
                case 56:
                    this.sfDownloadedtdsSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sfDownloadedtdsSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    return;
                case 57:
                    this.sfDownloadedtdsaSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sfDownloadedtdsaSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    return;
                case 58:
                    this.sfoffsetSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sfoffsetSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    return;
                case 59:
                    this.sfTaxPayableSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sfTaxPayableSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    return;
                case 60:
                    this.sfTaxPaidSummary = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    this.sfTaxPaidSummary.RowValidated += new System.EventHandler<Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs>(this.Schedule_RowValidated);
                    return;
                case 61:
                    this.docSchemaValidationError = ((System.Windows.Controls.DockPanel)(target));
                    return;
                case 62:
                    this.ErrorList = ((System.Windows.Controls.ListBox)(target));
                    return;
                case 63:
                    this.sfDownloadLog = ((Syncfusion.UI.Xaml.Grid.SfDataGrid)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
