/*
 * Declares the WPF dependency properties of the GSTR4Upload user control: the bindable state for
 * its return period, financial year, month, database context, return-status lists, tax summary and
 * display flags. Each is registered once, in static field initializers, against the GSTR4Upload
 * owner type. FY, Month, DatabaseContext, LicenseYear and ReturnStatus also route every value
 * change to a static callback, so setting them from code or a binding runs that callback with the
 * old and new values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Core;
using GenerateUDIN;
using Microsoft.Win32;
using static EvviTo.JsonModels.Gstr4Json;
using WFSaveFileDialog = System.Windows.Forms.SaveFileDialog;
using WFDialogResult = System.Windows.Forms.DialogResult;
using System.Security.Cryptography;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4Upload.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Static, so one logger serves every instance of the control.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR4Upload));
        #region DependencyProperty	
        private static readonly DependencyProperty ReturnPeriodForFilingProperty = DependencyProperty.Register("ReturnPeriodForFiling", typeof(string), typeof(GSTR4Upload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// The default Style is looked up in the application resources when the type is first
        /// initialized, so Application.Current must already exist and hold
        /// GroupDropAreaStyleDefault, otherwise FindResource throws and the type initializer fails;
        /// that one Style instance is then the default for every control.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR4Upload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// A null default avoids one collection instance being shared by every control, which a
        /// collection placed in metadata would cause.
        /// </summary>
        public static readonly DependencyProperty TaxPayableSummaryProperty = DependencyProperty.Register("TaxPayableSummary", typeof(ObservableCollection<Gstr4Return.Gstr4Summary.TaxPayableSummary>), typeof(GSTR4Upload), new PropertyMetadata(null));

        /// <summary>
        /// WPF calls the callback only when the effective value changes, so assigning the same
        /// string again does not run it.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string), typeof(GSTR4Upload), new PropertyMetadata(null, new PropertyChangedCallback(FYCallBack)));

        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register("Month", typeof(string), typeof(GSTR4Upload), new PropertyMetadata(null, new PropertyChangedCallback(MonthCallBack)));

        /// <summary>
        /// Assigning a context, or replacing it with another, runs DatabaseContextCallBack.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext", typeof(GSTR4Context), typeof(GSTR4Upload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));

        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR4Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty GstrErrorDetailsProperty = DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR4Upload), new PropertyMetadata(null));

        /// <summary>
        /// To find the form data changed.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR4Upload), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to true, so the taxpayer actions start hidden until code or a binding sets
        /// false.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(GSTR4Upload), new PropertyMetadata(true));

        /// <summary>
        /// To indicate whether load event only on button click.
        /// </summary>
        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register("LoadEventOnlyOnButtonClick", typeof(bool), typeof(GSTR4Upload), new PropertyMetadata(false));

        /// <summary>
        /// Every instance starts with index 2, and bindings must use the lower-case registered name
        /// exactly.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR4Upload), new PropertyMetadata(2));

        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR4Upload), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

        public static readonly DependencyProperty SummaryAsOnDateProperty = DependencyProperty.Register("SummaryAsOnDate", typeof(string), typeof(GSTR4Upload), new PropertyMetadata(null));

        /// <summary>
        /// Unlike FY and Month this defaults to string.Empty, so the first callback fires on any
        /// change away from the empty string, including a change to null.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR4Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));

        /// <summary>
        /// Registered under the lower-case name signIDDesc, which bindings must match.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR4Upload), new PropertyMetadata(string.Empty));

        #endregion
    }
}
