/*
 * Declares the WPF dependency properties of the GSTR2Upload user control, the shared logger and
 * the static Delete command. Each property has a default value, and some register a change
 * callback that runs when the effective value changes. The Delete command wraps OnDeleteClicked.
 * Bindings and styles find each property by the string it is registered under, not by the field
 * name, so renaming a registered string breaks them without a compile error.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Controls.Primitives;
using System.Management;
using EvviTo.Core;
using System.Security.Principal;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Threading;
using System.Windows.Forms;
using Syncfusion.Windows.Shared;
using EvviTo.API;
using Microsoft.Win32;
using System.Xml.Serialization;
using Clipboard = System.Windows.Clipboard;
using Application = System.Windows.Application;
using System.Windows.Interop;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {

        /// <summary>
        /// Defaults to true, so every instance starts with the non-auto-filled tabs shown until
        /// something sets the value to false.
        /// </summary>
        public static readonly DependencyProperty ShowNonAutoFilledTabsProperty =
                          DependencyProperty.Register("ShowNonAutoFilledTabs", typeof(bool), typeof(GSTR2Upload), new PropertyMetadata(true));

        /// <summary>
        /// One static logger is shared by every instance of the control.
        /// </summary>
        static NLogLogger Logger = new NLogLogger(typeof(GSTR2Upload));

        /// <summary>
        /// The field is private, but the property is still registered under the name
        /// "IsReconcilationMode", with the spelling as written. It defaults to false.
        /// </summary>
        private static readonly DependencyProperty
      IsReconcilationModeProperty = DependencyProperty.Register
      ("IsReconcilationMode", typeof(bool), typeof(GSTR2Upload), new PropertyMetadata(false));
        /// <summary>
        /// Registered with a lowercase first letter, so a binding path must use "selectedTabIndex"
        /// exactly. Each new instance starts on tab index 2.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR2Upload), new PropertyMetadata(2));

        /// <summary>
        /// The default is looked up once, when the type is first initialized. Application.Current
        /// must already exist and hold the key "GroupDropAreaStyleDefault", because FindResource
        /// throws if the key is missing. That same Style instance is then the default for every
        /// control.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register(
           "GroupAreaBackground", typeof(Style), typeof(GSTR2Upload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));


        /// <summary>
        /// Defaults to an empty string. No callback is registered, so setting it only updates what
        /// is bound to it.
        /// </summary>
        private static readonly DependencyProperty DueDateTextProperty = DependencyProperty.Register(
            "DueDateText", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty));


        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register(
            "signIDDesc", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty));



        /// <summary>
        /// FYCallBack runs only when the effective value changes. Setting FY to "2017-18" twice
        /// calls it once, and leaving it at its empty default never calls it.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register(
           "FY", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty,
               new PropertyChangedCallback(FYCallBack)));

        /// <summary>
        /// Holds a MasterContext reference with no callback, so assigning it triggers nothing in
        /// this class.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty =
        DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR2Upload),
        new PropertyMetadata(null));


        /// <summary>
        /// Reconciliation objects split by source. PR and AP each have a B2B property and a CDN
        /// property, and all four default to null.
        /// </summary>
        public static readonly DependencyProperty RecB2BInvPRProperty =
           DependencyProperty.Register("RecB2BInvPR", typeof(GSTR2B2BReconciliation), typeof(GSTR2Upload),
           new PropertyMetadata(null));


        public static readonly DependencyProperty RecB2BInvAPProperty =
                   DependencyProperty.Register("RecB2BInvAP", typeof(GSTR2B2BReconciliation), typeof(GSTR2Upload),
                   new PropertyMetadata(null));

        public static readonly DependencyProperty RecCdnInvAPProperty =
                  DependencyProperty.Register("RecCdnInvAP", typeof(GSTR2CDNReconciliation), typeof(GSTR2Upload),
                  new PropertyMetadata(null));


        public static readonly DependencyProperty RecCdnInvPRProperty =
                  DependencyProperty.Register("RecCdnInvPR", typeof(GSTR2CDNReconciliation), typeof(GSTR2Upload),
                  new PropertyMetadata(null));

        /// <summary>
        /// MonthCallBack fires on each real change. Month and FY have separate callbacks, so
        /// setting both calls each callback once, in the order they are assigned.
        /// </summary>
        public static readonly DependencyProperty MonthProperty = DependencyProperty.Register(
          "Month", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty,
              new PropertyChangedCallback(MonthCallBack)));




        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register(
          "FilingPeriod", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty,
              new PropertyChangedCallback(FilingPeriodCallBack)));


        /// <summary>
        /// The default is element 0 of GstrLists.ViewModeGSTR2List, read once at type
        /// initialization. That list must have an element when this class is first used.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
          "ViewMode", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(GstrLists.ViewModeGSTR2List[0],
              new PropertyChangedCallback(ViewModeCallBack)));


        /// <summary>
        /// DatabaseContextCallBack also runs when the context is set back to null, because any
        /// change of the effective value raises it.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register(
          "DatabaseContext", typeof(GSTR2Context), typeof(GSTR2Upload), new PropertyMetadata(null,
              new PropertyChangedCallback(DatabaseContextCallBack)));

        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register(
         "DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR2Upload), new PropertyMetadata(null,
             new PropertyChangedCallback(DatabaseReturnStatusContextCallBack)));

        /// <summary>
        /// DataSource holds a Gstr2 and has a callback. DataSourcePurchaseRegister below has the
        /// same type but no callback, so assigning it raises nothing here.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
          "DataSource", typeof(Gstr2), typeof(GSTR2Upload), new PropertyMetadata(null,
              new PropertyChangedCallback(DataSourceCallBack)));

        /// <summary>
        /// Both collection properties default to null and have no callback. Adding items to an
        /// assigned collection does not go through the property system, and only the collection's
        /// own change notifications report it.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register(
          "DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR2Upload),
          new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourceTokenDetailsProperty = DependencyProperty.Register(
          "DataSourceTokenDetails", typeof(ObservableCollection<DownloadTokenDetailModel>), typeof(GSTR2Upload),
          new PropertyMetadata(null));

        public static readonly DependencyProperty DataSourcePurchaseRegisterProperty = DependencyProperty.Register(
         "DataSourcePurchaseRegister", typeof(Gstr2), typeof(GSTR2Upload), new PropertyMetadata(null));

        /// <summary>
        /// SignTypeCallBack reacts to changes of the signing type. SignID and EVCOTP below are
        /// plain string holders with no callback.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register(
          "SignType", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty,
              new PropertyChangedCallback(SignTypeCallBack)));

        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register(
         "SignID", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register(
         "EVCOTP", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// AuthPANCallback and AuthPersonAadhaarCallBack each fire only for their own property.
        /// </summary>
        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register(
         "AuthPersonPAN", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback)));

        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register(
         "AuthPersonAadhaar", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack)));

        /// <summary>
        /// Unlike the other string properties, the two date strings default to null rather than
        /// empty, so code that reads them must handle null.
        /// </summary>
        public static readonly DependencyProperty SummaryAsOnDateProperty = DependencyProperty.Register(
           "SummaryAsOnDate", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty strGstr2ADownloadDateProperty = DependencyProperty.Register(
          "strGstr2ADownloadDate", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register(
          "ReturnAckNo", typeof(string), typeof(GSTR2Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The field name differs from the registered name. Bindings use "IsTaxPayerActionVisible",
        /// which defaults to true.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register(
         "IsTaxPayerActionVisible", typeof(bool), typeof(GSTR2Upload), new PropertyMetadata(true));

        /// <summary>
        /// LicenseYear defaults to null, and its callback runs on the first assignment of any
        /// non-null value.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
        DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR2Upload),
        new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

        /// <summary>
        /// Represents the command that invokes <see cref="OnDeleteClicked"/> 
        /// when the Delete button is pressed.
        /// </summary>
        public static BaseCommand Delete { get; set; } = new BaseCommand(OnDeleteClicked);

    }
}
