/*
 * Registers the WPF dependency properties that the IMSDashboard control exposes for binding:
 * database contexts, the IMS model and its return-status and token collections, license and
 * taxpayer details, feature flags, and GSTR-2B period values. All of them are static fields,
 * initialized once, in declaration order, when the type is first used, and registering the same
 * name twice for this owner type throws. Changes to DatabaseContext, DataSource and LicenseYear
 * are routed to static change callbacks; the other registrations attach no callback. Properties
 * registered without metadata, such as DataSourceReturnStatus and DataSourceTokenDetails, default
 * to null. Several registrations are private, so their identifiers stay inside this class.
 */
namespace EvviTo.Controls.GSTR {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using EvviTo.Core;
    using System.Collections.ObjectModel;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.XlsIO;
    using EvviTo.API;
    using Syncfusion.Windows.Tools.Controls;

    using System.Security.Cryptography.X509Certificates;

    public partial class IMSDashboard : ApiUCBase
    {
        #region Logger
        /// <summary>
        /// A single logger is created for the type rather than one per control, and every
        /// IMSDashboard instance writes through it under the IMSDashboard type.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(IMSDashboard));
        #endregion

        #region DependencyProperty
        /// <summary>
        /// The default Style is looked up once, during static initialization, so
        /// Application.Current must exist and resolve the GroupDropAreaStyleDefault key by then.
        /// FindResource throws when the key is missing, and the as-cast makes the default null when
        /// the resource is not a Style. That one Style object becomes the default for every
        /// instance.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(IMSDashboard),
new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// Register throws when a default value does not match the declared property type, so each
        /// default here has to fit its type; false suits this bool.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(IMSDashboard), new PropertyMetadata(false));

        /// Financial Year Dependency Property
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY",
    typeof(string), typeof(IMSDashboard), new PropertyMetadata(string.Empty));

        /// IMS Dependency Property
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext",
        typeof(IMSContext), typeof(IMSDashboard), new PropertyMetadata(null, DatabaseContextCallBack));

        /// <summary>
        /// Unlike DatabaseContextProperty, this MasterContext registration has no change callback,
        /// so assigning it does nothing beyond ordinary binding and property updates.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register("SearchTaxPayerDBContext",
       typeof(MasterContext), typeof(IMSDashboard), new PropertyMetadata(null));

        /// IMSModel Dependency Property
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource",
             typeof(IMSModel), typeof(IMSDashboard), new PropertyMetadata(null, DataSourceCallBack));

        /// Selected Tab Index Dependency Property
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register("selectedTabIndex",
   typeof(int), typeof(IMSDashboard), new PropertyMetadata(1));

        /// IMSReturnStatus Dependency Property
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register("DataSourceReturnStatus",
             typeof(ObservableCollection<IMSModel.IMSReturnStatus>), typeof(IMSDashboard));

        /// IsFormDataChanged Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged",
             typeof(bool), typeof(IMSDashboard), new PropertyMetadata(false));

        /// <summary>
        /// A bool flag defaulting to false with no change callback, so any code that depends on it
        /// has to read its current value when needed.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson",
             typeof(bool), typeof(IMSDashboard), new PropertyMetadata(false));

        /// <summary>
        /// Of the bool flags registered here, this is the only one that defaults to true, so
        /// HideTaxPayerAction is on unless a binding or setter clears it.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register("HideTaxPayerAction",
      typeof(bool), typeof(IMSDashboard), new PropertyMetadata(true));

        /// <summary>
        /// Defaults to false and, like the neighbouring flags, attaches no callback, so switching
        /// it does not trigger anything by itself.
        /// </summary>
        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register("LoadEventOnlyOnButtonClick",
             typeof(bool), typeof(IMSDashboard), new PropertyMetadata(false));

        /// NumberOfTransactionsSupported Dependency Property
        /// </summary>
        private static readonly DependencyProperty NumberOfTransactionsSupportedProperty = DependencyProperty.Register("NumberOfTransactionsSupported",
             typeof(int), typeof(IMSDashboard), new PropertyMetadata(0));

        /// NumberOfTransactions Dependency Property
        /// </summary>
        private static readonly DependencyProperty NumberOfTransactionsProperty = DependencyProperty.Register("NumberOfTransactions",
             typeof(int), typeof(IMSDashboard), new PropertyMetadata(0));

        /// Indicates Whether the License is Corporate or Business Version
        /// </summary>
        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register("IsCorporateVersion",
         typeof(bool), typeof(IMSDashboard), new PropertyMetadata(false));

        /// <summary>
        /// LicenseVersion is registered as a bool with default false, so a binding can carry only
        /// two states here, not a version string or number.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion",
           typeof(bool), typeof(IMSDashboard), new PropertyMetadata(false));

        /// Branch Name Dependency Property
        /// </summary>
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register("BranchName",
            typeof(string), typeof(IMSDashboard), new PropertyMetadata(string.Empty));

        /// TaxPayer Constitution Property
        /// </summary>
        public static readonly DependencyProperty ConstitutionProperty = DependencyProperty.Register("Constitution",
   typeof(string), typeof(IMSDashboard), new PropertyMetadata(string.Empty));

        /// IMSDownloadTokenDetail Dependency Property
        /// </summary>
        public static readonly DependencyProperty DataSourceTokenDetailsProperty = DependencyProperty.Register("DataSourceTokenDetails",
             typeof(ObservableCollection<IMSModel.IMSDownloadTokenDetail>), typeof(IMSDashboard));
        
        /// License Year Dependency Property
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear",
          typeof(string), typeof(IMSDashboard), new PropertyMetadata(null, LicenseYearCallBack));

		/// Period List of GSTR2B Download
		public static readonly DependencyProperty Gstr2BRetPeriodListProperty = DependencyProperty.Register("Gstr2BRetPeriodList",
	   typeof(List<string>), typeof(IMSDashboard), new PropertyMetadata(null));

        /// Period of GSTR2B Download
        /// </summary>
        public static readonly DependencyProperty Gstr2BRetPeriodProperty = DependencyProperty.Register("Gstr2BRetPeriod",
    typeof(string), typeof(IMSDashboard), new PropertyMetadata(string.Empty));
        #endregion
    }
}
