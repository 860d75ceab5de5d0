/*
 * Declares the bindable state of a WPF upload control for the annual return as dependency
 * properties, so that XAML bindings, styles and the control's own code all read and write one
 * shared per-instance store through GetValue and SetValue. The state falls into groups: the
 * private table objects from the Gstr9 model that hold the return's sections, the data contexts
 * and collections the host passes in, portal credentials and signatory details, and flags for the
 * view. Changes to FY, FilingPeriod, ViewMode, DatabaseContext, DatabaseReturnStatusContext,
 * DataSource, SignType, AuthPersonName, AuthPersonPAN, AuthPersonAadhaar, ReturnStatus and
 * LicenseYear are sent to their named static callbacks. Every other property only stores its value
 * and raises the standard change notification.
 */
using System.Collections.ObjectModel;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.ComboBox;
using EvviTo.Core;
using EvviTo.Core.Common;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// A single static logger, created for this control type and shared by every instance.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9NewUpload));
        /// <summary>
        /// The wrapper only forwards to GetValue and SetValue. WPF bindings and styles write
        /// through Table8ADetailsProperty directly, so any logic added to this setter would be
        /// skipped on those paths. Reactions to a change belong in a PropertyChangedCallback.
        /// </summary>
        private Gstr9.Get8ADetails Table8ADetails
        {
            get { return (Gstr9.Get8ADetails)GetValue(Table8ADetailsProperty); }
            set { SetValue(Table8ADetailsProperty, value); }
        }
        /// <summary>
        /// The registered name must match the wrapper's name so that XAML bindings by name and this
        /// wrapper reach the same value. The default is null and there is no callback, so readers
        /// must handle null until a value is assigned.
        /// </summary>
        private static readonly DependencyProperty Table8ADetailsProperty =
            DependencyProperty.Register("Table8ADetails", typeof(Gstr9.Get8ADetails), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Each table property from here on starts as null in every instance and only changes when
        /// it is assigned. Code that reads a section before it is loaded must check for null.
        /// </summary>
        private Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable Table4_DetailsOfAdvInOutDuringFyTaxPayable
        {
            get { return (Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable)GetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty); }
            set { SetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty, value); }
        }
        /// <summary>
        /// No change callback is registered, so assigning a new table object updates bindings only
        /// and triggers no other code.
        /// </summary>
        private static readonly DependencyProperty Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty =
            DependencyProperty.Register("Table4_DetailsOfAdvInOutDuringFyTaxPayable", typeof(Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Holds the Table5 model object as one reference. Editing fields inside the object does
        /// not count as a property change; only assigning a different instance does.
        /// </summary>
        private Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable Table5_DetailsOfOutSupplyDuringFyNoTaxPayable
        {
            get { return (Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable)GetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty); }
            set { SetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty, value); }
        }
        private static readonly DependencyProperty Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty =
            DependencyProperty.Register("Table5_DetailsOfOutSupplyDuringFyNoTaxPayable", typeof(Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Backing store for the Table6 section object, typed as the nested Gstr9 class, so the
        /// cast in the getter matches the registered type.
        /// </summary>
        private Gstr9.Table6DetailsOfItcAvailedDuringFY Table6_DetailsOfItcAvailedDuringFY
        {
            get { return (Gstr9.Table6DetailsOfItcAvailedDuringFY)GetValue(Table6_DetailsOfItcAvailedDuringFYProperty); }
            set { SetValue(Table6_DetailsOfItcAvailedDuringFYProperty, value); }
        }
        private static readonly DependencyProperty Table6_DetailsOfItcAvailedDuringFYProperty =
            DependencyProperty.Register("Table6_DetailsOfItcAvailedDuringFY", typeof(Gstr9.Table6DetailsOfItcAvailedDuringFY), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Table7 section object, stored and cast the same way as the other table sections.
        /// </summary>
        private Gstr9.Table7DetailsOfItcReversedAndIneligibleItc Table7_DetailsOfItcReversedAndIneligibleItc
        {
            get { return (Gstr9.Table7DetailsOfItcReversedAndIneligibleItc)GetValue(Table7_DetailsOfItcReversedAndIneligibleItcProperty); }
            set { SetValue(Table7_DetailsOfItcReversedAndIneligibleItcProperty, value); }
        }
        private static readonly DependencyProperty Table7_DetailsOfItcReversedAndIneligibleItcProperty =
            DependencyProperty.Register("Table7_DetailsOfItcReversedAndIneligibleItc", typeof(Gstr9.Table7DetailsOfItcReversedAndIneligibleItc), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Table8 section object. It is separate from Table8ADetails above, which holds a different
        /// Gstr9 type.
        /// </summary>
        private Gstr9.Table8OtherItcRelatedInfo Table8_OtherItcRelatedInfo
        {
            get { return (Gstr9.Table8OtherItcRelatedInfo)GetValue(Table8_OtherItcRelatedInfoProperty); }
            set { SetValue(Table8_OtherItcRelatedInfoProperty, value); }
        }
        private static readonly DependencyProperty Table8_OtherItcRelatedInfoProperty =
            DependencyProperty.Register("Table8_OtherItcRelatedInfo", typeof(Gstr9.Table8OtherItcRelatedInfo), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Table9 section object. It starts null and is held for bindings with no callback.
        /// </summary>
        private Gstr9.Table9DetailsOfTaxPaid Table9_DetailsOfTaxPaid
        {
            get { return (Gstr9.Table9DetailsOfTaxPaid)GetValue(Table9_DetailsOfTaxPaidProperty); }
            set { SetValue(Table9_DetailsOfTaxPaidProperty, value); }
        }
        private static readonly DependencyProperty Table9_DetailsOfTaxPaidProperty =
            DependencyProperty.Register("Table9_DetailsOfTaxPaid", typeof(Gstr9.Table9DetailsOfTaxPaid), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Table10 section object, with the same null default and no callback.
        /// </summary>
        private Gstr9.Table10PrevYearTranDeclaredInCurrentFY Table10_PrevYearTranDeclaredInCurrentFY
        {
            get { return (Gstr9.Table10PrevYearTranDeclaredInCurrentFY)GetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty); }
            set { SetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty, value); }
        }
        private static readonly DependencyProperty Table10_PrevYearTranDeclaredInCurrentFYProperty =
            DependencyProperty.Register("Table10_PrevYearTranDeclaredInCurrentFY", typeof(Gstr9.Table10PrevYearTranDeclaredInCurrentFY), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Table14 section object, with the same null default and no callback.
        /// </summary>
        private Gstr9.Table14DifferentialTaxPaid Table14_DifferentialTaxPaid
        {
            get { return (Gstr9.Table14DifferentialTaxPaid)GetValue(Table14_DifferentialTaxPaidProperty); }
            set { SetValue(Table14_DifferentialTaxPaidProperty, value); }
        }
        private static readonly DependencyProperty Table14_DifferentialTaxPaidProperty =
            DependencyProperty.Register("Table14_DifferentialTaxPaid", typeof(Gstr9.Table14DifferentialTaxPaid), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Table15 section object, with the same null default and no callback.
        /// </summary>
        private Gstr9.Table15OtherInfoDemandsAndRefunds Table15_OtherInfoDemandsAndRefunds
        {
            get { return (Gstr9.Table15OtherInfoDemandsAndRefunds)GetValue(Table15_OtherInfoDemandsAndRefundsProperty); }
            set { SetValue(Table15_OtherInfoDemandsAndRefundsProperty, value); }
        }
        private static readonly DependencyProperty Table15_OtherInfoDemandsAndRefundsProperty =
            DependencyProperty.Register("Table15_OtherInfoDemandsAndRefunds", typeof(Gstr9.Table15OtherInfoDemandsAndRefunds), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Table16 section object. The registered string repeats the full wrapper name, underscore
        /// included, so it matches the name bindings use.
        /// </summary>
        private Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc
        {
            get { return (Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc)GetValue(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty); }
            set { SetValue(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty, value); }
        }
        private static readonly DependencyProperty Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty =
            DependencyProperty.Register("Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc", typeof(Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// The property name is shorter than its type name. Bindings must use the registered name
        /// "ItcCashBalDetails", not the type name.
        /// </summary>
        private Gstr9.ItcCashBalanceDetails ItcCashBalDetails
        {
            get { return (Gstr9.ItcCashBalanceDetails)GetValue(ItcCashBalDetailsProperty); }
            set { SetValue(ItcCashBalDetailsProperty, value); }
        }
        private static readonly DependencyProperty ItcCashBalDetailsProperty =
            DependencyProperty.Register("ItcCashBalDetails", typeof(Gstr9.ItcCashBalanceDetails), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// A Style value held as state, so that code can swap it at run time and bound elements
        /// restyle.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }
        /// <summary>
        /// The default is looked up once, when the type's static fields are initialized, not per
        /// instance. Application.Current must exist and hold "GroupDropAreaStyleDefault" by then;
        /// FindResource throws if the key is missing. The result is shared as the default by every
        /// instance.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR9NewUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// Lower-case camel name kept as registered. It stores a string separate from SignID and
        /// starts as an empty string.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }
        private static readonly DependencyProperty signIDDescProperty =
            DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Starts false for every instance and has no callback, so only code that reads it reacts.
        /// </summary>
        public bool IsWhatsAppEnabled { get { return (bool)GetValue(IsWhatsAppEnabledProperty); } set { SetValue(IsWhatsAppEnabledProperty, value); } }
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));

        /// <summary>
        /// A context supplied from outside; null until the host sets it, with no callback.
        /// </summary>
        public MasterContext SearchTaxPayerDBContext { get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); } set { SetValue(SearchTaxPayerDBContextProperty, value); } }
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty =
            DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Setting FY invokes FYCallBack. WPF runs the callback only when the new value differs
        /// from the old one, so assigning the same string again does nothing. The empty-string
        /// default never triggers it.
        /// </summary>
        public string FY { get { return (string)GetValue(FYProperty); } set { SetValue(FYProperty, value); } }
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, FYCallBack));

        /// <summary>
        /// Portal login values, held as strings with an empty default. No callback runs when they
        /// change.
        /// </summary>
        public string GstUserId { get { return (string)GetValue(GstUserIdProperty); } set { SetValue(GstUserIdProperty, value); } }
        public static readonly DependencyProperty GstUserIdProperty =
            DependencyProperty.Register("GstUserId", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        public string GstPassword { get { return (string)GetValue(GstPasswordProperty); } set { SetValue(GstPasswordProperty, value); } }
        public static readonly DependencyProperty GstPasswordProperty =
            DependencyProperty.Register("GstPassword", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Acknowledgement number kept as a string with an empty default and no callback.
        /// </summary>
        public string ReturnAckNo { get { return (string)GetValue(ReturnAckNoProperty); } set { SetValue(ReturnAckNoProperty, value); } }
        public static readonly DependencyProperty ReturnAckNoProperty =
            DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Kept as a string, not a DateTime, so no parsing or date checks happen when it is set.
        /// </summary>
        public string ReturnDate { get { return (string)GetValue(ReturnDateProperty); } set { SetValue(ReturnDateProperty, value); } }
        public static readonly DependencyProperty ReturnDateProperty =
            DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Changing FilingPeriod runs FilingPeriodCallBack, but only when the value actually
        /// changes from the previous one.
        /// </summary>
        public string FilingPeriod { get { return (string)GetValue(FilingPeriodProperty); } set { SetValue(FilingPeriodProperty, value); } }
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, FilingPeriodCallBack));

        /// <summary>
        /// Unlike most flags here, the default is true, so an instance that never sets it reads
        /// true.
        /// </summary>
        public bool HideTaxPayerAction { get { return (bool)GetValue(HideTaxPayerActionProperty); } set { SetValue(HideTaxPayerActionProperty, value); } }
        public static readonly DependencyProperty HideTaxPayerActionProperty =
            DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(true));

        /// <summary>
        /// The wrapper is public but the field is private. Outside code must go through the wrapper
        /// or a binding by name. Changes run ViewModeCallBack.
        /// </summary>
        public string ViewMode { get { return (string)GetValue(ViewModeProperty); } set { SetValue(ViewModeProperty, value); } }
        private static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, ViewModeCallBack));

        /// <summary>
        /// Assigning a context runs DatabaseContextCallBack, which receives both the old and the
        /// new value through the event args. Clearing it back to null also counts as a change.
        /// </summary>
        public GSTR9Context DatabaseContext { get { return (GSTR9Context)GetValue(DatabaseContextProperty); } set { SetValue(DatabaseContextProperty, value); } }
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTR9Context), typeof(GSTR9NewUpload), new PropertyMetadata(null, DatabaseContextCallBack));

        /// <summary>
        /// Runs DatabaseReturnStatusContextCallBack when a different ReturnStatusContext, or null,
        /// is assigned.
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext { get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); } set { SetValue(DatabaseReturnStatusContextProperty, value); } }
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR9NewUpload), new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));

        /// <summary>
        /// DataSourceCallBack fires only when a different Gstr9 instance is assigned. Changing
        /// members inside the current instance does not fire it.
        /// </summary>
        public Gstr9 DataSource { get { return (Gstr9)GetValue(DataSourceProperty); } set { SetValue(DataSourceProperty, value); } }
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(Gstr9), typeof(GSTR9NewUpload), new PropertyMetadata(null, DataSourceCallBack));

        /// <summary>
        /// An ObservableCollection held by reference. Adding or removing items raises the
        /// collection's own events, not a property change. Only replacing the whole collection
        /// notifies through this property. Null by default.
        /// </summary>
        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus { get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); } set { SetValue(DataSourceReturnStatusProperty, value); } }
        public static readonly DependencyProperty DataSourceReturnStatusProperty =
            DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Error rows for display, with the same rules: null until assigned, and item changes are
        /// reported by the collection itself.
        /// </summary>
        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails { get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); } set { SetValue(GstrErrorDetailsProperty, value); } }
        public static readonly DependencyProperty GstrErrorDetailsProperty =
            DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// Starts false. No callback reacts to it, so only code that reads it changes behavior.
        /// </summary>
        public bool LogUploadDownloadJson { get { return (bool)GetValue(LogUploadDownloadJsonProperty); } set { SetValue(LogUploadDownloadJsonProperty, value); } }
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));

        /// <summary>
        /// Changing the signing type runs SignTypeCallBack. The empty-string default does not.
        /// </summary>
        public string SignType { get { return (string)GetValue(SignTypeProperty); } set { SetValue(SignTypeProperty, value); } }
        public static readonly DependencyProperty SignTypeProperty =
            DependencyProperty.Register("SignType", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, SignTypeCallBack));

        /// <summary>
        /// List of signatory items, null until the host assigns a collection.
        /// </summary>
        public ObservableCollection<ListAuthPersonItem> AuthSignatory { get { return (ObservableCollection<ListAuthPersonItem>)GetValue(AuthSignatoryProperty); } set { SetValue(AuthSignatoryProperty, value); } }
        public static readonly DependencyProperty AuthSignatoryProperty =
            DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListAuthPersonItem>), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// The wrapper is private while the field is public, so other code can still read or write
        /// the value with GetValue and SetValue on this field.
        /// </summary>
        private string SignID { get { return (string)GetValue(SignIDProperty); } set { SetValue(SignIDProperty, value); } }
        public static readonly DependencyProperty SignIDProperty =
            DependencyProperty.Register("SignID", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Stores the OTP value as a string with an empty default. The wrapper is private and the
        /// field is public.
        /// </summary>
        private string EVCOTP { get { return (string)GetValue(EVCOTPProperty); } set { SetValue(EVCOTPProperty, value); } }
        public static readonly DependencyProperty EVCOTPProperty =
            DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Display string with an empty default and no callback.
        /// </summary>
        public string BranchName { get { return (string)GetValue(BranchNameProperty); } set { SetValue(BranchNameProperty, value); } }
        public static readonly DependencyProperty BranchNameProperty =
            DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The default is null, unlike the other strings here, which default to empty.
        /// AuthPersonNameCallback first runs when the value moves away from null. Setting an empty
        /// string is a change from null.
        /// </summary>
        public string AuthPersonName { get { return (string)GetValue(AuthPersonNameProperty); } set { SetValue(AuthPersonNameProperty, value); } }
        public static readonly DependencyProperty AuthPersonNameProperty =
            DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(null, AuthPersonNameCallback));

        /// <summary>
        /// Runs AuthPANCallback when the value differs from the previous one, starting from the
        /// empty default.
        /// </summary>
        public string AuthPersonPAN { get { return (string)GetValue(AuthPersonPANProperty); } set { SetValue(AuthPersonPANProperty, value); } }
        public static readonly DependencyProperty AuthPersonPANProperty =
            DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, AuthPANCallback));

        /// <summary>
        /// The wrapper is public and the field is private. Changes run AuthPersonAadhaarCallBack.
        /// </summary>
        public string AuthPersonAadhaar { get { return (string)GetValue(AuthPersonAadhaarProperty); } set { SetValue(AuthPersonAadhaarProperty, value); } }
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
            DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));

        /// <summary>
        /// Private wrapper with a public field, empty default, and no callback.
        /// </summary>
        private string AuthDesignation { get { return (string)GetValue(AuthDesignationProperty); } set { SetValue(AuthDesignationProperty, value); } }
        public static readonly DependencyProperty AuthDesignationProperty =
            DependencyProperty.Register("AuthDesignation", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Same layout as AuthDesignation: private wrapper, public field, empty default, no
        /// callback.
        /// </summary>
        private string AuthCityDistrict { get { return (string)GetValue(AuthCityDistrictProperty); } set { SetValue(AuthCityDistrictProperty, value); } }
        public static readonly DependencyProperty AuthCityDistrictProperty =
            DependencyProperty.Register("AuthCityDistrict", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Taxpayer details object, null until assigned, with no callback.
        /// </summary>
        public TaxPayerInfo TPInformation { get { return (TaxPayerInfo)GetValue(TPInformationProperty); } set { SetValue(TPInformationProperty, value); } }
        public static readonly DependencyProperty TPInformationProperty =
            DependencyProperty.Register("TPInformation", typeof(TaxPayerInfo), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// A second pair of portal credentials, separate from GstUserId and GstPassword. Both start
        /// empty.
        /// </summary>
        public string GSTPortalUserName { get { return (string)GetValue(GSTPortalUserNameProperty); } set { SetValue(GSTPortalUserNameProperty, value); } }
        public static readonly DependencyProperty GSTPortalUserNameProperty =
            DependencyProperty.Register("GSTPortalUserName", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        public string GSTPortalPassword { get { return (string)GetValue(GSTPortalPasswordProperty); } set { SetValue(GSTPortalPasswordProperty, value); } }
        public static readonly DependencyProperty GSTPortalPasswordProperty =
            DependencyProperty.Register("GSTPortalPassword", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Every instance starts at index 2, not 0. A binding to a zero-based index would therefore
        /// begin at the third entry until the value is set.
        /// </summary>
        public int selectedTabIndex { get { return (int)GetValue(selectedTabIndexProperty); } set { SetValue(selectedTabIndexProperty, value); } }
        private static readonly DependencyProperty selectedTabIndexProperty =
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR9NewUpload), new PropertyMetadata(2));

        /// <summary>
        /// The default is Hidden, not Collapsed. An element bound to it keeps its layout space
        /// while not shown.
        /// </summary>
        public Visibility ValidationTab { get { return (Visibility)GetValue(ValidationTabProperty); } set { SetValue(ValidationTabProperty, value); } }
        private static readonly DependencyProperty ValidationTabProperty =
            DependencyProperty.Register("ValidationTab", typeof(Visibility), typeof(GSTR9NewUpload), new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Assigning a different status string runs ReturnStatusCallBack.
        /// </summary>
        public string ReturnStatus { get { return (string)GetValue(ReturnStatusProperty); } set { SetValue(ReturnStatusProperty, value); } }
        public static readonly DependencyProperty ReturnStatusProperty =
            DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, ReturnStatusCallBack));

        /// <summary>
        /// A plain boolean that starts false, with no callback.
        /// </summary>
        public bool LicenseVersion { get { return (bool)GetValue(LicenseVersionProperty); } set { SetValue(LicenseVersionProperty, value); } }
        public static readonly DependencyProperty LicenseVersionProperty =
            DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));

        /// <summary>
        /// The default is null. LicenseYearCallBack runs on the first assignment of any non-null
        /// value and on later changes.
        /// </summary>
        public string LicenseYear { get { return (string)GetValue(LicenseYearProperty); } set { SetValue(LicenseYearProperty, value); } }
        public static readonly DependencyProperty LicenseYearProperty =
            DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(null, LicenseYearCallBack));

        /// <summary>
        /// Starts false. Nothing in these declarations sets or resets it, so any code that changes
        /// the form must set it.
        /// </summary>
        public bool IsFormDataChanged { get { return (bool)GetValue(IsFormDataChangedProperty); } set { SetValue(IsFormDataChangedProperty, value); } }
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));

        /// <summary>
        /// A context for the other return type, supplied by the host. It starts null and has no
        /// callback.
        /// </summary>
        public GSTR1Context Gstr1DBContext { get { return (GSTR1Context)GetValue(Gstr1DBContextProperty); } set { SetValue(Gstr1DBContextProperty, value); } }
        public static readonly DependencyProperty Gstr1DBContextProperty =
            DependencyProperty.Register("Gstr1DBContext", typeof(GSTR1Context), typeof(GSTR9NewUpload), new PropertyMetadata(null));

    }
}
