using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Style = System.Windows.Style;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BUpload : ApiUCBase
    {
        #region GSTR2B Member

        //UserControl Logger variable

        private static NLogLogger Logger = new NLogLogger(typeof(GSTR2BUpload));
        /// <summary>
        /// Registered under the name "selectedTabIndex" with a default of 2, so the control starts
        /// on the third tab (index 2) until a binding or setter gives another index.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
          DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR2BUpload), new PropertyMetadata(2));

        /// <summary>
        /// The default Style is looked up once, when the class is first used. Application.Current
        /// must therefore exist with "GroupDropAreaStyleDefault" in its resources at that time, or
        /// the default is null.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
            DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR2BUpload), new PropertyMetadata(
                Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// Off by default.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR2BUpload), new PropertyMetadata(false));
        // Using a DependencyProperty as the backing store for GenerationDate.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty GenerationDateProperty =
            DependencyProperty.Register("GenerationDate", typeof(string), typeof(GSTR2BUpload), new PropertyMetadata(null));
        // Using a DependencyProperty as the backing store for FY.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(GSTR2BUpload), new PropertyMetadata(string.Empty, FYCallBack));
        // Using a DependencyProperty as the backing store for Month.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MonthProperty =
            DependencyProperty.Register("Month", typeof(string), typeof(GSTR2BUpload), new PropertyMetadata(string.Empty, MonthCallBack));
        // Using a DependencyProperty as the backing store for FilingPeriod.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR2BUpload), new PropertyMetadata(string.Empty, FilingPeriodCallBack));

        // Using a DependencyProperty as the backing store for DatabaseContext.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(GSTR2BContext), typeof(GSTR2BUpload),
                new PropertyMetadata(null, DatabaseContextCallBack));

        // Using a DependencyProperty as the backing store for DataSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(Gstr2B), typeof(GSTR2BUpload), new PropertyMetadata(null));
        /// <summary>
        /// Starts false. Nothing in this part sets it, so it reports a change only once something
        /// assigns it.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR2BUpload), new PropertyMetadata(false));

        /// <summary>
        /// Off by default.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR2BUpload), new PropertyMetadata(false));

        /// <summary>
        /// Despite its name this holds a bool and defaults to false, not a version string.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty =
           DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR2BUpload), new PropertyMetadata(false));

        // Using a DependencyProperty as the backing store for LicenseYear.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LicenseYearProperty =
            DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR2BUpload), new PropertyMetadata(null, LicenseYearCallBack));

        #endregion
        /// <summary>
        /// Picks the list entry whose Code equals the current Month value. The comparison is
        /// ordinal string equality, so a Code that differs from Month in case or padding is not
        /// matched, and while Month is still its empty-string default only an entry with an empty
        /// Code matches.
        /// </summary>
        bool IsSelectedMonthCode(ListCodeItem x) { return x.Code == Month; }
        /// <summary>
        /// Same test as IsSelectedMonthCode. Either can serve as a predicate over ListCodeItem
        /// lists, and changing one without the other makes the two month lookups disagree.
        /// </summary>
        bool IsSelectedMonthItem(ListCodeItem x) { return x.Code == Month; }
    }
}
