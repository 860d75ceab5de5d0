/*
 * Declares the WPF dependency properties of the GSTR9CUpload control, which carry data between its
 * XAML and its code: a Gstr9C form's reconciliation tables and certificate text, the taxpayer,
 * auditor and document lists, the database contexts, signing and portal login values, and view
 * state such as the selected tab. Each property is registered once per type, as the static fields
 * initialize in textual order, so all instances share the metadata and defaults while each
 * instance holds its own values. Several registrations attach change callbacks, so setting those
 * properties, directly or through a binding, runs code as well as storing the value.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.API;
using Newtonsoft.Json;

using System.Windows.Controls.Primitives;
using EvviTo.Controls.Common;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Windows.Media.Animation;

namespace EvviTo.Controls.GSTR {
	public partial class GSTR9CUpload : ApiUCBase {

        #region Properties

        /// <summary>
        /// The table registrations pass no metadata, so each value is null until it is set. Because
        /// the fields are private, only code inside this class can pass them to GetValue or
        /// SetValue.
        /// </summary>
        private static readonly DependencyProperty Table5_ReconciliationOfGrossTurnoverProperty = DependencyProperty.Register("Table5_ReconciliationOfGrossTurnover", typeof(Gstr9C.Table5ReconciliationOfGrossTurnover), typeof(GSTR9CUpload));

        private static readonly DependencyProperty Table7_ReconciliationOfTaxableTurnoverProperty = DependencyProperty.Register("Table7_ReconciliationOfTaxableTurnover", typeof(Gstr9C.Table7ReconciliationOfTaxableTurnover), typeof(GSTR9CUpload));

        private static readonly DependencyProperty Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty = DependencyProperty.Register("Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable", typeof(Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable), typeof(GSTR9CUpload));

        private static readonly DependencyProperty Table11_AdditionalAmtPayableButNotPaidProperty = DependencyProperty.Register("Table11_AdditionalAmtPayableButNotPaid", typeof(Gstr9C.Table11AdditionalAmtPayableButNotPaid), typeof(GSTR9CUpload));

        private static readonly DependencyProperty Table12_ReconciliationOfNetItcProperty = DependencyProperty.Register("Table12_ReconciliationOfNetItc", typeof(Gstr9C.Table12ReconciliationOfNetItc), typeof(GSTR9CUpload));

        private static readonly DependencyProperty Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty = DependencyProperty.Register("Table14_ReconciliationOfItcDeclInGstr9WithItcAvail", typeof(Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail), typeof(GSTR9CUpload));

        private static readonly DependencyProperty Table16_TaxPayableOnUnReconciledDifferenceInItcProperty = DependencyProperty.Register("Table16_TaxPayableOnUnReconciledDifferenceInItc", typeof(Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc), typeof(GSTR9CUpload));

        private static readonly DependencyProperty AuditorRecomOnAdditionalLiabilityProperty = DependencyProperty.Register("AuditorRecomOnAdditionalLiability", typeof(Gstr9C.AuditorRecommendationOnAdditionalLiability), typeof(GSTR9CUpload));

        /// <summary>
        /// Defaults to false, so WhatsApp-related behaviour is off until a host sets it.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR9CUpload), new PropertyMetadata(false));


        private static readonly DependencyProperty CertificateDetailsProperty = DependencyProperty.Register("CertificateDetails", typeof(Gstr9C.CertData), typeof(GSTR9CUpload));

        private static readonly DependencyProperty CertificateTextDetailsPartB1Property = DependencyProperty.Register("CertificateTextDetailsPartB1", typeof(Gstr9C.CertTextPartB1), typeof(GSTR9CUpload));

        private static readonly DependencyProperty CertificateTextDetailsPartB2Property = DependencyProperty.Register("CertificateTextDetailsPartB2", typeof(Gstr9C.CertTextPartB2), typeof(GSTR9CUpload));

        /// <summary>
        /// The default style is looked up once, when the type initializes. Application.Current must
        /// already exist and hold the GroupDropAreaStyleDefault key, or the type initializer throws
        /// and no instance can be built. Later replacement of that resource does not change this
        /// default.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR9CUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// The string properties here default to an empty string rather than null, so text bindings
        /// show blank and string comparisons need no null check.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        private static readonly DependencyProperty IWeTypeProperty = DependencyProperty.Register("IWeType", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        private static readonly DependencyProperty MeUsTypeProperty = DependencyProperty.Register("MeUsType", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        private static readonly DependencyProperty MyOurTypeProperty = DependencyProperty.Register("MyOurType", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));


        /// <summary>
        /// FYCallBack runs only when the effective value changes. Assigning the current value again
        /// does not call it, and neither does the initial empty default.
        /// </summary>
        public static readonly DependencyProperty FYProperty =
DependencyProperty.Register("FY", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty, FYCallBack));

        /// <summary>
        /// The login values are kept as ordinary strings in the property system, with an empty
        /// default.
        /// </summary>
        public static readonly DependencyProperty GstUserIdProperty =
          DependencyProperty.Register("GstUserId", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty)); 

        public static readonly DependencyProperty GstPasswordProperty =
          DependencyProperty.Register("GstPassword", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty)); 

        public static readonly DependencyProperty ReturnAckNoProperty =
          DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty)); 

        public static readonly DependencyProperty ReturnDateProperty =
          DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty)); 

        /// <summary>
        /// FilingPeriodCallBack runs on every change of FilingPeriod, including a change back to an
        /// empty string.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty =
          DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR9CUpload),
          new PropertyMetadata(string.Empty, FilingPeriodCallBack)); 
        
        /// <summary>
        /// ViewMode is private but has a callback, so code in this class that sets it through this
        /// field triggers ViewModeCallBack.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty =
          DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR9CUpload),
          new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));
        /// <summary>
        /// No default is given, so TPInformation is null until a taxpayer object is assigned.
        /// </summary>
        public static readonly DependencyProperty TPInformationProperty =
DependencyProperty.Register("TPInformation", typeof(TaxPayerInfo), typeof(GSTR9CUpload));

        /// <summary>
        /// These collection properties have no default instance. Each control therefore starts with
        /// null rather than a list shared across instances, and a collection must be assigned
        /// before items are added.
        /// </summary>
        public static readonly DependencyProperty AddPlaceOfBusinessListProperty =
DependencyProperty.Register("AddPlaceOfBusinessList", typeof(ObservableCollection<AddlPlaceOfBuss>), typeof(GSTR9CUpload));

        public static readonly DependencyProperty AuditorMasterListProperty =
DependencyProperty.Register("AuditorMasterList", typeof(ObservableCollection<AuditorDetails>), typeof(GSTR9CUpload));

        public static readonly DependencyProperty DocUploadMasterListProperty =
DependencyProperty.Register("DocUploadMasterList", typeof(ObservableCollection<DocumentUpload>), typeof(GSTR9CUpload));

        /// <summary>
        /// Unlike DatabaseContext below, this context has no change callback, so assigning it runs
        /// no extra code.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextGstr9Property =
DependencyProperty.Register("DatabaseContextGstr9", typeof(GSTR9Context), typeof(GSTR9CUpload));

        /// <summary>
        /// DatabaseContextCallBack runs whenever the GSTR9CContext instance changes, including when
        /// it is cleared to null.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTR9CContext), typeof(GSTR9CUpload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));



        public static readonly DependencyProperty MasterDBContextProperty =
DependencyProperty.Register("MasterDBContext", typeof(MasterContext), typeof(GSTR9CUpload));

        /// <summary>
        /// Replacing the return-status context calls DatabaseReturnStatusContextCallBack, with the
        /// old and new values available in the change arguments.
        /// </summary>
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR9CUpload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseReturnStatusContextCallBack)));

        /// <summary>
        /// DataSource holds the whole Gstr9C object. DataSourceCallBack fires when the reference
        /// changes, not when fields inside the same object are edited.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
        DependencyProperty.Register("DataSource", typeof(Gstr9C), typeof(GSTR9CUpload),
        new PropertyMetadata(null, new PropertyChangedCallback(DataSourceCallBack)));

        /// <summary>
        /// The status rows and the error details below are separate collections, and both are null
        /// until assigned.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty =
DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR9CUpload));

        public static readonly DependencyProperty GstrErrorDetailsProperty =
DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR9CUpload));

        /// <summary>
        /// A bool flag that defaults to false.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR9CUpload), new PropertyMetadata(false));


        /// <summary>
        /// A bool flag that defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsEnableAllScheduleProperty =
            DependencyProperty.Register("IsEnableAllSchedule", typeof(bool), typeof(GSTR9CUpload), new PropertyMetadata(false));


        /// <summary>
        /// SignTypeCallBack runs on each change of SignType, starting from the empty default.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty =
            DependencyProperty.Register("SignType", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(SignTypeCallBack)));


        
		/// <summary>
		/// The list of authorised signatories has no default, so it stays null until a collection
		/// is supplied.
		/// </summary>
		public static readonly DependencyProperty AuthSignatoryProperty =
DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListAuthPersonItem>), typeof(GSTR9CUpload));
        public static readonly DependencyProperty SignIDProperty =
DependencyProperty.Register("SignID", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AuthDesignationProperty =
DependencyProperty.Register("AuthDesignation", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AuthCityDistrictProperty =
DependencyProperty.Register("AuthCityDistrict", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty EVCOTPProperty =
DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty BranchNameProperty =
DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// AuthPersonName defaults to null, unlike the neighbouring string properties that default
        /// to empty. Code reading it before any assignment sees null, and AuthPersonNameCallback is
        /// not called for that default.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty =
DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(null, new PropertyChangedCallback(AuthPersonNameCallback)));

        /// <summary>
        /// AuthPANCallback runs when the PAN value changes from its empty default or from a
        /// previous value.
        /// </summary>
        public static readonly DependencyProperty AuthPersonPANProperty =
DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback)));

        /// <summary>
        /// This property is private with a callback, so only code in this class can set it through
        /// this field and trigger AuthPersonAadhaarCallBack.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack)));

        public static readonly DependencyProperty GSTPortalUserNameProperty =
DependencyProperty.Register("GSTPortalUserName", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty GSTPortalPasswordProperty =
DependencyProperty.Register("GSTPortalPassword", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to 2, which in a zero-based tab index selects the third tab.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR9CUpload), new PropertyMetadata(2));
        /// <summary>
        /// Defaults to Hidden rather than Collapsed, so the element keeps its layout space while it
        /// is invisible.
        /// </summary>
        private static readonly DependencyProperty ValidationTabProperty =
            DependencyProperty.Register("ValidationTab", typeof(Visibility), typeof(GSTR9CUpload), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// ReturnStatusCallBack runs whenever the status string changes.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty =
            DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));


        /// <summary>
        /// A bool flag that defaults to false.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty =
            DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR9CUpload), new PropertyMetadata(false));




        /// <summary>
        /// LicenseYear defaults to null, so the first assignment of any string, including an empty
        /// one, counts as a change and runs LicenseYearCallBack.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
            DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR9CUpload), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

        /// <summary>
        /// Defaults to false. It has no callback, so changing it only updates the value and any
        /// bindings.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR9CUpload), new PropertyMetadata(false));

        #endregion Properties

        /// <summary>
        /// The logger is static, so it is created once during type initialization and shared by
        /// every instance of the control.
        /// </summary>
        static NLogLogger Logger = new NLogLogger(typeof(GSTR9CUpload));
    }
}
