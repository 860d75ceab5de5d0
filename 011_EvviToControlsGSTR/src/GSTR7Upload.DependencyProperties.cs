/*
 * Declares the bindable state of the GSTR7Upload control as WPF dependency properties. Each has a
 * static registration field and a CLR wrapper that only calls GetValue and SetValue. The values
 * cover the return period (FY, Month, FilingPeriod, ReturnDate), the database contexts and data
 * objects the control reads from, signatory and signing details, return status and several display
 * flags. Properties registered with a change callback (FY, Month, FilingPeriod, ViewMode,
 * DatabaseContext, DatabaseReturnStatusContext, DataSource, SignType, AuthPersonName,
 * AuthPersonPAN, AuthPersonAadhaar, ReturnStatus) pass each change to that static callback. The
 * rest only store a value for bindings and for other code in the class to read.
 */
namespace EvviTo.Controls.GSTR
{
    using Microsoft.SqlServer.Server;
    using Newtonsoft.Json;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Syncfusion.Windows.Tools.Controls;
    using Syncfusion.UI.Xaml.Grid;
    using EvviTo.Controls.Common;
    using EvviTo.Core;

    public partial class GSTR7Upload : ApiUCBase
    {

        /// <summary>
        /// The default Style is looked up once, when the type is first initialised, and every
        /// instance shares it. Application.Current must already exist at that point, and
        /// FindResource throws if the key is absent, which makes the type initialiser fail. The
        /// "as" cast gives null if the resource is not a Style.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register(
nameof(GroupAreaBackground), typeof(Style), typeof(GSTR7Upload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        /// <summary>
        /// Holds a Style despite its name. The cast on read cannot fail, because WPF rejects values
        /// of any other type when they are set.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        /// <summary>
        /// One logger is shared by every instance. Because it is static, the static change
        /// callbacks registered below can also use it.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR7Upload));

        /// <summary>
        /// Defaults to false until a host sets or binds it. The registered name comes from nameof,
        /// so renaming the wrapper also renames the property that XAML and bindings refer to.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register(
          nameof(IsWhatsAppEnabled), typeof(bool), typeof(GSTR7Upload),
          new PropertyMetadata(false));
        /// <summary>
        /// Bindings and XAML call GetValue and SetValue directly and skip this wrapper, so logic
        /// added to a getter or setter here would not run for them. Reactions to a change belong in
        /// a PropertyChangedCallback.
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(IsWhatsAppEnabledProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(IsWhatsAppEnabledProperty, value);
            }
        }

        /// <summary>
        /// ReturnDate is a plain string with no callback, so a new value reaches only bindings and
        /// code that reads it later.
        /// </summary>
        public static readonly DependencyProperty ReturnDateProperty = DependencyProperty.Register(
        nameof(ReturnDate), typeof(string), typeof(GSTR7Upload),
        new PropertyMetadata(string.Empty));
        public string ReturnDate
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ReturnDateProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ReturnDateProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so its default is null and no callback runs. WPF accepts
        /// only ITCCashBalanceDetails instances or null for it.
        /// </summary>
        public static readonly DependencyProperty ITCCashBalanceProperty =
     DependencyProperty.Register(nameof(ITCCashBalance), typeof(EvviTo.Core.GSTR7.ITCCashBalanceDetails), typeof(GSTR7Upload));

        /// <summary>
        /// WPF calls FYCallBack only when the effective value actually changes. Assigning the same
        /// year twice triggers it once, and the initial empty default never triggers it.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register(
        nameof(FY), typeof(string), typeof(GSTR7Upload),
        new PropertyMetadata(string.Empty, new PropertyChangedCallback(FYCallBack)));
        public string FY
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(FYProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(FYProperty, value);
            }
        }

        /// <summary>
        /// Unlike most string properties here, LicenseYear starts as null rather than empty, so
        /// code that reads it must handle null.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register(
          nameof(LicenseYear), typeof(string), typeof(GSTR7Upload),
          new PropertyMetadata(null));
        public string LicenseYear
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(LicenseYearProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LicenseYearProperty, value);
            }
        }

        /// <summary>
        /// MonthCallBack follows the same change rule as FY. A caller that sets FY and then Month
        /// gets two separate callbacks, one per property, in the order the values are set.
        /// </summary>
        private static readonly DependencyProperty MonthProperty = DependencyProperty.Register(
     nameof(Month), typeof(string), typeof(GSTR7Upload),
     new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)));
        public string Month
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(MonthProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(MonthProperty, value);
            }
        }

        /// <summary>
        /// FilingPeriodCallBack fires on each distinct new value, including a change back to the
        /// empty string.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register(
         nameof(FilingPeriod), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));
        public string FilingPeriod
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(FilingPeriodProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(FilingPeriodProperty, value);
            }
        }

        /// <summary>
        /// ViewMode holds a free-form string. ViewModeCallBack receives both the old and the new
        /// value through its event arguments.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
          nameof(ViewMode), typeof(string), typeof(GSTR7Upload),
          new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));
        public string ViewMode
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ViewModeProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ViewModeProperty, value);
            }
        }

        /// <summary>
        /// The context starts null. DatabaseContextCallBack runs when the first context is assigned
        /// and again on any replacement, including a reset to null, so NewValue in the callback may
        /// be null.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register(
            nameof(DatabaseContext), typeof(GSTR7Context), typeof(GSTR7Upload),
            new PropertyMetadata(null, DatabaseContextCallBack));
        public GSTR7Context DatabaseContext
        {
            get
            {
#pragma warning disable IDE0004
                return (GSTR7Context)GetValue(DatabaseContextProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(DatabaseContextProperty, value);
            }
        }

        /// <summary>
        /// An empty PropertyMetadata gives a null default and no callback, so swapping this context
        /// has no side effect here.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register(
            nameof(SearchTaxPayerDBContext), typeof(MasterContext), typeof(GSTR7Upload),
            new PropertyMetadata());
        public MasterContext SearchTaxPayerDBContext
        {
            get
            {
#pragma warning disable IDE0004
                return (MasterContext)GetValue(SearchTaxPayerDBContextProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(SearchTaxPayerDBContextProperty, value);
            }
        }

        /// <summary>
        /// DatabaseReturnStatusContextCallBack follows the same rule as DatabaseContext: it runs
        /// for each new context object and may receive null.
        /// </summary>
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register(
          nameof(DatabaseReturnStatusContext), typeof(ReturnStatusContext), typeof(GSTR7Upload), new PropertyMetadata(null, DatabaseReturnStatusContextCallBack));
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get
            {
#pragma warning disable IDE0004
                return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(DatabaseReturnStatusContextProperty, value);
            }
        }

        /// <summary>
        /// DataSourceCallBack runs when a different GSTR7 object is assigned. WPF compares the old
        /// and new values with Equals, so editing the object already held does not run it.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
           nameof(DataSource), typeof(GSTR7), typeof(GSTR7Upload),
           new PropertyMetadata(null, DataSourceCallBack));

        /// <summary>
        /// Stores the GSTR7Return object. It starts null and has no callback.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnProperty = DependencyProperty.Register(
          nameof(DataSourceReturn), typeof(GSTR7Return), typeof(GSTR7Upload), new PropertyMetadata(null));

        /// <summary>
        /// Replacing the collection raises a property change. Adding or removing items raises only
        /// the collection's own CollectionChanged event, which this property does not observe.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register(
          nameof(DataSourceReturnStatus), typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR7Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty GstrErrorDetailsProperty = DependencyProperty.Register(
      nameof(GstrErrorDetails), typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR7Upload), new PropertyMetadata(null));
        /// <summary>
        /// Error detail rows for the return status. The value is null until assigned, so readers
        /// must check before enumerating it.
        /// </summary>
        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        /// <summary>
        /// A plain flag with no callback. Whatever sets it must also clear it, because nothing here
        /// resets it.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register(
      nameof(IsFormDataChanged), typeof(bool), typeof(GSTR7Upload),
      new PropertyMetadata(false));
        public bool IsFormDataChanged
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(IsFormDataChangedProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(IsFormDataChangedProperty, value);
            }
        }

        /// <summary>
        /// Off by default. The property only stores the flag for other code to read.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register(
     nameof(LogUploadDownloadJson), typeof(bool), typeof(GSTR7Upload),
     new PropertyMetadata(false));

        public bool LogUploadDownloadJson
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(LogUploadDownloadJsonProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LogUploadDownloadJsonProperty, value);
            }
        }

        /// <summary>
        /// The only flag here that defaults to true.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register(
     nameof(HideTaxPayerAction), typeof(bool), typeof(GSTR7Upload),
     new PropertyMetadata(true));
        public bool HideTaxPayerAction
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(HideTaxPayerActionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(HideTaxPayerActionProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false, with no callback.
        /// </summary>
        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty = DependencyProperty.Register(
       nameof(LoadEventOnlyOnButtonClick), typeof(bool), typeof(GSTR7Upload),
       new PropertyMetadata(false));
        public bool LoadEventOnlyOnButtonClick
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(LoadEventOnlyOnButtonClickProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LoadEventOnlyOnButtonClickProperty, value);
            }
        }

        /// <summary>
        /// An int that starts at 2 when nothing sets it. As a value type it cannot hold null, and
        /// SetValue rejects values that are not int.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register(
          nameof(selectedTabIndex), typeof(int), typeof(GSTR7Upload),
          new PropertyMetadata(2));
        public int selectedTabIndex
        {
            get
            {
#pragma warning disable IDE0004
                return (int)GetValue(selectedTabIndexProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(selectedTabIndexProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false, with no callback.
        /// </summary>
        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register(
      nameof(IsCorporateVersion), typeof(bool), typeof(GSTR7Upload),
      new PropertyMetadata(false));
        public bool IsCorporateVersion
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(IsCorporateVersionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(IsCorporateVersionProperty, value);
            }
        }

        /// <summary>
        /// LicenseVersion is a bool, not a version string, and it starts false.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register(
         nameof(LicenseVersion), typeof(bool), typeof(GSTR7Upload),
         new PropertyMetadata(false));
        public bool LicenseVersion
        {
            get
            {
#pragma warning disable IDE0004
                return (bool)GetValue(LicenseVersionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(LicenseVersionProperty, value);
            }
        }

        /// <summary>
        /// SignTypeCallBack is passed as a method group, which converts to a
        /// PropertyChangedCallback. It runs on each distinct new sign type.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register(
        nameof(SignType), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty, SignTypeCallBack));
        public string SignType
        {
            get
            {
                return (string)GetValue(SignTypeProperty);
            }
            set
            {
                SetValue(SignTypeProperty, value);
            }
        }

        /// <summary>
        /// The signatory list is null until assigned. As with the other collections, editing items
        /// does not count as a property change.
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register(
     nameof(AuthSignatory), typeof(ObservableCollection<ListCodeItem>), typeof(GSTR7Upload), new PropertyMetadata(null));
        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string. The wrapper is private, so outside code reaches this value
        /// only through the registration field or a binding.
        /// </summary>
        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register(
           nameof(SignID), typeof(string), typeof(GSTR7Upload),
           new PropertyMetadata(string.Empty));
        private string SignID
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(SignIDProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(SignIDProperty, value);
            }
        }

        /// <summary>
        /// Stored as a string with an empty default and no callback.
        /// </summary>
        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register(
         nameof(EVCOTP), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty));
        private string EVCOTP
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(EVCOTPProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(EVCOTPProperty, value);
            }
        }

        /// <summary>
        /// BranchName and Constitution are plain strings that default to empty and have no
        /// callbacks.
        /// </summary>
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register(
        nameof(BranchName), typeof(string), typeof(GSTR7Upload), new PropertyMetadata(string.Empty));
        public string BranchName
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(BranchNameProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(BranchNameProperty, value);
            }
        }

        public static readonly DependencyProperty ConstitutionProperty = DependencyProperty.Register(
        nameof(Constitution), typeof(string), typeof(GSTR7Upload), new PropertyMetadata(string.Empty));
        public string Constitution
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ConstitutionProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ConstitutionProperty, value);
            }
        }

        /// <summary>
        /// Starts empty, with no callback.
        /// </summary>
        public static readonly DependencyProperty AuthNameProperty = DependencyProperty.Register(
        nameof(AuthName), typeof(string), typeof(GSTR7Upload),
        new PropertyMetadata(string.Empty));
        private string AuthName
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthNameProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthNameProperty, value);
            }
        }

        /// <summary>
        /// The default is null, so AuthPersonNameCallback is not called for the initial value. It
        /// first runs when a name is assigned.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register(
         nameof(AuthPersonName), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(null, new PropertyChangedCallback(AuthPersonNameCallback)));
        public string AuthPersonName
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthPersonNameProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthPersonNameProperty, value);
            }
        }

        /// <summary>
        /// AuthPANCallback runs for each distinct value, including a reset back to the empty
        /// string.
        /// </summary>
        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register(
         nameof(AuthPersonPAN), typeof(string), typeof(GSTR7Upload),
         new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback)));
        public string AuthPersonPAN
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthPersonPANProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthPersonPANProperty, value);
            }
        }

        /// <summary>
        /// AuthPersonAadhaarCallBack runs on each distinct value and receives the old and new
        /// strings.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register(
        nameof(AuthPersonAadhaar), typeof(string), typeof(GSTR7Upload),
       new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack)));
        public string AuthPersonAadhaar
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(AuthPersonAadhaarProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(AuthPersonAadhaarProperty, value);
            }
        }

        /// <summary>
        /// Starts empty, with no callback.
        /// </summary>
        private static readonly DependencyProperty RegistrationDateProperty = DependencyProperty.Register(
        nameof(RegistrationDate), typeof(string), typeof(GSTR7Upload), new PropertyMetadata(string.Empty));
        public string RegistrationDate
        {
            get
            {
                return (string)GetValue(RegistrationDateProperty);
            }
            set
            {
                SetValue(RegistrationDateProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so unlike the other strings it starts as null rather than
        /// empty.
        /// </summary>
        public static readonly DependencyProperty SummaryAsOnDateProperty = DependencyProperty.Register(
       nameof(SummaryAsOnDate), typeof(string), typeof(GSTR7Upload));
        public string SummaryAsOnDate
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(SummaryAsOnDateProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(SummaryAsOnDateProperty, value);
            }
        }

        /// <summary>
        /// Starts empty, with no callback.
        /// </summary>
        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register(
            nameof(ReturnAckNo), typeof(string), typeof(GSTR7Upload),
            new PropertyMetadata(string.Empty));
        public string ReturnAckNo
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ReturnAckNoProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ReturnAckNoProperty, value);
            }
        }

        /// <summary>
        /// ReturnStatusCallBack runs when the status text changes. Setting the same status again
        /// does not repeat it.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register(
           nameof(ReturnStatus), typeof(string), typeof(GSTR7Upload),
           new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));
        public string ReturnStatus
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(ReturnStatusProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(ReturnStatusProperty, value);
            }
        }

        /// <summary>
        /// Starts empty. Both the field and the wrapper are private, so only this class reads or
        /// writes it.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register(
          nameof(signIDDesc), typeof(string), typeof(GSTR7Upload),
          new PropertyMetadata(string.Empty));
        private string signIDDesc
        {
            get
            {
#pragma warning disable IDE0004
                return (string)GetValue(signIDDescProperty);
#pragma warning restore IDE0004
            }
            set
            {
                SetValue(signIDDescProperty, value);
            }
        }
    }
}
