/*
 * Declares the ITC04Upload control's dependency properties, plus a logger shared by every
 * instance. The properties cover the filing period, database contexts and data sources, status
 * collections, display flags, and the signatory and signing inputs. FY, Month, FilingPeriod,
 * ViewMode, both database contexts, DataSource, SignType, the three authorised-person fields and
 * ReturnStatus register change callbacks, which WPF runs only when the effective value actually
 * changes. The remaining properties only hold values for bindings. Each property's default comes
 * from its metadata and is shared by every instance.
 */
namespace EvviTo.Controls.GSTR
{
    #region using directives


    using System.Collections.ObjectModel;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;

    using Newtonsoft.Json;

    using Syncfusion.Pdf;
    using Syncfusion.Windows.Shared;
    using Syncfusion.Windows.Tools;
    using Syncfusion.Windows.Tools.Controls;
    using Microsoft.Win32;

    using EvviTo.API;
    using EvviTo.Controls.Common;

    #endregion


    /// <summary>
    /// Interaction logic for ITC-04.xaml
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        /// <summary>
        /// Static, so every ITC04Upload instance writes through this one logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(ITC04Upload));

        /// <summary>
        /// The default is looked up once, during the type's static initialization, so
        /// Application.Current must exist by then and the resource key must resolve, or
        /// FindResource throws. If the resource is not a Style, the "as" cast makes the default
        /// null. The one Style object is shared by all instances.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register
                                                       ("GroupAreaBackground", typeof(Style), typeof(ITC04Upload),
                                                       new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// No callback, so assigning a summary only updates bindings; it defaults to null until
        /// set.
        /// </summary>
        private static readonly DependencyProperty Itc04SummaryProperty = DependencyProperty.Register
                                                    ("Itc04Summary", typeof(EvviTo.Core.Itc04.Itc04SummaryDetail), typeof(ITC04Upload),
                                                    new PropertyMetadata(null));

        /// <summary>
        /// WPF calls FYCallBack on each change, but not for the initial string.Empty default, and
        /// not when the same string is assigned again.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty, FYCallBack));

        /// <summary>
        /// The field is private, so code outside this class cannot read or set Month through it.
        /// </summary>
        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register("Month", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty, MonthCallBack));

        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register("FilingPeriod", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty, FilingPeriodCallBack));

        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register("ViewMode", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty, ViewModeCallBack));

        /// <summary>
        /// DatabaseContextCallBack runs when a different context object is assigned, including
        /// replacement by null.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext", typeof(EvviTo.Core.ITC04Context), typeof(ITC04Upload),
                                            new PropertyMetadata(null, DatabaseContextCallBack));

        /// <summary>
        /// Works like DatabaseContext, but holds the return-status context and reports changes to
        /// DatabaseReturnStatusContextCallBack.
        /// </summary>
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register(
                "DatabaseReturnStatusContext",
                typeof(EvviTo.Core.ReturnStatusContext),
                typeof(ITC04Upload),
                          new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));


        /// <summary>
        /// Assigning a new Itc04 object triggers DataSourceCallBack; changing fields inside the
        /// same object does not, because the reference is unchanged.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(EvviTo.Core.Itc04), typeof(ITC04Upload),
            new PropertyMetadata(null, DataSourceCallBack));

        /// <summary>
        /// The default is null rather than an empty collection, so no collection is shared across
        /// instances; one must be assigned before items can be added.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<EvviTo.Core.ReturnStatusModel>), typeof(ITC04Upload),
                new PropertyMetadata(null));

        /// <summary>
        /// Null by default for the same reason; it holds error details of the nested
        /// ReturnStatusErrorDetail type.
        /// </summary>
        public static readonly DependencyProperty GstrErrorDetailsProperty = DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<EvviTo.Core.ReturnStatusModel.ReturnStatusErrorDetail>), typeof(ITC04Upload),
                       new PropertyMetadata(null));



        /// <summary>
        /// A plain flag with no callback, so setting it has no effect here beyond notifying
        /// bindings.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(ITC04Upload),
                                            new PropertyMetadata(false));

        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(ITC04Upload),
            new PropertyMetadata(false));

        /// <summary>
        /// Unlike the other flags, this one starts true.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(ITC04Upload),
                                            new PropertyMetadata(true));

        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register("LoadEventOnlyOnButtonClick", typeof(bool), typeof(ITC04Upload),
                   new PropertyMetadata(false));

        /// <summary>
        /// The registered name is lowercase, so bindings must use "selectedTabIndex" exactly. The
        /// index starts at 2, not 0.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(ITC04Upload),
                                           new PropertyMetadata(2));

        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(null));

        /// <summary>
        /// LicenseVersion is a bool, while LicenseYear is a string that defaults to null.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(ITC04Upload),
                                          new PropertyMetadata(false));

        /// <summary>
        /// SignTypeCallBack runs when the sign type changes from its empty default.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register("SignType", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty, SignTypeCallBack));

        /// <summary>
        /// Null by default; it must be given an ObservableCollection&lt;ListCodeItem&gt; before it
        /// holds any signatories.
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListCodeItem>), typeof(ITC04Upload),
                                            new PropertyMetadata(null));

        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register("SignID", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty));

        /// <summary>
        /// A plain string with no callback, so setting EVCOTP triggers no handler here.
        /// </summary>
        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register("EVCOTP", typeof(string), typeof(ITC04Upload),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// This property defaults to null, while AuthPersonPAN defaults to string.Empty. So
        /// assigning "" fires AuthPersonNameCallback (null to "" is a change), but assigning "" to
        /// AuthPersonPAN fires nothing.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register("AuthPersonName", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(null, AuthPersonNameCallback));

        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(ITC04Upload),
            new PropertyMetadata(string.Empty, AuthPANCallback));

        /// <summary>
        /// Private like Month; AuthPersonAadhaarCallBack runs on each change from the empty
        /// default.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(ITC04Upload),
              new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));

        public static readonly DependencyProperty SummaryAsOnDateProperty = DependencyProperty.Register("SummaryAsOnDate", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(null));

        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty));

        /// <summary>
        /// ReturnStatusCallBack runs whenever the status string changes, while ReturnAckNo beside
        /// it has no callback.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register("ReturnStatus", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty, ReturnStatusCallBack));

        /// <summary>
        /// Registered under the lowercase name "signIDDesc", with no callback; bindings must use
        /// that exact name.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty =
    DependencyProperty.Register("signIDDesc", typeof(string), typeof(ITC04Upload),
                                            new PropertyMetadata(string.Empty));
    }
}
