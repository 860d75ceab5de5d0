/*
 * Declares the dependency properties through which the GSTR3BUpload control holds and exposes its
 * state: return data sources, database contexts, period selectors, portal credentials, signatory
 * details and visibility flags. Each public CLR property only calls GetValue or SetValue on its
 * static field. Values set directly, from XAML or by data binding therefore all land in the same
 * WPF property store. Several registrations attach a change callback, among them FY, Month,
 * FilingPeriod, ViewMode, DataSource, SignType, ReturnStatus and LicenseYear; WPF invokes these
 * whenever the effective value changes, so reactions to new values come from the callbacks and not
 * from the setters. Defaults are fixed at registration: most strings start empty, AuthPersonName
 * and LicenseYear start null, the tab index starts at 2 and the validation tab starts Hidden.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.DocIO;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// The default Style is looked up once, while the type's static fields are initialised, so
        /// Application.Current must already exist and hold a resource keyed
        /// GroupDropAreaStyleDefault. FindResource throws if the key is missing, and the 'as' cast
        /// gives a null default if that resource is not a Style. The single Style found becomes the
        /// shared default for every instance of this control.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(System.Windows.Style),
              typeof(GSTR3BUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as System.Windows.Style));
        /// <summary>
        /// Private CLR wrapper whose name matches the registered name "signIDDesc", so code and
        /// bindings reach the same stored value, which starts as an empty string.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }

        /// <summary>
        /// Registered against the owner type just like the public properties even though the field
        /// is private; WPF rejects a second registration of the same name for the same owner type,
        /// so reusing "signIDDesc" here would make the static initialiser throw.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty =
           DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="EstimateTaxCalculation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EstimateTaxCalculationProperty =
            DependencyProperty.Register("EstimateTaxCalculation", typeof(EstimateTaxCalculation), typeof(GSTR3BUpload), new PropertyMetadata(null));
        /// <summary>
        /// Gets/ Sets EstimateTaxCalculation
        /// </summary> 
        public EstimateTaxCalculation EstimateTaxCalculation
        {
            // GetValue returns the registered default of null until a value is set locally, by a
            // style or by a binding, so callers must handle a null EstimateTaxCalculation.
            get { return (EstimateTaxCalculation)GetValue(EstimateTaxCalculationProperty); }
            // SetValue checks the value against the registered type and throws ArgumentException
            // for an incompatible object, which is why the cast in the getter cannot fail on a
            // wrong type.
            set { SetValue(EstimateTaxCalculationProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="dsGSTR2"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty dsGSTR2Property =
            DependencyProperty.Register("dsGSTR2", typeof(Gstr2), typeof(GSTR3BUpload), new PropertyMetadata(null));     

        /// <summary>
        /// Identifies the <see cref="dsGSTR2AutoFilled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty dsGSTR2AutoFilledProperty =
            DependencyProperty.Register("dsGSTR2AutoFilled", typeof(Gstr2), typeof(GSTR3BUpload), new PropertyMetadata(null));       
        /// <summary>
        /// Gets/ Sets dsGSTR2AutoFilled 
        /// </summary>        
        public Gstr2 dsGSTR2AutoFilled
        {
            // Uses the same Gstr2 type as dsGSTR2Property but a separate registration, so the
            // auto-filled data and the other Gstr2 data are stored and bound independently of each
            // other.
            get { return (Gstr2)GetValue(dsGSTR2AutoFilledProperty); }
            set { SetValue(dsGSTR2AutoFilledProperty, value); }
        }


        /// <summary>
        /// Identifies the <see cref="dsGSTR1"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty dsGSTR1Property =
            DependencyProperty.Register("dsGSTR1", typeof(Gstr1), typeof(GSTR3BUpload), new PropertyMetadata(null));       

        /// <summary>
        /// Identifies the <see cref="IsWhatsAppEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR3BUpload), new PropertyMetadata(false));

        /// <summary>
        /// Gets/ Sets IsWhatsAppEnabled 
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            // Reads false until a host sets or binds it to true; there is no change callback, so
            // changing it only notifies bindings.
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        /// <summary>
        /// Registered without a change callback and with a false default, so setting it runs no
        /// code of its own beyond updating bindings.
        /// </summary>
        public static readonly DependencyProperty Rule86BNotApplicableProperty =
           DependencyProperty.Register("Rule86BNotApplicable", typeof(bool), typeof(GSTR3BUpload), new PropertyMetadata(false));


        /// <summary>
        /// The wrapper name must match the registered name "Rule86BNotApplicable" so that XAML and
        /// bindings, which call GetValue and SetValue directly and skip this wrapper, see the same
        /// value.
        /// </summary>
        public bool Rule86BNotApplicable
        {
            get { return (bool)GetValue(Rule86BNotApplicableProperty); }
            set { SetValue(Rule86BNotApplicableProperty, value); }
        }

        /// <summary>
        /// No change callback is registered, so toggling the nil-return flag only updates bindings;
        /// any code that must react to it has to read the value when it runs.
        /// </summary>
        public static readonly DependencyProperty IsNilReturnProperty =
         DependencyProperty.Register("IsNilReturn", typeof(bool), typeof(GSTR3BUpload), new PropertyMetadata(false));
        public bool IsNilReturn
        {
            get { return (bool)GetValue(IsNilReturnProperty); }
            set { SetValue(IsNilReturnProperty, value); }
        } 
      

        /// <summary>
        /// Identifies the <see cref="ITCCashBalance"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ITCCashBalanceProperty =
            DependencyProperty.Register("ITCCashBalance", typeof(ITCCashBalanceDetails), typeof(GSTR3BUpload), new PropertyMetadata(null));
        /// <summary>
        /// Gets/ Sets ITCCashBalance
        /// </summary> 
        public ITCCashBalanceDetails ITCCashBalance
        {
            // Null until a balance object is assigned; WPF bindings whose path runs through a null
            // ITCCashBalance resolve to their fallback instead of throwing, but direct code access
            // must check for null.
            get { return (ITCCashBalanceDetails)GetValue(ITCCashBalanceProperty); }
            set { SetValue(ITCCashBalanceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="dsChallan"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty dsChallanProperty =
            DependencyProperty.Register("dsChallan", typeof(ChallanPMT06Model), typeof(GSTR3BUpload), new PropertyMetadata(null));        
        /// <summary>
        /// Gets/ Sets dsChallan 
        /// </summary>        
        public ChallanPMT06Model dsChallan
        {
            // Starts null; replacing the challan object notifies bindings, while changes inside
            // the existing object are not seen by this property at all.
            get { return (ChallanPMT06Model)GetValue(dsChallanProperty); }
            set { SetValue(dsChallanProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="dbChallanContext"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty dbChallanContextProperty =
            DependencyProperty.Register("dbChallanContext", typeof(GSTContext), typeof(GSTR3BUpload), new PropertyMetadata(null));        
        /// <summary>
        /// Gets/ Sets dbChallanContext 
        /// </summary>        
        public GSTContext dbChallanContext
        {
            // Holds a GSTContext, a different context type from the GSTR3BContext in
            // DatabaseContext, and unlike that property has no change callback, so assigning a new
            // context runs no code through this property's metadata.
            get { return (GSTContext)GetValue(dbChallanContextProperty); }
            set { SetValue(dbChallanContextProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="FY"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, FYCallBack));

        /// <summary>
        /// Gets/ Sets FY
        /// </summary> 
        public string FY
        {
            // Setting FY through this wrapper, a binding or XAML all end in the same stored value,
            // and FYCallBack runs only when the effective value actually changes; assigning an
            // equal string again does not invoke it.
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GstUserId"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GstUserIdProperty =
            DependencyProperty.Register("GstUserId", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Gets/ Sets GstUserId
        /// </summary> 
        public string GstUserId
        {
            // Starts as an empty string and has no callback; the stored value is simply whatever
            // was last assigned.
            get { return (string)GetValue(GstUserIdProperty); }
            set { SetValue(GstUserIdProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GstPassword"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GstPasswordProperty =
            DependencyProperty.Register("GstPassword", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Gets/ Sets GstPassword
        /// </summary> 
        public string GstPassword
        {
            get { return (string)GetValue(GstPasswordProperty); }
            set { SetValue(GstPasswordProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="Month"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty MonthProperty =
            DependencyProperty.Register("Month", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, MonthCallBack));

        /// <summary>
        /// Gets/ Sets Month
        /// </summary> 
        public string Month
        {
            // The wrapper is public while MonthProperty is private, so code outside the class can
            // read and set Month through this wrapper but cannot pass the field to GetValue,
            // SetValue or SetBinding. MonthCallBack runs on each change of value, and not for the
            // empty default at startup.
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ReturnAckNo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ReturnAckNoProperty =
            DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="ReturnDate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ReturnDateProperty =
            DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="FilingPeriod"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, FilingPeriodCallBack));

        /// <summary>
        /// Gets/ Sets FilingPeriod
        /// </summary> 
        public string FilingPeriod
        {
            // FilingPeriodCallBack runs whenever a different string is stored, whether it arrives
            // through this setter or through a binding; setting the value it already holds
            // triggers nothing.
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="ViewMode"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, ViewModeCallBack));

        /// <summary>
        /// Gets/ Sets ViewMode
        /// </summary> 
        public string ViewMode
        {
            // Like Month, the field is private and the wrapper public, and ViewModeCallBack runs
            // only when the stored string changes, starting from the empty default.
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DatabaseContext"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTR3BContext), typeof(GSTR3BUpload), new PropertyMetadata(null, DatabaseContextCallBack));        
        /// <summary>
        /// Gets/ Sets DatabaseContext 
        /// </summary>
        
        public GSTR3BContext DatabaseContext
        {
            // DatabaseContextCallBack runs when a context object that is not equal to the current
            // one is assigned; changes made inside the same context object do not re-run it.
            get { return (GSTR3BContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DatabaseReturnStatusContext"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR3BUpload), new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));
        /// <summary>
        /// Gets/ Sets DatabaseReturnStatusContext 
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            // As with DatabaseContext, only replacing the ReturnStatusContext object invokes
            // DatabaseReturnStatusContextCallBack; the default null never triggers it.
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DataSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(GSTR3B), typeof(GSTR3BUpload), new PropertyMetadata(null, DataSourceCallBack));       
        /// <summary>
        /// Gets/ Sets DataSource 
        /// </summary>       
        public GSTR3B DataSource
        {
            // Mutating members of the current GSTR3B object does not re-run DataSourceCallBack;
            // only assigning a different object, or null, does.
            get { return (GSTR3B)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DataSourceReturnStatus"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty =
            DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR3BUpload), new PropertyMetadata(null));
        /// <summary>
        /// Gets/ Sets DataSourceReturnStatus 
        /// </summary>
        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            // Replacing the collection notifies bindings to this property, while adding or
            // removing items goes through the ObservableCollection's own CollectionChanged events;
            // no callback is registered here for either case.
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GstrErrorDetails"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GstrErrorDetailsProperty =
            DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR3BUpload), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="IsFormDataChanged"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR3BUpload), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="LogUploadDownloadJson"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR3BUpload), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="SignType"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty =
           DependencyProperty.Register("SignType", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, SignTypeCallBack));

        /// <summary>
        /// The default is an empty string, and WPF does not invoke SignTypeCallBack for the
        /// default, so the callback first runs when a host assigns a different value.
        /// </summary>
        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="AuthSignatory"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty =
            DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListCodeItem>), typeof(GSTR3BUpload), new PropertyMetadata(null));

        /// <summary>
        /// Gets/ Sets AuthSignatory 
        /// </summary>
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            // Starts null, so a control bound to this list shows no items until a collection is
            // assigned.
            get { return (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }

        /// <summary>
        /// Holds SignID
        /// </summary> 
        public static readonly DependencyProperty SignIDProperty =
           DependencyProperty.Register("SignID", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// No change callback; the value stays an empty string until set, so readers must treat
        /// empty as unset.
        /// </summary>
        public string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        /// <summary>
        /// Holds EVC OTP of taxpayer to capture through various events
        /// </summary> 
        public static readonly DependencyProperty EVCOTPProperty =
           DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Stored like the other string properties with an empty default and no callback, so the
        /// value is whatever was last assigned and nothing in the metadata clears it.
        /// </summary>
        public string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="BranchName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BranchNameProperty =
            DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Gets/ Sets BranchName 
        /// </summary>
        public string BranchName
        {
            // Plain string property with an empty default and no callback.
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="AuthPersonName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty =
            DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(null, AuthPersonNameCallback));
        
        /// <summary>
        /// Gets/ Sets AuthPersonName 
        /// </summary>        
        public string AuthPersonName
        {
            // Unlike most string properties here, AuthPersonName defaults to null rather than
            // string.Empty, so readers must guard against null. AuthPersonNameCallback also runs
            // when the value moves from null to an empty string, because that counts as a change.
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }

        /// <summary>
        /// Registered without a change callback and with a null default; bindings see the
        /// collection only once one is assigned.
        /// </summary>
        public static readonly DependencyProperty TotalSummaryProperty =
           DependencyProperty.Register("TotalSummary", typeof(ObservableCollection<LiabilityBreakupSummary>), typeof(GSTR3BUpload), new PropertyMetadata(null));

        /// <summary>
        /// The wrapper name must stay equal to the registered name "TotalSummary" for XAML and
        /// bindings to address the same value.
        /// </summary>
        public ObservableCollection<LiabilityBreakupSummary> TotalSummary
        {
            get { return (ObservableCollection<LiabilityBreakupSummary>)GetValue(TotalSummaryProperty); }
            set { SetValue(TotalSummaryProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="AuthPersonPAN"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AuthPersonPANProperty =
           DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, AuthPANCallback));
        /// <summary>
        /// Gets/ Sets AuthPersonPAN 
        /// </summary>
        public string AuthPersonPAN
        {
            // AuthPANCallback runs when the PAN string changes from its empty default or from a
            // previous value; assigning the same text again does not invoke it.
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="AuthPersonAadhaar"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
             DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));

        /// <summary>
        /// Gets/ Sets AuthPersonAadhaar 
        /// </summary>
        public string AuthPersonAadhaar
        {
            // The field is private while the wrapper is public, matching Month and ViewMode;
            // AuthPersonAadhaarCallBack runs on each change of the stored string.
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }



        /// <summary>
        /// Identifies the <see cref="GSTPortalUserName"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GSTPortalUserNameProperty =
            DependencyProperty.Register("GSTPortalUserName", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Gets/ Sets GSTPortalUserName 
        /// </summary>        
        public string GSTPortalUserName
        {
            // Empty by default with no callback, so the user name is only what a caller last
            // assigned or bound.
            get { return (string)GetValue(GSTPortalUserNameProperty); }
            set { SetValue(GSTPortalUserNameProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GSTPortalPassword"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GSTPortalPasswordProperty =
            DependencyProperty.Register("GSTPortalPassword", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="selectedTabIndex"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR3BUpload), new PropertyMetadata(2));

        /// <summary>
        /// Identifies the <see cref="ValidationTab"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty ValidationTabProperty =
                    DependencyProperty.Register("ValidationTab", typeof(Visibility), typeof(GSTR3BUpload), new PropertyMetadata(Visibility.Hidden));
        /// <summary>
        /// Identifies the <see cref="ReturnStatus"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty =
           DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(string.Empty, ReturnStatusCallBack));

        /// <summary>
        /// The field is static, so one logger is created for the type and shared by every instance
        /// of this control.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR3BUpload));

        /// <summary>
        /// Boolean registered with a false default and no callback; callers reach it through
        /// GetValue and SetValue on this field.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty =
          DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR3BUpload), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="LicenseYear"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
           DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR3BUpload), new PropertyMetadata(null, LicenseYearCallBack));

        /// <summary>
        /// Starts Visible, so elements bound to it show and take layout space until it is set to
        /// Hidden, which keeps the space, or to Collapsed, which frees it.
        /// </summary>
        public static readonly DependencyProperty BalanceItcAfterSetoffVisibilityProperty =
            DependencyProperty.Register("BalanceItcAfterSetoffVisibility", typeof(Visibility), typeof(GSTR3BUpload), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Same Visible default as BalanceItcAfterSetoffVisibilityProperty, but a separate
        /// registration, so the two areas can be shown or hidden independently.
        /// </summary>
        public static readonly DependencyProperty ItcUtilizedAfterReturnFileVisibilityProperty =
            DependencyProperty.Register("ItcUtilizedAfterReturnFileVisibility", typeof(Visibility), typeof(GSTR3BUpload), new PropertyMetadata(Visibility.Visible));
    }
}
