/*
 * Declares the WPF dependency properties behind the CMP08Upload control, which the XAML binds to
 * by their registered names. They cover the CMP08 schema table models, the filing period inputs,
 * the database contexts and data sources, signatory and signing inputs, portal credentials, and
 * return status fields. All of them are registered in static field initializers when the type is
 * first used. Properties whose metadata names a PropertyChangedCallback, such as FY, Month,
 * FilingPeriod, DataSource or ReturnStatus, send each change in value to a static handler. The
 * others just hold values for bindings.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for CMP08Upload.xaml
    /// </summary>
    public partial class CMP08Upload : ApiUCBase
    {
        #region Logger

        /// <summary>
        /// One static logger is shared by every CMP08Upload instance and tagged with the
        /// CMP08Upload type.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(CMP08Upload));

        #endregion

        #region DependencyProperty


        #region CMP08Schema properties

        /// <summary>
        /// The field is private, but bindings find the property through the registered name string.
        /// Renaming the field alone leaves XAML working, while changing the string breaks those
        /// bindings. The default is null, so the table holds no model until one is assigned.
        /// </summary>
        private static readonly DependencyProperty Table3_AmountLiableToPayDetailsProperty =
           DependencyProperty.Register("Table3_AmountLiableToPayDetails", typeof(EvviTo.Core.CMP08.Table3AmountLiableToPay), typeof(CMP08Upload), new PropertyMetadata(null));

        /// <summary>
        /// Table 4 works the same way: it is found by its registered name and stays null until a
        /// model is assigned.
        /// </summary>
        private static readonly DependencyProperty Table4_TaxPayableAndPaidDetailsProperty =
          DependencyProperty.Register("Table4_TaxPayableAndPaidDetails", typeof(EvviTo.Core.CMP08.Table4TaxPayableAndPaid), typeof(CMP08Upload), new PropertyMetadata(null));


        /// <summary>
        /// This property and the next one share the CLR type TaxPayableAndOffset and differ only by
        /// their registered names. Swapping the name strings would swap the reverse-charge and
        /// other-than-reverse-charge data shown by the bindings.
        /// </summary>
        private static readonly DependencyProperty TaxPayableAndOffsetDetailsRevChargeProperty =
          DependencyProperty.Register("TaxPayableAndOffsetDetailsRevCharge", typeof(EvviTo.Core.CMP08.TaxPayableAndOffset), typeof(CMP08Upload), new PropertyMetadata(null));

        /// <summary>
        /// Holds the other-than-reverse-charge tax payable and offset model. Its default is null.
        /// </summary>
        private static readonly DependencyProperty TaxPayableAndOffsetDetailsOtherThanRevChargeProperty =
          DependencyProperty.Register("TaxPayableAndOffsetDetailsOtherThanRevCharge", typeof(EvviTo.Core.CMP08.TaxPayableAndOffset), typeof(CMP08Upload), new PropertyMetadata(null));


        /// <summary>
        /// BalanceTaxPayableDetails is named without the EvviTo.Core.CMP08 prefix. It is resolved
        /// through the using directives at the top of the file.
        /// </summary>
        private static readonly DependencyProperty BalanceTaxPayableProperty =
           DependencyProperty.Register("BalanceTaxPayable", typeof(BalanceTaxPayableDetails), typeof(CMP08Upload),
               new PropertyMetadata(null));

        /// <summary>
        /// Holds the ITC and cash balance model. It stays null until assigned.
        /// </summary>
        private static readonly DependencyProperty ItcCashBalDetailsProperty =
          DependencyProperty.Register("ItcCashBalDetails", typeof(EvviTo.Core.CMP08.ItcCashBalanceDetails), typeof(CMP08Upload), new PropertyMetadata(null));

        #endregion

        /// <summary>
        /// The default Style is looked up once, during type initialization, through FindResource.
        /// If the key is missing, the lookup throws and the type cannot initialize. If the resource
        /// is not a Style, the as cast leaves the default null. Every instance starts with that one
        /// Style object.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
          DependencyProperty.Register("GroupAreaBackground",
              typeof(Style), typeof(CMP08Upload),
              new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));


        /// <summary>
        /// The registered name starts in lower case, so binding paths must use signIDDesc exactly.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty =
        DependencyProperty.Register("signIDDesc", typeof(string), typeof(CMP08Upload),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Public and false by default. It has no change callback in its metadata.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
          DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(CMP08Upload), new PropertyMetadata(false));

        /// <summary>
        /// FY as part of the Filing Period
        /// </summary>
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(CMP08Upload),
                new PropertyMetadata(string.Empty, new PropertyChangedCallback(FYCallBack)));


        /// <summary>
        /// MonthCallBack runs only when the effective value actually changes. Setting Month to the
        /// value it already holds calls nothing, and the initial string.Empty default never fires
        /// the callback.
        /// </summary>
        private static readonly DependencyProperty MonthProperty =
            DependencyProperty.Register("Month", typeof(string), typeof(CMP08Upload),
                new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)));


        /// <summary>
        /// Holds the GST user id, empty by default. Its metadata has no change callback.
        /// </summary>
        public static readonly DependencyProperty GstUserIdProperty =
            DependencyProperty.Register("GstUserId", typeof(string), typeof(CMP08Upload),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Holds the GST password as a plain string dependency property, empty by default. It has
        /// no change callback.
        /// </summary>
        public static readonly DependencyProperty GstPasswordProperty =
            DependencyProperty.Register("GstPassword", typeof(string), typeof(CMP08Upload),
                new PropertyMetadata(string.Empty));


        /// <summary>
        /// Holds the acknowledgement number as text, empty by default. It has no change callback.
        /// </summary>
        public static readonly DependencyProperty ReturnAckNoProperty =
                   DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty));


        /// <summary>
        /// Filing period
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(CMP08Upload),
                new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));

        /// <summary>
        /// The field is private, but changes still reach ViewModeCallBack whether they come from a
        /// binding or from code.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty =
           DependencyProperty.Register("ViewMode", typeof(string), typeof(CMP08Upload),
               new PropertyMetadata(string.Empty,new PropertyChangedCallback(ViewModeCallBack)));

        /// <summary>
        /// Binds to the CMP08 database
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
            DependencyProperty.Register("DatabaseContext", typeof(CMP08Context), typeof(CMP08Upload),
                new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));

        /// <summary>
        /// Binds to the ReturnStatus database - used to store UPLOAD/ProcessReturn status
        /// </summary>
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(CMP08Upload),
                new PropertyMetadata(null, new PropertyChangedCallback(DatabaseReturnStatusContextCallBack)));

        /// <summary>
        /// Binds to the DataGrid in the Datawindow
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(CMP08), typeof(CMP08Upload),
                new PropertyMetadata(null, new PropertyChangedCallback(DataSourceCallBack)));



        /// <summary>
        /// Binds to the API ReturnStatusTracker window
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty =
            DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(CMP08Upload),
                new PropertyMetadata(null));

        /// <summary>
        /// The metadata default is shared by all instances, so it is null rather than a collection.
        /// Each instance must assign its own ObservableCollection, and readers must handle null.
        /// </summary>
        public static readonly DependencyProperty GstrErrorDetailsProperty =
          DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(CMP08Upload),
              new PropertyMetadata(null));

        /// <summary>
        /// Log Upload & Download JSON for debugging purpose
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(CMP08Upload),
                new PropertyMetadata(false));
        /// <summary>
        /// Changes in the sign type go to SignTypeCallBack. Setting the same string again does not
        /// call it.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty =
            DependencyProperty.Register("SignType", typeof(string), typeof(CMP08Upload),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback(SignTypeCallBack)));

        /// <summary>
        /// List of authorised signatories
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty =
            DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListCodeItem>), typeof(CMP08Upload),
                new PropertyMetadata(null));

        /// <summary>
        /// Sign ID property
        /// </summary>
        public static readonly DependencyProperty SignIDProperty =
           DependencyProperty.Register("SignID", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// EVC/OTP property
        /// </summary>
        public static readonly DependencyProperty EVCOTPProperty =
           DependencyProperty.Register("EVCOTP", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Holds the Branch/Office Name mentioned in CMP08Upload-BasicDetails
        /// </summary>
        public static readonly DependencyProperty BranchNameProperty =
         DependencyProperty.Register("BranchName", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Unlike its sibling string properties, this one defaults to null, not string.Empty. Code
        /// that reads it must treat null as well as empty.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty =
         DependencyProperty.Register("AuthPersonName", typeof(string), typeof(CMP08Upload), new PropertyMetadata(null, new PropertyChangedCallback(AuthPersonNameCallback)));

        /// <summary>
        /// Changes go to AuthPANCallback. The starting empty default does not trigger it.
        /// </summary>
        public static readonly DependencyProperty AuthPersonPANProperty =
         DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback)));

        /// <summary>
        /// Private and registered with AuthPersonAadhaarCallBack. Bindings by name still reach it
        /// and fire the callback.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
        DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty,
        new PropertyChangedCallback(AuthPersonAadhaarCallBack)));

        /// <summary>
        /// This value is stored apart from GstUserId. Setting one does not change the other.
        /// </summary>
        public static readonly DependencyProperty GSTPortalUserNameProperty =
         DependencyProperty.Register("GSTPortalUserName", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// This value is stored apart from GstPassword, and neither property updates the other.
        /// </summary>
        public static readonly DependencyProperty GSTPortalPasswordProperty =
         DependencyProperty.Register("GSTPortalPassword", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty));


        /// <summary>
        /// The default must be a boxed int to match the registered type. A literal such as 2L or
        /// 2.0 would make Register throw. Read as a zero-based index, the default 2 means the third
        /// item.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
          DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(CMP08Upload), new PropertyMetadata((2)));

        /// <summary>
        /// The default is Hidden, not Collapsed, so a bound element is invisible at first but still
        /// takes up layout space.
        /// </summary>
        private static readonly DependencyProperty ValidationTabProperty =
            DependencyProperty.Register("ValidationTab", typeof(Visibility), typeof(CMP08Upload),
                new PropertyMetadata(Visibility.Hidden));

        #region Return Status
        /// <summary>
        /// Each real change of the status string goes to ReturnStatusCallBack.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty =
           DependencyProperty.Register("ReturnStatus", typeof(string), typeof(CMP08Upload),
                  new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));
        #endregion

        #region License Version
        /// <summary>
        /// Licence version property
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty =
         DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(CMP08Upload),
               new PropertyMetadata(false));

        /// <summary>
        /// Licence version year
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
                  DependencyProperty.Register("LicenseYear", typeof(string), typeof(CMP08Upload),
                      new PropertyMetadata(null));
        #endregion

        /// <summary>
        /// For tracking the Form Data has changed in CMP08Upload window
        /// Example: Invoices, Credit / Debit Notes etc.,
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
                 DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(CMP08Upload),
                       new PropertyMetadata(false));

        /// <summary>
        /// The return date is kept as text. This declaration does no parsing or format check on it.
        /// </summary>
        public static readonly DependencyProperty ReturnDateProperty =
           DependencyProperty.Register("ReturnDate", typeof(string), typeof(CMP08Upload), new PropertyMetadata(string.Empty));



        #endregion

    }
}
