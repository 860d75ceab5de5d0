/*
 * Declares the WPF dependency properties of the GSTR4AnnualUpload user control, a partial class
 * deriving from ApiUCBase, so that XAML bindings, styles and the rest of the class can hold the
 * control's data in the property system rather than in plain fields. Each identifier is a static
 * registration tied to this owner type, while each value is stored per control instance and falls
 * back to the default in its PropertyMetadata until it is set. Registrations that pass a
 * PropertyChangedCallback make WPF call the named static method whenever that property's effective
 * value changes on any instance. Reference-typed properties such as the database contexts,
 * collections and summary models start as null, so code reading them must handle the case where
 * nothing has been assigned yet.
 */
using Newtonsoft.Json;
        using Newtonsoft.Json.Linq;
        using Syncfusion.Windows.Tools.Controls;
        using System.Collections.ObjectModel;
        using System.Data.Entity;
        using System.Windows;
        using System.Windows.Controls;
        using System.Windows.Markup;
        using EvviTo.Core;
        using static EvviTo.Core.GSTR4Annual;
        using static EvviTo.Core.GSTR4AnnualReturnSummary;
        using static EvviTo.Core.SharedModel;


        namespace EvviTo.Controls.GSTR
        {

          /// <summary>
          /// Interaction logic for GSTR4AnnualUpload.xaml
          /// </summary>
          public partial class GSTR4AnnualUpload : ApiUCBase
          {

            #region NLOG logging

            /// <summary>
            /// A single static logger is shared by every instance of the control and tags its
            /// output with the GSTR4AnnualUpload type.
            /// </summary>
            private static NLogLogger Logger = new NLogLogger(typeof(GSTR4AnnualUpload));

            #endregion

            #region DependencyProperty

            /// <summary>
            /// The identifier is private, so other classes cannot pass it to GetValue or SetValue
            /// and must go through this class's own members; the value starts as null.
            /// </summary>
            private static readonly DependencyProperty BalanceTaxPayableProperty = DependencyProperty.Register("BalanceTaxPayable", typeof(BalanceTaxPayableDetails), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// The default is looked up once, when the type is initialised, and that one Style is
            /// then shared by every instance. FindResource throws if no resource has the key, and a
            /// null Application.Current fails here, so an application object defining
            /// GroupDropAreaStyleDefault must exist before this class is first used. The as cast
            /// gives a null default if the resource is not a Style.
            /// </summary>
            private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR4AnnualUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

            /// <summary>
            /// signIDDesc DependencyProperty
            /// </summary>
            private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// Holds a CMP08Summary, null until assigned; no change callback is registered, so
            /// setting it only stores the value and updates bindings.
            /// </summary>
            private static readonly DependencyProperty Table5_CmpSmryProperty = DependencyProperty.Register("Table5_CmpSmry", typeof(CMP08Summary), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// Holds the ItcCashBalanceDetails object, null until assigned, with no change
            /// callback.
            /// </summary>
            private static readonly DependencyProperty ItcCashBalDetailsProperty = DependencyProperty.Register("ItcCashBalDetails", typeof(ItcCashBalanceDetails), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// This and the next property share the OffsetDtls type but are separate registrations,
            /// so each instance keeps two independent values under the names
            /// OffsetDetailOtherThanRevCharge and OffsetDetailRevCharge.
            /// </summary>
            private static readonly DependencyProperty OffsetDetailOtherThanRevChargeProperty = DependencyProperty.Register("OffsetDetailOtherThanRevCharge", typeof(OffsetDtls), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// The second OffsetDtls slot, also null by default and with no callback, so assigning
            /// one of the two never affects the other.
            /// </summary>
            private static readonly DependencyProperty OffsetDetailRevChargeProperty = DependencyProperty.Register("OffsetDetailRevCharge", typeof(OffsetDtls), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// A public bool flag that defaults to false; as a value type it is boxed in the
            /// metadata, and reading it through GetValue yields false until it is set.
            /// </summary>
            public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR4AnnualUpload), new PropertyMetadata(false));

            /// <summary>
            /// FY DependencyProperty
            /// </summary>
            public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(null, new PropertyChangedCallback(FYCallBack)));

            /// <summary>
            /// ReturnAckNo DependencyProperty
            /// </summary>
            public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// ReturnDate DependencyProperty
            /// </summary>
            public static readonly DependencyProperty ReturnDateProperty = DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// FilingPeriod DependencyProperty
            /// </summary>
            public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));

            /// <summary>
            /// ViewMode DependencyProperty
            /// </summary>
            private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));

            /// <summary>
            /// DatabaseContext DependencyProperty
            /// </summary>
            public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext", typeof(GSTR4AnnualContext), typeof(GSTR4AnnualUpload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));

            /// <summary>
            /// A GSTR4AContext slot, null by default; unlike DatabaseContext it registers no
            /// callback, so assigning it starts nothing and consumers must read it when needed.
            /// </summary>
            public static readonly DependencyProperty DatabaseContextGstr4AProperty = DependencyProperty.Register("DatabaseContextGstr4A", typeof(GSTR4AContext), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// A CMP08Context slot, also null by default with no callback, so it is only read on
            /// demand.
            /// </summary>
            public static readonly DependencyProperty DatabaseContextCmp08Property = DependencyProperty.Register("DatabaseContextCmp08", typeof(CMP08Context), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// DatabaseReturnStatusContext DependencyProperty
            /// </summary>
            public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR4AnnualUpload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseReturnStatusContextCallBack)));

            /// <summary>
            /// DataSource DependencyProperty
            /// </summary>
            public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(GSTR4Annual), typeof(GSTR4AnnualUpload), new PropertyMetadata(null, new PropertyChangedCallback(DataSourceCallBack)));

            /// <summary>
            /// DataSourceReturnStatus DependencyProperty
            /// </summary>
            public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// GSTR4AnnualErrorDetails DependencyProperty
            /// </summary>
            public static readonly DependencyProperty GSTR4AnnualErrorDetailsProperty = DependencyProperty.Register("GSTR4AnnualErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// LogUploadDownloadJson DependencyProperty
            /// </summary>
            public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR4AnnualUpload), new PropertyMetadata(false));

            /// <summary>
            /// SignType DependencyProperty
            /// </summary>
            public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register("SignType", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(SignTypeCallBack)));

            /// <summary>
            /// AuthSignatory DependencyProperty
            /// </summary>
            public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListCodeItem>), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// Defaults to string.Empty rather than null, so code comparing or concatenating the
            /// value without a null check still works before anything is assigned.
            /// </summary>
            public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register("SignID", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// A string slot for EVCOTP, also starting as string.Empty, with no callback, so
            /// changes only reach bindings.
            /// </summary>
            public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// BranchName DependencyProperty
            /// </summary>
            public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// AuthPersonName DependencyProperty
            /// </summary>
            public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(null, new PropertyChangedCallback(AuthPersonNameCallback)));

            /// <summary>
            /// AuthPersonPAN DependencyProperty
            /// </summary>
            public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback)));

            /// <summary>
            /// AuthPersonAadhaar DependencyProperty
            /// </summary>
            private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack)));

            /// <summary>
            /// AuthDesignation starts as string.Empty and has no callback, unlike AuthPersonName,
            /// AuthPersonPAN and AuthPersonAadhaar, which register change callbacks.
            /// </summary>
            public static readonly DependencyProperty AuthDesignationProperty = DependencyProperty.Register("AuthDesignation", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// AuthCityDistrict starts as string.Empty and, like AuthDesignation, registers no
            /// callback.
            /// </summary>
            public static readonly DependencyProperty AuthCityDistrictProperty = DependencyProperty.Register("AuthCityDistrict", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty));

            /// <summary>
            /// Holds a TaxPayerInfo object, null until assigned, with no change callback.
            /// </summary>
            public static readonly DependencyProperty TPInformationProperty = DependencyProperty.Register("TPInformation", typeof(TaxPayerInfo), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// selectedTabIndex DependencyProperty
            /// </summary>
            private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR4AnnualUpload), new PropertyMetadata(2));

            /// <summary>
            /// Starts as Visibility.Hidden, which unlike Collapsed keeps the layout space of
            /// whatever is bound to it while not drawing it.
            /// </summary>
            private static readonly DependencyProperty ValidationTabProperty = DependencyProperty.Register("ValidationTab", typeof(Visibility), typeof(GSTR4AnnualUpload), new PropertyMetadata(Visibility.Hidden));

            /// <summary>
            /// ReturnStatus DependencyProperty
            /// </summary>
            public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));

            /// <summary>
            /// LicenseVersion DependencyProperty
            /// </summary>
            public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR4AnnualUpload), new PropertyMetadata(false));

            /// <summary>
            /// The default is null and WPF runs LicenseYearCallBack only when the effective value
            /// actually changes, so the callback never fires for the initial default and fires
            /// again only when a different string is assigned.
            /// </summary>
            public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR4AnnualUpload), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

            /// <summary>
            /// A bool defaulting to false; no callback is registered, so flipping it only updates
            /// bindings and whatever code reads it.
            /// </summary>
            public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR4AnnualUpload), new PropertyMetadata(false));

            /// <summary>
            /// A MasterContext slot, null until assigned, with no change callback.
            /// </summary>
            public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR4AnnualUpload), new PropertyMetadata(null));

            /// <summary>
            /// The only bool property in this group that defaults to true, so it reads as true on
            /// every instance that never sets it.
            /// </summary>
            public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(GSTR4AnnualUpload), new PropertyMetadata(true));

            /// <summary>
            /// A bool defaulting to false with no callback; its effect depends entirely on the code
            /// that reads it.
            /// </summary>
            public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register("LoadEventOnlyOnButtonClick", typeof(bool), typeof(GSTR4AnnualUpload), new PropertyMetadata(false));

            /// <summary>
            /// A bool defaulting to false with no change callback, read on demand like the other
            /// flags here.
            /// </summary>
            public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(GSTR4AnnualUpload), new PropertyMetadata(false));
            #endregion
          }
        }
