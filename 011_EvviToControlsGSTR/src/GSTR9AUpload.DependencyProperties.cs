/*
 * Registers the WPF dependency properties that a GSTR-9A upload control binds to: the form's
 * tables, filing metadata such as FY, filing period and return status, the database contexts,
 * signatory details, portal credentials and view state. Several registrations attach change
 * callbacks that run whenever those values change. The one method builds cash and ITC balance
 * details for the current DataSource. It asks the ledger API for the current FilingPeriod, copies
 * the result into a new record, and returns either that record or the ledger's failure outcome.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using EvviTo.Controls.Properties;
using System.Windows.Resources;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase, System.Windows.Markup.IComponentConnector
    {
        #region FieldDeclaration
        /// <summary>
        /// One static logger is shared by every instance of the control and is tagged with the
        /// control's type.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9AUpload));

        /// <summary>
        /// The table properties are private, default to null and have no change callback. XAML
        /// bindings find them by the registered name string, so changing that string breaks any
        /// binding that uses the old name.
        /// </summary>
        private static readonly DependencyProperty Table7_DetailsOfInwardSuppliesTaxWithReverseChargeProperty = DependencyProperty.Register("Table7_DetailsOfInwardSuppliesTaxWithReverseCharge", typeof(EvviTo.Core.Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge), typeof(GSTR9AUpload), new PropertyMetadata(null));

        private static readonly DependencyProperty Table8_DetailsOfInwardSuppliesProperty = DependencyProperty.Register("Table8_DetailsOfInwardSupplies", typeof(EvviTo.Core.Gstr9A.Table8DetailsOfInwardSuppliesTax), typeof(GSTR9AUpload), new PropertyMetadata(null));

        private static readonly DependencyProperty Table9_DetailsOfTaxesPaidProperty = DependencyProperty.Register("Table9_DetailsOfTaxesPaid", typeof(EvviTo.Core.Gstr9A.Table9DetailsOfTaxesPaid), typeof(GSTR9AUpload), new PropertyMetadata(null));

        private static readonly DependencyProperty Table10_PrevYearTranDeclaredInCurrentFYProperty = DependencyProperty.Register("Table10_PrevYearTranDeclaredInCurrentFY", typeof(EvviTo.Core.Gstr9A.Table10PrevYearTranDeclaredInCurrentFY), typeof(GSTR9AUpload), new PropertyMetadata(null));

        private static readonly DependencyProperty Table14_DifferentialTaxPaidProperty = DependencyProperty.Register("Table14_DifferentialTaxPaid", typeof(EvviTo.Core.Gstr9A.Table14DifferentialTaxPaid), typeof(GSTR9AUpload), new PropertyMetadata(null));

        private static readonly DependencyProperty Table15_OtherInfoDemandsAndRefundsProperty = DependencyProperty.Register("Table15_OtherInfoDemandsAndRefunds", typeof(EvviTo.Core.Gstr9A.Table15OtherInfoDemandsAndRefunds), typeof(GSTR9AUpload), new PropertyMetadata(null));

        private static readonly DependencyProperty Table16_DetailsOfCreditReversedOrAvailedProperty = DependencyProperty.Register("Table16_DetailsOfCreditReversedOrAvailed", typeof(EvviTo.Core.Gstr9A.Table16DetailsOfCreditReversedOrAvailed), typeof(GSTR9AUpload), new PropertyMetadata(null));

        /// <summary>
        /// Holds an ItcCashBalanceDetails. calculateCashItcBalance builds an object of this type
        /// but only returns it and never assigns it here.
        /// </summary>
        private static readonly DependencyProperty ItcCashBalDetailsProperty = DependencyProperty.Register("ItcCashBalDetails", typeof(EvviTo.Core.Gstr9A.ItcCashBalanceDetails), typeof(GSTR9AUpload), new PropertyMetadata(null));

        /// <summary>
        /// The default style is looked up once, when the type's static fields initialize.
        /// Application.Current must be non-null then, and FindResource throws if the key is
        /// missing. Every instance shares that same Style object as its default.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(System.Windows.Style), typeof(GSTR9AUpload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));
        
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        /// <summary>
        /// FYCallBack runs only when the stored value actually changes. Setting FY again to an
        /// equal string does not invoke it.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register("FY", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(GSTR9AUpload.FYCallBack)));
        
        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        public static readonly DependencyProperty ReturnDateProperty = DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        /// <summary>
        /// calculateCashItcBalance passes this value straight to the ledger API, so it must be set
        /// before that method runs.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(GSTR9AUpload.FilingPeriodCallBack)));

        /// <summary>
        /// Defaults to true, unlike LicenseVersion, LogUploadDownloadJson and IsFormDataChanged,
        /// which default to false.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register("HideTaxPayerAction", typeof(bool), typeof(GSTR9AUpload), new PropertyMetadata(true));
        
        /// <summary>
        /// ViewMode is registered private but still has a change callback, ViewModeCallBack.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(GSTR9AUpload.ViewModeCallBack)));
        
        /// <summary>
        /// DatabaseContextCallBack fires each time a different GSTR9AContext instance is assigned,
        /// including when it changes to null.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext", typeof(EvviTo.Core.GSTR9AContext), typeof(GSTR9AUpload), new PropertyMetadata(null, new PropertyChangedCallback(GSTR9AUpload.DatabaseContextCallBack)));
        
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register("DatabaseReturnStatusContext", typeof(EvviTo.Core.ReturnStatusContext), typeof(GSTR9AUpload), new PropertyMetadata(null, new PropertyChangedCallback(GSTR9AUpload.DatabaseReturnStatusContextCallBack)));
        
        /// <summary>
        /// calculateCashItcBalance reads Gstr9AId and GSTIN from this object, so it must be
        /// non-null before that call or the method throws a NullReferenceException.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(EvviTo.Core.Gstr9A), typeof(GSTR9AUpload), new PropertyMetadata(null, new PropertyChangedCallback(GSTR9AUpload.DataSourceCallBack)));
        
        /// <summary>
        /// The return status collection and the error details below it default to null and have no
        /// change callback, so replacing them triggers nothing in this class.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<EvviTo.Core.ReturnStatusModel>), typeof(GSTR9AUpload), new PropertyMetadata((object)null));
        
        public static readonly DependencyProperty GstrErrorDetailsProperty = DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<EvviTo.Core.ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR9AUpload), new PropertyMetadata((object)null));
        
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR9AUpload), new PropertyMetadata(false));
        
        /// <summary>
        /// SignType is registered through the fully qualified System.Windows.DependencyProperty,
        /// but it is the same API as the other registrations.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty = System.Windows.DependencyProperty.Register("SignType", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(SignTypeCallBack)));
        
        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListCodeItem>), typeof(GSTR9AUpload), new PropertyMetadata((object)null));
        
        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register("SignID", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register("BranchName", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        /// <summary>
        /// AuthPersonName defaults to null, while the sibling string properties default to
        /// string.Empty. Code that reads it must allow for null.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(null, new PropertyChangedCallback(GSTR9AUpload.AuthPersonNameCallback)));
        
        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(GSTR9AUpload.AuthPANCallback)));
        
        /// <summary>
        /// AuthPersonAadhaar is registered private but still has a change callback.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(GSTR9AUpload.AuthPersonAadhaarCallBack)));
        
        public static readonly DependencyProperty GSTPortalUserNameProperty = DependencyProperty.Register("GSTPortalUserName", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        public static readonly DependencyProperty GSTPortalPasswordProperty = DependencyProperty.Register("GSTPortalPassword", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty));
        
        /// <summary>
        /// The default index is 2 rather than 0.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR9AUpload), new System.Windows.PropertyMetadata(2));
               
        /// <summary>
        /// Hidden keeps the element's layout space, whereas Collapsed would remove it.
        /// </summary>
        private static readonly DependencyProperty ValidationTabProperty = DependencyProperty.Register("ValidationTab", typeof(Visibility), typeof(GSTR9AUpload), new PropertyMetadata(Visibility.Hidden));
        
        /// <summary>
        /// ReturnStatusCallBack runs when the status string changes.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(GSTR9AUpload.ReturnStatusCallBack)));
        
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR9AUpload), new PropertyMetadata(false));
        
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR9AUpload), new PropertyMetadata(null));
        
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR9AUpload), new PropertyMetadata(false));
        
        #endregion

        /// <summary>
        /// Takes the API session from the caller and passes it to the ledger call unchanged. The
        /// result carries a success flag, an outcome message and, on success, the filled balance
        /// record.
        /// </summary>
        internal async Task<TxnRespWithObj<EvviTo.Core.Gstr9A.ItcCashBalanceDetails>> calculateCashItcBalance(APISession ApiSession)
        {
            TxnRespWithObj<EvviTo.Core.Gstr9A.ItcCashBalanceDetails> response = new TxnRespWithObj<EvviTo.Core.Gstr9A.ItcCashBalanceDetails>();
            // The response starts as a success with an empty outcome. Only a failed ledger call
            // turns it into a failure.
            response.IsSuccess = true;
            response.TxnOutcome = "";

            // The record is created first and tagged with the current return's Gstr9AId and GSTIN,
            // so the extracted balances belong to this return.
            EvviTo.Core.Gstr9A.ItcCashBalanceDetails cashBalanceDetails = new EvviTo.Core.Gstr9A.ItcCashBalanceDetails();
            cashBalanceDetails.Gstr9AId = DataSource.Gstr9AId;
            cashBalanceDetails.GSTIN = DataSource.GSTIN;

            // The progress text is set before the await, so the user sees it while the ledger
            // request is pending.
            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";
            // DataSource and FilingPeriod are both read before this await, on the calling thread.
            // Dependency properties must be read on the control's dispatcher thread, so that
            // reading order matters.
            TxnRespWithObj<CashITCBalanceJson> ledgerResponse = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, FilingPeriod);
            if (ledgerResponse.IsSuccess)
            {
                // The prepared record is passed in with the ledger payload, so the extracted
                // values land on the object that carries the identifiers.
                GSTR9ATools.ExtractCashItcBalanceDetail(ledgerResponse.RespObj, cashBalanceDetails);
                response.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                response.RespObj = cashBalanceDetails;
            }
            else
            {
                // On failure RespObj is never assigned. The ledger's own outcome text is passed
                // through so the caller can show why the request failed.
                response.IsSuccess = false;
                response.TxnOutcome = ledgerResponse.TxnOutcome;
            }
            // Nothing here catches exceptions, so an exception thrown by the ledger call reaches
            // whoever awaits this method.
            return response;
        }
    }
}
