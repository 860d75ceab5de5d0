/*
 * Registers the WPF dependency properties that the GSTR1Upload control exposes for binding. They
 * cover the filing period and licence inputs, the database contexts, the GSTR-1 return and status
 * data, the signatory and verification fields, and the B2B and credit/debit note collections used
 * for comparison. All registrations are static and run once, when the type is first used. Each
 * instance then keeps its own values in the property system. Properties registered with a callback
 * pass their changes to the named static handler, and the rest only store and notify bindings.
 */
#region "Using Directives"
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Shared;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Syncfusion.Data;
#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    ///     User control for GSTR1 JSON Upload
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Static initializers run in textual order, so this shared logger is created before the
        /// group-area style below is looked up. That lookup needs Application.Current to exist and
        /// the style key to be loaded when the type is first touched, because FindResource throws
        /// when a key is missing, and a failure here fails the whole type's initialization.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1Upload));

        #region Dependancy Property

        /// <summary>
        ///     Dependency Property for Drop Area Style for GroupBy Area
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR1Upload),
                new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// Plain string properties like this one default to string.Empty rather than null, so bound
        /// text shows blank without a null check.
        /// </summary>
        public static readonly DependencyProperty AuthDesignationProperty =
            DependencyProperty.Register("AuthDesignation", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ReturnDateProperty =
            DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Both flags start false, so WhatsApp and the e-commerce schedule stay off until a caller
        /// sets them to true.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        public static readonly DependencyProperty IsEcomScheduleVisibleProperty =
            DependencyProperty.Register("IsEcomScheduleVisible", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        /// <summary>
        /// Holds a GSTR3B object with a null default and no change handler, so assigning it only
        /// updates bindings.
        /// </summary>
        public static readonly DependencyProperty dsGSTR3BProperty =
            DependencyProperty.Register("dsGSTR3B", typeof(GSTR3B), typeof(GSTR1Upload), new PropertyMetadata(null));

        /// <summary>
        /// WPF calls the change handler only when the effective value actually changes. Because the
        /// default is string.Empty, setting FY to "" triggers nothing, while setting it to
        /// "2023-24" does.
        /// </summary>
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, FYCallBack));

        /// <summary>
        /// Unlike FY, this property defaults to null, so even the first assignment of string.Empty
        /// counts as a change and runs LicenseYearCallBack.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
            DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(null, LicenseYearCallBack));

        /// <summary>
        /// The field is private, but the registration is still global for the owner type, and
        /// registering the name "Month" a second time for GSTR1Upload would throw.
        /// </summary>
        private static readonly DependencyProperty MonthProperty =
            DependencyProperty.Register("Month", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, MonthCallBack));

        /// <summary>
        /// Setting FilingPeriod to a different value runs FilingPeriodCallBack. Setting it to the
        /// current value again is ignored by the property system.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, FilingPeriodCallBack));

        /// <summary>
        /// ViewMode follows the same empty-string default and change-only callback rule as Month.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, ViewModeCallBack));

        /// <summary>
        /// The null default means DatabaseContextCallBack is not raised when the control is
        /// constructed. It runs the first time a non-null context is assigned, and again whenever
        /// the context is replaced with a different reference.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTR1Context), typeof(GSTR1Upload), new PropertyMetadata(null, DatabaseContextCallBack));

        /// <summary>
        /// Holds a MasterContext with no handler, so swapping the context has no side effect beyond
        /// bindings.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty =
            DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR1Upload), new PropertyMetadata(null));

        /// <summary>
        /// DatabaseReturnStatusContextCallBack runs only when a different ReturnStatusContext
        /// reference is assigned.
        /// </summary>
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR1Upload), new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));

        /// <summary>
        /// The handler fires only when the Gstr1 reference itself changes. Editing fields inside
        /// the same Gstr1 object does not trigger it.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(Gstr1), typeof(GSTR1Upload), new PropertyMetadata(null, DataSourceCallBack));

        /// <summary>
        /// Reference-typed defaults are null rather than a new instance, because a metadata default
        /// is shared by every control instance.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnProperty =
            DependencyProperty.Register("DataSourceReturn", typeof(Gstr1Return), typeof(GSTR1Upload), new PropertyMetadata(null));

        /// <summary>
        /// Collection properties start null, so consumers must handle a null collection until one
        /// is assigned. Adding items to an assigned collection does not re-set the property.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty =
            DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceTokenDetailsProperty =
            DependencyProperty.Register("DataSourceTokenDetails", typeof(ObservableCollection<DownloadTokenDetailModel>), typeof(GSTR1Upload), new PropertyMetadata(null));

        /// <summary>
        /// The element type is the nested ReturnStatusErrorDetail class of ReturnStatusModel.
        /// SetValue rejects a collection of any other element type with an ArgumentException.
        /// </summary>
        public static readonly DependencyProperty GstrErrorDetailsProperty =
            DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR1Upload), new PropertyMetadata(null));

        /// <summary>
        /// Both flags default to false and have no handler, so they only carry state for whatever
        /// reads them.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        /// <summary>
        /// This is the only boolean registered with a true default, so the taxpayer action is
        /// hidden unless a caller explicitly sets it to false.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty =
            DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(true));

        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty =
            DependencyProperty.Register("LoadEventOnlyOnButtonClick", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        /// <summary>
        /// The index starts at 2, not 0, so a consumer bound to it sees the third position until it
        /// is set.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR1Upload), new PropertyMetadata(2));

        /// <summary>
        /// Both transaction counts default to 0. Values must be boxed int, because setting a long
        /// or another numeric type through SetValue fails the type check.
        /// </summary>
        private static readonly DependencyProperty NumberOfTransactionsSupportedProperty =
            DependencyProperty.Register("NumberOfTransactionsSupported", typeof(int), typeof(GSTR1Upload), new PropertyMetadata(0));

        private static readonly DependencyProperty NumberOfTransactionsProperty =
            DependencyProperty.Register("NumberOfTransactions", typeof(int), typeof(GSTR1Upload), new PropertyMetadata(0));

        /// <summary>
        /// These flags default to false, so the corporate and HSN-related paths stay off unless
        /// they are set.
        /// </summary>
        public static readonly DependencyProperty IsCorporateVersionProperty =
            DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        public static readonly DependencyProperty IsHSNBifurcationInR1andR1AImplementedInProductionProperty =
            DependencyProperty.Register("IsHSNBifurcationInR1andR1AImplementedInProduction", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        public static readonly DependencyProperty LicenseVersionProperty =
            DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR1Upload), new PropertyMetadata(false));

        /// <summary>
        /// SignType has a change handler. As with FY, setting it to "" from the empty default does
        /// not invoke SignTypeCallBack.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty =
            DependencyProperty.Register("SignType", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, SignTypeCallBack));

        /// <summary>
        /// Holds the list of ListAuthPersonItem entries. It starts null and has no handler.
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty =
            DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListAuthPersonItem>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty SignIDProperty =
            DependencyProperty.Register("SignID", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty EVCOTPProperty =
            DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty BranchNameProperty =
            DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ConstitutionProperty =
            DependencyProperty.Register("Constitution", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AuthNameProperty =
            DependencyProperty.Register("AuthName", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// AuthPersonName defaults to null while its sibling strings default to string.Empty.
        /// Because of this, assigning "" here does run AuthPersonNameCallback, but assigning "" to
        /// AuthPersonPAN does not run AuthPANCallback.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty =
            DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(null, AuthPersonNameCallback));

        public static readonly DependencyProperty AuthPersonPANProperty =
            DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, AuthPANCallback));

        /// <summary>
        /// The Aadhaar field is private and has its own change handler, which runs on any value
        /// other than the current one.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
            DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));

        private static readonly DependencyProperty RegistrationDateProperty =
            DependencyProperty.Register("RegistrationDate", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// SummaryAsOnDate defaults to null, not string.Empty, so bindings see no value rather than
        /// an empty string until it is set.
        /// </summary>
        public static readonly DependencyProperty SummaryAsOnDateProperty =
            DependencyProperty.Register("SummaryAsOnDate", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty ReturnAckNoProperty =
            DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// ReturnStatusCallBack runs only when the status string changes. Writing the same status
        /// twice calls it once.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty =
            DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty, ReturnStatusCallBack));

        /// <summary>
        /// A private string with no handler. It starts empty and is changed only through SetValue
        /// on this field inside the class.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty =
            DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR1Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The downloaded B2B and credit/debit collections pair with the saved-data collections
        /// below, using the same element types so they can be set side by side.
        /// </summary>
        public static readonly DependencyProperty DataSourceDownloadB2BProperty =
            DependencyProperty.Register("DataSourceDownloadB2B", typeof(ObservableCollection<Gstr1.B2BInv>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceDownloadCDNProperty =
            DependencyProperty.Register("DataSourceDownloadCDN", typeof(ObservableCollection<Gstr1.CreditDebitRegistredDealer>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceSavedDataB2BProperty =
            DependencyProperty.Register("DataSourceSavedDataB2B", typeof(ObservableCollection<Gstr1.B2BInv>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceSavedDataCDNProperty =
            DependencyProperty.Register("DataSourceSavedDataCDN", typeof(ObservableCollection<Gstr1.CreditDebitRegistredDealer>), typeof(GSTR1Upload), new PropertyMetadata(null));

        /// <summary>
        /// The four B2B result collections all hold Gstr1.B2BInv items and start null, so each must
        /// be assigned before its contents can be read.
        /// </summary>
        public static readonly DependencyProperty B2BMatchDataProperty =
            DependencyProperty.Register("B2BMatchData", typeof(ObservableCollection<Gstr1.B2BInv>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty B2BMismatchDataProperty =
            DependencyProperty.Register("B2BMismatchData", typeof(ObservableCollection<Gstr1.B2BInv>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty B2BNotInSavedDataProperty =
            DependencyProperty.Register("B2BNotInSavedData", typeof(ObservableCollection<Gstr1.B2BInv>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty B2BNotInDownloadDataProperty =
            DependencyProperty.Register("B2BNotInDownloadData", typeof(ObservableCollection<Gstr1.B2BInv>), typeof(GSTR1Upload), new PropertyMetadata(null));

        /// <summary>
        /// The CDN result collections mirror the B2B set, holding Gstr1.CreditDebitRegistredDealer
        /// items, and likewise start null without change handlers.
        /// </summary>
        public static readonly DependencyProperty CDNMatchDataProperty =
            DependencyProperty.Register("CDNMatchData", typeof(ObservableCollection<Gstr1.CreditDebitRegistredDealer>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty CDNMismatchDataProperty =
            DependencyProperty.Register("CDNMismatchData", typeof(ObservableCollection<Gstr1.CreditDebitRegistredDealer>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty CDNNotInSavedDataProperty =
            DependencyProperty.Register("CDNNotInSavedData", typeof(ObservableCollection<Gstr1.CreditDebitRegistredDealer>), typeof(GSTR1Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty CDNNotInDownloadDataProperty =
            DependencyProperty.Register("CDNNotInDownloadData", typeof(ObservableCollection<Gstr1.CreditDebitRegistredDealer>), typeof(GSTR1Upload), new PropertyMetadata(null));
        #endregion       
    }
}
