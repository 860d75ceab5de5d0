/*
 * Builds the GSTR9Upload screen entirely in code and keeps a field for every control that other
 * handlers read or write. InitializeComponent creates the context menu, toolbar, progress bar and
 * main tab control. Each Build method fills one tab and assigns the matching fields as it goes,
 * and small helpers create panels, buttons, bound boxes, combos and grids and attach their
 * handlers at creation. Data moves through bindings that name no source. Amount boxes, combos and
 * grids bind to paths under DataSource, or to properties such as FY, ViewMode and AuthSignatory,
 * all resolved against the control's DataContext. Every field stays null until InitializeComponent
 * has run.
 */
#region Using Directives
using Syncfusion.Windows.Shared;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Input;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.Common;
#endregion
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        #region Layout Elements

        /// <summary>
        /// Root of the visual tree. It holds a single DockPanel with the toolbar and progress bar
        /// docked on top and MainTab filling the rest, and InitializeComponent makes it the Content
        /// as its last step.
        /// </summary>
        internal Grid GSTR9LayoutRoot;
        /// <summary>
        /// Its DataContext is bound to the ProgressPanel property. The progress display therefore
        /// reads from that object rather than from the screen's own DataContext.
        /// </summary>
        internal ProgressControl prgBar;
        /// <summary>
        /// Tab strip for the whole return. SelectedIndex is bound through selectedTabIndexProperty
        /// and MainTab_SelectionChanged is attached, so a tab switch goes through both. Tabs are
        /// added in a fixed order, with Summary at index 0 and Instructions last, so any
        /// index-based code depends on that order.
        /// </summary>
        internal TabControlExt MainTab;
        /// <summary>
        /// Created as a ComboBoxAdv, unlike the other combos. It lists GstrLists.ViewModeGSTR9List,
        /// binds its selected value to ViewMode and raises ViewModeSelectionChanged.
        /// </summary>
        internal ComboBoxAdv cboViewMode;
        /// <summary>
        /// Sits first in the Summary tab's top row, beside Recalculate and Preview. No binding or
        /// handler is attached to it here.
        /// </summary>
        internal CheckBox chkAgreeWithSummary;
        /// <summary>
        /// Takes schema validation messages and sits alone in docSchemaValidationError. It gets no
        /// ItemsSource here, unlike sfError next to it, which binds to GstrErrorDetails.
        /// </summary>
        internal ListBox ErrorList;
        /// <summary>
        /// Fills the Instructions tab below the FAQ button because it is the last child of a
        /// DockPanel and has no dock set. No Source is given to it when it is built.
        /// </summary>
        internal WebBrowser pdfWebViewer;

        /// <summary>
        /// Plain WPF buttons made by NewButton, each with its click handler attached at creation.
        /// btnGetLiability and btnDownLoad are both wired to btnDownLoad_Click. The Generate JSON
        /// and Get Balance buttons are not stored in fields, so no field can enable or hide them.
        /// </summary>
        internal Button btnSave, btnImportJson, btnPrint, btnExportToWord, btnGetEVCOTP, btnSendWhatsApp,
            btnAutoFillGSTR9, btnUpload, btnDownLoad, btnFreezeGSTR9, btnGetLiability, btnFileGSTR9,
            btnRecalculateSummary, btnPreviewSummary, btnRefresh8ASummary, btnAutoSetOffWithAPI, btnFAQFY20242025;

        /// <summary>
        /// Syncfusion ButtonAdv buttons made by NewButtonAdv. Their caption is set through Label,
        /// not Content. They cover the return status check, the 8A detail actions and the Table 17
        /// and 18 HSN tools.
        /// </summary>
        internal ButtonAdv btnCheckReturnStatus, btnGenerateUpdatedGSTR8AData, btnGetTable8ADetails,
            btnGetNameFromGSTINForAllSchedule, btnExport8ADetailsToExcel, btnGetR1R1AHsnSummary,
            btnDownloadR1R1AHsnSummary, btnFillFromGSTR1, btnDownloadTemplate17, btnImportHsnExcelTable17,
            btnImportHsnCsvTable17, btnValidateTable17, btnMergeTable17, btnDownloadTemplate18,
            btnImportHsnExcelTable18, btnImportHsnCsvTable18, btnValidateTable18, btnMergeTable18;

        /// <summary>
        /// cboYear, cboSignName and cboSignType are built inline in InitializeComponent. cboNil and
        /// the table action flag combos come from NewCodeCombo, so they show Name and hand Code to
        /// their binding. Each action flag combo binds to ActionFlag on the first element of its
        /// table's list under DataSource.
        /// </summary>
        internal ComboBox cboYear, cboSignName, cboSignType, cboNil, cboTable4ActionFlag, cboTable5ActionFlag,
            cboTable6ActionFlag, cboTable7ActionFlag, cboTable8ActionFlag, cboTable9ActionFlag,
            cboTable10ActionFlag, cboTable14ActionFlag, cboTable15ActionFlag, cboTable16ActionFlag;

        /// <summary>
        /// Single-line inputs. txtSignID binds through SignIDProperty, and txtEVCOTP through
        /// EVCOTPProperty with an update on every keystroke. txtAckNo binds to ReturnAckNo, the
        /// Basic Details boxes to GSTIN, LegalName and TradeName, and txtTokenID to
        /// DataSource.TokenID.
        /// </summary>
        internal TextBox txtSignID, txtEVCOTP, txtAckNo, txtGSTIN, txtLegalName, txtTradeName, txtTokenID;

        /// <summary>
        /// Summary tab figures. All are made by NewText() with no binding, so their Text changes
        /// only when code or the user sets it, never because DataSource changed.
        /// </summary>
        internal TextBox txtSumm4SavedTaxableValue, txtSumm4SavedIgst, txtSumm4SavedCgst, txtSumm4SavedSgst, txtSumm4SavedCess,
            txtSumm4DownloadTaxableValue, txtSumm4DownloadIgst, txtSumm4DownloadCgst, txtSumm4DownloadSgst, txtSumm4DownloadCess,
            txtSumm5SavedTaxableValue, txtSumm5DownloadTaxableValue,
            txtSumm6SavedIgst, txtSumm6SavedCgst, txtSumm6SavedSgst, txtSumm6SavedCess,
            txtSumm6DownloadIgst, txtSumm6DownloadCgst, txtSumm6DownloadSgst, txtSumm6DownloadCess,
            txtSumm7SavedIgst, txtSumm7SavedCgst, txtSumm7SavedSgst, txtSumm7SavedCess,
            txtSumm7DownloadIgst, txtSumm7DownloadCgst, txtSumm7DownloadSgst, txtSumm7DownloadCess,
            txtSumm8SavedIgst, txtSumm8SavedCgst, txtSumm8SavedSgst, txtSumm8SavedCess,
            txtSumm8DownloadIgst, txtSumm8DownloadCgst, txtSumm8DownloadSgst, txtSumm8DownloadCess,
            txtSumm9SavedTaxPayable, txtSumm9SavedTaxPaidByCash, txtSumm9SavedTaxPaidByITC,
            txtSumm9DownloadTaxPayable, txtSumm9DownloadTaxPaidByCash, txtSumm9DownloadTaxPaidByITC,
            txtSumm10SavedTaxableValue, txtSumm10SavedIgst, txtSumm10SavedCgst, txtSumm10SavedSgst, txtSumm10SavedCess,
            txtSumm10DownloadTaxableValue, txtSumm10DownloadIgst, txtSumm10DownloadCgst, txtSumm10DownloadSgst, txtSumm10DownloadCess,
            txtSumm14SavedTaxableValue, txtSumm14SavedTaxPaid, txtSumm14DownloadTaxableValue, txtSumm14DownloadTaxPaid,
            txtSumm15SavedRfdClaimed, txtSumm15SavedRfdSactioned, txtSumm15SavedRfdRejected, txtSumm15SavedRfdPending,
            txtSumm15SavedDmdOfTax, txtSumm15SavedDmdPaid, txtSumm15SavedDmdPending,
            txtSumm15DownloadRfdClaimed, txtSumm15DownloadRfdSactioned, txtSumm15DownloadRfdRejected, txtSumm15DownloadRfdPending,
            txtSumm15DownloadDmdOfTax, txtSumm15DownloadDmdPaid, txtSumm15DownloadDmdPending,
            txtSumm16SavedTaxableValue, txtSumm16SavedIgst, txtSumm16SavedCgst, txtSumm16SavedSgst, txtSumm16SavedCess,
            txtSumm16DownloadTaxableValue, txtSumm16DownloadIgst, txtSumm16DownloadCgst, txtSumm16DownloadSgst, txtSumm16DownloadCess,
            txtSumm17SavedNoOfRecords, txtSumm17SavedTaxableValue, txtSumm17SavedIgst, txtSumm17SavedCgst, txtSumm17SavedSgst, txtSumm17SavedCess,
            txtSumm17DownloadNoOfRecords, txtSumm17DownloadTaxableValue, txtSumm17DownloadIgst, txtSumm17DownloadCgst, txtSumm17DownloadSgst, txtSumm17DownloadCess,
            txtSumm18SavedNoOfRecords, txtSumm18SavedTaxableValue, txtSumm18SavedIgst, txtSumm18SavedCgst, txtSumm18SavedSgst, txtSumm18SavedCess,
            txtSumm18DownloadNoOfRecords, txtSumm18DownloadTaxableValue, txtSumm18DownloadIgst, txtSumm18DownloadCgst, txtSumm18DownloadSgst, txtSumm18DownloadCess;

        /// <summary>
        /// Unbound TextBox fields that open a table row, or stand on a row of their own, in Tables
        /// 4 to 14. None of them gets a binding or a handler when built.
        /// </summary>
        internal TextBox txtTable4G1, table4PointH, txtTable5C1, txtTable5NText, txtTable6A1, txtTable6A1Desc, txtTable6A2,
            txtTable6A2Desc, txtTable6J, txtTable6JDesc, txtTable6MDesc, txtTable7A1Desc, txtTable7A2Desc, txtTable8AText,
            txtTable8BDesc, Label8C, txtTable8HDesc, txtTable8H1Desc, txtTable8IDesc, Table9TotalTaxPaidLabel,
            Table9DiffTaxPaidLabel, LabelPointV, Point10Desc, Point11Desc, Point12Desc, Point13Desc, txtTable14Difference;

        /// <summary>
        /// TokenIDLabel gets the text Token ID when created. The 8A summary heading and the three
        /// notes start empty and sit above sf8ASummary in the Table 8A Summary tab.
        /// </summary>
        internal TextBlock TokenIDLabel, Table8ASummaryHeading, Table8ASummaryNote1, Table8ASummaryNote2, Table8ASummaryNote3;

        /// <summary>
        /// sfReturnStatus and the six 8A detail grids are schedule grids with
        /// Schedule_RowValidated. sfTable7Other, sfb2binv, sfb2biv, sfTaxPayable and
        /// sfOffsetSummary are entry grids with paste, key and add-row handlers. sf8ASummary and
        /// sfError are plain grids, and sf8ASummary receives its rows from LoadTable8ASummary
        /// rather than from a binding.
        /// </summary>
        internal SfDataGrid sfReturnStatus, sfTable7Other, sf8ASummary, sfb2b, sfb2ba, sfCdn, sfCdna, sfecom, sfecoma,
            sfb2binv, sfb2biv, sfTaxPayable, sfOffsetSummary, sfError;

        /// <summary>
        /// Tabs reached through fields; the Summary, Return Status and Basic Details tabs have
        /// none. TabTable8ASummary and the six 8A detail tabs live in a nested tab control inside
        /// TabTable8ADetails, so MainTab's selected index never points at them.
        /// </summary>
        internal TabItemExt TabTable4, TabTable5, TabTable6, TabTable7, TabTable8, TabTable8ADetails, TabTable8ASummary,
            TabTable8AB2bDetails, TabTable8AB2baDetails, TabTable8ACdnDetails, TabTable8ACdnaDetails, TabTable8AEcomDetails,
            TabTable8AEcomaDetails, TabTable9, TabTable10, TabTable14, TabTable15, TabTable16, TabTable17, TabTable18,
            TabPaymentOfTax, TabOffsetSummary, TabValidation, TabInstruction;

        /// <summary>
        /// Tab4 to Tab16 come from NewTablePanel, and each wraps one Border. Tab17 and Tab18 are
        /// built directly with their button row docked on top. The two validation panels hold the
        /// error ListBox and the error grid.
        /// </summary>
        internal DockPanel Tab4, Tab5, Tab6, Tab7, Tab8, Tab9, Tab10, Tab14, Tab15, Tab16, Tab17, Tab18,
            docSchemaValidationError, docSoftwareValidationError;

        /// <summary>
        /// One Border per form-style table. Each is the only child of its Tab panel and holds that
        /// table's rows. Tables 17 and 18 have no border.
        /// </summary>
        internal Border BrdTable4, BrdTable5, BrdTable6, BrdTable7, BrdTable8, BrdTable9, BrdTable10, BrdTable14, BrdTable15, BrdTable16;

        /// <summary>
        /// Table 4 amounts, bound by NewAmount to members of
        /// DataSource.Table4_DetailsOfAdvInOutDuringFyTaxPayable[0]. The member name is the field
        /// name without txt; for example, txtB2cCgst binds to B2cCgst, and the txtTable4Ecom fields
        /// drop txtTable4.
        /// </summary>
        internal CurrencyTextBox txtB2cTaxableValue, txtB2cCgst, txtB2cSgst, txtB2cIgst, txtB2cCess,
            txtB2bTaxableValue, txtB2bCgst, txtB2bSgst, txtB2bIgst, txtB2bCess,
            txtExportTaxableValue, txtExportIgst, txtExportCess,
            txtSezTaxableValue, txtSezIgst, txtSezCess,
            txtDeemedExportTaxableValue, txtDeemedExportCgst, txtDeemedExportSgst, txtDeemedExportIgst, txtDeemedExportCess,
            txtAdvTaxTaxableValue, txtAdvTaxCgst, txtAdvTaxSgst, txtAdvTaxIgst, txtAdvTaxCess,
            txtReverseChargTaxableValue, txtReverseChargCgst, txtReverseChargSgst, txtReverseChargIgst, txtReverseChargCess,
            txtTable4EcomTaxableValue, txtTable4EcomCgst, txtTable4EcomSgst, txtTable4EcomIgst, txtTable4EcomCess,
            txtSubTotalAtoGTaxableValue, txtSubTotalAtoGCgst, txtSubTotalAtoGSgst, txtSubTotalAtoGIgst, txtSubTotalAtoGCess,
            txtCreditNoteTaxableValue, txtCreditNoteCgst, txtCreditNoteSgst, txtCreditNoteIgst, txtCreditNoteCess,
            txtDebitNoteTaxableValue, txtDebitNoteCgst, txtDebitNoteSgst, txtDebitNoteIgst, txtDebitNoteCess,
            txtPositiveAmendmentTaxableValue, txtPositiveAmendmentCgst, txtPositiveAmendmentSgst, txtPositiveAmendmentIgst, txtPositiveAmendmentCess,
            txtNegativeAmendmentTaxableValue, txtNegativeAmendmentCgst, txtNegativeAmendmentSgst, txtNegativeAmendmentIgst, txtNegativeAmendmentCess,
            txtSubTotalItoLTaxableValue, txtSubTotalItoLCgst, txtSubTotalItoLSgst, txtSubTotalItoLIgst, txtSubTotalItoLCess,
            txtTotalSuppliesAndAdvanceTaxableValue, txtTotalSuppliesAndAdvanceCgst, txtTotalSuppliesAndAdvanceSgst,
            txtTotalSuppliesAndAdvanceIgst, txtTotalSuppliesAndAdvanceCess;

        /// <summary>
        /// Table 5 amounts bound under DataSource.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable[0].
        /// Only the total turnover row carries tax heads; every other row holds a taxable value
        /// alone.
        /// </summary>
        internal CurrencyTextBox txtZeroRatedSupplyTaxableValue, txtTable5SezTaxableValue, txtTable5ReverseChargeTaxableValue,
            txtTable5EcomTaxableValue, txtTable5ExemptedTaxableValue, txtTable5NilRatedTaxableValue, txtTable5NonGstSupplyTaxableValue,
            txtTable5SubTotalAtoFTaxableValue, txtTable5CreditNoteTaxableValue, txtTable5DebitNoteTaxableValue,
            txtTable5PositiveAmendmentTaxableValue, txtTable5NegativeAmendmentTaxableValue, txtTable5SubTotalHtoKTaxableValue,
            txtTable5TurnoverTaxNotPaidTaxableValue, txtTable5TotalTurnoverTaxableValue, txtTable5TotalTurnoverCgst,
            txtTable5TotalTurnoverSgst, txtTable5TotalTurnoverIgst, txtTable5TotalTurnoverCess;

        /// <summary>
        /// Table 6 amounts bound under DataSource.Table6_DetailsOfItcAvailedDuringFY[0]. The import
        /// rows hold IGST and cess only, and the Tran1 and Tran2 rows only CGST and SGST.
        /// </summary>
        internal CurrencyTextBox txtTabe6Itc3BCgst, txtTable6Itc3BSgst, txtTable6Itc3BIgst, txtTable6Itc3BCess,
            txtTable6ItcPFYOtherCgst, txtTable6ItcPFYOtherSgst, txtTable6ItcPFYOtherIgst, txtTable6ItcPFYOtherCess,
            txtTable6NetItcFYCgst, txtTable6NetItcFYSgst, txtTable6NetItcFYIgst, txtTable6NetItcFYCess,
            txtTable6SuppNonRchrgInputsCgst, txtTable6SuppNonRchrgInputsSgst, txtTable6SuppNonRchrgInputsIgst, txtTable6SuppNonRchrgInputsCess,
            txtTable6SuppNonRchrgCapitalGoodsCgst, txtTable6SuppNonRchrgCapitalGoodsSgst, txtTable6SuppNonRchrgCapitalGoodsIgst, txtTable6SuppNonRchrgCapitalGoodsCess,
            txtTable6SuppNonRchrgInputServicesCgst, txtTable6SuppNonRchrgInputServicesSgst, txtTable6SuppNonRchrgInputServicesIgst, txtTable6SuppNonRchrgInputServicesCess,
            txtTable6SuppRchrgUnregInputsCgst, txtTable6SuppRchrgUnregInputsSgst, txtTable6SuppRchrgUnregInputsIgst, txtTable6SuppRchrgUnregInputsCess,
            txtSuppRchrgUnregCapitalGoodsCgst, txtSuppRchrgUnregCapitalGoodsSgst, txtSuppRchrgUnregCapitalGoodsIgst, txtSuppRchrgUnregCapitalGoodsCess,
            txtTable6SuppRchrgUnregInputServicesCgst, txtTable6SuppRchrgUnregInputServicesSgst, txtTable6SuppRchrgUnregInputServicesIgst, txtTable6SuppRchrgUnregInputServicesCess,
            txtTable6SuppRchrgRegInputsCgst, txtTable6SuppRchrgRegInputsSgst, txtTable6SuppRchrgRegInputsIgst, txtTable6SuppRchrgRegInputsCess,
            txtTable6txtTable6SuppRchrgRegCapitalGoodsCgst, txtTable6SuppRchrgRegCapitalGoodsSgst, txtTable6SuppRchrgRegCapitalGoodsIgst, txtTable6SuppRchrgRegCapitalGoodsCess,
            txtTable6SuppRchrgRegInputServicesCgst, txtTable6SuppRchrgRegInputServicesSgst, txtTable6SuppRchrgRegInputServicesIgst, txtTable6SuppRchrgRegInputServicesCess,
            txtTable6ImportOfGoodsInputsIgst, txtTable6ImportOfGoodsInputsCess,
            txtTable6ImportOfGoodsCapitalGoodsIgst, txtTable6ImportOfGoodsCapitalGoodsCess,
            txtTable6ImportOfServicesIgst, txtTable6ImportOfServicesCess,
            txtTable6IsdCgst, txtTable6IsdSgst, txtTable6IsdIgst, txtTable6IsdCess,
            txtTable6ItcClaimedCgst, txtTable6ItcClaimedSgst, txtTable6ItcClaimedIgst, txtTable6ItcClaimedCess,
            txtTable6SubTotalBtoHCgst, txtTable6SubTotalBtoHSgst, txtTable6SubTotalBtoHIgst, txtTable6SubTotalBtoHCess,
            txtTable6DifferenceCgst, txtTable6DifferenceSgst, txtTable6DifferenceIgst, txtTable6DifferenceCess,
            txtTable6Tran1Cgst, txtTable6Tran1Sgst, txtTable6Tran2Cgst, txtTable6Tran2Sgst,
            txtTable6OtherItcCgst, txtTable6OtherItcSgst, txtTable6OtherItcIgst, txtTable6OtherItcCess,
            txtTable6SubTotalKtoMCgst, txtTable6SubTotalKtoMSgst, txtTable6SubTotalKtoMIgst, txtTable6SubTotalKtoMCess,
            txtTable6TotalItcAvailedCgst, txtTable6TotalItcAvailedSgst, txtTable6TotalItcAvailedIgst, txtTable6TotalItcAvailedCess;

        /// <summary>
        /// Table 7 amounts bound under DataSource.Table7_DetailsOfItcReversedAndIneligibleItc[0].
        /// The two Tran reversal rows hold CGST and SGST only, and the two total rows are placed
        /// after sfTable7Other.
        /// </summary>
        internal CurrencyTextBox txtTable7Rule37Cgst, txtTable7Rule37Sgst, txtTable7Rule37Igst, txtTable7Rule37Cess,
            txtTable7Rule37ACgst, txtTable7Rule37ASgst, txtTable7Rule37AIgst, txtTable7Rule37ACess,
            txtTable7Rule38Cgst, txtTable7Rule38Sgst, txtTable7Rule38Igst, txtTable7Rule38Cess,
            txtTable7Rule39Cgst, txtTable7Rule39Sgst, txtTable7Rule39Igst, txtTable7Rule39Cess,
            txtTable7Rule42Cgst, txtTable7Rule42Sgst, txtTable7Rule42Igst, txtTable7Rule42Cess,
            txtTable7Rule43Cgst, txtTable7Rule43Sgst, txtTable7Rule43Igst, txtTable7Rule43Cess,
            txtTable7Sec17Cgst, txtTable7Sec17Sgst, txtTable7Sec17Igst, txtTable7Sec17Cess,
            txtTable7ReversalTran1CreditCgst, txtTable7ReversalTran1CreditSgst, txtTable7ReversalTran2CreditCgst, txtTable7ReversalTran2CreditSgst,
            txtTable7TotalItcReversedCgst, txtTable7TotalItcReversedSgst, txtTable7TotalItcReversedIgst, txtTable7TotalItcReversedCess,
            txtTable7NetItcAvailableCgst, txtTable7NetItcAvailableSgst, txtTable7NetItcAvailableIgst, txtTable7NetItcAvailableCess;

        /// <summary>
        /// Table 8 amounts bound under DataSource.Table8_OtherItcRelatedInfo[0]. Every row has the
        /// same four heads: CGST, SGST, IGST and cess.
        /// </summary>
        internal CurrencyTextBox txtTable8Itc2aCgst, txtTable8Itc2aSgst, txtTable8Itc2aIgst, txtTable8Itc2aCess,
            txtTable8ItcTotalCgst, txtTable8ItcTotalSgst, txtTable8ItcTotalIgst, txtTable8ItcTotalCess,
            txtTable8ItcInwardSupplyCgst, txtTable8ItcInwardSupplySgst, txtTable8ItcInwardSupplyIgst, txtTable8ItcInwardSupplyCess,
            txtTable8DifferenceABCCgst, txtTable8DifferenceABCSgst, txtTable8DifferenceABCIgst, txtTable8DifferenceABCCess,
            txtTable8ItcNotAvailedCgst, txtTable8ItcNotAvailedSgst, txtTable8ItcNotAvailedIgst, txtTable8ItcNotAvailedCess,
            txtTable8ItcNotEligibleCgst, txtTable8ItcNotEligibleSgst, txtTable8ItcNotEligibleIgst, txtTable8ItcNotEligibleCess,
            txtTable8ImportOfGoodsTaxPaidCgst, txtTable8ImportOfGoodsTaxPaidSgst, txtTable8ImportOfGoodsTaxPaidIgst, txtTable8ImportOfGoodsTaxPaidCess,
            txtTable8ImportOfGoodsItcAvailedCgst, txtTable8ImportOfGoodsItcAvailedSgst, txtTable8ImportOfGoodsItcAvailedIgst, txtTable8ImportOfGoodsItcAvailedCess,
            txtTable8ImportOfGoodsItcAvailedNextFYCgst, txtTable8ImportOfGoodsItcAvailedNextFYSgst, txtTable8ImportOfGoodsItcAvailedNextFYIgst, txtTable8ImportOfGoodsItcAvailedNextFYCess,
            txtTable8DifferenceGHCgst, txtTable8DifferenceGHSgst, txtTable8DifferenceGHIgst, txtTable8DifferenceGHCess,
            txtTable8ImportOfGoodsItcNotAvailedCgst, txtTable8ImportOfGoodsItcNotAvailedSgst, txtTable8ImportOfGoodsItcNotAvailedIgst, txtTable8ImportOfGoodsItcNotAvailedCess,
            txtTable8TotalItcLapsedCgst, txtTable8TotalItcLapsedSgst, txtTable8TotalItcLapsedIgst, txtTable8TotalItcLapsedCess;

        /// <summary>
        /// Table 9 amounts bound under DataSource.Table9_DetailsOfTaxPaid[0]. The paid-by-ITC
        /// columns differ per head: IGST has CGST, SGST and IGST columns; CGST and SGST each have
        /// their own head and IGST; cess has cess only; interest, late fees, penalty and other have
        /// cash only.
        /// </summary>
        internal CurrencyTextBox txtTable9IgstTaxPayable, txtTable9IgstTaxPaidByCash, txtTable9IgstTaxPaidByItcCgst,
            txtTable9IgstTaxPaidByItcSgst, txtTable9IgstTaxPaidByItcIgst, txtTable9IgstTotalTaxPaid, txtTable9IgstDifference,
            txtTable9CgstTaxPayable, txtTable9CgstTaxPaidByCash, txtTable9CgstTaxPaidByItcCgst, txtTable9CgstTaxPaidByItcIgst,
            txtTable9CgstTotalTaxPaid, txtTable9CgstDifference,
            txtTable9SgstTaxPayable, txtTable9SgstTaxPaidByCash, txtTable9SgstTaxPaidByItcSgst, txtTable9SgstTaxPaidByItcIgst,
            txtTable9SgstTotalTaxPaid, txtTable9SgstDifference,
            txtTable9CessTaxPayable, txtTable9CessTaxPaidByCash, txtTable9CessTaxPaidByItcCess, txtTable9CessTotalTaxPaid, txtTable9CessDifference,
            txtTable9InterestPayable, txtTable9InterestPaidByCash, txtTable9InterestTotalTaxPaid, txtTable9InterestDifference,
            txtTable9LateFeesPayable, txtTable9LateFeesPaidByCash, txtTable9LateFeesTotalTaxPaid, txtTable9LateFeesDifference,
            txtTable9PenaltyPayable, txtTable9PenaltyPaidByCash, txtTable9PenaltyTotalTaxPaid, txtTable9PenaltyDifference,
            txtTable9OtherPayable, txtTable9OtherPaidByCash, txtTable9OtherTotalTaxPaid, txtTable9OtherDifference;

        /// <summary>
        /// Boxes for Tables 10 to 13, all bound under
        /// DataSource.Table10_PrevYearTranDeclaredInCurrentFY[0], including the Table 11, 12 and 13
        /// fields. txtTable13TurnoverCess binds to TotalTurnoverCess.
        /// </summary>
        internal CurrencyTextBox txtTable10DebitNoteAmendmentTaxableValue, txtTable10DebitNoteAmendmentCgst, txtTable10DebitNoteAmendmentSgst,
            txtTable10DebitNoteAmendmentIgst, txtTable10DebitNoteAmendmentCess,
            txtTable11CreditNoteAmendmentTaxableValue, txtTable11CreditNoteAmendmentCgst, txtTable11CreditNoteAmendmentSgst,
            txtTable11CreditNoteAmendmentIgst, txtTable11CreditNoteAmendmentCess,
            txtTable12ItcReversalCgst, txtTable12ItcReversalSgst, txtTable12ItcReversalIgst, txtTable12ItcReversalCess,
            txtTable13ItcAvailedCgst, txtTable13ItcAvailedSgst, txtTable13ItcAvailedIgst, txtTable13ItcAvailedCess,
            txtTable13TotalTurnoverTaxableValue, txtTable13TotalTurnoverCgst, txtTable13TotalTurnoverSgst,
            txtTable13TotalTurnoverIgst, txtTable13TurnoverCess;

        /// <summary>
        /// Table 14 amounts bound under DataSource.Table14_DifferentialTaxPaid[0], three per head:
        /// payable, paid and difference.
        /// </summary>
        internal CurrencyTextBox txtTable14IgstTaxPayable, txtTable14IgstTaxPaid, txtTable14IgstDifference,
            txtTable14CgstTaxPayable, txtTable14CgstTaxPaid, txtTable14CgstDifference,
            txtTable14SgstTaxPayable, txtTable14SgstTaxPaid, txtTable14SgstDifference,
            txtTable14CessTaxPayable, txtTable14CessTaxPaid, txtTable14CessDifference,
            txtTable14InterestPayable, txtTable14InterestPaid, txtTable14InterestDifference;

        /// <summary>
        /// Table 15 amounts bound under DataSource.Table15_OtherInfoDemandsAndRefunds[0]. The four
        /// refund rows hold four tax heads, and the three demand rows add interest, penalty and
        /// late fee.
        /// </summary>
        internal CurrencyTextBox txtTable15RefundClaimedCgst, txtTable15RefundClaimedSgst, txtTable15RefundClaimedIgst, txtTable15RefundClaimedCess,
            txtTable15RefundSanctionedCgst, txtTable15RefundSanctionedSgst, txtTable15RefundSanctionedIgst, txtTable15RefundSanctionedCess,
            txtTable15RefundRejectedCgst, txtTable15RefundRejectedSgst, txtTable15RefundRejectedIgst, txtTable15RefundRejectedCess,
            txtTable15RefundPendingCgst, txtTable15RefundPendingSgst, txtTable15RefundPendingIgst, txtTable15RefundPendingCess,
            txtTable15TaxDemandCgst, txtTable15TaxDemandSgst, txtTable15TaxDemandIgst, txtTable15TaxDemandCess,
            txtTable15TaxDemandInterest, txtTable15TaxDemandPenalty, txtTable15TaxDemandLateFee,
            txtTable15TaxDemandPaidCgst, txtTable15TaxDemandPaidSgst, txtTable15TaxDemandPaidIgst, txtTable15TaxDemandPaidCess,
            txtTable15TaxDemandPaidInterest, txtTable15TaxDemandPaidPenalty, txtTable15TaxDemandPaidLateFee,
            txtTable15TaxDemandPendingCgst, txtTable15TaxDemandPendingSgst, txtTable15TaxDemandPendingIgst, txtTable15TaxDemandPendingCess,
            txtTable15TaxDemandPendingInterest, txtTable15TaxDemandPendingPenalty, txtTable15TaxDemandPendingLateFee;

        /// <summary>
        /// Table 16 amounts bound under
        /// DataSource.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc[0]. The composition
        /// supply row has a taxable value only, while the other two rows have all five amounts.
        /// </summary>
        internal CurrencyTextBox txtTable16CompositionSupplyTaxableValue,
            txtTable16DeemedSupplyTaxableValue, txtTable16DeemedSupplyCgst, txtTable16DeemedSupplySgst, txtTable16DeemedSupplyIgst, txtTable16DeemedSupplyCess,
            txtTable16GoodsSentNotReturnedTaxableValue, txtTable16GoodsSentNotReturnedCgst, txtTable16GoodsSentNotReturnedSgst,
            txtTable16GoodsSentNotReturnedIgst, txtTable16GoodsSentNotReturnedCess;

        #endregion

        #region Layout

        /// <summary>
        /// Builds the whole screen in code. Every field in the Layout Elements region is assigned
        /// here or in one of the Build methods, and these must run before any handler that touches
        /// them. Loaded is subscribed first, so the base class load handler runs once the visual
        /// tree below exists.
        /// </summary>
        private void InitializeComponent()
        {
            Loaded += ApiUCBase_Loaded;

            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(NewMenuItem("Delete", OnDeleteClick));
            contextMenu.Items.Add(NewMenuItem("Delete All Rows", OnDeleteAllRowsClick));
            contextMenu.Items.Add(NewMenuItem("Preview Sheet", OnPreviewSheetClick));
            contextMenu.Items.Add(NewMenuItem("Export To PDF", OnExportToPDFClick));
            contextMenu.Items.Add(NewMenuItem("Export To Excel", OnExportToExcelClick));
            ContextMenu = contextMenu;

            GSTR9LayoutRoot = new Grid();

            cboYear = new ComboBox { ItemsSource = SharedLists.YearList };
            cboYear.SetBinding(ComboBox.SelectedValueProperty, "FY");
            cboYear.SelectionChanged += FYSelectionChanged;
            cboSignName = new ComboBox { DisplayMemberPath = "Name", SelectedValuePath = "PAN" };
            cboSignName.SetBinding(ComboBox.ItemsSourceProperty, "AuthSignatory");
            cboSignName.SelectionChanged += PANFromName_SelectionChanged;
            cboViewMode = new ComboBoxAdv { ItemsSource = GstrLists.ViewModeGSTR9List };
            cboViewMode.SetBinding(ComboBox.SelectedValueProperty, "ViewMode");
            cboViewMode.SelectionChanged += ViewModeSelectionChanged;
            cboSignType = new ComboBox { ItemsSource = new[] { "DSC", "EVC", "ESign" } };
            cboSignType.SetBinding(ComboBox.SelectedValueProperty, "SignType");

            var toolbar = Row(
                btnSave = NewButton("Save", btnSave_Click),
                NewButton("Generate JSON", btnGenerateJson_Click),
                btnImportJson = NewButton("Import JSON", btnImportJson_Click),
                btnPrint = NewButton("Print", btnPrint_Click),
                btnExportToWord = NewButton("Export To Word", btnExportToWord_Click),
                cboYear,
                cboSignName,
                txtSignID = NewText(new Binding { Path = new PropertyPath(SignIDProperty) }),
                cboViewMode,
                btnGetEVCOTP = NewButton("Get EVC OTP", btnGetEVCOTP_Click),
                txtEVCOTP = NewText(new Binding { Path = new PropertyPath(EVCOTPProperty), UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged }),
                txtAckNo = NewText(new Binding("ReturnAckNo")),
                btnSendWhatsApp = NewButton("Send WhatsApp", btnSendWhatsApp_Click),
                btnAutoFillGSTR9 = NewButton("Auto Fill", btnAutoFillGSTR9_Click),
                btnUpload = NewButton("Upload", btnUpLoad_Click),
                btnDownLoad = NewButton("Download", btnDownLoad_Click),
                btnFreezeGSTR9 = NewButton("Freeze", btnFreezeGSTR9_Click),
                btnGetLiability = NewButton("Get Liability", btnDownLoad_Click),
                cboSignType,
                btnFileGSTR9 = NewButton("File Return", btnGSTR9Return_Click));

            prgBar = new ProgressControl();
            prgBar.SetBinding(DataContextProperty, "ProgressPanel");

            MainTab = new TabControlExt();
            MainTab.SelectionChanged += MainTab_SelectionChanged;
            MainTab.SetBinding(TabControlExt.SelectedIndexProperty, new Binding { Path = new PropertyPath(selectedTabIndexProperty) });
            MainTab.Items.Add(NewTab("Summary", BuildSummary()));
            MainTab.Items.Add(NewTab("Return Status", BuildReturnStatus()));
            MainTab.Items.Add(NewTab("Basic Details", BuildBasicDetails()));
            MainTab.Items.Add(TabTable4 = NewTab("Table 4", BuildTable4()));
            MainTab.Items.Add(TabTable5 = NewTab("Table 5", BuildTable5()));
            MainTab.Items.Add(TabTable6 = NewTab("Table 6", BuildTable6()));
            MainTab.Items.Add(TabTable7 = NewTab("Table 7", BuildTable7()));
            MainTab.Items.Add(TabTable8 = NewTab("Table 8", BuildTable8()));
            MainTab.Items.Add(TabTable8ADetails = NewTab("Table 8A Details", BuildTable8ADetails()));
            MainTab.Items.Add(TabTable9 = NewTab("Table 9", BuildTable9()));
            MainTab.Items.Add(TabTable10 = NewTab("Table 10 - 13", BuildTable10()));
            MainTab.Items.Add(TabTable14 = NewTab("Table 14", BuildTable14()));
            MainTab.Items.Add(TabTable15 = NewTab("Table 15", BuildTable15()));
            MainTab.Items.Add(TabTable16 = NewTab("Table 16", BuildTable16()));
            MainTab.Items.Add(TabTable17 = NewTab("Table 17", BuildTable17()));
            MainTab.Items.Add(TabTable18 = NewTab("Table 18", BuildTable18()));
            MainTab.Items.Add(TabPaymentOfTax = NewTab("Payment of Tax", BuildPaymentOfTax()));
            MainTab.Items.Add(TabOffsetSummary = NewTab("Offset Summary", BuildOffsetSummary()));
            MainTab.Items.Add(TabValidation = NewTab("Validation", BuildValidation()));
            TabValidation.SetBinding(UIElement.VisibilityProperty, new Binding { Path = new PropertyPath(ValidationTabProperty) });
            MainTab.Items.Add(TabInstruction = NewTab("Instructions", BuildInstruction()));

            var body = new DockPanel();
            DockPanel.SetDock(toolbar, Dock.Top);
            DockPanel.SetDock(prgBar, Dock.Top);
            body.Children.Add(toolbar);
            body.Children.Add(prgBar);
            body.Children.Add(MainTab);
            GSTR9LayoutRoot.Children.Add(body);

            Content = GSTR9LayoutRoot;
        }

        /// <summary>
        /// Each table has two rows in the summary: the figures saved locally, and the figures
        /// downloaded from the portal. They are laid out one above the other so the two can be
        /// compared.
        /// </summary>
        private UIElement BuildSummary()
        {
            // Every box here comes from NewText() with no argument, so none is bound and typing
            // into one writes nowhere. Tables appear in the order 4 to 10 and then 14 to 18, with
            // the saved row always directly above the downloaded row.
            return Rows(
                Row(chkAgreeWithSummary = new CheckBox(),
                    btnRecalculateSummary = NewButton("Recalculate", btnRecalculateSummary_Click),
                    btnPreviewSummary = NewButton("Preview", btnPreviewSummary_Click)),
                Row(txtSumm4SavedTaxableValue = NewText(), txtSumm4SavedIgst = NewText(), txtSumm4SavedCgst = NewText(),
                    txtSumm4SavedSgst = NewText(), txtSumm4SavedCess = NewText()),
                Row(txtSumm4DownloadTaxableValue = NewText(), txtSumm4DownloadIgst = NewText(), txtSumm4DownloadCgst = NewText(),
                    txtSumm4DownloadSgst = NewText(), txtSumm4DownloadCess = NewText()),
                Row(txtSumm5SavedTaxableValue = NewText()),
                Row(txtSumm5DownloadTaxableValue = NewText()),
                Row(txtSumm6SavedIgst = NewText(), txtSumm6SavedCgst = NewText(), txtSumm6SavedSgst = NewText(), txtSumm6SavedCess = NewText()),
                Row(txtSumm6DownloadIgst = NewText(), txtSumm6DownloadCgst = NewText(), txtSumm6DownloadSgst = NewText(), txtSumm6DownloadCess = NewText()),
                Row(txtSumm7SavedIgst = NewText(), txtSumm7SavedCgst = NewText(), txtSumm7SavedSgst = NewText(), txtSumm7SavedCess = NewText()),
                Row(txtSumm7DownloadIgst = NewText(), txtSumm7DownloadCgst = NewText(), txtSumm7DownloadSgst = NewText(), txtSumm7DownloadCess = NewText()),
                Row(txtSumm8SavedIgst = NewText(), txtSumm8SavedCgst = NewText(), txtSumm8SavedSgst = NewText(), txtSumm8SavedCess = NewText()),
                Row(txtSumm8DownloadIgst = NewText(), txtSumm8DownloadCgst = NewText(), txtSumm8DownloadSgst = NewText(), txtSumm8DownloadCess = NewText()),
                Row(txtSumm9SavedTaxPayable = NewText(), txtSumm9SavedTaxPaidByCash = NewText(), txtSumm9SavedTaxPaidByITC = NewText()),
                Row(txtSumm9DownloadTaxPayable = NewText(), txtSumm9DownloadTaxPaidByCash = NewText(), txtSumm9DownloadTaxPaidByITC = NewText()),
                Row(txtSumm10SavedTaxableValue = NewText(), txtSumm10SavedIgst = NewText(), txtSumm10SavedCgst = NewText(),
                    txtSumm10SavedSgst = NewText(), txtSumm10SavedCess = NewText()),
                Row(txtSumm10DownloadTaxableValue = NewText(), txtSumm10DownloadIgst = NewText(), txtSumm10DownloadCgst = NewText(),
                    txtSumm10DownloadSgst = NewText(), txtSumm10DownloadCess = NewText()),
                Row(txtSumm14SavedTaxableValue = NewText(), txtSumm14SavedTaxPaid = NewText()),
                Row(txtSumm14DownloadTaxableValue = NewText(), txtSumm14DownloadTaxPaid = NewText()),
                Row(txtSumm15SavedRfdClaimed = NewText(), txtSumm15SavedRfdSactioned = NewText(), txtSumm15SavedRfdRejected = NewText(),
                    txtSumm15SavedRfdPending = NewText(), txtSumm15SavedDmdOfTax = NewText(), txtSumm15SavedDmdPaid = NewText(),
                    txtSumm15SavedDmdPending = NewText()),
                Row(txtSumm15DownloadRfdClaimed = NewText(), txtSumm15DownloadRfdSactioned = NewText(), txtSumm15DownloadRfdRejected = NewText(),
                    txtSumm15DownloadRfdPending = NewText(), txtSumm15DownloadDmdOfTax = NewText(), txtSumm15DownloadDmdPaid = NewText(),
                    txtSumm15DownloadDmdPending = NewText()),
                Row(txtSumm16SavedTaxableValue = NewText(), txtSumm16SavedIgst = NewText(), txtSumm16SavedCgst = NewText(),
                    txtSumm16SavedSgst = NewText(), txtSumm16SavedCess = NewText()),
                Row(txtSumm16DownloadTaxableValue = NewText(), txtSumm16DownloadIgst = NewText(), txtSumm16DownloadCgst = NewText(),
                    txtSumm16DownloadSgst = NewText(), txtSumm16DownloadCess = NewText()),
                Row(txtSumm17SavedNoOfRecords = NewText(), txtSumm17SavedTaxableValue = NewText(), txtSumm17SavedIgst = NewText(),
                    txtSumm17SavedCgst = NewText(), txtSumm17SavedSgst = NewText(), txtSumm17SavedCess = NewText()),
                Row(txtSumm17DownloadNoOfRecords = NewText(), txtSumm17DownloadTaxableValue = NewText(), txtSumm17DownloadIgst = NewText(),
                    txtSumm17DownloadCgst = NewText(), txtSumm17DownloadSgst = NewText(), txtSumm17DownloadCess = NewText()),
                Row(txtSumm18SavedNoOfRecords = NewText(), txtSumm18SavedTaxableValue = NewText(), txtSumm18SavedIgst = NewText(),
                    txtSumm18SavedCgst = NewText(), txtSumm18SavedSgst = NewText(), txtSumm18SavedCess = NewText()),
                Row(txtSumm18DownloadNoOfRecords = NewText(), txtSumm18DownloadTaxableValue = NewText(), txtSumm18DownloadIgst = NewText(),
                    txtSumm18DownloadCgst = NewText(), txtSumm18DownloadSgst = NewText(), txtSumm18DownloadCess = NewText()));
        }

        /// <summary>
        /// Return Status tab: a button above a schedule grid bound to DataSourceReturnStatus, a
        /// property at the top level of the DataContext rather than under DataSource.
        /// </summary>
        private UIElement BuildReturnStatus()
        {
            return Rows(
                btnCheckReturnStatus = NewButtonAdv("Check Return Status", btnCheckReturnStatus_Click),
                sfReturnStatus = NewScheduleGrid("DataSourceReturnStatus"));
        }

        /// <summary>
        /// Basic Details tab, whose controls are stacked one per line.
        /// </summary>
        private UIElement BuildBasicDetails()
        {
            // The three text boxes keep WPF's default TextBox update, so an edit reaches GSTIN,
            // LegalName or TradeName only when the box loses focus. cboNil lists
            // SharedLists.YesNoList and writes the chosen Code to DataSource.IsNil.
            return Rows(
                txtGSTIN = NewText(new Binding("GSTIN")),
                txtLegalName = NewText(new Binding("LegalName")),
                txtTradeName = NewText(new Binding("TradeName")),
                cboNil = NewCodeCombo(SharedLists.YesNoList, "DataSource.IsNil"));
        }

        /// <summary>
        /// Builds the Table 4 form, stores it in Tab4 and returns it, with the action flag combo at
        /// the top.
        /// </summary>
        private UIElement BuildTable4()
        {
            // The TextChanged handler for Table 4 is attached only to the boxes the user types
            // into. The subtotal and total boxes are created without it, so when the handler
            // writes those totals it does not set itself off again.
            const string t = "DataSource.Table4_DetailsOfAdvInOutDuringFyTaxPayable[0].";
            // The same delegate instance is passed to every input box, so one
            // CalculateTotalForTable4 runs whichever box changes.
            TextChangedEventHandler total = CalculateTotalForTable4;
            Tab4 = NewTablePanel(BrdTable4 = new Border(), Rows(
                cboTable4ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(txtB2cTaxableValue = NewAmount(t + "B2cTaxableValue", total), txtB2cCgst = NewAmount(t + "B2cCgst", total),
                    txtB2cSgst = NewAmount(t + "B2cSgst", total), txtB2cIgst = NewAmount(t + "B2cIgst", total),
                    txtB2cCess = NewAmount(t + "B2cCess", total)),
                Row(txtB2bTaxableValue = NewAmount(t + "B2bTaxableValue", total), txtB2bCgst = NewAmount(t + "B2bCgst", total),
                    txtB2bSgst = NewAmount(t + "B2bSgst", total), txtB2bIgst = NewAmount(t + "B2bIgst", total),
                    txtB2bCess = NewAmount(t + "B2bCess", total)),
                Row(txtExportTaxableValue = NewAmount(t + "ExportTaxableValue", total), txtExportIgst = NewAmount(t + "ExportIgst", total),
                    txtExportCess = NewAmount(t + "ExportCess", total)),
                Row(txtSezTaxableValue = NewAmount(t + "SezTaxableValue", total), txtSezIgst = NewAmount(t + "SezIgst", total),
                    txtSezCess = NewAmount(t + "SezCess", total)),
                Row(txtDeemedExportTaxableValue = NewAmount(t + "DeemedExportTaxableValue", total),
                    txtDeemedExportCgst = NewAmount(t + "DeemedExportCgst", total), txtDeemedExportSgst = NewAmount(t + "DeemedExportSgst", total),
                    txtDeemedExportIgst = NewAmount(t + "DeemedExportIgst", total), txtDeemedExportCess = NewAmount(t + "DeemedExportCess", total)),
                Row(txtAdvTaxTaxableValue = NewAmount(t + "AdvTaxTaxableValue", total), txtAdvTaxCgst = NewAmount(t + "AdvTaxCgst", total),
                    txtAdvTaxSgst = NewAmount(t + "AdvTaxSgst", total), txtAdvTaxIgst = NewAmount(t + "AdvTaxIgst", total),
                    txtAdvTaxCess = NewAmount(t + "AdvTaxCess", total)),
                Row(txtReverseChargTaxableValue = NewAmount(t + "ReverseChargTaxableValue", total),
                    txtReverseChargCgst = NewAmount(t + "ReverseChargCgst", total), txtReverseChargSgst = NewAmount(t + "ReverseChargSgst", total),
                    txtReverseChargIgst = NewAmount(t + "ReverseChargIgst", total), txtReverseChargCess = NewAmount(t + "ReverseChargCess", total)),
                Row(txtTable4G1 = NewText(), txtTable4EcomTaxableValue = NewAmount(t + "EcomTaxableValue", total),
                    txtTable4EcomCgst = NewAmount(t + "EcomCgst", total), txtTable4EcomSgst = NewAmount(t + "EcomSgst", total),
                    txtTable4EcomIgst = NewAmount(t + "EcomIgst", total), txtTable4EcomCess = NewAmount(t + "EcomCess", total)),
                Row(table4PointH = NewText(), txtSubTotalAtoGTaxableValue = NewAmount(t + "SubTotalAtoGTaxableValue"),
                    txtSubTotalAtoGCgst = NewAmount(t + "SubTotalAtoGCgst"), txtSubTotalAtoGSgst = NewAmount(t + "SubTotalAtoGSgst"),
                    txtSubTotalAtoGIgst = NewAmount(t + "SubTotalAtoGIgst"), txtSubTotalAtoGCess = NewAmount(t + "SubTotalAtoGCess")),
                Row(txtCreditNoteTaxableValue = NewAmount(t + "CreditNoteTaxableValue", total),
                    txtCreditNoteCgst = NewAmount(t + "CreditNoteCgst", total), txtCreditNoteSgst = NewAmount(t + "CreditNoteSgst", total),
                    txtCreditNoteIgst = NewAmount(t + "CreditNoteIgst", total), txtCreditNoteCess = NewAmount(t + "CreditNoteCess", total)),
                Row(txtDebitNoteTaxableValue = NewAmount(t + "DebitNoteTaxableValue", total), txtDebitNoteCgst = NewAmount(t + "DebitNoteCgst", total),
                    txtDebitNoteSgst = NewAmount(t + "DebitNoteSgst", total), txtDebitNoteIgst = NewAmount(t + "DebitNoteIgst", total),
                    txtDebitNoteCess = NewAmount(t + "DebitNoteCess", total)),
                Row(txtPositiveAmendmentTaxableValue = NewAmount(t + "PositiveAmendmentTaxableValue", total),
                    txtPositiveAmendmentCgst = NewAmount(t + "PositiveAmendmentCgst", total),
                    txtPositiveAmendmentSgst = NewAmount(t + "PositiveAmendmentSgst", total),
                    txtPositiveAmendmentIgst = NewAmount(t + "PositiveAmendmentIgst", total),
                    txtPositiveAmendmentCess = NewAmount(t + "PositiveAmendmentCess", total)),
                Row(txtNegativeAmendmentTaxableValue = NewAmount(t + "NegativeAmendmentTaxableValue", total),
                    txtNegativeAmendmentCgst = NewAmount(t + "NegativeAmendmentCgst", total),
                    txtNegativeAmendmentSgst = NewAmount(t + "NegativeAmendmentSgst", total),
                    txtNegativeAmendmentIgst = NewAmount(t + "NegativeAmendmentIgst", total),
                    txtNegativeAmendmentCess = NewAmount(t + "NegativeAmendmentCess", total)),
                Row(txtSubTotalItoLTaxableValue = NewAmount(t + "SubTotalItoLTaxableValue"), txtSubTotalItoLCgst = NewAmount(t + "SubTotalItoLCgst"),
                    txtSubTotalItoLSgst = NewAmount(t + "SubTotalItoLSgst"), txtSubTotalItoLIgst = NewAmount(t + "SubTotalItoLIgst"),
                    txtSubTotalItoLCess = NewAmount(t + "SubTotalItoLCess")),
                Row(txtTotalSuppliesAndAdvanceTaxableValue = NewAmount(t + "TotalSuppliesAndAdvanceTaxableValue"),
                    txtTotalSuppliesAndAdvanceCgst = NewAmount(t + "TotalSuppliesAndAdvanceCgst"),
                    txtTotalSuppliesAndAdvanceSgst = NewAmount(t + "TotalSuppliesAndAdvanceSgst"),
                    txtTotalSuppliesAndAdvanceIgst = NewAmount(t + "TotalSuppliesAndAdvanceIgst"),
                    txtTotalSuppliesAndAdvanceCess = NewAmount(t + "TotalSuppliesAndAdvanceCess"))));
            // Returns the panel just stored in Tab4, so the tab content and the field are the same
            // object.
            return Tab4;
        }

        /// <summary>
        /// Builds Table 5 into Tab5, one amount per row up to the closing turnover row.
        /// </summary>
        private UIElement BuildTable5()
        {
            // The same rule applies here: only the input rows raise CalculateTotalForTable5.
            // Subtotal A to F, subtotal H to K, turnover on which tax was not paid, and the total
            // turnover row are all outputs.
            const string t = "DataSource.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable[0].";
            // As in Table 4, one handler instance is shared by every input box.
            TextChangedEventHandler total = CalculateTotalForTable5;
            // txtTable5C1 opens the e-commerce row and txtTable5NText opens the total turnover
            // row; neither is bound. Credit notes, debit notes and the two amendment rows lie
            // between the two subtotals.
            Tab5 = NewTablePanel(BrdTable5 = new Border(), Rows(
                cboTable5ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(txtZeroRatedSupplyTaxableValue = NewAmount(t + "ZeroRatedSupplyTaxableValue", total)),
                Row(txtTable5SezTaxableValue = NewAmount(t + "SezTaxableValue", total)),
                Row(txtTable5ReverseChargeTaxableValue = NewAmount(t + "ReverseChargeTaxableValue", total)),
                Row(txtTable5C1 = NewText(), txtTable5EcomTaxableValue = NewAmount(t + "EcomTaxableValue", total)),
                Row(txtTable5ExemptedTaxableValue = NewAmount(t + "ExemptedTaxableValue", total)),
                Row(txtTable5NilRatedTaxableValue = NewAmount(t + "NilRatedTaxableValue", total)),
                Row(txtTable5NonGstSupplyTaxableValue = NewAmount(t + "NonGstSupplyTaxableValue", total)),
                Row(txtTable5SubTotalAtoFTaxableValue = NewAmount(t + "SubTotalAtoFTaxableValue")),
                Row(txtTable5CreditNoteTaxableValue = NewAmount(t + "CreditNoteTaxableValue", total)),
                Row(txtTable5DebitNoteTaxableValue = NewAmount(t + "DebitNoteTaxableValue", total)),
                Row(txtTable5PositiveAmendmentTaxableValue = NewAmount(t + "PositiveAmendmentTaxableValue", total)),
                Row(txtTable5NegativeAmendmentTaxableValue = NewAmount(t + "NegativeAmendmentTaxableValue", total)),
                Row(txtTable5SubTotalHtoKTaxableValue = NewAmount(t + "SubTotalHtoKTaxableValue")),
                Row(txtTable5TurnoverTaxNotPaidTaxableValue = NewAmount(t + "TurnoverTaxNotPaidTaxableValue")),
                Row(txtTable5NText = NewText(), txtTable5TotalTurnoverTaxableValue = NewAmount(t + "TotalTurnoverTaxableValue"),
                    txtTable5TotalTurnoverCgst = NewAmount(t + "TotalTurnoverCgst"), txtTable5TotalTurnoverSgst = NewAmount(t + "TotalTurnoverSgst"),
                    txtTable5TotalTurnoverIgst = NewAmount(t + "TotalTurnoverIgst"),
                    txtTable5TotalTurnoverCess = NewAmount(t + "TotalTurnoverCess"))));
            return Tab5;
        }

        /// <summary>
        /// Builds Table 6 into Tab6. Where a row has all four heads, they appear in the order CGST,
        /// SGST, IGST, cess.
        /// </summary>
        private UIElement BuildTable6()
        {
            // In Table 6, the first row (ITC taken through 3B) and the net ITC row for the year
            // have no handler. Editing either one does not trigger a recalculation of the table.
            const string t = "DataSource.Table6_DetailsOfItcAvailedDuringFY[0].";
            TextChangedEventHandler total = CalculateTotalForTable6;
            // txtTable6A1 and txtTable6A2, each with its description box, open the prior-year ITC
            // row and the net ITC row. The J caption boxes open the difference row. The supply,
            // import, ISD, ITC claimed, Tran and other ITC rows are the ones that carry the
            // handler.
            Tab6 = NewTablePanel(BrdTable6 = new Border(), Rows(
                cboTable6ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(txtTabe6Itc3BCgst = NewAmount(t + "Itc3BCgst"), txtTable6Itc3BSgst = NewAmount(t + "Itc3BSgst"),
                    txtTable6Itc3BIgst = NewAmount(t + "Itc3BIgst"), txtTable6Itc3BCess = NewAmount(t + "Itc3BCess")),
                Row(txtTable6A1 = NewText(), txtTable6A1Desc = NewText(), txtTable6ItcPFYOtherCgst = NewAmount(t + "ItcPFYOtherCgst", total),
                    txtTable6ItcPFYOtherSgst = NewAmount(t + "ItcPFYOtherSgst", total),
                    txtTable6ItcPFYOtherIgst = NewAmount(t + "ItcPFYOtherIgst", total),
                    txtTable6ItcPFYOtherCess = NewAmount(t + "ItcPFYOtherCess", total)),
                Row(txtTable6A2 = NewText(), txtTable6A2Desc = NewText(), txtTable6NetItcFYCgst = NewAmount(t + "NetItcFYCgst"),
                    txtTable6NetItcFYSgst = NewAmount(t + "NetItcFYSgst"), txtTable6NetItcFYIgst = NewAmount(t + "NetItcFYIgst"),
                    txtTable6NetItcFYCess = NewAmount(t + "NetItcFYCess")),
                Row(txtTable6SuppNonRchrgInputsCgst = NewAmount(t + "SuppNonRchrgInputsCgst", total),
                    txtTable6SuppNonRchrgInputsSgst = NewAmount(t + "SuppNonRchrgInputsSgst", total),
                    txtTable6SuppNonRchrgInputsIgst = NewAmount(t + "SuppNonRchrgInputsIgst", total),
                    txtTable6SuppNonRchrgInputsCess = NewAmount(t + "SuppNonRchrgInputsCess", total)),
                Row(txtTable6SuppNonRchrgCapitalGoodsCgst = NewAmount(t + "SuppNonRchrgCapitalGoodsCgst", total),
                    txtTable6SuppNonRchrgCapitalGoodsSgst = NewAmount(t + "SuppNonRchrgCapitalGoodsSgst", total),
                    txtTable6SuppNonRchrgCapitalGoodsIgst = NewAmount(t + "SuppNonRchrgCapitalGoodsIgst", total),
                    txtTable6SuppNonRchrgCapitalGoodsCess = NewAmount(t + "SuppNonRchrgCapitalGoodsCess", total)),
                Row(txtTable6SuppNonRchrgInputServicesCgst = NewAmount(t + "SuppNonRchrgInputServicesCgst", total),
                    txtTable6SuppNonRchrgInputServicesSgst = NewAmount(t + "SuppNonRchrgInputServicesSgst", total),
                    txtTable6SuppNonRchrgInputServicesIgst = NewAmount(t + "SuppNonRchrgInputServicesIgst", total),
                    txtTable6SuppNonRchrgInputServicesCess = NewAmount(t + "SuppNonRchrgInputServicesCess", total)),
                Row(txtTable6SuppRchrgUnregInputsCgst = NewAmount(t + "SuppRchrgUnregInputsCgst", total),
                    txtTable6SuppRchrgUnregInputsSgst = NewAmount(t + "SuppRchrgUnregInputsSgst", total),
                    txtTable6SuppRchrgUnregInputsIgst = NewAmount(t + "SuppRchrgUnregInputsIgst", total),
                    txtTable6SuppRchrgUnregInputsCess = NewAmount(t + "SuppRchrgUnregInputsCess", total)),
                Row(txtSuppRchrgUnregCapitalGoodsCgst = NewAmount(t + "SuppRchrgUnregCapitalGoodsCgst", total),
                    txtSuppRchrgUnregCapitalGoodsSgst = NewAmount(t + "SuppRchrgUnregCapitalGoodsSgst", total),
                    txtSuppRchrgUnregCapitalGoodsIgst = NewAmount(t + "SuppRchrgUnregCapitalGoodsIgst", total),
                    txtSuppRchrgUnregCapitalGoodsCess = NewAmount(t + "SuppRchrgUnregCapitalGoodsCess", total)),
                Row(txtTable6SuppRchrgUnregInputServicesCgst = NewAmount(t + "SuppRchrgUnregInputServicesCgst", total),
                    txtTable6SuppRchrgUnregInputServicesSgst = NewAmount(t + "SuppRchrgUnregInputServicesSgst", total),
                    txtTable6SuppRchrgUnregInputServicesIgst = NewAmount(t + "SuppRchrgUnregInputServicesIgst", total),
                    txtTable6SuppRchrgUnregInputServicesCess = NewAmount(t + "SuppRchrgUnregInputServicesCess", total)),
                Row(txtTable6SuppRchrgRegInputsCgst = NewAmount(t + "SuppRchrgRegInputsCgst", total),
                    txtTable6SuppRchrgRegInputsSgst = NewAmount(t + "SuppRchrgRegInputsSgst", total),
                    txtTable6SuppRchrgRegInputsIgst = NewAmount(t + "SuppRchrgRegInputsIgst", total),
                    txtTable6SuppRchrgRegInputsCess = NewAmount(t + "SuppRchrgRegInputsCess", total)),
                Row(txtTable6txtTable6SuppRchrgRegCapitalGoodsCgst = NewAmount(t + "SuppRchrgRegCapitalGoodsCgst", total),
                    txtTable6SuppRchrgRegCapitalGoodsSgst = NewAmount(t + "SuppRchrgRegCapitalGoodsSgst", total),
                    txtTable6SuppRchrgRegCapitalGoodsIgst = NewAmount(t + "SuppRchrgRegCapitalGoodsIgst", total),
                    txtTable6SuppRchrgRegCapitalGoodsCess = NewAmount(t + "SuppRchrgRegCapitalGoodsCess", total)),
                Row(txtTable6SuppRchrgRegInputServicesCgst = NewAmount(t + "SuppRchrgRegInputServicesCgst", total),
                    txtTable6SuppRchrgRegInputServicesSgst = NewAmount(t + "SuppRchrgRegInputServicesSgst", total),
                    txtTable6SuppRchrgRegInputServicesIgst = NewAmount(t + "SuppRchrgRegInputServicesIgst", total),
                    txtTable6SuppRchrgRegInputServicesCess = NewAmount(t + "SuppRchrgRegInputServicesCess", total)),
                Row(txtTable6ImportOfGoodsInputsIgst = NewAmount(t + "ImportOfGoodsInputsIgst", total),
                    txtTable6ImportOfGoodsInputsCess = NewAmount(t + "ImportOfGoodsInputsCess", total)),
                Row(txtTable6ImportOfGoodsCapitalGoodsIgst = NewAmount(t + "ImportOfGoodsCapitalGoodsIgst", total),
                    txtTable6ImportOfGoodsCapitalGoodsCess = NewAmount(t + "ImportOfGoodsCapitalGoodsCess", total)),
                Row(txtTable6ImportOfServicesIgst = NewAmount(t + "ImportOfServicesIgst", total),
                    txtTable6ImportOfServicesCess = NewAmount(t + "ImportOfServicesCess", total)),
                Row(txtTable6IsdCgst = NewAmount(t + "IsdCgst", total), txtTable6IsdSgst = NewAmount(t + "IsdSgst", total),
                    txtTable6IsdIgst = NewAmount(t + "IsdIgst", total), txtTable6IsdCess = NewAmount(t + "IsdCess", total)),
                Row(txtTable6ItcClaimedCgst = NewAmount(t + "ItcClaimedCgst", total), txtTable6ItcClaimedSgst = NewAmount(t + "ItcClaimedSgst", total),
                    txtTable6ItcClaimedIgst = NewAmount(t + "ItcClaimedIgst", total),
                    txtTable6ItcClaimedCess = NewAmount(t + "ItcClaimedCess", total)),
                Row(txtTable6SubTotalBtoHCgst = NewAmount(t + "SubTotalBtoHCgst"), txtTable6SubTotalBtoHSgst = NewAmount(t + "SubTotalBtoHSgst"),
                    txtTable6SubTotalBtoHIgst = NewAmount(t + "SubTotalBtoHIgst"), txtTable6SubTotalBtoHCess = NewAmount(t + "SubTotalBtoHCess")),
                Row(txtTable6J = NewText(), txtTable6JDesc = NewText(), txtTable6DifferenceCgst = NewAmount(t + "DifferenceCgst"),
                    txtTable6DifferenceSgst = NewAmount(t + "DifferenceSgst"), txtTable6DifferenceIgst = NewAmount(t + "DifferenceIgst"),
                    txtTable6DifferenceCess = NewAmount(t + "DifferenceCess")),
                Row(txtTable6Tran1Cgst = NewAmount(t + "Tran1Cgst", total), txtTable6Tran1Sgst = NewAmount(t + "Tran1Sgst", total)),
                Row(txtTable6Tran2Cgst = NewAmount(t + "Tran2Cgst", total), txtTable6Tran2Sgst = NewAmount(t + "Tran2Sgst", total)),
                Row(txtTable6MDesc = NewText(), txtTable6OtherItcCgst = NewAmount(t + "OtherItcCgst", total),
                    txtTable6OtherItcSgst = NewAmount(t + "OtherItcSgst", total), txtTable6OtherItcIgst = NewAmount(t + "OtherItcIgst", total),
                    txtTable6OtherItcCess = NewAmount(t + "OtherItcCess", total)),
                Row(txtTable6SubTotalKtoMCgst = NewAmount(t + "SubTotalKtoMCgst"), txtTable6SubTotalKtoMSgst = NewAmount(t + "SubTotalKtoMSgst"),
                    txtTable6SubTotalKtoMIgst = NewAmount(t + "SubTotalKtoMIgst"), txtTable6SubTotalKtoMCess = NewAmount(t + "SubTotalKtoMCess")),
                Row(txtTable6TotalItcAvailedCgst = NewAmount(t + "TotalItcAvailedCgst"),
                    txtTable6TotalItcAvailedSgst = NewAmount(t + "TotalItcAvailedSgst"),
                    txtTable6TotalItcAvailedIgst = NewAmount(t + "TotalItcAvailedIgst"),
                    txtTable6TotalItcAvailedCess = NewAmount(t + "TotalItcAvailedCess"))));
            return Tab6;
        }

        /// <summary>
        /// Builds Table 7 into Tab7, combining fixed rule rows with a grid of other reversals.
        /// </summary>
        private UIElement BuildTable7()
        {
            // Both the boxes and the grid use this prefix, so the grid's rows come from the
            // OtherReversal member of the same first element.
            const string t = "DataSource.Table7_DetailsOfItcReversedAndIneligibleItc[0].";
            TextChangedEventHandler total = CalculateTotalForTable7;

            // Grid rows for other reversals feed Table 7 totals through CurrentCellEndEdit, not
            // TextChanged. A new value therefore counts only once the cell leaves edit mode.
            sfTable7Other = NewEntryGrid(t + "OtherReversal");
            // AddNewRowInChildGrid runs as the grid begins a new row; the Table 17 and 18 grids
            // use the same handler.
            sfTable7Other.AddNewRowInitiating += AddNewRowInChildGrid;
            sfTable7Other.CurrentCellEndEdit += CurrentCellEndEditTable7Event;

            // sfTable7Other sits in the stack between the Tran2 reversal row and the totals, so
            // the rows typed into it appear directly above the figures they add to.
            Tab7 = NewTablePanel(BrdTable7 = new Border(), Rows(
                cboTable7ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(txtTable7Rule37Cgst = NewAmount(t + "Rule37Cgst", total), txtTable7Rule37Sgst = NewAmount(t + "Rule37Sgst", total),
                    txtTable7Rule37Igst = NewAmount(t + "Rule37Igst", total), txtTable7Rule37Cess = NewAmount(t + "Rule37Cess", total)),
                Row(txtTable7A1Desc = NewText(), txtTable7Rule37ACgst = NewAmount(t + "Rule37ACgst", total),
                    txtTable7Rule37ASgst = NewAmount(t + "Rule37ASgst", total), txtTable7Rule37AIgst = NewAmount(t + "Rule37AIgst", total),
                    txtTable7Rule37ACess = NewAmount(t + "Rule37ACess", total)),
                Row(txtTable7A2Desc = NewText(), txtTable7Rule38Cgst = NewAmount(t + "Rule38Cgst", total),
                    txtTable7Rule38Sgst = NewAmount(t + "Rule38Sgst", total), txtTable7Rule38Igst = NewAmount(t + "Rule38Igst", total),
                    txtTable7Rule38Cess = NewAmount(t + "Rule38Cess", total)),
                Row(txtTable7Rule39Cgst = NewAmount(t + "Rule39Cgst", total), txtTable7Rule39Sgst = NewAmount(t + "Rule39Sgst", total),
                    txtTable7Rule39Igst = NewAmount(t + "Rule39Igst", total), txtTable7Rule39Cess = NewAmount(t + "Rule39Cess", total)),
                Row(txtTable7Rule42Cgst = NewAmount(t + "Rule42Cgst", total), txtTable7Rule42Sgst = NewAmount(t + "Rule42Sgst", total),
                    txtTable7Rule42Igst = NewAmount(t + "Rule42Igst", total), txtTable7Rule42Cess = NewAmount(t + "Rule42Cess", total)),
                Row(txtTable7Rule43Cgst = NewAmount(t + "Rule43Cgst", total), txtTable7Rule43Sgst = NewAmount(t + "Rule43Sgst", total),
                    txtTable7Rule43Igst = NewAmount(t + "Rule43Igst", total), txtTable7Rule43Cess = NewAmount(t + "Rule43Cess", total)),
                Row(txtTable7Sec17Cgst = NewAmount(t + "Sec17Cgst", total), txtTable7Sec17Sgst = NewAmount(t + "Sec17Sgst", total),
                    txtTable7Sec17Igst = NewAmount(t + "Sec17Igst", total), txtTable7Sec17Cess = NewAmount(t + "Sec17Cess", total)),
                Row(txtTable7ReversalTran1CreditCgst = NewAmount(t + "ReversalTran1CreditCgst", total),
                    txtTable7ReversalTran1CreditSgst = NewAmount(t + "ReversalTran1CreditSgst", total)),
                Row(txtTable7ReversalTran2CreditCgst = NewAmount(t + "ReversalTran2CreditCgst", total),
                    txtTable7ReversalTran2CreditSgst = NewAmount(t + "ReversalTran2CreditSgst", total)),
                sfTable7Other,
                Row(txtTable7TotalItcReversedCgst = NewAmount(t + "TotalItcReversedCgst"),
                    txtTable7TotalItcReversedSgst = NewAmount(t + "TotalItcReversedSgst"),
                    txtTable7TotalItcReversedIgst = NewAmount(t + "TotalItcReversedIgst"),
                    txtTable7TotalItcReversedCess = NewAmount(t + "TotalItcReversedCess")),
                Row(txtTable7NetItcAvailableCgst = NewAmount(t + "NetItcAvailableCgst"),
                    txtTable7NetItcAvailableSgst = NewAmount(t + "NetItcAvailableSgst"),
                    txtTable7NetItcAvailableIgst = NewAmount(t + "NetItcAvailableIgst"),
                    txtTable7NetItcAvailableCess = NewAmount(t + "NetItcAvailableCess"))));
            return Tab7;
        }

        private UIElement BuildTable8()
        {
            // In Table 8, the differences (A-B-C and G-H), ITC on imports not availed, and total
            // ITC lapsed are outputs with no handler.
            const string t = "DataSource.Table8_OtherItcRelatedInfo[0].";
            TextChangedEventHandler total = CalculateTotalForTable8;
            // The input rows that raise CalculateTotalForTable8 are 8A, 8B, 8C, ITC not availed,
            // ITC not eligible, and the three import rows: tax paid, ITC availed, and ITC availed
            // in the next FY.
            Tab8 = NewTablePanel(BrdTable8 = new Border(), Rows(
                cboTable8ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(txtTable8AText = NewText(), txtTable8Itc2aCgst = NewAmount(t + "Itc2aCgst", total),
                    txtTable8Itc2aSgst = NewAmount(t + "Itc2aSgst", total), txtTable8Itc2aIgst = NewAmount(t + "Itc2aIgst", total),
                    txtTable8Itc2aCess = NewAmount(t + "Itc2aCess", total)),
                Row(txtTable8BDesc = NewText(), txtTable8ItcTotalCgst = NewAmount(t + "ItcTotalCgst", total),
                    txtTable8ItcTotalSgst = NewAmount(t + "ItcTotalSgst", total), txtTable8ItcTotalIgst = NewAmount(t + "ItcTotalIgst", total),
                    txtTable8ItcTotalCess = NewAmount(t + "ItcTotalCess", total)),
                Row(Label8C = NewText(), txtTable8ItcInwardSupplyCgst = NewAmount(t + "ItcInwardSupplyCgst", total),
                    txtTable8ItcInwardSupplySgst = NewAmount(t + "ItcInwardSupplySgst", total),
                    txtTable8ItcInwardSupplyIgst = NewAmount(t + "ItcInwardSupplyIgst", total),
                    txtTable8ItcInwardSupplyCess = NewAmount(t + "ItcInwardSupplyCess", total)),
                Row(txtTable8DifferenceABCCgst = NewAmount(t + "DifferenceABCCgst"), txtTable8DifferenceABCSgst = NewAmount(t + "DifferenceABCSgst"),
                    txtTable8DifferenceABCIgst = NewAmount(t + "DifferenceABCIgst"), txtTable8DifferenceABCCess = NewAmount(t + "DifferenceABCCess")),
                Row(txtTable8ItcNotAvailedCgst = NewAmount(t + "ItcNotAvailedCgst", total),
                    txtTable8ItcNotAvailedSgst = NewAmount(t + "ItcNotAvailedSgst", total),
                    txtTable8ItcNotAvailedIgst = NewAmount(t + "ItcNotAvailedIgst", total),
                    txtTable8ItcNotAvailedCess = NewAmount(t + "ItcNotAvailedCess", total)),
                Row(txtTable8ItcNotEligibleCgst = NewAmount(t + "ItcNotEligibleCgst", total),
                    txtTable8ItcNotEligibleSgst = NewAmount(t + "ItcNotEligibleSgst", total),
                    txtTable8ItcNotEligibleIgst = NewAmount(t + "ItcNotEligibleIgst", total),
                    txtTable8ItcNotEligibleCess = NewAmount(t + "ItcNotEligibleCess", total)),
                Row(txtTable8ImportOfGoodsTaxPaidCgst = NewAmount(t + "ImportOfGoodsTaxPaidCgst", total),
                    txtTable8ImportOfGoodsTaxPaidSgst = NewAmount(t + "ImportOfGoodsTaxPaidSgst", total),
                    txtTable8ImportOfGoodsTaxPaidIgst = NewAmount(t + "ImportOfGoodsTaxPaidIgst", total),
                    txtTable8ImportOfGoodsTaxPaidCess = NewAmount(t + "ImportOfGoodsTaxPaidCess", total)),
                Row(txtTable8HDesc = NewText(), txtTable8ImportOfGoodsItcAvailedCgst = NewAmount(t + "ImportOfGoodsItcAvailedCgst", total),
                    txtTable8ImportOfGoodsItcAvailedSgst = NewAmount(t + "ImportOfGoodsItcAvailedSgst", total),
                    txtTable8ImportOfGoodsItcAvailedIgst = NewAmount(t + "ImportOfGoodsItcAvailedIgst", total),
                    txtTable8ImportOfGoodsItcAvailedCess = NewAmount(t + "ImportOfGoodsItcAvailedCess", total)),
                Row(txtTable8H1Desc = NewText(),
                    txtTable8ImportOfGoodsItcAvailedNextFYCgst = NewAmount(t + "ImportOfGoodsItcAvailedNextFYCgst", total),
                    txtTable8ImportOfGoodsItcAvailedNextFYSgst = NewAmount(t + "ImportOfGoodsItcAvailedNextFYSgst", total),
                    txtTable8ImportOfGoodsItcAvailedNextFYIgst = NewAmount(t + "ImportOfGoodsItcAvailedNextFYIgst", total),
                    txtTable8ImportOfGoodsItcAvailedNextFYCess = NewAmount(t + "ImportOfGoodsItcAvailedNextFYCess", total)),
                Row(txtTable8IDesc = NewText(), txtTable8DifferenceGHCgst = NewAmount(t + "DifferenceGHCgst"),
                    txtTable8DifferenceGHSgst = NewAmount(t + "DifferenceGHSgst"), txtTable8DifferenceGHIgst = NewAmount(t + "DifferenceGHIgst"),
                    txtTable8DifferenceGHCess = NewAmount(t + "DifferenceGHCess")),
                Row(txtTable8ImportOfGoodsItcNotAvailedCgst = NewAmount(t + "ImportOfGoodsItcNotAvailedCgst"),
                    txtTable8ImportOfGoodsItcNotAvailedSgst = NewAmount(t + "ImportOfGoodsItcNotAvailedSgst"),
                    txtTable8ImportOfGoodsItcNotAvailedIgst = NewAmount(t + "ImportOfGoodsItcNotAvailedIgst"),
                    txtTable8ImportOfGoodsItcNotAvailedCess = NewAmount(t + "ImportOfGoodsItcNotAvailedCess")),
                Row(txtTable8TotalItcLapsedCgst = NewAmount(t + "TotalItcLapsedCgst"),
                    txtTable8TotalItcLapsedSgst = NewAmount(t + "TotalItcLapsedSgst"),
                    txtTable8TotalItcLapsedIgst = NewAmount(t + "TotalItcLapsedIgst"),
                    txtTable8TotalItcLapsedCess = NewAmount(t + "TotalItcLapsedCess"))));
            return Tab8;
        }

        /// <summary>
        /// Builds the Table 8A Details tab: a button row over a nested tab control holding the
        /// summary and the six document lists.
        /// </summary>
        private UIElement BuildTable8ADetails()
        {
            // This summary grid is a plain SfDataGrid, not a schedule grid. It gets no
            // RowValidated check, only QueryCoveredRange, which lets cells be merged across rows
            // or columns for the summary layout.
            sf8ASummary = new SfDataGrid();
            // No ItemsSource binding is set on this grid; LoadTable8ASummary assigns
            // Table8ASummary to it directly each time the summary is rebuilt.
            sf8ASummary.QueryCoveredRange += sf8ASummary_QueryCoveredRange;

            // This nested tab control is kept apart from MainTab, so switching among its tabs does
            // not raise MainTab_SelectionChanged.
            var detailTabs = new TabControlExt();
            // Refresh sits beside the heading. The three notes stack below them, and the grid
            // comes last in the vertical stack.
            detailTabs.Items.Add(TabTable8ASummary = NewTab("Table 8A Summary", Rows(
                Row(Table8ASummaryHeading = new TextBlock(),
                    btnRefresh8ASummary = NewButton("Refresh", btnRefresh8ASummary_Click)),
                Table8ASummaryNote1 = new TextBlock(),
                Table8ASummaryNote2 = new TextBlock(),
                Table8ASummaryNote3 = new TextBlock(),
                sf8ASummary)));
            // Each detail tab holds a schedule grid, so row validation goes through the shared
            // Schedule_RowValidated handler.
            detailTabs.Items.Add(TabTable8AB2bDetails = NewTab("B2B", sfb2b = NewScheduleGrid("DataSource.DetailsOfSection8A[0].B2B")));
            // Each detail path indexes DetailsOfSection8A at 0, so these grids stay empty until
            // that list has an element. The section names match the ones the summary counts.
            detailTabs.Items.Add(TabTable8AB2baDetails = NewTab("B2BA", sfb2ba = NewScheduleGrid("DataSource.DetailsOfSection8A[0].B2BA")));
            detailTabs.Items.Add(TabTable8ACdnDetails = NewTab("CDN", sfCdn = NewScheduleGrid("DataSource.DetailsOfSection8A[0].CDN")));
            detailTabs.Items.Add(TabTable8ACdnaDetails = NewTab("CDNA", sfCdna = NewScheduleGrid("DataSource.DetailsOfSection8A[0].CDNA")));
            detailTabs.Items.Add(TabTable8AEcomDetails = NewTab("ECOM", sfecom = NewScheduleGrid("DataSource.DetailsOfSection8A[0].ECOM")));
            detailTabs.Items.Add(TabTable8AEcomaDetails = NewTab("ECOMA", sfecoma = NewScheduleGrid("DataSource.DetailsOfSection8A[0].ECOMA")));

            // txtTokenID uses the default TextBox update, so its value reaches DataSource.TokenID
            // only when the box loses focus.
            return Rows(
                Row(btnGenerateUpdatedGSTR8AData = NewButtonAdv("Generate Updated 8A Data", btnGenerateUpdatedGSTR8AData_Click),
                    TokenIDLabel = new TextBlock { Text = "Token ID" },
                    txtTokenID = NewText(new Binding("DataSource.TokenID")),
                    btnGetTable8ADetails = NewButtonAdv("Get 8A Details", btnGetTable8ADetails_Click),
                    btnGetNameFromGSTINForAllSchedule = NewButtonAdv("Get Names From GSTIN", btnGetNameFromGSTINForAllSchedule_Click),
                    btnExport8ADetailsToExcel = NewButtonAdv("Export To Excel", btnExport8ADetailsToExcel_Click)),
                detailTabs);
        }

        /// <summary>
        /// Builds Table 9 into Tab9, one row per head.
        /// </summary>
        private UIElement BuildTable9()
        {
            // Table 9 has one row per head. The payable and paid-by columns raise the total
            // handler; the total-paid and difference boxes are outputs.
            const string t = "DataSource.Table9_DetailsOfTaxPaid[0].";
            TextChangedEventHandler total = CalculateTotalForTable9;
            // Table9TotalTaxPaidLabel and Table9DiffTaxPaidLabel share a row above the heads. In
            // each head row the handler boxes come first and total paid and difference come last,
            // matching the column order of those two captions.
            Tab9 = NewTablePanel(BrdTable9 = new Border(), Rows(
                cboTable9ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(Table9TotalTaxPaidLabel = NewText(), Table9DiffTaxPaidLabel = NewText()),
                Row(txtTable9IgstTaxPayable = NewAmount(t + "IgstTaxPayable", total),
                    txtTable9IgstTaxPaidByCash = NewAmount(t + "IgstTaxPaidByCash", total),
                    txtTable9IgstTaxPaidByItcCgst = NewAmount(t + "IgstTaxPaidByItcCgst", total),
                    txtTable9IgstTaxPaidByItcSgst = NewAmount(t + "IgstTaxPaidByItcSgst", total),
                    txtTable9IgstTaxPaidByItcIgst = NewAmount(t + "IgstTaxPaidByItcIgst", total),
                    txtTable9IgstTotalTaxPaid = NewAmount(t + "IgstTotalTaxPaid"), txtTable9IgstDifference = NewAmount(t + "IgstDifference")),
                Row(txtTable9CgstTaxPayable = NewAmount(t + "CgstTaxPayable", total),
                    txtTable9CgstTaxPaidByCash = NewAmount(t + "CgstTaxPaidByCash", total),
                    txtTable9CgstTaxPaidByItcCgst = NewAmount(t + "CgstTaxPaidByItcCgst", total),
                    txtTable9CgstTaxPaidByItcIgst = NewAmount(t + "CgstTaxPaidByItcIgst", total),
                    txtTable9CgstTotalTaxPaid = NewAmount(t + "CgstTotalTaxPaid"), txtTable9CgstDifference = NewAmount(t + "CgstDifference")),
                Row(txtTable9SgstTaxPayable = NewAmount(t + "SgstTaxPayable", total),
                    txtTable9SgstTaxPaidByCash = NewAmount(t + "SgstTaxPaidByCash", total),
                    txtTable9SgstTaxPaidByItcSgst = NewAmount(t + "SgstTaxPaidByItcSgst", total),
                    txtTable9SgstTaxPaidByItcIgst = NewAmount(t + "SgstTaxPaidByItcIgst", total),
                    txtTable9SgstTotalTaxPaid = NewAmount(t + "SgstTotalTaxPaid"), txtTable9SgstDifference = NewAmount(t + "SgstDifference")),
                Row(txtTable9CessTaxPayable = NewAmount(t + "CessTaxPayable", total),
                    txtTable9CessTaxPaidByCash = NewAmount(t + "CessTaxPaidByCash", total),
                    txtTable9CessTaxPaidByItcCess = NewAmount(t + "CessTaxPaidByItcCess", total),
                    txtTable9CessTotalTaxPaid = NewAmount(t + "CessTotalTaxPaid"), txtTable9CessDifference = NewAmount(t + "CessDifference")),
                Row(txtTable9InterestPayable = NewAmount(t + "InterestPayable", total),
                    txtTable9InterestPaidByCash = NewAmount(t + "InterestPaidByCash", total),
                    txtTable9InterestTotalTaxPaid = NewAmount(t + "InterestTotalTaxPaid"),
                    txtTable9InterestDifference = NewAmount(t + "InterestDifference")),
                Row(txtTable9LateFeesPayable = NewAmount(t + "LateFeesPayable", total),
                    txtTable9LateFeesPaidByCash = NewAmount(t + "LateFeesPaidByCash", total),
                    txtTable9LateFeesTotalTaxPaid = NewAmount(t + "LateFeesTotalTaxPaid"),
                    txtTable9LateFeesDifference = NewAmount(t + "LateFeesDifference")),
                Row(txtTable9PenaltyPayable = NewAmount(t + "PenaltyPayable", total),
                    txtTable9PenaltyPaidByCash = NewAmount(t + "PenaltyPaidByCash", total),
                    txtTable9PenaltyTotalTaxPaid = NewAmount(t + "PenaltyTotalTaxPaid"),
                    txtTable9PenaltyDifference = NewAmount(t + "PenaltyDifference")),
                Row(txtTable9OtherPayable = NewAmount(t + "OtherPayable", total), txtTable9OtherPaidByCash = NewAmount(t + "OtherPaidByCash", total),
                    txtTable9OtherTotalTaxPaid = NewAmount(t + "OtherTotalTaxPaid"), txtTable9OtherDifference = NewAmount(t + "OtherDifference"))));
            return Tab9;
        }

        /// <summary>
        /// Builds Tables 10 to 13 into Tab10, which uses a single border and panel for all four.
        /// </summary>
        private UIElement BuildTable10()
        {
            // This one tab covers Tables 10 to 13. Only the Table 10 and 11 rows raise the total
            // handler, so the Table 12 and 13 rows and the turnover row are never changed by
            // recalculation triggers.
            const string t = "DataSource.Table10_PrevYearTranDeclaredInCurrentFY[0].";
            TextChangedEventHandler total = CalculateTotalForTable10;
            // LabelPointV stands alone at the top. Point10Desc to Point13Desc open each table's
            // row, and the turnover row that follows has no caption box.
            Tab10 = NewTablePanel(BrdTable10 = new Border(), Rows(
                cboTable10ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                LabelPointV = NewText(),
                Row(Point10Desc = NewText(), txtTable10DebitNoteAmendmentTaxableValue = NewAmount(t + "DebitNoteAmendmentTaxableValue", total),
                    txtTable10DebitNoteAmendmentCgst = NewAmount(t + "DebitNoteAmendmentCgst", total),
                    txtTable10DebitNoteAmendmentSgst = NewAmount(t + "DebitNoteAmendmentSgst", total),
                    txtTable10DebitNoteAmendmentIgst = NewAmount(t + "DebitNoteAmendmentIgst", total),
                    txtTable10DebitNoteAmendmentCess = NewAmount(t + "DebitNoteAmendmentCess", total)),
                Row(Point11Desc = NewText(), txtTable11CreditNoteAmendmentTaxableValue = NewAmount(t + "CreditNoteAmendmentTaxableValue", total),
                    txtTable11CreditNoteAmendmentCgst = NewAmount(t + "CreditNoteAmendmentCgst", total),
                    txtTable11CreditNoteAmendmentSgst = NewAmount(t + "CreditNoteAmendmentSgst", total),
                    txtTable11CreditNoteAmendmentIgst = NewAmount(t + "CreditNoteAmendmentIgst", total),
                    txtTable11CreditNoteAmendmentCess = NewAmount(t + "CreditNoteAmendmentCess", total)),
                Row(Point12Desc = NewText(), txtTable12ItcReversalCgst = NewAmount(t + "ItcReversalCgst"),
                    txtTable12ItcReversalSgst = NewAmount(t + "ItcReversalSgst"), txtTable12ItcReversalIgst = NewAmount(t + "ItcReversalIgst"),
                    txtTable12ItcReversalCess = NewAmount(t + "ItcReversalCess")),
                Row(Point13Desc = NewText(), txtTable13ItcAvailedCgst = NewAmount(t + "ItcAvailedCgst"),
                    txtTable13ItcAvailedSgst = NewAmount(t + "ItcAvailedSgst"), txtTable13ItcAvailedIgst = NewAmount(t + "ItcAvailedIgst"),
                    txtTable13ItcAvailedCess = NewAmount(t + "ItcAvailedCess")),
                Row(txtTable13TotalTurnoverTaxableValue = NewAmount(t + "TotalTurnoverTaxableValue"),
                    txtTable13TotalTurnoverCgst = NewAmount(t + "TotalTurnoverCgst"), txtTable13TotalTurnoverSgst = NewAmount(t + "TotalTurnoverSgst"),
                    txtTable13TotalTurnoverIgst = NewAmount(t + "TotalTurnoverIgst"), txtTable13TurnoverCess = NewAmount(t + "TotalTurnoverCess"))));
            return Tab10;
        }

        /// <summary>
        /// Builds Table 14 into Tab14.
        /// </summary>
        private UIElement BuildTable14()
        {
            // In Table 14, payable and paid raise the handler and the difference for each head is
            // an output.
            const string t = "DataSource.Table14_DifferentialTaxPaid[0].";
            TextChangedEventHandler total = CalculateTotalForTable14;
            // txtTable14Difference stands alone above the heads. Unlike the per-head difference
            // boxes, it is an unbound TextBox and does not bind to DataSource.
            Tab14 = NewTablePanel(BrdTable14 = new Border(), Rows(
                cboTable14ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                txtTable14Difference = NewText(),
                Row(txtTable14IgstTaxPayable = NewAmount(t + "IgstTaxPayable", total), txtTable14IgstTaxPaid = NewAmount(t + "IgstTaxPaid", total),
                    txtTable14IgstDifference = NewAmount(t + "IgstDifference")),
                Row(txtTable14CgstTaxPayable = NewAmount(t + "CgstTaxPayable", total), txtTable14CgstTaxPaid = NewAmount(t + "CgstTaxPaid", total),
                    txtTable14CgstDifference = NewAmount(t + "CgstDifference")),
                Row(txtTable14SgstTaxPayable = NewAmount(t + "SgstTaxPayable", total), txtTable14SgstTaxPaid = NewAmount(t + "SgstTaxPaid", total),
                    txtTable14SgstDifference = NewAmount(t + "SgstDifference")),
                Row(txtTable14CessTaxPayable = NewAmount(t + "CessTaxPayable", total), txtTable14CessTaxPaid = NewAmount(t + "CessTaxPaid", total),
                    txtTable14CessDifference = NewAmount(t + "CessDifference")),
                Row(txtTable14InterestPayable = NewAmount(t + "InterestPayable", total), txtTable14InterestPaid = NewAmount(t + "InterestPaid", total),
                    txtTable14InterestDifference = NewAmount(t + "InterestDifference"))));
            return Tab14;
        }

        /// <summary>
        /// Builds Table 15 into Tab15: four refund rows, then three demand rows.
        /// </summary>
        private UIElement BuildTable15()
        {
            // No total handler is set on any Table 15 box, so nothing recalculates automatically
            // while these are edited.
            const string t = "DataSource.Table15_OtherInfoDemandsAndRefunds[0].";
            // NewAmount still binds each box with a PropertyChanged update, so DataSource changes
            // as each key is typed even though no handler is attached.
            Tab15 = NewTablePanel(BrdTable15 = new Border(), Rows(
                cboTable15ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(txtTable15RefundClaimedCgst = NewAmount(t + "RefundClaimedCgst"), txtTable15RefundClaimedSgst = NewAmount(t + "RefundClaimedSgst"),
                    txtTable15RefundClaimedIgst = NewAmount(t + "RefundClaimedIgst"),
                    txtTable15RefundClaimedCess = NewAmount(t + "RefundClaimedCess")),
                Row(txtTable15RefundSanctionedCgst = NewAmount(t + "RefundSanctionedCgst"),
                    txtTable15RefundSanctionedSgst = NewAmount(t + "RefundSanctionedSgst"),
                    txtTable15RefundSanctionedIgst = NewAmount(t + "RefundSanctionedIgst"),
                    txtTable15RefundSanctionedCess = NewAmount(t + "RefundSanctionedCess")),
                Row(txtTable15RefundRejectedCgst = NewAmount(t + "RefundRejectedCgst"),
                    txtTable15RefundRejectedSgst = NewAmount(t + "RefundRejectedSgst"),
                    txtTable15RefundRejectedIgst = NewAmount(t + "RefundRejectedIgst"),
                    txtTable15RefundRejectedCess = NewAmount(t + "RefundRejectedCess")),
                Row(txtTable15RefundPendingCgst = NewAmount(t + "RefundPendingCgst"), txtTable15RefundPendingSgst = NewAmount(t + "RefundPendingSgst"),
                    txtTable15RefundPendingIgst = NewAmount(t + "RefundPendingIgst"),
                    txtTable15RefundPendingCess = NewAmount(t + "RefundPendingCess")),
                Row(txtTable15TaxDemandCgst = NewAmount(t + "TaxDemandCgst"), txtTable15TaxDemandSgst = NewAmount(t + "TaxDemandSgst"),
                    txtTable15TaxDemandIgst = NewAmount(t + "TaxDemandIgst"), txtTable15TaxDemandCess = NewAmount(t + "TaxDemandCess"),
                    txtTable15TaxDemandInterest = NewAmount(t + "TaxDemandInterest"), txtTable15TaxDemandPenalty = NewAmount(t + "TaxDemandPenalty"),
                    txtTable15TaxDemandLateFee = NewAmount(t + "TaxDemandLateFee")),
                Row(txtTable15TaxDemandPaidCgst = NewAmount(t + "TaxDemandPaidCgst"), txtTable15TaxDemandPaidSgst = NewAmount(t + "TaxDemandPaidSgst"),
                    txtTable15TaxDemandPaidIgst = NewAmount(t + "TaxDemandPaidIgst"), txtTable15TaxDemandPaidCess = NewAmount(t + "TaxDemandPaidCess"),
                    txtTable15TaxDemandPaidInterest = NewAmount(t + "TaxDemandPaidInterest"),
                    txtTable15TaxDemandPaidPenalty = NewAmount(t + "TaxDemandPaidPenalty"),
                    txtTable15TaxDemandPaidLateFee = NewAmount(t + "TaxDemandPaidLateFee")),
                Row(txtTable15TaxDemandPendingCgst = NewAmount(t + "TaxDemandPendingCgst"),
                    txtTable15TaxDemandPendingSgst = NewAmount(t + "TaxDemandPendingSgst"),
                    txtTable15TaxDemandPendingIgst = NewAmount(t + "TaxDemandPendingIgst"),
                    txtTable15TaxDemandPendingCess = NewAmount(t + "TaxDemandPendingCess"),
                    txtTable15TaxDemandPendingInterest = NewAmount(t + "TaxDemandPendingInterest"),
                    txtTable15TaxDemandPendingPenalty = NewAmount(t + "TaxDemandPendingPenalty"),
                    txtTable15TaxDemandPendingLateFee = NewAmount(t + "TaxDemandPendingLateFee"))));
            return Tab15;
        }

        /// <summary>
        /// Builds Table 16 into Tab16, covering composition supplies, deemed supplies and goods
        /// sent but not returned.
        /// </summary>
        private UIElement BuildTable16()
        {
            // Table 16 likewise has no total handler.
            const string t = "DataSource.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc[0].";
            // Like Table 15, the boxes write to DataSource on every keystroke, but nothing is
            // recalculated.
            Tab16 = NewTablePanel(BrdTable16 = new Border(), Rows(
                cboTable16ActionFlag = NewCodeCombo(GstrLists.Gstr9ActionFlag, t + "ActionFlag"),
                Row(txtTable16CompositionSupplyTaxableValue = NewAmount(t + "CompositionSupplyTaxableValue")),
                Row(txtTable16DeemedSupplyTaxableValue = NewAmount(t + "DeemedSupplyTaxableValue"),
                    txtTable16DeemedSupplyCgst = NewAmount(t + "DeemedSupplyCgst"), txtTable16DeemedSupplySgst = NewAmount(t + "DeemedSupplySgst"),
                    txtTable16DeemedSupplyIgst = NewAmount(t + "DeemedSupplyIgst"), txtTable16DeemedSupplyCess = NewAmount(t + "DeemedSupplyCess")),
                Row(txtTable16GoodsSentNotReturnedTaxableValue = NewAmount(t + "GoodsSentNotReturnedTaxableValue"),
                    txtTable16GoodsSentNotReturnedCgst = NewAmount(t + "GoodsSentNotReturnedCgst"),
                    txtTable16GoodsSentNotReturnedSgst = NewAmount(t + "GoodsSentNotReturnedSgst"),
                    txtTable16GoodsSentNotReturnedIgst = NewAmount(t + "GoodsSentNotReturnedIgst"),
                    txtTable16GoodsSentNotReturnedCess = NewAmount(t + "GoodsSentNotReturnedCess"))));
            return Tab16;
        }

        /// <summary>
        /// Builds Table 17 as a button bar above the HSN outward grid.
        /// </summary>
        private UIElement BuildTable17()
        {
            // Entry grids get paste, key-down and add-row handlers. This grid also gets row
            // validation and an end-edit handler for the HSN outward summary.
            sfb2binv = NewEntryGrid("DataSource.Table17_HsnOutSupplySummary");
            // NewEntryGrid attaches no RowValidated, so Table17_RowValidated is the only row
            // validation on this grid.
            sfb2binv.RowValidated += Table17_RowValidated;
            sfb2binv.AddNewRowInitiating += AddNewRowInChildGrid;
            sfb2binv.CurrentCellEndEdit += CurrentCellEndEditTable17HsnOutSupplySummaryEvent;

            // Tab17 is built directly rather than through NewTablePanel, which is why it has no
            // Border field.
            Tab17 = new DockPanel();
            var buttons = Row(
                btnGetR1R1AHsnSummary = NewButtonAdv("Get GSTR-1 HSN Summary", btnGetR1R1AHsnSummary_Click),
                btnDownloadR1R1AHsnSummary = NewButtonAdv("Download GSTR-1 HSN Summary", btnDownloadR1R1AHsnSummary_Click),
                btnFillFromGSTR1 = NewButtonAdv("Fill From GSTR-1", btnFillFromGSTR1_Click),
                btnDownloadTemplate17 = NewButtonAdv("Download Template", btnDownloadTemplate17_Click),
                btnImportHsnExcelTable17 = NewButtonAdv("Import Excel", btnImportHsnExcelTable17_Click),
                btnImportHsnCsvTable17 = NewButtonAdv("Import CSV", btnImportHsnCsvTable17_Click),
                btnValidateTable17 = NewButtonAdv("Validate", btnValidateTable17_Click),
                btnMergeTable17 = NewButtonAdv("Merge", btnMergeTable17_Click));
            // Only the button row is docked to the top. The grid is added last, so it fills the
            // rest of the tab.
            DockPanel.SetDock(buttons, Dock.Top);
            Tab17.Children.Add(buttons);
            Tab17.Children.Add(sfb2binv);
            return Tab17;
        }

        /// <summary>
        /// Builds Table 18 as a button bar above the HSN inward grid.
        /// </summary>
        private UIElement BuildTable18()
        {
            // This mirrors Table 17, but for the inward HSN summary and with its own validation
            // and end-edit handlers.
            sfb2biv = NewEntryGrid("DataSource.Table18_HsnInSupplySummary");
            // Table18_RowValidated is the only row validation on this grid.
            sfb2biv.RowValidated += Table18_RowValidated;
            sfb2biv.AddNewRowInitiating += AddNewRowInChildGrid;
            sfb2biv.CurrentCellEndEdit += CurrentCellEndEditTable18HsnInSupplySummaryEvent;

            // As with Table 17, no border wraps this panel.
            Tab18 = new DockPanel();
            var buttons = Row(
                btnDownloadTemplate18 = NewButtonAdv("Download Template", btnDownloadTemplate18_Click),
                btnImportHsnExcelTable18 = NewButtonAdv("Import Excel", btnImportHsnExcelTable18_Click),
                btnImportHsnCsvTable18 = NewButtonAdv("Import CSV", btnImportHsnCsvTable18_Click),
                btnValidateTable18 = NewButtonAdv("Validate", btnValidateTable18_Click),
                btnMergeTable18 = NewButtonAdv("Merge", btnMergeTable18_Click));
            // The grid must stay the last child so that it fills the panel.
            DockPanel.SetDock(buttons, Dock.Top);
            Tab18.Children.Add(buttons);
            Tab18.Children.Add(sfb2biv);
            return Tab18;
        }

        /// <summary>
        /// Builds the Payment of Tax tab: two buttons above the tax payable grid.
        /// </summary>
        private UIElement BuildPaymentOfTax()
        {
            // The tax payable grid is an entry grid with the schedule row validation added on top.
            sfTaxPayable = NewEntryGrid("DataSource.TaxPayableAndOffsetLiabilityDetails");
            sfTaxPayable.RowValidated += Schedule_RowValidated;

            // Get Balance is created inline and not stored, so Auto Set Off is the only button
            // here that a field can reach.
            return Rows(
                Row(NewButton("Get Balance", btnGetBalance_Click),
                    btnAutoSetOffWithAPI = NewButton("Auto Set Off", btnAutoSetOffWithAPI_Click)),
                sfTaxPayable);
        }

        /// <summary>
        /// Builds the Offset Summary tab, which is the grid alone, with no button row or border.
        /// </summary>
        private UIElement BuildOffsetSummary()
        {
            sfOffsetSummary = NewEntryGrid("DataSource.TaxPaidAndOffsetSummary");
            // Entry grid plus schedule validation, the same pairing used for sfTaxPayable.
            sfOffsetSummary.RowValidated += Schedule_RowValidated;
            return sfOffsetSummary;
        }

        private UIElement BuildValidation()
        {
            // Schema errors are listed as text, while errors from the software's own checks go
            // into a separate grid. The two are kept in separate panels so that each can be shown
            // or hidden on its own.
            docSchemaValidationError = new DockPanel();
            // ErrorList gets no ItemsSource and no items here.
            docSchemaValidationError.Children.Add(ErrorList = new ListBox());

            docSoftwareValidationError = new DockPanel();
            docSoftwareValidationError.Children.Add(sfError = new SfDataGrid());
            // GstrErrorDetails is read from the top level of the DataContext, not from under
            // DataSource.
            sfError.SetBinding(SfDataGrid.ItemsSourceProperty, "GstrErrorDetails");

            // Schema errors come first, then software errors. TabValidation itself is shown or
            // hidden through ValidationTabProperty in InitializeComponent.
            return Rows(docSchemaValidationError, docSoftwareValidationError);
        }

        /// <summary>
        /// Builds the Instructions tab.
        /// </summary>
        private UIElement BuildInstruction()
        {
            var panel = new DockPanel();
            btnFAQFY20242025 = NewButton("FAQ FY 2024-2025", btnFAQFY20242025_Click);
            // The FAQ button is docked to the top so that the browser, added last, fills the rest
            // of the panel.
            DockPanel.SetDock(btnFAQFY20242025, Dock.Top);
            panel.Children.Add(btnFAQFY20242025);
            // pdfWebViewer gets no Source here, so it starts blank.
            panel.Children.Add(pdfWebViewer = new WebBrowser());
            return panel;
        }

        #endregion

        #region Layout Helpers

        /// <summary>
        /// Children are added in argument order. A WPF element can have only one parent, so the
        /// same control must never be passed to two rows.
        /// </summary>
        private static StackPanel Row(params UIElement[] items)
        {
            // A horizontal StackPanel gives each child its natural width and never wraps, so a
            // long row runs past the visible edge instead of moving to a second line.
            var row = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var item in items)
                row.Children.Add(item);
            return row;
        }

        private static StackPanel Rows(params UIElement[] items)
        {
            // A vertical StackPanel gives each child as much height as it asks for, so a grid
            // placed in it is measured without a height limit.
            var column = new StackPanel { Orientation = Orientation.Vertical };
            foreach (var item in items)
                column.Children.Add(item);
            return column;
        }

        /// <summary>
        /// The border becomes the only child of the panel and fills it. Each table passes a fresh
        /// Border, because a border already placed elsewhere cannot be given a second parent.
        /// </summary>
        private static DockPanel NewTablePanel(Border border, UIElement body)
        {
            var panel = new DockPanel();
            // body must not already have a parent, because WPF throws when an element is given a
            // second one. Setting Child replaces anything the border held before.
            border.Child = body;
            panel.Children.Add(border);
            return panel;
        }

        private static TabItemExt NewTab(string header, object content)
        {
            // Content is typed as object, so it takes either a built panel or a bare grid.
            return new TabItemExt { Header = header, Content = content };
        }

        private static MenuItem NewMenuItem(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            // Click is attached to the item itself, so each handler receives the MenuItem as
            // sender, not the element the menu was opened over.
            item.Click += click;
            return item;
        }

        private static Button NewButton(string caption, RoutedEventHandler click)
        {
            var button = new Button { Content = caption };
            // The returned button already has its handler, so attaching it again at the call site
            // would make it run twice per click.
            button.Click += click;
            return button;
        }

        private static ButtonAdv NewButtonAdv(string caption, RoutedEventHandler click)
        {
            // ButtonAdv displays Label, so this is where its caption goes.
            var button = new ButtonAdv { Label = caption };
            button.Click += click;
            return button;
        }

        private static TextBox NewText(Binding text = null)
        {
            var box = new TextBox();
            // A null binding leaves the box unbound; every caption and summary box is made this
            // way.
            if (text != null)
                box.SetBinding(TextBox.TextProperty, text);
            return box;
        }

        private static ComboBox NewCodeCombo(System.Collections.IEnumerable items, string selectedCode)
        {
            // Items must expose Name and Code properties. If the bound code is not in the list,
            // the combo shows no selection.
            var combo = new ComboBox { ItemsSource = items, DisplayMemberPath = "Name", SelectedValuePath = "Code" };
            // selectedCode is a binding path, not a value to select.
            combo.SetBinding(ComboBox.SelectedValueProperty, selectedCode);
            return combo;
        }

        /// <summary>
        /// Leave changed as null for derived boxes, so that a handler writing totals into them does
        /// not set itself off again. The box shows and takes the DataSource member at path; the
        /// member is set as each key is typed, so the handler totals the new figure.
        /// </summary>
        private static CurrencyTextBox NewAmount(string path, TextChangedEventHandler changed = null)
        {
            var box = new CurrencyTextBox();
            box.SetBinding(TextBox.TextProperty, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            // Boxes created with changed set to null stay outputs: the bound value still updates
            // them, but no recalculation handler runs.
            if (changed != null)
                box.TextChanged += changed;
            return box;
        }

        private SfDataGrid NewScheduleGrid(string rows)
        {
            var grid = new SfDataGrid();
            // rows is a binding path resolved against the DataContext, for example
            // DataSource.DetailsOfSection8A[0].B2B.
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, rows);
            // Schedule grids get only this row validation, with no paste, key or add-row handlers,
            // unlike grids from NewEntryGrid.
            grid.RowValidated += Schedule_RowValidated;
            return grid;
        }

        /// <summary>
        /// Key down is added as a routed handler on the grid itself, so key presses raised inside
        /// its cells bubble up to GridKeyDownEvent. Without handledEventsToo, keys that a cell has
        /// already marked handled never reach it.
        /// </summary>
        private SfDataGrid NewEntryGrid(string rows)
        {
            var grid = new SfDataGrid();
            grid.SetBinding(SfDataGrid.ItemsSourceProperty, rows);
            // Paste into any entry grid is routed to SfGrid_GridPasteContent.
            grid.GridPasteContent += SfGrid_GridPasteContent;
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            // AddRowOnKeyDown is hooked to CurrentCellActivated, so it runs each time a cell
            // becomes current rather than on a key event.
            grid.CurrentCellActivated += AddRowOnKeyDown;
            return grid;
        }

        #endregion
    }
}
