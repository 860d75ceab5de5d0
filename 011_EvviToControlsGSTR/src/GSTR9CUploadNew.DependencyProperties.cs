/*
 * Registers the WPF dependency properties of the GSTR9CUploadNew control, so that its values live
 * in the WPF property system and can take part in bindings, styles and change notification. The
 * identifiers are static and are registered once, when the type is first initialized, and each
 * instance then keeps its own values under them. They cover the GSTR-9C reconciliation tables, the
 * auditor recommendation, the database contexts, the return status, the filing credentials and the
 * signatory fields. Several registrations attach change callbacks, so assigning those values runs
 * code in the class rather than just storing data.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {

        /// <summary>
        /// Plain auto-property with its own backing field; reading or writing it doesn't go through
        /// GetValue/SetValue on ItcCashBalDetailsProperty.
        /// </summary>
        private ItcCashBalanceDetails ItcCashBalDetails { get; set; }

        /// <summary>
        /// Without PropertyMetadata the default value is the default of the property type, and no
        /// change callback runs. The registered name is a string literal, so renaming a member does
        /// not update it.
        /// </summary>
        private static readonly DependencyProperty ItcCashBalDetailsProperty = DependencyProperty.Register("ItcCashBalDetails", typeof(ItcCashBalanceDetails), typeof(GSTR9CUploadNew));

        /// <summary>
        /// Table identifiers 5 through 16 use string literals that must stay unique for this owner
        /// type, because registering the same name twice on GSTR9CUploadNew throws
        /// ArgumentException during type initialization.
        /// </summary>
        private static readonly DependencyProperty Table5_ReconciliationOfGrossTurnoverProperty = DependencyProperty.Register("Table5_ReconciliationOfGrossTurnover", typeof(Table5ReconciliationOfGrossTurnover), typeof(GSTR9CUploadNew));
        private static readonly DependencyProperty Table7_ReconciliationOfTaxableTurnoverProperty = DependencyProperty.Register("Table7_ReconciliationOfTaxableTurnover", typeof(Table7ReconciliationOfTaxableTurnover), typeof(GSTR9CUploadNew));
        private static readonly DependencyProperty Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty = DependencyProperty.Register("Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable", typeof(Table9ReconciliationOfRateWiseLiabilityAndAmtPayable), typeof(GSTR9CUploadNew));
        private static readonly DependencyProperty Table11_AdditionalAmtPayableButNotPaidProperty = DependencyProperty.Register("Table11_AdditionalAmtPayableButNotPaid", typeof(Table11AdditionalAmtPayableButNotPaid), typeof(GSTR9CUploadNew));
        private static readonly DependencyProperty Table12_ReconciliationOfNetItcProperty = DependencyProperty.Register("Table12_ReconciliationOfNetItc", typeof(Table12ReconciliationOfNetItc), typeof(GSTR9CUploadNew));
        private static readonly DependencyProperty Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty = DependencyProperty.Register("Table14_ReconciliationOfItcDeclInGstr9WithItcAvail", typeof(Table14ReconciliationOfItcDeclInGstr9WithItcAvail), typeof(GSTR9CUploadNew));
        private static readonly DependencyProperty Table16_TaxPayableOnUnReconciledDifferenceInItcProperty = DependencyProperty.Register("Table16_TaxPayableOnUnReconciledDifferenceInItc", typeof(Table16TaxPayableOnUnReconciledDifferenceInItc), typeof(GSTR9CUploadNew));
        /// <summary>
        /// The registered name is the short form AuthorRecomOnAdditionalLiability, and the value
        /// type is AuditorRecommendationOnAdditionalLiability. Bindings must use the registered
        /// string.
        /// </summary>
        private static readonly DependencyProperty AuditorRecomOnAdditionalLiabilityProperty = DependencyProperty.Register("AuditorRecomOnAdditionalLiability", typeof(AuditorRecommendationOnAdditionalLiability), typeof(GSTR9CUploadNew));

        /// <summary>
        /// The default is looked up through Application.Current.FindResource while the static
        /// fields initialize. An Application holding "GroupDropAreaStyleDefault" must exist before
        /// the control type is first touched, or type initialization fails. If the resource isn't a
        /// Style, the 'as' cast leaves the default null.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR9CUploadNew), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// Defaults to string.Empty rather than null, so readers get an empty string until a value
        /// is set.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));

        /// <summary>
        /// One logger is shared by all instances, keyed to this type.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9CUploadNew));



        #region View Properties
        /// <summary>
        /// nameof ties each registered name to the wrapper property of the same name, so renaming
        /// the wrapper renames the registration with it. The default(bool) metadata makes the
        /// default false.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register(nameof(IsWhatsAppEnabled), typeof(bool), typeof(GSTR9CUploadNew), new PropertyMetadata(default(bool)));
        /// <summary>
        /// WPF calls FYCallBack only when the effective value changes. The initial empty default
        /// never fires it. Setting any non-empty string fires it once, and setting the same string
        /// again does not.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register(nameof(FY), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FYCallBack)));
        public static readonly DependencyProperty GstUserIdProperty = DependencyProperty.Register(nameof(GstUserId), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty GstPasswordProperty = DependencyProperty.Register(nameof(GstPassword), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register(nameof(ReturnAckNo), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReturnDateProperty = DependencyProperty.Register(nameof(ReturnDate), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        /// <summary>
        /// The method group FilingPeriodCallBack converts implicitly to PropertyChangedCallback,
        /// the same as the explicit constructor used for FY.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register(nameof(FilingPeriod), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty, FilingPeriodCallBack));
        /// <summary>
        /// A private identifier means only this class can call GetValue/SetValue with it. The
        /// registered name stays "ViewMode", and changes still run ViewModeCallBack.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(nameof(ViewMode), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty, ViewModeCallBack));
        public static readonly DependencyProperty TPInformationProperty = DependencyProperty.Register(nameof(TPInformation), typeof(TaxPayerInfo), typeof(GSTR9CUploadNew), new PropertyMetadata(default(TaxPayerInfo)));
        /// <summary>
        /// The default is null, not an empty collection. Code that adds items must first assign a
        /// collection.
        /// </summary>
        public static readonly DependencyProperty AddPlaceOfBusinessListProperty = DependencyProperty.Register(nameof(AddPlaceOfBusinessList), typeof(ObservableCollection<AddlPlaceOfBuss>), typeof(GSTR9CUploadNew), new PropertyMetadata(default(ObservableCollection<AddlPlaceOfBuss>)));
        public static readonly DependencyProperty DocUploadMasterListProperty = DependencyProperty.Register(nameof(DocUploadMasterList), typeof(ObservableCollection<SharedModel.DocumentUpload>), typeof(GSTR9CUploadNew), new PropertyMetadata(default(ObservableCollection<SharedModel.DocumentUpload>)));
        public static readonly DependencyProperty DatabaseContextGstr9Property = DependencyProperty.Register(nameof(DatabaseContextGstr9), typeof(GSTR9Context), typeof(GSTR9CUploadNew), new PropertyMetadata(default(GSTR9Context)));
        /// <summary>
        /// The default is null, so DatabaseContextCallBack runs on the first non-null assignment.
        /// Assigning the same context instance again doesn't fire it, because WPF compares old and
        /// new values with Equals.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register(nameof(DatabaseContext), typeof(GSTR9CContext), typeof(GSTR9CUploadNew), new PropertyMetadata(null, DatabaseContextCallBack));
        public static readonly DependencyProperty MasterDBContextProperty = DependencyProperty.Register(nameof(MasterDBContext), typeof(MasterContext), typeof(GSTR9CUploadNew), new PropertyMetadata(default(MasterContext)));
        /// <summary>
        /// Changing the return status context runs DatabaseReturnStatusContextCallBack. The
        /// callback does not run when the value is reset to its null default from null.
        /// </summary>
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register(nameof(DatabaseReturnStatusContext), typeof(ReturnStatusContext), typeof(GSTR9CUploadNew), new PropertyMetadata(default(ReturnStatusContext), DatabaseReturnStatusContextCallBack));
        /// <summary>
        /// DataSource holds the whole Gstr9C model. DataSourceCallBack runs when a different
        /// instance is assigned, not when fields inside the same instance change.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(nameof(DataSource), typeof(Gstr9C), typeof(GSTR9CUploadNew), new PropertyMetadata(null, DataSourceCallBack));
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register(nameof(DataSourceReturnStatus), typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR9CUploadNew), new PropertyMetadata(default(ObservableCollection<ReturnStatusModel>)));
        public static readonly DependencyProperty GstrErrorDetailsProperty = DependencyProperty.Register(nameof(GstrErrorDetails), typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR9CUploadNew), new PropertyMetadata(default(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)));
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register(nameof(LogUploadDownloadJson), typeof(bool), typeof(GSTR9CUploadNew), new PropertyMetadata(default(bool)));
        public static readonly DependencyProperty IsEnableAllScheduleProperty = DependencyProperty.Register(nameof(IsEnableAllSchedule), typeof(bool), typeof(GSTR9CUploadNew), new PropertyMetadata(default(bool)));
        /// <summary>
        /// Changes to the signature type run SignTypeCallBack. The related SignID, AuthDesignation,
        /// AuthCityDistrict and EVCOTP values that follow carry no callback and simply store
        /// strings.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register(nameof(SignType), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty, SignTypeCallBack));
        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register(nameof(AuthSignatory), typeof(ObservableCollection<ListAuthPersonItem>), typeof(GSTR9CUploadNew), new PropertyMetadata(default(ObservableCollection<ListAuthPersonItem>)));
        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register(nameof(SignID), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty AuthDesignationProperty = DependencyProperty.Register(nameof(AuthDesignation), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty AuthCityDistrictProperty = DependencyProperty.Register(nameof(AuthCityDistrict), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register(nameof(EVCOTP), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register(nameof(BranchName), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Unlike its string siblings, this property defaults to null. Readers must handle null
        /// before the first assignment. Setting it to string.Empty counts as a change and fires
        /// AuthPersonNameCallback.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register(nameof(AuthPersonName), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(null, AuthPersonNameCallback));
        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register(nameof(AuthPersonPAN), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty, AuthPANCallback));
        /// <summary>
        /// A private identifier, like ViewMode. Changes run AuthPersonAadhaarCallBack, while the
        /// neighbouring PAN property runs AuthPANCallback.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register(nameof(AuthPersonAadhaar), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));
        public static readonly DependencyProperty GSTPortalUserNameProperty = DependencyProperty.Register(nameof(GSTPortalUserName), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty GSTPortalPasswordProperty = DependencyProperty.Register(nameof(GSTPortalPassword), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty));



        /// <summary>
        /// The default value must match the registered type exactly. The literal 2 is an int, which
        /// matches typeof(int), so each instance starts with index 2 until the value is set.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register(nameof(selectedTabIndex), typeof(int), typeof(GSTR9CUploadNew), new PropertyMetadata(2));
        /// <summary>
        /// Starts as Visibility.Hidden, which still reserves layout space, unlike Collapsed.
        /// </summary>
        private static readonly DependencyProperty ValidationTabProperty = DependencyProperty.Register(nameof(ValidationTab), typeof(Visibility), typeof(GSTR9CUploadNew), new PropertyMetadata(Visibility.Hidden));
        /// <summary>
        /// ReturnStatusCallBack runs when the status string changes away from, or back to, the
        /// empty default.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register(nameof(ReturnStatus), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(string.Empty, ReturnStatusCallBack));
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register(nameof(LicenseVersion), typeof(bool), typeof(GSTR9CUploadNew), new PropertyMetadata(default(bool)));
        /// <summary>
        /// Defaults to null, so LicenseYearCallBack first runs when any string, including an empty
        /// one, is assigned.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register(nameof(LicenseYear), typeof(string), typeof(GSTR9CUploadNew), new PropertyMetadata(null, LicenseYearCallBack));
        /// <summary>
        /// A false default. The property system stores whatever is set here, and no callback is
        /// attached to react to it.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register(nameof(IsFormDataChanged), typeof(bool), typeof(GSTR9CUploadNew), new PropertyMetadata(default(bool)));


        #endregion


    }
}
