/*
 * Registers the WPF dependency properties for one part of the GSTR1AUpload user control. These let
 * code or XAML bindings set and read its filing period, database contexts, return data, signing
 * details, taxpayer details and B2B/CDN comparison collections. Most registrations carry only a
 * default value. Some attach a static callback, which WPF calls after that property's value
 * changes, so setting those properties can start further work in the control. Two small predicates
 * test a list item's Code against the current Month value.
 */
using dbo = EvviTo.Core;
using dboAPI = EvviTo.API;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using System.Collections.ObjectModel;
using Syncfusion.Windows.Shared;
using Syncfusion.XlsIO;
using System.Windows.Controls.Primitives;
using System.Data.SqlClient;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using static EvviTo.Core.Gstr1;
using MessageBox = System.Windows.MessageBox;
using Button = System.Windows.Controls.Button;
using DataSet = System.Data.DataSet;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;
using Application = System.Windows.Application;

namespace EvviTo.Controls.GSTR
{
    #region GSTR1A
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Logger
        /// <summary>
        /// Static, so one logger is created for the type and shared by every instance of the
        /// control.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1AUpload));
        #endregion

        #region Properties

        #region UI Properties
        /// <summary>
        /// The default Style is looked up once, when the type is first initialized, so
        /// Application.Current must exist and hold the GroupDropAreaStyleDefault resource at that
        /// point. FindResource throws when the key is missing, and that failure would surface as a
        /// type initialization error. The one Style object found becomes the default for every
        /// instance until a value is set locally.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR1AUpload), new PropertyMetadata((Application.Current.FindResource("GroupDropAreaStyleDefault") as Style)));
        #endregion

        #region Dependency Properties
        /// <summary>
        /// String properties here mostly default to string.Empty rather than null, so code reading
        /// them sees an empty string until something assigns null explicitly.
        /// </summary>
        public static readonly DependencyProperty AuthDesignationProperty =
            DependencyProperty.Register("AuthDesignation", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ReturnDateProperty =
            DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR1AUpload),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsEcomScheduleVisibleProperty =
            DependencyProperty.Register("IsEcomScheduleVisible", typeof(bool), typeof(GSTR1AUpload),
                new PropertyMetadata(false));

        /// <summary>
        /// WPF calls FYCallBack only when the new value differs from the old one. Going from the
        /// empty default to any non-empty year string fires it, while assigning the same string
        /// again does not.
        /// </summary>
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, FYCallBack));

        /// <summary>
        /// Unlike FY, the default here is null. Assigning an empty string therefore still counts as
        /// a change and fires LicenseYearCallBack.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
            DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(null, LicenseYearCallBack));

        /// <summary>
        /// The field is private, but the registered name "Month" is public to the property system.
        /// Its value is what IsSelectedMonth and IsSelectedMonthCode compare against, and
        /// MonthCallBack runs on each change.
        /// </summary>
        private static readonly DependencyProperty MonthProperty =
            DependencyProperty.Register("Month", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, MonthCallBack));

        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, FilingPeriodCallBack));

        /// <summary>
        /// Private like MonthProperty. ViewModeCallBack runs when the string changes from its empty
        /// default.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, ViewModeCallBack));

        /// <summary>
        /// The default is null, so the first assignment of a context object fires
        /// DatabaseContextCallBack. Replacing it with an object that Equals reports as different
        /// fires the callback again.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(dbo.GSTR1Context), typeof(GSTR1AUpload),
                new PropertyMetadata(null, DatabaseContextCallBack));

        public static readonly DependencyProperty SearchTaxPayerDBContextProperty =
            DependencyProperty.Register("SearchTaxPayerDBContext", typeof(dbo.MasterContext),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext", typeof(dbo.ReturnStatusContext), typeof(GSTR1AUpload),
                new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));

        /// <summary>
        /// DataSourceCallBack runs whenever a different Gstr1 object is assigned, including a
        /// change back to null.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(dbo.Gstr1), typeof(GSTR1AUpload),
                new PropertyMetadata(null, DataSourceCallBack));

        public static readonly DependencyProperty DataSourceReturnProperty =
            DependencyProperty.Register("DataSourceReturn", typeof(dbo.Gstr1Return), typeof(GSTR1AUpload),
                new PropertyMetadata(null));

        /// <summary>
        /// Collection-typed properties default to null instead of a new collection, because a
        /// collection placed in PropertyMetadata would be one object shared by every instance of
        /// the control. Each instance must assign its own collection before adding rows.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty =
            DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<dbo.ReturnStatusModel>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceTokenDetailsProperty =
            DependencyProperty.Register("DataSourceTokenDetails", typeof(ObservableCollection<dbo.DownloadTokenDetailModel>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty GstrErrorDetailsProperty =
            DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<dbo.ReturnStatusModel.ReturnStatusErrorDetail>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        /// <summary>
        /// Registered under the lower-case name "selectedTabIndex", which bindings must match
        /// exactly. The default is 2 rather than 0, and no callback reacts to changes.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
    DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR1AUpload), new PropertyMetadata(2));

        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR1AUpload),
                new PropertyMetadata(false));

        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR1AUpload),
                new PropertyMetadata(false));

        /// <summary>
        /// HideTaxPayerAction is the only bool property in this file that defaults to true, so the
        /// behaviour it controls starts enabled until it is set to false.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty =
            DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(GSTR1AUpload),
                new PropertyMetadata(true));

        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty =
            DependencyProperty.Register("LoadEventOnlyOnButtonClick", typeof(bool), typeof(GSTR1AUpload),
                new PropertyMetadata(false));

        /// <summary>
        /// This and NumberOfTransactionsProperty are private int properties that default to 0 and
        /// have no callback, so changing them triggers nothing by itself.
        /// </summary>
        private static readonly DependencyProperty NumberOfTransactionsSupportedProperty =
            DependencyProperty.Register("NumberOfTransactionsSupported", typeof(int), typeof(GSTR1AUpload),
                new PropertyMetadata(0));

        private static readonly DependencyProperty NumberOfTransactionsProperty =
            DependencyProperty.Register("NumberOfTransactions", typeof(int), typeof(GSTR1AUpload), new PropertyMetadata(0));
        #endregion

        #region Depency Properties For A
        public static readonly DependencyProperty IsCorporateVersionProperty =
            DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(GSTR1AUpload), new PropertyMetadata(false));

        /// <summary>
        /// A bool flag defaulting to false with no callback. Code that depends on it must read the
        /// current value when needed, because nothing here reacts when it changes.
        /// </summary>
        public static readonly DependencyProperty IsHSNBifurcationInR1andR1AImplementedInProductionProperty =
            DependencyProperty.Register("IsHSNBifurcationInR1andR1AImplementedInProduction", typeof(bool), typeof(GSTR1AUpload), new PropertyMetadata(false));


        #region Validations

        public static readonly DependencyProperty LicenseVersionProperty =
            DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR1AUpload), new PropertyMetadata(false));
        #endregion

        #region Signing
        /// <summary>
        /// SignTypeCallBack runs when the sign type string changes from its empty default or
        /// between values.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty =
            DependencyProperty.Register("SignType", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, SignTypeCallBack));

        /// <summary>
        /// Holds ListAuthPersonItem entries and starts null. The collection must be assigned before
        /// anything is bound to or added to it.
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty =
            DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListAuthPersonItem>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty SignIDProperty =
            DependencyProperty.Register("SignID", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty EVCOTPProperty =
            DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));
        #endregion

        #region Other Details
        public static readonly DependencyProperty BranchNameProperty =
            DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ConstitutionProperty =
            DependencyProperty.Register("Constitution", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AuthNameProperty =
            DependencyProperty.Register("AuthName", typeof(string), typeof(GSTR1AUpload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// AuthPersonName defaults to null, unlike its string.Empty neighbours. Setting it to ""
        /// therefore fires AuthPersonNameCallback, whereas setting AuthPersonPAN to "" from its
        /// default does not fire AuthPANCallback.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty =
            DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR1AUpload), new PropertyMetadata(null, AuthPersonNameCallback));

        public static readonly DependencyProperty AuthPersonPANProperty =
            DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, AuthPANCallback));

        /// <summary>
        /// Private, with AuthPersonAadhaarCallBack run on each change away from the empty default.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
            DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));

        private static readonly DependencyProperty RegistrationDateProperty =
            DependencyProperty.Register("RegistrationDate", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));
        /// <summary>
        /// Defaults to null with no callback, so the value stays unset until assigned and its
        /// changes trigger nothing.
        /// </summary>
        public static readonly DependencyProperty SummaryAsOnDateProperty =
            DependencyProperty.Register("SummaryAsOnDate", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(null));

        #endregion

        #region Return Status

        public static readonly DependencyProperty ReturnAckNoProperty =
            DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// ReturnStatusCallBack runs each time the status string changes. Writing the same status
        /// twice runs it only once.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty =
            DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty, ReturnStatusCallBack));

        /// <summary>
        /// Private and registered with a lower-case name, string.Empty default and no callback.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty =
            DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR1AUpload),
                new PropertyMetadata(string.Empty));

        #endregion

        #region Additional Dependency Properties

        #region Download & Save Data Properties

        /// <summary>
        /// The download and saved-data collections share element types: B2BInv for B2B and
        /// CreditDebitRegistredDealer for CDN. Rows from either source can be placed in the
        /// comparison collections below without conversion. All start null.
        /// </summary>
        public static readonly DependencyProperty DataSourceDownloadB2BProperty =
            DependencyProperty.Register("DataSourceDownloadB2B", typeof(ObservableCollection<dbo.Gstr1.B2BInv>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceDownloadCDNProperty =
            DependencyProperty.Register("DataSourceDownloadCDN", typeof(ObservableCollection<dbo.Gstr1.CreditDebitRegistredDealer>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceSavedDataB2BProperty =
            DependencyProperty.Register("DataSourceSavedDataB2B", typeof(ObservableCollection<dbo.Gstr1.B2BInv>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceSavedDataCDNProperty =
            DependencyProperty.Register("DataSourceSavedDataCDN", typeof(ObservableCollection<dbo.Gstr1.CreditDebitRegistredDealer>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        /// <summary>
        /// Four B2B result collections (match, mismatch, not in saved data, not in download data)
        /// use the same B2BInv element type. Each starts null and has no callback, so replacing a
        /// collection triggers nothing in this class.
        /// </summary>
        public static readonly DependencyProperty B2BMatchDataProperty =
            DependencyProperty.Register("B2BMatchData", typeof(ObservableCollection<dbo.Gstr1.B2BInv>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty B2BMismatchDataProperty =
            DependencyProperty.Register("B2BMismatchData", typeof(ObservableCollection<dbo.Gstr1.B2BInv>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty B2BNotInSavedDataProperty =
            DependencyProperty.Register("B2BNotInSavedData", typeof(ObservableCollection<dbo.Gstr1.B2BInv>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty B2BNotInDownloadDataProperty =
            DependencyProperty.Register("B2BNotInDownloadData", typeof(ObservableCollection<dbo.Gstr1.B2BInv>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        /// <summary>
        /// The four CDN result collections mirror the B2B ones with CreditDebitRegistredDealer
        /// rows. They are also null by default and have no callbacks.
        /// </summary>
        public static readonly DependencyProperty CDNMatchDataProperty =
            DependencyProperty.Register("CDNMatchData", typeof(ObservableCollection<dbo.Gstr1.CreditDebitRegistredDealer>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty CDNMismatchDataProperty =
            DependencyProperty.Register("CDNMismatchData", typeof(ObservableCollection<dbo.Gstr1.CreditDebitRegistredDealer>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty CDNNotInSavedDataProperty =
            DependencyProperty.Register("CDNNotInSavedData", typeof(ObservableCollection<dbo.Gstr1.CreditDebitRegistredDealer>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));

        public static readonly DependencyProperty CDNNotInDownloadDataProperty =
            DependencyProperty.Register("CDNNotInDownloadData", typeof(ObservableCollection<dbo.Gstr1.CreditDebitRegistredDealer>),
                typeof(GSTR1AUpload), new PropertyMetadata(null));
        #endregion

        #endregion
        #endregion
        #endregion
        /// <summary>
        /// A predicate over code list items that compares Code to Month with string ==, which is
        /// ordinal and case-sensitive. While Month still has its empty default, only an item whose
        /// Code is "" matches. A null Code never equals the empty string, and a null item throws.
        /// </summary>
        bool IsSelectedMonth(ListCodeItem x)
        {
            return x.Code == Month;
        }
        /// <summary>
        /// Runs the same comparison as IsSelectedMonth, so both return the same result for any
        /// item.
        /// </summary>
        bool IsSelectedMonthCode(ListCodeItem x)
        {
            return x.Code == Month;
        }
    }
    #endregion
}
