using System.Collections.ObjectModel;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// A single logger is shared by every instance of this control.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9NewUpload));
        /// <summary>
        /// The table properties below are dependency properties so the XAML can bind to them. Each
        /// starts as null, so bindings on their members show nothing until a value is set.
        /// </summary>
        private Gstr9.Get8ADetails Table8ADetails
        {
            get { return (Gstr9.Get8ADetails)GetValue(Table8ADetailsProperty); }
            set { SetValue(Table8ADetailsProperty, value); }
        }
        /// <summary>
        /// The name passed to Register must stay identical to the wrapper property's name. Bindings
        /// and XAML setters go through the DependencyProperty directly and skip the get/set
        /// wrapper, so any logic added to a wrapper would not run for them.
        /// </summary>
        private static readonly DependencyProperty Table8ADetailsProperty =
            DependencyProperty.Register("Table8ADetails", typeof(Gstr9.Get8ADetails), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty =
            DependencyProperty.Register("Table4_DetailsOfAdvInOutDuringFyTaxPayable", typeof(Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty =
            DependencyProperty.Register("Table5_DetailsOfOutSupplyDuringFyNoTaxPayable", typeof(Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table6_DetailsOfItcAvailedDuringFYProperty =
            DependencyProperty.Register("Table6_DetailsOfItcAvailedDuringFY", typeof(Gstr9.Table6DetailsOfItcAvailedDuringFY), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table7_DetailsOfItcReversedAndIneligibleItcProperty =
            DependencyProperty.Register("Table7_DetailsOfItcReversedAndIneligibleItc", typeof(Gstr9.Table7DetailsOfItcReversedAndIneligibleItc), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table8_OtherItcRelatedInfoProperty =
            DependencyProperty.Register("Table8_OtherItcRelatedInfo", typeof(Gstr9.Table8OtherItcRelatedInfo), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table9_DetailsOfTaxPaidProperty =
            DependencyProperty.Register("Table9_DetailsOfTaxPaid", typeof(Gstr9.Table9DetailsOfTaxPaid), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table10_PrevYearTranDeclaredInCurrentFYProperty =
            DependencyProperty.Register("Table10_PrevYearTranDeclaredInCurrentFY", typeof(Gstr9.Table10PrevYearTranDeclaredInCurrentFY), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table14_DifferentialTaxPaidProperty =
            DependencyProperty.Register("Table14_DifferentialTaxPaid", typeof(Gstr9.Table14DifferentialTaxPaid), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table15_OtherInfoDemandsAndRefundsProperty =
            DependencyProperty.Register("Table15_OtherInfoDemandsAndRefunds", typeof(Gstr9.Table15OtherInfoDemandsAndRefunds), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty =
            DependencyProperty.Register("Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc", typeof(Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        private static readonly DependencyProperty ItcCashBalDetailsProperty =
            DependencyProperty.Register("ItcCashBalDetails", typeof(Gstr9.ItcCashBalanceDetails), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// This holds a Style rather than a brush, so a binding must target a Style property such
        /// as Style, not a Background.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR9NewUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// Unlike the other properties, this name starts in lower case. Bindings in XAML must use
        /// this exact spelling.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }
        private static readonly DependencyProperty signIDDescProperty =
            DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty =
            DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        /// <summary>
        /// FYCallBack runs only when the value actually changes. Because the default is
        /// string.Empty, assigning an empty string on a fresh instance does not invoke it.
        /// </summary>
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, FYCallBack));
        public static readonly DependencyProperty GstUserIdProperty =
            DependencyProperty.Register("GstUserId", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The password is held as a plain string dependency property. Any binding set on it can
        /// read its value.
        /// </summary>
        public string GstPassword { get { return (string)GetValue(GstPasswordProperty); } set { SetValue(GstPasswordProperty, value); } }
        public static readonly DependencyProperty GstPasswordProperty =
            DependencyProperty.Register("GstPassword", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReturnAckNoProperty =
            DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReturnDateProperty =
            DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// As with FY, FilingPeriodCallBack does not fire for the initial default or for a repeated
        /// assignment of the same value.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, FilingPeriodCallBack));
        public static readonly DependencyProperty HideTaxPayerActionProperty =
            DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(true));

        /// <summary>
        /// The CLR wrapper is public but the registered field is private. Outside code can set the
        /// value through the wrapper, but it cannot bind to it or clear it through the field.
        /// </summary>
        public string ViewMode { get { return (string)GetValue(ViewModeProperty); } set { SetValue(ViewModeProperty, value); } }
        private static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, ViewModeCallBack));
        /// <summary>
        /// DatabaseContextCallBack fires on each change, including a reset to null, so the callback
        /// receives the old and new contexts.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTR9Context), typeof(GSTR9NewUpload), new PropertyMetadata(null, DatabaseContextCallBack));
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR9NewUpload), new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));
        /// <summary>
        /// DataSourceCallBack runs whenever a different Gstr9 instance is assigned. Changing
        /// members of the same instance does not trigger it.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(Gstr9), typeof(GSTR9NewUpload), new PropertyMetadata(null, DataSourceCallBack));

        /// <summary>
        /// This has no change callback. Replacing the collection only updates bindings, while
        /// adding or removing items notifies them through ObservableCollection.
        /// </summary>
        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus { get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); } set { SetValue(DataSourceReturnStatusProperty, value); } }
        public static readonly DependencyProperty DataSourceReturnStatusProperty =
            DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        public static readonly DependencyProperty GstrErrorDetailsProperty =
            DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));
        /// <summary>
        /// SignTypeCallBack runs on each distinct value. The default of string.Empty does not
        /// invoke it until another value is set.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty =
            DependencyProperty.Register("SignType", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, SignTypeCallBack));
        public static readonly DependencyProperty AuthSignatoryProperty =
            DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListAuthPersonItem>), typeof(GSTR9NewUpload), new PropertyMetadata(null));

        /// <summary>
        /// The wrapper is private but the field is public. Other types can therefore read or set
        /// the value only through GetValue and SetValue with SignIDProperty.
        /// </summary>
        private string SignID { get { return (string)GetValue(SignIDProperty); } set { SetValue(SignIDProperty, value); } }
        public static readonly DependencyProperty SignIDProperty =
            DependencyProperty.Register("SignID", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The EVC one-time code is kept with the same private-wrapper, public-field split as
        /// SignID.
        /// </summary>
        private string EVCOTP { get { return (string)GetValue(EVCOTPProperty); } set { SetValue(EVCOTPProperty, value); } }
        public static readonly DependencyProperty EVCOTPProperty =
            DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty BranchNameProperty =
            DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// This property defaults to null, not string.Empty like the neighbouring string
        /// properties. Code reading it before a value is set must allow for null.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty =
            DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(null, AuthPersonNameCallback));
        public static readonly DependencyProperty AuthPersonPANProperty =
            DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, AuthPANCallback));
        /// <summary>
        /// Both the field and the setter's metadata are private, yet the wrapper is public, so the
        /// value can be set from outside but not bound by field reference.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
            DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));

        /// <summary>
        /// AuthDesignation and AuthCityDistrict have no change callback. Setting them updates only
        /// their bindings.
        /// </summary>
        private string AuthDesignation { get { return (string)GetValue(AuthDesignationProperty); } set { SetValue(AuthDesignationProperty, value); } }
        public static readonly DependencyProperty AuthDesignationProperty =
            DependencyProperty.Register("AuthDesignation", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty AuthCityDistrictProperty =
            DependencyProperty.Register("AuthCityDistrict", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty TPInformationProperty =
            DependencyProperty.Register("TPInformation", typeof(TaxPayerInfo), typeof(GSTR9NewUpload), new PropertyMetadata(null));
        public static readonly DependencyProperty GSTPortalUserNameProperty =
            DependencyProperty.Register("GSTPortalUserName", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty GSTPortalPasswordProperty =
            DependencyProperty.Register("GSTPortalPassword", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// The default tab index is 2, not 0, so the control opens on the third tab unless a value
        /// is set.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR9NewUpload), new PropertyMetadata(2));
        /// <summary>
        /// The default is Hidden rather than Collapsed, so the validation tab keeps its layout
        /// space while not shown.
        /// </summary>
        private static readonly DependencyProperty ValidationTabProperty =
            DependencyProperty.Register("ValidationTab", typeof(Visibility), typeof(GSTR9NewUpload), new PropertyMetadata(Visibility.Hidden));
        /// <summary>
        /// ReturnStatusCallBack fires only on a change of value. Setting the same status string
        /// twice invokes it once.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty =
            DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(string.Empty, ReturnStatusCallBack));
        public static readonly DependencyProperty LicenseVersionProperty =
            DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));
        /// <summary>
        /// The default is null, and the callback does not run for it. LicenseYearCallBack first
        /// runs when a non-null value is assigned.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
            DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR9NewUpload), new PropertyMetadata(null, LicenseYearCallBack));
        /// <summary>
        /// This flag has no callback. Nothing in this part of the class sets or clears it, so it
        /// changes only where it is explicitly assigned.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR9NewUpload), new PropertyMetadata(false));
        public static readonly DependencyProperty Gstr1DBContextProperty =
            DependencyProperty.Register("Gstr1DBContext", typeof(GSTR1Context), typeof(GSTR9NewUpload), new PropertyMetadata(null));

    }
}
