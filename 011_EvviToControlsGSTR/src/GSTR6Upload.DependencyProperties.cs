/*
 * Declares the WPF dependency properties of the GSTR6Upload control and fetches the cash and ITC
 * balance for a return period. The properties hold the filing period, the database contexts, the
 * return data source, signatory and signing details, and return-status values for XAML bindings.
 * Several of them pass each change to a static callback, so setting FY, Month, FilingPeriod,
 * ViewMode, DataSource or the contexts can start further work in the control.
 * GetCashBalanceDetails reads DataSource, so that property must be set before it is called.
 */
using System;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr6;
using EvviTo.JsonModels;
using static EvviTo.JsonModels.Gstr6Json;
using Syncfusion.XlsIO;
using System.Net.NetworkInformation;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Pdf;
using Microsoft.Win32;
using System.Windows.Media.Effects;

namespace EvviTo.Controls.GSTR
{
public partial class GSTR6Upload : ApiUCBase
    {

        #region "Dependency Properties"
        /// <summary>
        /// The default Style is looked up with Application.Current.FindResource when the static
        /// field initializes. An application with that resource must therefore exist before this
        /// type is first touched, because FindResource throws if the key is missing. The property
        /// holds a Style even though its name says background.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
          DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR6Upload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));

        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
           DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR6Upload), new PropertyMetadata(false));
        public static readonly DependencyProperty CashBalanceProperty =
            DependencyProperty.Register("CashBalance", typeof(CashBalanceDetails), typeof(GSTR6Upload), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to an empty string. Every change, including binding updates, runs FYCallBack
        /// with both the old and the new value.
        /// </summary>
        public static readonly DependencyProperty FYProperty =
            DependencyProperty.Register("FY", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FYCallBack)));

        /// <summary>
        /// Defaults to null rather than an empty string, so LicenseYearCallBack only fires once a
        /// value is actually assigned.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty =
            DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

        private static readonly DependencyProperty MonthProperty =
            DependencyProperty.Register("Month", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)));

        /// <summary>
        /// FilingPeriod and Month both start empty and have separate callbacks, so setting each one
        /// triggers its own handler.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)));
        private static readonly DependencyProperty ViewModeProperty =
           DependencyProperty.Register("ViewMode", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ViewModeCallBack)));

        /// <summary>
        /// Assigning a new GSTR6Context runs DatabaseContextCallBack. Swapping contexts therefore
        /// passes through that callback rather than silently replacing the field.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty =
           DependencyProperty.Register("DatabaseContext", typeof(GSTR6Context), typeof(GSTR6Upload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseContextCallBack)));

        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
           DependencyProperty.Register("DatabaseReturnStatusContext", typeof(ReturnStatusContext), typeof(GSTR6Upload), new PropertyMetadata(null, new PropertyChangedCallback(DatabaseReturnStatusContextCallBack)));

        /// <summary>
        /// Holds the Gstr6 record the control works on. GetCashBalanceDetails copies Gstr6Id and
        /// GSTIN from it, so it must be non-null before that method runs.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(Gstr6), typeof(GSTR6Upload), new PropertyMetadata(null, new PropertyChangedCallback(DataSourceCallBack)));

        public static readonly DependencyProperty DataSourceReturnStatusProperty =
            DependencyProperty.Register("DataSourceReturnStatus", typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR6Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty GstrErrorDetailsProperty =
            DependencyProperty.Register("GstrErrorDetails", typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR6Upload), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to false. It is an ordinary flag with no callback, so setting it triggers
        /// nothing by itself.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(GSTR6Upload), new PropertyMetadata(false));

        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(GSTR6Upload), new PropertyMetadata(false));

        /// <summary>
        /// The field name differs from the registered name: XAML bindings and styles refer to
        /// "IsTaxPayerActionVisible", not HideTaxPayerAction. The default is true.
        /// </summary>
        public static readonly DependencyProperty HideTaxPayerActionProperty =
            DependencyProperty.Register("IsTaxPayerActionVisible", typeof(bool), typeof(GSTR6Upload), new PropertyMetadata(true));

        public static readonly DependencyProperty LoadEventOnlyOnButtonClickProperty =
            DependencyProperty.Register("LoadEventOnlyOnButtonClick", typeof(bool), typeof(GSTR6Upload), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to 1 rather than 0, so the control starts on the second index until something
        /// sets it.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty =
            DependencyProperty.Register("selectedTabIndex", typeof(int), typeof(GSTR6Upload), new PropertyMetadata(1));

        public static readonly DependencyProperty LicenseVersionProperty =
           DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR6Upload), new PropertyMetadata(false));

        public static readonly DependencyProperty DataSourceReturnProperty =
            DependencyProperty.Register("DataSourceReturn", typeof(Gstr6Return), typeof(GSTR6Upload), new PropertyMetadata(null));

        /// <summary>
        /// SignTypeCallBack runs whenever the signing method changes. SignID and EVCOTP hold the
        /// related values without callbacks of their own.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty =
           DependencyProperty.Register("SignType", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(SignTypeCallBack)));

        public static readonly DependencyProperty AuthSignatoryProperty =
            DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListCodeItem>), typeof(GSTR6Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty AuthNameProperty =
            DependencyProperty.Register("AuthName", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Unlike the other string properties, this one defaults to null. Its first assignment of
        /// any string, even an empty one, therefore counts as a change and runs
        /// AuthPersonNameCallback.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty =
            DependencyProperty.Register("AuthPersonName", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(null, new PropertyChangedCallback(AuthPersonNameCallback)));

        public static readonly DependencyProperty SignIDProperty =
           DependencyProperty.Register("SignID", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty EVCOTPProperty =
           DependencyProperty.Register("EVCOTP", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ConstitutionProperty =
         DependencyProperty.Register("Constitution", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Changes to the PAN run AuthPANCallback. The Aadhaar value below is registered privately
        /// with its own callback.
        /// </summary>
        public static readonly DependencyProperty AuthPersonPANProperty =
            DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback)));

        private static readonly DependencyProperty AuthPersonAadhaarProperty =
            DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack)));

        public static readonly DependencyProperty SummaryAsOnDateProperty =
            DependencyProperty.Register("SummaryAsOnDate", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(null));

        public static readonly DependencyProperty ReturnAckNoProperty =
            DependencyProperty.Register("ReturnAckNo", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReturnDateProperty =
            DependencyProperty.Register("ReturnDate", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty));

        private static readonly DependencyProperty signIDDescProperty =
            DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty));

        /// <summary>
        /// ReturnStatus defaults to empty, and each change runs ReturnStatusCallBack. ReturnAckNo
        /// and ReturnDate above have no callbacks.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty =
            DependencyProperty.Register("ReturnStatus", typeof(string), typeof(GSTR6Upload), new PropertyMetadata(string.Empty, new PropertyChangedCallback(ReturnStatusCallBack)));

        #endregion

        #region "Class Members"

        /// <summary>
        /// One static logger is shared by every GSTR6Upload instance.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR6Upload));
        #endregion

        /// <summary>
        /// Calls the ledger API for the cash and ITC balance of ReturnPeriod, using the given
        /// session. A success fills a CashBalanceDetails stamped with the DataSource id and GSTIN,
        /// and a failure carries the API's outcome text instead. For example, a failed call returns
        /// IsSuccess false with apiResp.TxnOutcome, and RespObj is not assigned by this method.
        /// </summary>
        public async Task<TxnRespWithObj<CashBalanceDetails>> GetCashBalanceDetails(APISession ApiSession, string ReturnPeriod)
        {
            // The response starts as a success with an empty outcome, and only the failure branch
            // flips IsSuccess.
            var Resp = new TxnRespWithObj<CashBalanceDetails>();
            Resp.IsSuccess = true;
            Resp.TxnOutcome = "";
            var respTxp = new CashBalanceDetails();
            Gstr6 JsonData = new Gstr6();
            JsonData.FilingPeriod = ReturnPeriod;
            JsonData.GSTIN = GSTIN;
            JsonData.ClientId = TaxPayerID;
            // This throws a NullReferenceException if DataSource has not been set, because there
            // is no null check before it is used.
            respTxp.Gstr6Id = DataSource.Gstr6Id;
            respTxp.GSTIN = DataSource.GSTIN;
            JsonData.ViewMode = "DownLoad Data";
            // The progress text is set before the await, so the panel shows it while the request
            // is pending.
            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";
            // Only the session and ReturnPeriod reach the API. The GSTIN that applies is whatever
            // the session carries.
            var apiResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (apiResp.IsSuccess)
            {
                // Copies the balance fields from the API response object into respTxp, which
                // already holds the Gstr6Id and GSTIN set above.
                GSTR6Tools.ExtractCashItcBalanceDetail(apiResp.RespObj, respTxp);
                Resp.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                Resp.RespObj = respTxp;
            }
            else
            {
                // On failure, the caller gets the API's outcome text unchanged, so any error
                // message comes from the ledger call.
                Resp.IsSuccess = false;
                Resp.TxnOutcome = apiResp.TxnOutcome;
            }
            return Resp;
        }

    }
}
