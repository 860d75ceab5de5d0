/*
 * Hosts a WPF control for editing and uploading a GSTR-9C return, keeping the reconciliation
 * tables, certificate text, signatory details, database contexts and source data in dependency
 * properties that its XAML binds to. Property-changed callbacks drive the data flow: changing FY
 * recomputes FilingPeriod, and changing FilingPeriod or ViewMode first saves unsaved edits (status
 * record, then return data) and then reloads both. Each save and load is wrapped in matching
 * Begin/Completed events. The blnPreventLoadDataEvent flag is shared state: the DataSource and
 * DatabaseContext callbacks raise it so that a ViewMode change they cause does not start its own
 * save and reload. SignType picks the signatory ID label and the value copied into SignID.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.UI.Xaml.Grid.Converter;
using EvviTo.API;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Timers;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using Syncfusion.Windows.Shared;

using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf;
using Microsoft.Win32;
#pragma warning disable CA1416
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {

        #region Private Properties

        private GSTSession _Session { get; set; }
        private Gstr9C _DataSource { get; set; }

        private int FetchOTPAttempt;
        private TimeSpan tSpan;
        /// <summary>
        /// System.Timers.Timer fires every 1000 ms once enabled and is created disabled; its
        /// Elapsed event runs on a thread-pool thread, so any handler that touches controls must
        /// marshal back to the UI dispatcher.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        private int SecondsElapsed = 300;
        private bool OTPFetchInProgress;
        private string EvcOTPTxnID;

        /// <summary>
        /// Raised by DataSourceCallBack and DatabaseContextCallBack. While it is true,
        /// ViewModeCallBack still restyles the view but skips its save and reload.
        /// DataSourceCallBack lowers it again when it finishes; DatabaseContextCallBack leaves it
        /// raised.
        /// </summary>
        bool blnPreventLoadDataEvent = false;
        private int Gstr9CID;

        #endregion

        #region Dependency Control
        public GSTR9CUpload()
        {
            // Set before InitializeComponent so that any callback fired while the XAML is being
            // applied already sees the form as loading.
            blnFormLoad = true;
            InitializeComponent();
            // Registration is wrapped in an empty catch, so a failure here is swallowed and the
            // control is still constructed.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);

            }
            catch
            {
            }

            IsEnableAllSchedule = true;
            ReturnStatus = "";
            selectedTabIndex = 1;
            ValidationTab = Visibility.Hidden;

            ProgressPanel = new ProgressControlModel();
            // Binding the layout root to the control itself is what lets the XAML reach the
            // dependency properties below, including the private ones.
            this.GSTR9CLayoutRoot.DataContext = this;

            GstSession = new GSTSession(this, true, true);
            // Starts as an empty collection rather than null, so error-list bindings have
            // something to enumerate before any status is loaded.
            GstrErrorDetails = new ObservableCollection<EvviTo.Core.ReturnStatusModel.ReturnStatusErrorDetail>();
        }


        #endregion

        #region Table5 Reconciliation of gross turnover

        /// <summary>
        /// The value lives in the WPF property system; XAML bindings read and write the dependency
        /// property directly and never pass through this private CLR wrapper.
        /// </summary>
        private EvviTo.Core.Gstr9C.Table5ReconciliationOfGrossTurnover Table5_ReconciliationOfGrossTurnover
        {
            get { return (EvviTo.Core.Gstr9C.Table5ReconciliationOfGrossTurnover)GetValue(Table5_ReconciliationOfGrossTurnoverProperty); }
            set { SetValue(Table5_ReconciliationOfGrossTurnoverProperty, value); }
        }

        #endregion

        #region Table7 Reconciliation of taxable turnover

        private EvviTo.Core.Gstr9C.Table7ReconciliationOfTaxableTurnover Table7_ReconciliationOfTaxableTurnover
        {
            get { return (EvviTo.Core.Gstr9C.Table7ReconciliationOfTaxableTurnover)GetValue(Table7_ReconciliationOfTaxableTurnoverProperty); }
            set { SetValue(Table7_ReconciliationOfTaxableTurnoverProperty, value); }
        }

        #endregion

        #region Table9 Reconciliation of rate-wise liability and amount payable

        private EvviTo.Core.Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable
        {
            get { return (EvviTo.Core.Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable)GetValue(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty); }
            set { SetValue(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty, value); }
        }

        #endregion

        #region Table11 Additional amount payable but not paid

        private EvviTo.Core.Gstr9C.Table11AdditionalAmtPayableButNotPaid Table11_AdditionalAmtPayableButNotPaid
        {
            get { return (EvviTo.Core.Gstr9C.Table11AdditionalAmtPayableButNotPaid)GetValue(Table11_AdditionalAmtPayableButNotPaidProperty); }
            set { SetValue(Table11_AdditionalAmtPayableButNotPaidProperty, value); }
        }

        #endregion

        #region Table12 Reconciliation of net ITC

        private EvviTo.Core.Gstr9C.Table12ReconciliationOfNetItc Table12_ReconciliationOfNetItc
        {
            get { return (EvviTo.Core.Gstr9C.Table12ReconciliationOfNetItc)GetValue(Table12_ReconciliationOfNetItcProperty); }
            set { SetValue(Table12_ReconciliationOfNetItcProperty, value); }
        }

        #endregion

        #region Table14 Reconciliation of ITC declared in GSTR9 with ITC availed

        private EvviTo.Core.Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail Table14_ReconciliationOfItcDeclInGstr9WithItcAvail
        {
            get { return (EvviTo.Core.Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail)GetValue(Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty); }
            set { SetValue(Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty, value); }
        }

        #endregion

        #region Table16 TaxPayableOnUnReconciledDifferenceInItc

        private EvviTo.Core.Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc Table16_TaxPayableOnUnReconciledDifferenceInItc
        {
            get { return (EvviTo.Core.Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc)GetValue(Table16_TaxPayableOnUnReconciledDifferenceInItcProperty); }
            set { SetValue(Table16_TaxPayableOnUnReconciledDifferenceInItcProperty, value); }
        }

        #endregion

        #region Table17 AuditorRecommendationOnAdditionalLiability

        private EvviTo.Core.Gstr9C.AuditorRecommendationOnAdditionalLiability AuditorRecomOnAdditionalLiability
        {
            get { return (EvviTo.Core.Gstr9C.AuditorRecommendationOnAdditionalLiability)GetValue(AuditorRecomOnAdditionalLiabilityProperty); }
            set { SetValue(AuditorRecomOnAdditionalLiabilityProperty, value); }
        }

        #endregion

        #region Certification Details

        #region Part A

        private EvviTo.Core.Gstr9C.CertData CertificateDetails
        {
            get { return (EvviTo.Core.Gstr9C.CertData)GetValue(CertificateDetailsProperty); }
            set { SetValue(CertificateDetailsProperty, value); }
        }

        private EvviTo.Core.Gstr9C.CertTextPartB1 CertificateTextDetailsPartB1
        {
            get { return (EvviTo.Core.Gstr9C.CertTextPartB1)GetValue(CertificateTextDetailsPartB1Property); }
            set { SetValue(CertificateTextDetailsPartB1Property, value); }
        }

        private EvviTo.Core.Gstr9C.CertTextPartB2 CertificateTextDetailsPartB2
        {
            get { return (EvviTo.Core.Gstr9C.CertTextPartB2)GetValue(CertificateTextDetailsPartB2Property); }
            set { SetValue(CertificateTextDetailsPartB2Property, value); }
        }


        #endregion

        #endregion Certification Details

        #region Private   


        /// <summary>
        /// ViewModeCallBack swaps this between two application-level styles, depending on whether
        /// the view shows downloaded data.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// Label text for the signatory ID field. Only SignTypeCallBack writes it, so it changes
        /// only when SignType changes.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }

        private string IWeType
        {
            get { return (string)GetValue(IWeTypeProperty); }
            set { SetValue(IWeTypeProperty, value); }
        }

        private string MeUsType
        {
            get { return (string)GetValue(MeUsTypeProperty); }
            set { SetValue(MeUsTypeProperty, value); }
        }

        private string MyOurType
        {
            get { return (string)GetValue(MyOurTypeProperty); }
            set { SetValue(MyOurTypeProperty, value); }
        }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        /// <summary>
        /// A plain auto-property rather than a dependency property, so assigning a new list does
        /// not notify bindings.
        /// </summary>
        public IList<string> SchemaErrorList
        {
            get; set;
        }

        private bool blnFormLoad { get; set; } = true;

        /// <summary>
        /// The setter only stores the value. All reaction to a new FY happens in FYCallBack, which
        /// also runs when a binding sets the property without calling this setter.
        /// </summary>
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set
            {
                SetValue(FYProperty, value);
            }
        }
        /// <summary>
        /// The method is async void, so the property system gets control back at the first await,
        /// before the saves finish. An exception from an awaited save is raised on the UI
        /// synchronization context instead of reaching whoever set FY.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GSTR9CUpload)d;
            // FY must have at least five characters for Substring(5). With exactly five characters
            // the suffix is empty and FilingPeriod becomes just "03".
            if (obj.FY == null || obj.FY.Length < 5)
                return;
            string oldPeriod = obj.FilingPeriod;
            // The period is always built as "03" plus whatever follows the fifth character. For
            // example, an FY of "2023-24" gives the suffix "24" and a FilingPeriod of "0324".
            obj.FilingPeriod = "03" + obj.FY.Substring(5);
            // Re-evaluated every time FY passes the length check, using the current LicenseYear
            // and the previous LicenseVersion.
            obj.LicenseVersion = Shared.CheckFYLicenseAvailable(obj.LicenseYear, obj.FY, obj.LicenseVersion);
            // When the period changed, FilingPeriodCallBack has already saved the edits under the
            // old period, so this save runs only when it stayed the same. Each step is awaited, so
            // the status record is written before the return data.
            if (obj.IsFormDataChanged && obj.FilingPeriod == oldPeriod)
            {
                obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
                await obj.SaveReturnStatusData();
                obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);
                obj.SaveDataBegin?.Invoke(obj, null);
                await obj.SaveGSTR9CData();
                obj.SaveDataCompleted?.Invoke(obj, null);
            }
        }

        public string GstUserId
        {
            get { return (string)GetValue(GstUserIdProperty); }
            set { SetValue(GstUserIdProperty, value); }
        }

        public string GstPassword
        {
            get { return (string)GetValue(GstPasswordProperty); }
            set { SetValue(GstPasswordProperty, value); }
        }

        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }

        public string ReturnDate
        {
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }

        /// <summary>
        /// QuarterNo is 03 for Full FY returns.
        /// </summary>
        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Non-null only while the status save awaited inside FilingPeriodCallBack is running. It
        /// is cleared before SaveGSTR9CData is called, so the return-data save does not receive the
        /// old period this way.
        /// </summary>
        private string savingFilingPeriod;

        /// <summary>
        /// Runs whenever the period changes. Unsaved edits are written first, so the reload below
        /// does not discard them. FilingPeriod already holds the new value, so the status save is
        /// given the old period's key explicitly.
        /// </summary>
        static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GSTR9CUpload)d;
            if (obj.IsFormDataChanged)
            {
                obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
                // The as-cast yields null when the previous period was null or not a string, for
                // example on the first assignment.
                obj.savingFilingPeriod = e.OldValue as string;
                await obj.SaveReturnStatusData();
                obj.savingFilingPeriod = null;
                obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);
                obj.SaveDataBegin?.Invoke(obj, null);
                await obj.SaveGSTR9CData();
                obj.SaveDataCompleted?.Invoke(obj, null);
            }

            obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
            // The loads are called without await, and each Completed event is raised as soon as
            // its call returns.
            obj.LoadReturnStatusData();
            obj.LoadReturnStatusDataCompleted?.Invoke(obj, new EventArgs());

            obj.LoadDataBegin?.Invoke(obj, new EventArgs());
            obj.LoadGSTR9CData();
            obj.LoadDataCompleted?.Invoke(obj, new EventArgs());
        }

        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Handles the same save-then-reload sequence as the period callback, but first restyles
        /// the view for the newly selected mode.
        /// </summary>
        static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GSTR9CUpload)d;
            // Comparing the string forms lets a change between values with the same text,
            // including null to null, exit without restyling or reloading.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }
            switch (obj.ViewMode)
            {
                // Only the exact text "Download Data" selects the yellow styling. Every other
                // value, including null, falls through to the default style and fixed ARGB brush.
                case "Download Data":
                    // Application.FindResource throws if the key is not found, so both style keys
                    // must exist in application resources.
                    obj.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    obj.cboViewMode.Background = System.Windows.Media.Brushes.Yellow;
                    break;
                default:
                    obj.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    var converter = new System.Windows.Media.BrushConverter();
                    var brush = (System.Windows.Media.Brush)converter.ConvertFromString("#FFBF93F3");
                    obj.cboViewMode.Background = brush;
                    break;
            }

            // This is false except while DataSourceCallBack is running, or after
            // DatabaseContextCallBack has raised it. In those cases the ViewMode copied from newly
            // assigned data restyles the view but does not trigger a save and reload of the data
            // being installed.
            if (!obj.blnPreventLoadDataEvent)
            {
                if (obj.IsFormDataChanged)
                {
                    obj.SaveReturnStatusDataBegin?.Invoke(obj, null);
                    await obj.SaveReturnStatusData();
                    obj.SaveReturnStatusDataCompleted?.Invoke(obj, null);
                    obj.SaveDataBegin?.Invoke(obj, null);
                    await obj.SaveGSTR9CData();
                    obj.SaveDataCompleted?.Invoke(obj, null);
                }
                obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
                obj.LoadReturnStatusData();
                obj.LoadReturnStatusDataCompleted?.Invoke(obj, new EventArgs());
                obj.LoadDataBegin?.Invoke(obj, new EventArgs());
                obj.LoadGSTR9CData();
                obj.LoadDataCompleted?.Invoke(obj, new EventArgs());
            }
        }

        /// <summary>
        ///Taxpayer data from Master
        /// </summary>        
        public TaxPayerInfo TPInformation
        {
            get { return (TaxPayerInfo)GetValue(TPInformationProperty); }
            set { SetValue(TPInformationProperty, value); }
        }

        /// <summary>
        ///Taxpayer data from Master
        /// </summary>        
        public ObservableCollection<AddlPlaceOfBuss> AddPlaceOfBusinessList
        {
            get { return (ObservableCollection<AddlPlaceOfBuss>)GetValue(AddPlaceOfBusinessListProperty); }
            set { SetValue(AddPlaceOfBusinessListProperty, value); }
        }

        /// <summary>
        ///Taxpayer data from Master
        /// </summary>        
        public ObservableCollection<AuditorDetails> AuditorMasterList
        {
            get { return (ObservableCollection<AuditorDetails>)GetValue(AuditorMasterListProperty); }
            set { SetValue(AuditorMasterListProperty, value); }
        }

        /// <summary>
        ///Taxpayer data from Master
        /// </summary>        
        public ObservableCollection<DocumentUpload> DocUploadMasterList
        {
            get { return (ObservableCollection<DocumentUpload>)GetValue(DocUploadMasterListProperty); }
            set { SetValue(DocUploadMasterListProperty, value); }
        }

        /// <summary>
        ///Source from Database
        /// </summary>
        public GSTR9Context DatabaseContextGstr9
        {
            get { return (GSTR9Context)GetValue(DatabaseContextGstr9Property); }
            set { SetValue(DatabaseContextGstr9Property, value); }
        }

        /// <summary>
        ///Source from Database
        /// </summary>
        public GSTR9CContext DatabaseContext
        {
            get { return (GSTR9CContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Loads only the return data, not the status record. It leaves blnPreventLoadDataEvent
        /// set, so later ViewMode changes skip their reload until DataSourceCallBack runs again.
        /// </summary>
        private static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GSTR9CUpload)d;
            obj.blnPreventLoadDataEvent = true;

            obj.LoadDataBegin?.Invoke(obj, new EventArgs());
            obj.LoadGSTR9CData();
            obj.LoadDataCompleted?.Invoke(obj, new EventArgs());
        }

        /// <summary>
        ///Master Database Context along with Dependency Property
        /// </summary>
        public MasterContext MasterDBContext
        {
            get { return (MasterContext)GetValue(MasterDBContextProperty); }
            set { SetValue(MasterDBContextProperty, value); }
        }

        /// <summary>
        ///ReturnStatus Database Context along with Dependency Property
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Reloads only the status record; the return data is left as it is.
        /// </summary>
        private static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GSTR9CUpload)d;

            obj.LoadReturnStatusDataBegin?.Invoke(obj, new EventArgs());
            obj.LoadReturnStatusData();
            obj.LoadReturnStatusDataCompleted?.Invoke(obj, new EventArgs());
        }        

        /// <summary>
        /// GSTR9C Source Data
        /// </summary>
        public Gstr9C DataSource
        {
            get { return (Gstr9C)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// The order matters. The flag is raised before ViewMode is copied from the new data, so
        /// that ViewMode change does not save and reload. The flag is lowered only after the panel
        /// visibility is set.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GSTR9CUpload)d;
            obj.blnPreventLoadDataEvent = true;

            // A null DataSource leaves ViewMode unchanged but still reaches the visibility switch
            // below.
            if ((Gstr9C)e.NewValue != null)
            {
                obj.ViewMode = ((Gstr9C)e.NewValue).ViewMode;
            }

            // Only "N" shows Part B2. "Y", any other text, or a null DataSource (treated as empty)
            // shows Part B1 instead.
            switch (obj.DataSource?.IsAuditor ?? "")
            {
                case "N":
                    obj.docPartB2.Visibility = Visibility.Visible;
                    obj.docPartB1.Visibility = Visibility.Collapsed;
                    break;
                default: //"Y"
                    obj.docPartB2.Visibility = Visibility.Collapsed;
                    obj.docPartB1.Visibility = Visibility.Visible;
                    break;
            }

            obj.blnPreventLoadDataEvent = false;
        }

        //Return Status
        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public bool IsEnableAllSchedule
        {
            get { return (bool)GetValue(IsEnableAllScheduleProperty); }
            set { SetValue(IsEnableAllScheduleProperty, value); }
        }

        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Picks the label and the identifier for the chosen signing method, whatever the case of
        /// the letters, since the value is upper-cased first.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GSTR9CUpload)d;
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;

            // "ESIGN" uses the Aadhaar number. "EVC", any other text and null all use the PAN, so
            // only e-sign differs.
            switch (obj.SignType?.ToUpper())
            {
                case "ESIGN":
                    obj.signIDDesc = "Auth. Person Aadhar No.";
                    // SignID receives a copy at the moment SignType changes. A later change to
                    // AuthPersonAadhaar or AuthPersonPAN does not update it here.
                    obj.SignID = obj.AuthPersonAadhaar;
                    break;
                case "EVC":
                    obj.signIDDesc = "Auth. Person PAN";
                    obj.SignID = obj.AuthPersonPAN;
                    break;
                default:
                    obj.signIDDesc = "Auth. Person PAN";
                    obj.SignID = obj.AuthPersonPAN;
                    break;
            }
        }

        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return (ObservableCollection<ListAuthPersonItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }

        /// <summary>
        /// Filled by SignTypeCallBack and read by AuthPersonNameCallback to select the matching
        /// signatory entry.
        /// </summary>
        private string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        private string AuthDesignation
        {
            get { return (string)GetValue(AuthDesignationProperty); }
            set { SetValue(AuthDesignationProperty, value); }
        }

        private string AuthCityDistrict
        {
            get { return (string)GetValue(AuthCityDistrictProperty); }
            set { SetValue(AuthCityDistrictProperty, value); }
        }

        private string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }

        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }
        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }
        /// <summary>
        /// Whenever the authorised person's name changes, the signatory combo box is re-selected
        /// using SignID, the value most recently set by SignTypeCallBack.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as GSTR9CUpload;
            obj.cboSignName.SelectedValue = obj.SignID;
        }
        #endregion

    }

}
