/*
 * Registers the WPF dependency properties that make up the bindable state of the GSTR9Upload
 * control. That state covers the GSTR-9 table sections, the return DataSource and database
 * contexts, authorised-signatory and signing fields, portal credentials, the filing period and the
 * view mode. Several properties are wired to change callbacks such as FYCallBack,
 * FilingPeriodCallBack, ViewModeCallBack and DataSourceCallBack. The file also provides
 * GetITCCashBalDetails, which fetches the cash and ITC ledger balance for the current
 * FilingPeriod. It stamps that balance with the current DataSource's identifiers and returns it in
 * a response wrapper.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload
    {
        #region PROPERTIES

        /// <summary>
        /// A static logger shared by every instance of the control and keyed by the control type.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR9Upload));
        /// <summary>
        /// Each registration's name must match the CLR wrapper property that bindings use; nameof
        /// keeps the two in step if the wrapper is renamed. For these reference-typed table
        /// sections, default(...) is null, so each section stays null until something assigns it.
        /// </summary>
        private static readonly DependencyProperty Table8ADetailsProperty = DependencyProperty.Register(nameof(Table8ADetails), typeof(Gstr9.Get8ADetails), typeof(GSTR9Upload), new PropertyMetadata(default(Gstr9.Get8ADetails)));
        private static readonly DependencyProperty Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty = DependencyProperty.Register(nameof(Table4_DetailsOfAdvInOutDuringFyTaxPayable), typeof(Table4DetailsOfAdvInOutDuringFyTaxPayable), typeof(GSTR9Upload), new PropertyMetadata(default(Table4DetailsOfAdvInOutDuringFyTaxPayable)));
        private static readonly DependencyProperty Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty = DependencyProperty.Register(nameof(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable), typeof(Table5DetailsOfOutSupplyDuringFyNoTaxPayable), typeof(GSTR9Upload), new PropertyMetadata(default(Table5DetailsOfOutSupplyDuringFyNoTaxPayable)));
        private static readonly DependencyProperty Table6_DetailsOfItcAvailedDuringFYProperty = DependencyProperty.Register(nameof(Table6_DetailsOfItcAvailedDuringFY), typeof(Table6DetailsOfItcAvailedDuringFY), typeof(GSTR9Upload), new PropertyMetadata(default(Table6DetailsOfItcAvailedDuringFY)));
        private static readonly DependencyProperty Table7_DetailsOfItcReversedAndIneligibleItcProperty = DependencyProperty.Register(nameof(Table7_DetailsOfItcReversedAndIneligibleItc), typeof(Table7DetailsOfItcReversedAndIneligibleItc), typeof(GSTR9Upload), new PropertyMetadata(default(Table7DetailsOfItcReversedAndIneligibleItc)));
        private static readonly DependencyProperty Table8_OtherItcRelatedInfoProperty = DependencyProperty.Register(nameof(Table8_OtherItcRelatedInfo), typeof(Table8OtherItcRelatedInfo), typeof(GSTR9Upload), new PropertyMetadata(default(Table8OtherItcRelatedInfo)));
        private static readonly DependencyProperty Table9_DetailsOfTaxPaidProperty = DependencyProperty.Register(nameof(Table9_DetailsOfTaxPaid), typeof(Table9DetailsOfTaxPaid), typeof(GSTR9Upload), new PropertyMetadata(default(Table9DetailsOfTaxPaid)));
        private static readonly DependencyProperty Table10_PrevYearTranDeclaredInCurrentFYProperty = DependencyProperty.Register(nameof(Table10_PrevYearTranDeclaredInCurrentFY), typeof(Table10PrevYearTranDeclaredInCurrentFY), typeof(GSTR9Upload), new PropertyMetadata(default(Table10PrevYearTranDeclaredInCurrentFY)));
        private static readonly DependencyProperty Table14_DifferentialTaxPaidProperty = DependencyProperty.Register(nameof(Table14_DifferentialTaxPaid), typeof(Table14DifferentialTaxPaid), typeof(GSTR9Upload), new PropertyMetadata(default(Table14DifferentialTaxPaid)));
        private static readonly DependencyProperty Table15_OtherInfoDemandsAndRefundsProperty = DependencyProperty.Register(nameof(Table15_OtherInfoDemandsAndRefunds), typeof(Table15OtherInfoDemandsAndRefunds), typeof(GSTR9Upload), new PropertyMetadata(default(Table15OtherInfoDemandsAndRefunds)));
        private static readonly DependencyProperty Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty = DependencyProperty.Register(nameof(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc), typeof(Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc), typeof(GSTR9Upload), new PropertyMetadata(default(Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc)));
        private static readonly DependencyProperty ItcCashBalDetailsProperty = DependencyProperty.Register(nameof(ItcCashBalDetails), typeof(ItcCashBalanceDetails), typeof(GSTR9Upload), new PropertyMetadata(default(ItcCashBalanceDetails)));
        /// <summary>
        /// The default style is looked up in application resources when the static fields are first
        /// initialised. This needs Application.Current to exist and the "GroupDropAreaStyleDefault"
        /// key to be present, because FindResource throws when a key is missing. The "as Style"
        /// cast yields null if the resource is some other type.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(GSTR9Upload), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));
        /// <summary>
        /// Unlike most registrations here, this one passes the name as a string literal, so
        /// renaming the wrapper property would not update it.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR9Upload), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to true, so the column starts hidden until something sets it to false.
        /// </summary>
        public static readonly DependencyProperty IsColumnHiddenBeforeFY202526Property = DependencyProperty.Register("IsColumnHiddenBeforeFY202526", typeof(bool), typeof(GSTR9Upload), new PropertyMetadata(true));
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register(nameof(SearchTaxPayerDBContext), typeof(MasterContext), typeof(GSTR9Upload), new PropertyMetadata(default(MasterContext)));
        /// <summary>
        /// FY starts as null rather than an empty string; assigning a different value runs
        /// FYCallBack.
        /// </summary>
        public static readonly DependencyProperty FYProperty = DependencyProperty.Register(nameof(FY), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(null, FYCallBack));
        public static readonly DependencyProperty strTable8ASummaryNote1Property = DependencyProperty.Register(nameof(strTable8ASummaryNote1), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty strTable8ASummaryNote2Property = DependencyProperty.Register(nameof(strTable8ASummaryNote2), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty strTable8ASummaryNote3Property = DependencyProperty.Register(nameof(strTable8ASummaryNote3), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty GstUserIdProperty = DependencyProperty.Register(nameof(GstUserId), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty GstPasswordProperty = DependencyProperty.Register(nameof(GstPassword), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReturnAckNoProperty = DependencyProperty.Register(nameof(ReturnAckNo), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ReturnDateProperty = DependencyProperty.Register(nameof(ReturnDate), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// GetITCCashBalDetails passes FilingPeriod as the period for the ledger request. Changing
        /// FilingPeriod runs FilingPeriodCallBack.
        /// </summary>
        public static readonly DependencyProperty FilingPeriodProperty = DependencyProperty.Register(nameof(FilingPeriod), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty, FilingPeriodCallBack));
        public static readonly DependencyProperty HideTaxPayerActionProperty = DependencyProperty.Register(nameof(HideTaxPayerAction), typeof(bool), typeof(GSTR9Upload), new PropertyMetadata(true));
        /// <summary>
        /// ViewMode is registered privately; each change to a different value runs
        /// ViewModeCallBack.
        /// </summary>
        private static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(nameof(ViewMode), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty, ViewModeCallBack));
        /// <summary>
        /// WPF calls a PropertyChangedCallback only when the new value differs from the old one.
        /// Reassigning the same context instance therefore does not rerun DatabaseContextCallBack.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register(nameof(DatabaseContext), typeof(GSTR9Context), typeof(GSTR9Upload), new PropertyMetadata(default(GSTR9Context), DatabaseContextCallBack));
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty = DependencyProperty.Register(nameof(DatabaseReturnStatusContext), typeof(ReturnStatusContext), typeof(GSTR9Upload), new PropertyMetadata(default(ReturnStatusContext), DatabaseReturnStatusContextCallBack));
        /// <summary>
        /// DataSource holds the Gstr9 return being worked on. GetITCCashBalDetails reads its
        /// Gstr9Id and GSTIN, so DataSource must be set before that method runs.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(nameof(DataSource), typeof(Gstr9), typeof(GSTR9Upload), new PropertyMetadata(default(Gstr9), DataSourceCallBack));
        /// <summary>
        /// The collection defaults to null. Replacing the whole collection notifies bindings
        /// through the property; adding or removing items relies on ObservableCollection's own
        /// change notifications.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnStatusProperty = DependencyProperty.Register(nameof(DataSourceReturnStatus), typeof(ObservableCollection<ReturnStatusModel>), typeof(GSTR9Upload), new PropertyMetadata(default(ObservableCollection<ReturnStatusModel>)));
        public static readonly DependencyProperty GstrErrorDetailsProperty = DependencyProperty.Register(nameof(GstrErrorDetails), typeof(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>), typeof(GSTR9Upload), new PropertyMetadata(default(ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)));
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register(nameof(LogUploadDownloadJson), typeof(bool), typeof(GSTR9Upload), new PropertyMetadata(false));
        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register(nameof(SignType), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty, SignTypeCallBack));
        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register(nameof(AuthSignatory), typeof(ObservableCollection<ListAuthPersonItem>), typeof(GSTR9Upload), new PropertyMetadata(default(ObservableCollection<ListAuthPersonItem>)));
        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register(nameof(SignID), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register(nameof(EVCOTP), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register(nameof(BranchName), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// AuthPersonName defaults to null (default(string)), whereas most other string properties
        /// here default to an empty string. Code reading it should allow for null.
        /// </summary>
        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register(nameof(AuthPersonName), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(default(string), AuthPersonNameCallback));
        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register(nameof(AuthPersonPAN), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty, AuthPANCallback));
        /// <summary>
        /// AuthPersonAadhaar is registered privately; each change runs AuthPersonAadhaarCallBack.
        /// </summary>
        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register(nameof(AuthPersonAadhaar), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));
        public static readonly DependencyProperty AuthDesignationProperty = DependencyProperty.Register(nameof(AuthDesignation), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty AuthCityDistrictProperty = DependencyProperty.Register(nameof(AuthCityDistrict), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty TPInformationProperty = DependencyProperty.Register(nameof(TPInformation), typeof(EvviTo.Core.SharedModel.TaxPayerInfo), typeof(GSTR9Upload), new PropertyMetadata(default(EvviTo.Core.SharedModel.TaxPayerInfo)));
        public static readonly DependencyProperty GSTPortalUserNameProperty = DependencyProperty.Register(nameof(GSTPortalUserName), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty GSTPortalPasswordProperty = DependencyProperty.Register(nameof(GSTPortalPassword), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty));
        /// <summary>
        /// The selected tab starts at index 2, the third tab, rather than the first.
        /// </summary>
        private static readonly DependencyProperty selectedTabIndexProperty = DependencyProperty.Register(nameof(selectedTabIndex), typeof(int), typeof(GSTR9Upload), new PropertyMetadata(2));
        /// <summary>
        /// Hidden still reserves layout space for the tab, unlike Collapsed.
        /// </summary>
        private static readonly DependencyProperty ValidationTabProperty = DependencyProperty.Register(nameof(ValidationTab), typeof(Visibility), typeof(GSTR9Upload), new PropertyMetadata(Visibility.Hidden));
        /// <summary>
        /// Each change to ReturnStatus runs ReturnStatusCallBack.
        /// </summary>
        public static readonly DependencyProperty ReturnStatusProperty = DependencyProperty.Register(nameof(ReturnStatus), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(string.Empty, ReturnStatusCallBack));
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register(nameof(LicenseVersion), typeof(bool), typeof(GSTR9Upload), new PropertyMetadata(false));
        /// <summary>
        /// LicenseYear defaults to null; each change runs LicenseYearCallBack.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register(nameof(LicenseYear), typeof(string), typeof(GSTR9Upload), new PropertyMetadata(default(string), LicenseYearCallBack));
        public static readonly DependencyProperty IsFormDataChangedProperty = DependencyProperty.Register(nameof(IsFormDataChanged), typeof(bool), typeof(GSTR9Upload), new PropertyMetadata(false));
        public static readonly DependencyProperty Gstr1DBContextProperty = DependencyProperty.Register(nameof(Gstr1DBContext), typeof(GSTR1Context), typeof(GSTR9Upload), new PropertyMetadata(default(GSTR1Context)));
        #endregion

        /// <summary>
        /// Builds a response wrapper around the ledger's cash and ITC balance for FilingPeriod. On
        /// success, RespObj holds a new ItcCashBalanceDetails carrying the current return's Gstr9Id
        /// and GSTIN. On failure, IsSuccess is false, TxnOutcome carries the API's message and
        /// RespObj is left unset. The method only returns the result and does not assign
        /// ItcCashBalDetails. DataSource is dereferenced before any API call, so a null DataSource
        /// throws immediately.
        /// </summary>
        private async Task<TxnRespWithObj<ItcCashBalanceDetails>> GetITCCashBalDetails(APISession ApiSession)
        {
            // The wrapper starts optimistic, with IsSuccess true and an empty outcome; only the
            // failure branch overwrites these.
            TxnRespWithObj<ItcCashBalanceDetails> ItcCashBalDetailsInfo = new TxnRespWithObj<ItcCashBalanceDetails>()
            { IsSuccess = true, TxnOutcome = "" };

            // The Gstr9Id and GSTIN are stamped before the request, so the extracted balances are
            // tied to the return currently loaded.
            ItcCashBalanceDetails CashBalDetails = new ItcCashBalanceDetails();
            CashBalDetails.Gstr9Id = DataSource.Gstr9Id;
            CashBalDetails.GSTIN = DataSource.GSTIN;

            // This update runs before the first await, so it happens on the calling thread. It
            // tells the user which request is in progress.
            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";

            // FilingPeriod is read once at call time. A later change to the property does not
            // affect this request.
            TxnRespWithObj<CashITCBalanceJson> IsSucssCall = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, FilingPeriod);

            if (IsSucssCall.IsSuccess)
            {
                // The extractor fills the pre-stamped CashBalDetails in place from the API
                // response; the identifiers set above stay on it.
                GSTR9Tools.ExtractCashItcBalanceDetail(IsSucssCall.RespObj, CashBalDetails);
                ItcCashBalDetailsInfo.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                ItcCashBalDetailsInfo.RespObj = CashBalDetails;
            }

            else
            {
                // On failure, the API's own outcome text is passed through so the caller can show
                // why the request failed. RespObj stays at its default.
                ItcCashBalDetailsInfo.IsSuccess = false;
                ItcCashBalDetailsInfo.TxnOutcome = IsSucssCall.TxnOutcome;
            }

            // Both outcomes return through the same wrapper, so callers check IsSuccess before
            // using RespObj.
            return ItcCashBalDetailsInfo;
        }



    }
}
