/*
 * Declares the WPF dependency properties of the IMSSupplierDashboard control: the filing selection
 * (financial year, month, filing period, return form, license year), the database contexts and
 * data model it displays, and several flags and counters. The string, context and data-source
 * properties name static change callbacks in their metadata, so assigning them, directly or
 * through bindings, runs that handler. The properties with no callback only store values for
 * bindings or other code to read.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        #region Properties

        /// <summary>
        /// A single logger shared by every dashboard instance, since the field is static.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(IMSSupplierDashboard));
        /// <summary>
        /// The default style is looked up once, when the type is initialised, so
        /// Application.Current must exist and hold the resource key by then. FindResource throws if
        /// the key is missing, and the same style object becomes the default for all instances.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(System.Windows.Style), typeof(IMSSupplierDashboard), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as System.Windows.Style));

        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(Boolean), typeof(IMSSupplierDashboard), new PropertyMetadata(false));

        /// <summary>
        /// WPF calls FYCallBack only when the value really changes. With a default of empty string,
        /// setting FY to "" again does not fire it.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string), typeof(IMSSupplierDashboard), new PropertyMetadata(string.Empty, FYCallBack));

        /// <summary>
        /// Unlike the other string properties, the default here is null. So a first assignment of
        /// "" still counts as a change and runs LicenseYearCallBack.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(IMSSupplierDashboard), new PropertyMetadata(null, LicenseYearCallBack));

        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register("Month", typeof(string), typeof(IMSSupplierDashboard), new PropertyMetadata(string.Empty, MonthCallBack));

        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register("FilingPeriod", typeof(string), typeof(IMSSupplierDashboard), new PropertyMetadata(string.Empty, FilingPeriodCallBack));

        private static readonly DependencyProperty ReturnFormProperty = DependencyProperty.Register("ReturnForm", typeof(string), typeof(IMSSupplierDashboard), new PropertyMetadata(string.Empty, ReturnFormCallBack));

        /// <summary>
        /// The context is typed as IMSSUPContext. DatabaseContextCallBack runs whenever a different
        /// context object is assigned.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext", typeof(IMSSUPContext), typeof(IMSSupplierDashboard), new PropertyMetadata(null, DatabaseContextCallBack));

        /// <summary>
        /// This property has no change callback, so swapping the context only updates whatever
        /// reads or binds to it.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register("SearchTaxPayerDBContext", typeof(EvviTo.Core.MasterContext), typeof(IMSSupplierDashboard), new PropertyMetadata(null));

        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(IMSSupplierDashboard), new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));

        /// <summary>
        /// Assigning a new IMSSUPModel instance runs DataSourceCallBack. Changes made inside the
        /// same instance do not run it.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IMSSUPModel), typeof(IMSSupplierDashboard), new PropertyMetadata(null, DataSourceCallBack));

        /// <summary>
        /// The default is null rather than an empty collection, because a reference-type metadata
        /// default would be one object shared by all instances.
        /// </summary>
        public static readonly DependencyProperty DataSourceTokenDetailsProperty = DependencyProperty.Register("DataSourceTokenDetails", typeof(ObservableCollection<DownloadTokenDetailModel>), typeof(IMSSupplierDashboard), new PropertyMetadata(null));

        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(IMSSupplierDashboard), new PropertyMetadata(false));

        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(IMSSupplierDashboard), new PropertyMetadata(false));

        /// <summary>
        /// Each instance starts with the value 2 unless it is set or bound.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(IMSSupplierDashboard), new PropertyMetadata(2));

        /// <summary>
        /// Both counters start at 0 and have no callbacks, so they are plain stored values.
        /// </summary>
        private static readonly DependencyProperty NumberOfTransactionsSupportedProperty = DependencyProperty.Register("NumberOfTransactionsSupported", typeof(Int32), typeof(IMSSupplierDashboard), new PropertyMetadata(0));

        private static readonly DependencyProperty NumberOfTransactionsProperty = DependencyProperty.Register("NumberOfTransactions", typeof(Int32), typeof(IMSSupplierDashboard), new PropertyMetadata(0));

        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(IMSSupplierDashboard), new PropertyMetadata(false));
        /// <summary>
        /// Despite its name, this property is stored as a bool with a default of false.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(IMSSupplierDashboard), new PropertyMetadata(false));
        #endregion
    }
}
