/*
 * Registers the WPF dependency properties through which a host binds the filing period, database
 * contexts, data source, licence and display options into this control. FY, Month, FilingPeriod,
 * ViewMode, DatabaseContext, DataSource and LicenseYear carry a PropertyChangedCallback, so each
 * change by assignment or binding invokes a static handler on the control. The remaining
 * properties only store values with their defaults. Because the registrations are static, they run
 * once per type, before any instance exists.
 */
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Controls.Common;
using EvviTo.API;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AUpload : ApiUCBase
    {

        /// <summary>
        /// Static, so one logger is shared by every instance of the control.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR4AUpload));
        /// <summary>
        /// The tab index defaults to 2 unless a value is set or bound. The property is registered
        /// as "selectedTabIndex", and bindings must use that exact casing.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = 
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR4AUpload), new PropertyMetadata(2));

        /// <summary>
        /// The default style is looked up when the type is initialised, so Application.Current must
        /// already exist and hold "GroupDropAreaStyleDefault". FindResource throws if the key is
        /// missing, and the as-cast yields null if the resource is not a Style.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(Style),
            typeof(GSTR4AUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled",
            typeof(bool), typeof(GSTR4AUpload),
            new PropertyMetadata(false));


        /// <summary>
        /// No metadata is given, so the default is null and changes raise no callback.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty =
            DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR4AUpload));

        /// <summary>
        /// The default here is null, while Month and FilingPeriod default to an empty string, so
        /// code reading these three cannot assume one common unset value.
        /// </summary>
        public static readonly DependencyProperty FYProperty =
           DependencyProperty.Register("FY", typeof(string), typeof(GSTR4AUpload),
           new PropertyMetadata(null, new PropertyChangedCallback(FYCallBack)));

        /// <summary>
        /// The field is private, but the property is registered by name, so XAML bindings to Month
        /// still reach it.
        /// </summary>
        private static readonly DependencyProperty MonthProperty =
          DependencyProperty.Register("Month", typeof(string), typeof(GSTR4AUpload),
          new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)));

        public static readonly DependencyProperty FilingPeriodProperty =
          DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR4AUpload),
          new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));

        private static readonly DependencyProperty ViewModeProperty =
         DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR4AUpload),
         new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));

        /// <summary>
        /// The callback runs whenever the context object is replaced, including when it is set back
        /// to null.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTR4AContext), typeof(GSTR4AUpload),
                new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));

        public static readonly DependencyProperty DataSourceProperty =
           DependencyProperty.Register("DataSource", typeof(GSTR4A), typeof(GSTR4AUpload), new PropertyMetadata(null, new PropertyChangedCallback(DataSourceCallBack)));

        /// <summary>
        /// No metadata is given, so the value starts as false, the default for bool.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR4AUpload));

        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR4AUpload));

        public static readonly DependencyProperty BranchNameProperty =
           DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR4AUpload),
           new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty LicenseVersionProperty =
          DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR4AUpload));

        public static readonly DependencyProperty LicenseYearProperty =
           DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR4AUpload),
               new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty =
            DependencyProperty.Register("LoadEventOnlyOnButtonClick",typeof(bool),typeof(GSTR4AUpload));

        /// <summary>
        /// The explicit false default matches what bool would give anyway.
        /// </summary>
        public static readonly DependencyProperty IsCorporateVersionProperty =
        DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(GSTR4AUpload), new PropertyMetadata(false));
    }
}
