#region Using Directives
using Syncfusion.Windows.Shared;
using System.Windows;
using System.Windows.Controls;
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

        internal Grid GSTR9LayoutRoot;
        internal ProgressControl prgBar;
        internal TabControlExt MainTab;
        internal ComboBoxAdv cboViewMode;
        internal CheckBox chkAgreeWithSummary;
        internal ListBox ErrorList;
        internal WebBrowser pdfWebViewer;

        internal Button btnSave, btnImportJson, btnPrint, btnExportToWord, btnGetEVCOTP, btnSendWhatsApp,
            btnAutoFillGSTR9, btnUpload, btnDownLoad, btnFreezeGSTR9, btnGetLiability, btnFileGSTR9,
            btnRecalculateSummary, btnPreviewSummary, btnRefresh8ASummary, btnAutoSetOffWithAPI, btnFAQFY20242025;

        internal ButtonAdv btnCheckReturnStatus, btnGenerateUpdatedGSTR8AData, btnGetTable8ADetails,
            btnGetNameFromGSTINForAllSchedule, btnExport8ADetailsToExcel, btnGetR1R1AHsnSummary,
            btnDownloadR1R1AHsnSummary, btnFillFromGSTR1, btnDownloadTemplate17, btnImportHsnExcelTable17,
            btnImportHsnCsvTable17, btnValidateTable17, btnMergeTable17, btnDownloadTemplate18,
            btnImportHsnExcelTable18, btnImportHsnCsvTable18, btnValidateTable18, btnMergeTable18;

        internal ComboBox cboYear, cboSignName, cboSignType, cboNil, cboTable4ActionFlag, cboTable5ActionFlag,
            cboTable6ActionFlag, cboTable7ActionFlag, cboTable8ActionFlag, cboTable9ActionFlag,
            cboTable10ActionFlag, cboTable14ActionFlag, cboTable15ActionFlag, cboTable16ActionFlag;

        internal TextBox txtSignID, txtEVCOTP, txtAckNo, txtGSTIN, txtLegalName, txtTradeName, txtTokenID;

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

        internal TextBox txtTable4G1, table4PointH, txtTable5C1, txtTable5NText, txtTable6A1, txtTable6A1Desc, txtTable6A2,
            txtTable6A2Desc, txtTable6J, txtTable6JDesc, txtTable6MDesc, txtTable7A1Desc, txtTable7A2Desc, txtTable8AText,
            txtTable8BDesc, Label8C, txtTable8HDesc, txtTable8H1Desc, txtTable8IDesc, Table9TotalTaxPaidLabel,
            Table9DiffTaxPaidLabel, LabelPointV, Point10Desc, Point11Desc, Point12Desc, Point13Desc, txtTable14Difference;

        internal TextBlock TokenIDLabel, Table8ASummaryHeading, Table8ASummaryNote1, Table8ASummaryNote2, Table8ASummaryNote3;

        internal SfDataGrid sfReturnStatus, sfTable7Other, sf8ASummary, sfb2b, sfb2ba, sfCdn, sfCdna, sfecom, sfecoma,
            sfb2binv, sfb2biv, sfTaxPayable, sfOffsetSummary, sfError;

        internal TabItemExt TabTable4, TabTable5, TabTable6, TabTable7, TabTable8, TabTable8ADetails, TabTable8ASummary,
            TabTable8AB2bDetails, TabTable8AB2baDetails, TabTable8ACdnDetails, TabTable8ACdnaDetails, TabTable8AEcomDetails,
            TabTable8AEcomaDetails, TabTable9, TabTable10, TabTable14, TabTable15, TabTable16, TabTable17, TabTable18,
            TabPaymentOfTax, TabOffsetSummary, TabValidation, TabInstruction;

        internal DockPanel Tab4, Tab5, Tab6, Tab7, Tab8, Tab9, Tab10, Tab14, Tab15, Tab16, Tab17, Tab18,
            docSchemaValidationError, docSoftwareValidationError;

        internal Border BrdTable4, BrdTable5, BrdTable6, BrdTable7, BrdTable8, BrdTable9, BrdTable10, BrdTable14, BrdTable15, BrdTable16;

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

        internal CurrencyTextBox txtZeroRatedSupplyTaxableValue, txtTable5SezTaxableValue, txtTable5ReverseChargeTaxableValue,
            txtTable5EcomTaxableValue, txtTable5ExemptedTaxableValue, txtTable5NilRatedTaxableValue, txtTable5NonGstSupplyTaxableValue,
            txtTable5SubTotalAtoFTaxableValue, txtTable5CreditNoteTaxableValue, txtTable5DebitNoteTaxableValue,
            txtTable5PositiveAmendmentTaxableValue, txtTable5NegativeAmendmentTaxableValue, txtTable5SubTotalHtoKTaxableValue,
            txtTable5TurnoverTaxNotPaidTaxableValue, txtTable5TotalTurnoverTaxableValue, txtTable5TotalTurnoverCgst,
            txtTable5TotalTurnoverSgst, txtTable5TotalTurnoverIgst, txtTable5TotalTurnoverCess;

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

        internal CurrencyTextBox txtTable10DebitNoteAmendmentTaxableValue, txtTable10DebitNoteAmendmentCgst, txtTable10DebitNoteAmendmentSgst,
            txtTable10DebitNoteAmendmentIgst, txtTable10DebitNoteAmendmentCess,
            txtTable11CreditNoteAmendmentTaxableValue, txtTable11CreditNoteAmendmentCgst, txtTable11CreditNoteAmendmentSgst,
            txtTable11CreditNoteAmendmentIgst, txtTable11CreditNoteAmendmentCess,
            txtTable12ItcReversalCgst, txtTable12ItcReversalSgst, txtTable12ItcReversalIgst, txtTable12ItcReversalCess,
            txtTable13ItcAvailedCgst, txtTable13ItcAvailedSgst, txtTable13ItcAvailedIgst, txtTable13ItcAvailedCess,
            txtTable13TotalTurnoverTaxableValue, txtTable13TotalTurnoverCgst, txtTable13TotalTurnoverSgst,
            txtTable13TotalTurnoverIgst, txtTable13TurnoverCess;

        internal CurrencyTextBox txtTable14IgstTaxPayable, txtTable14IgstTaxPaid, txtTable14IgstDifference,
            txtTable14CgstTaxPayable, txtTable14CgstTaxPaid, txtTable14CgstDifference,
            txtTable14SgstTaxPayable, txtTable14SgstTaxPaid, txtTable14SgstDifference,
            txtTable14CessTaxPayable, txtTable14CessTaxPaid, txtTable14CessDifference,
            txtTable14InterestPayable, txtTable14InterestPaid, txtTable14InterestDifference;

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

            cboYear = new ComboBox();
            cboYear.SelectionChanged += FYSelectionChanged;
            cboSignName = new ComboBox();
            cboSignName.SelectionChanged += PANFromName_SelectionChanged;
            cboViewMode = new ComboBoxAdv();
            cboViewMode.SelectionChanged += ViewModeSelectionChanged;

            var toolbar = Row(
                btnSave = NewButton("Save", btnSave_Click),
                NewButton("Generate JSON", btnGenerateJson_Click),
                btnImportJson = NewButton("Import JSON", btnImportJson_Click),
                btnPrint = NewButton("Print", btnPrint_Click),
                btnExportToWord = NewButton("Export To Word", btnExportToWord_Click),
                cboYear,
                cboSignName,
                txtSignID = NewText(),
                cboViewMode,
                btnGetEVCOTP = NewButton("Get EVC OTP", btnGetEVCOTP_Click),
                txtEVCOTP = NewText(),
                txtAckNo = NewText(),
                btnSendWhatsApp = NewButton("Send WhatsApp", btnSendWhatsApp_Click),
                btnAutoFillGSTR9 = NewButton("Auto Fill", btnAutoFillGSTR9_Click),
                btnUpload = NewButton("Upload", btnUpLoad_Click),
                btnDownLoad = NewButton("Download", btnDownLoad_Click),
                btnFreezeGSTR9 = NewButton("Freeze", btnFreezeGSTR9_Click),
                btnGetLiability = NewButton("Get Liability", btnDownLoad_Click),
                cboSignType = new ComboBox(),
                btnFileGSTR9 = NewButton("File Return", btnGSTR9Return_Click));

            prgBar = new ProgressControl();

            MainTab = new TabControlExt();
            MainTab.SelectionChanged += MainTab_SelectionChanged;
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

        private UIElement BuildReturnStatus()
        {
            return Rows(
                btnCheckReturnStatus = NewButtonAdv("Check Return Status", btnCheckReturnStatus_Click),
                sfReturnStatus = NewScheduleGrid());
        }

        private UIElement BuildBasicDetails()
        {
            return Rows(
                txtGSTIN = NewText(),
                txtLegalName = NewText(),
                txtTradeName = NewText(),
                cboNil = new ComboBox());
        }

        private UIElement BuildTable4()
        {
            // The TextChanged handler for Table 4 is attached only to the boxes the user types
            // into. The subtotal and total boxes are created without it, so when the handler
            // writes those totals it does not set itself off again.
            TextChangedEventHandler total = CalculateTotalForTable4;
            Tab4 = NewTablePanel(BrdTable4 = new Border(), Rows(
                cboTable4ActionFlag = new ComboBox(),
                Row(txtB2cTaxableValue = NewAmount(total), txtB2cCgst = NewAmount(total), txtB2cSgst = NewAmount(total),
                    txtB2cIgst = NewAmount(total), txtB2cCess = NewAmount(total)),
                Row(txtB2bTaxableValue = NewAmount(total), txtB2bCgst = NewAmount(total), txtB2bSgst = NewAmount(total),
                    txtB2bIgst = NewAmount(total), txtB2bCess = NewAmount(total)),
                Row(txtExportTaxableValue = NewAmount(total), txtExportIgst = NewAmount(total), txtExportCess = NewAmount(total)),
                Row(txtSezTaxableValue = NewAmount(total), txtSezIgst = NewAmount(total), txtSezCess = NewAmount(total)),
                Row(txtDeemedExportTaxableValue = NewAmount(total), txtDeemedExportCgst = NewAmount(total), txtDeemedExportSgst = NewAmount(total),
                    txtDeemedExportIgst = NewAmount(total), txtDeemedExportCess = NewAmount(total)),
                Row(txtAdvTaxTaxableValue = NewAmount(total), txtAdvTaxCgst = NewAmount(total), txtAdvTaxSgst = NewAmount(total),
                    txtAdvTaxIgst = NewAmount(total), txtAdvTaxCess = NewAmount(total)),
                Row(txtReverseChargTaxableValue = NewAmount(total), txtReverseChargCgst = NewAmount(total), txtReverseChargSgst = NewAmount(total),
                    txtReverseChargIgst = NewAmount(total), txtReverseChargCess = NewAmount(total)),
                Row(txtTable4G1 = NewText(), txtTable4EcomTaxableValue = NewAmount(total), txtTable4EcomCgst = NewAmount(total),
                    txtTable4EcomSgst = NewAmount(total), txtTable4EcomIgst = NewAmount(total), txtTable4EcomCess = NewAmount(total)),
                Row(table4PointH = NewText(), txtSubTotalAtoGTaxableValue = NewAmount(), txtSubTotalAtoGCgst = NewAmount(),
                    txtSubTotalAtoGSgst = NewAmount(), txtSubTotalAtoGIgst = NewAmount(), txtSubTotalAtoGCess = NewAmount()),
                Row(txtCreditNoteTaxableValue = NewAmount(total), txtCreditNoteCgst = NewAmount(total), txtCreditNoteSgst = NewAmount(total),
                    txtCreditNoteIgst = NewAmount(total), txtCreditNoteCess = NewAmount(total)),
                Row(txtDebitNoteTaxableValue = NewAmount(total), txtDebitNoteCgst = NewAmount(total), txtDebitNoteSgst = NewAmount(total),
                    txtDebitNoteIgst = NewAmount(total), txtDebitNoteCess = NewAmount(total)),
                Row(txtPositiveAmendmentTaxableValue = NewAmount(total), txtPositiveAmendmentCgst = NewAmount(total),
                    txtPositiveAmendmentSgst = NewAmount(total), txtPositiveAmendmentIgst = NewAmount(total), txtPositiveAmendmentCess = NewAmount(total)),
                Row(txtNegativeAmendmentTaxableValue = NewAmount(total), txtNegativeAmendmentCgst = NewAmount(total),
                    txtNegativeAmendmentSgst = NewAmount(total), txtNegativeAmendmentIgst = NewAmount(total), txtNegativeAmendmentCess = NewAmount(total)),
                Row(txtSubTotalItoLTaxableValue = NewAmount(), txtSubTotalItoLCgst = NewAmount(), txtSubTotalItoLSgst = NewAmount(),
                    txtSubTotalItoLIgst = NewAmount(), txtSubTotalItoLCess = NewAmount()),
                Row(txtTotalSuppliesAndAdvanceTaxableValue = NewAmount(), txtTotalSuppliesAndAdvanceCgst = NewAmount(),
                    txtTotalSuppliesAndAdvanceSgst = NewAmount(), txtTotalSuppliesAndAdvanceIgst = NewAmount(), txtTotalSuppliesAndAdvanceCess = NewAmount())));
            return Tab4;
        }

        private UIElement BuildTable5()
        {
            // The same rule applies here: only the input rows raise CalculateTotalForTable5.
            // Subtotal A to F, subtotal H to K, turnover on which tax was not paid, and the total
            // turnover row are all outputs.
            TextChangedEventHandler total = CalculateTotalForTable5;
            Tab5 = NewTablePanel(BrdTable5 = new Border(), Rows(
                cboTable5ActionFlag = new ComboBox(),
                Row(txtZeroRatedSupplyTaxableValue = NewAmount(total)),
                Row(txtTable5SezTaxableValue = NewAmount(total)),
                Row(txtTable5ReverseChargeTaxableValue = NewAmount(total)),
                Row(txtTable5C1 = NewText(), txtTable5EcomTaxableValue = NewAmount(total)),
                Row(txtTable5ExemptedTaxableValue = NewAmount(total)),
                Row(txtTable5NilRatedTaxableValue = NewAmount(total)),
                Row(txtTable5NonGstSupplyTaxableValue = NewAmount(total)),
                Row(txtTable5SubTotalAtoFTaxableValue = NewAmount()),
                Row(txtTable5CreditNoteTaxableValue = NewAmount(total)),
                Row(txtTable5DebitNoteTaxableValue = NewAmount(total)),
                Row(txtTable5PositiveAmendmentTaxableValue = NewAmount(total)),
                Row(txtTable5NegativeAmendmentTaxableValue = NewAmount(total)),
                Row(txtTable5SubTotalHtoKTaxableValue = NewAmount()),
                Row(txtTable5TurnoverTaxNotPaidTaxableValue = NewAmount()),
                Row(txtTable5NText = NewText(), txtTable5TotalTurnoverTaxableValue = NewAmount(), txtTable5TotalTurnoverCgst = NewAmount(),
                    txtTable5TotalTurnoverSgst = NewAmount(), txtTable5TotalTurnoverIgst = NewAmount(), txtTable5TotalTurnoverCess = NewAmount())));
            return Tab5;
        }

        private UIElement BuildTable6()
        {
            // In Table 6, the first row (ITC taken through 3B) and the net ITC row for the year
            // have no handler. Editing either one does not trigger a recalculation of the table.
            TextChangedEventHandler total = CalculateTotalForTable6;
            Tab6 = NewTablePanel(BrdTable6 = new Border(), Rows(
                cboTable6ActionFlag = new ComboBox(),
                Row(txtTabe6Itc3BCgst = NewAmount(), txtTable6Itc3BSgst = NewAmount(), txtTable6Itc3BIgst = NewAmount(), txtTable6Itc3BCess = NewAmount()),
                Row(txtTable6A1 = NewText(), txtTable6A1Desc = NewText(), txtTable6ItcPFYOtherCgst = NewAmount(total),
                    txtTable6ItcPFYOtherSgst = NewAmount(total), txtTable6ItcPFYOtherIgst = NewAmount(total), txtTable6ItcPFYOtherCess = NewAmount(total)),
                Row(txtTable6A2 = NewText(), txtTable6A2Desc = NewText(), txtTable6NetItcFYCgst = NewAmount(),
                    txtTable6NetItcFYSgst = NewAmount(), txtTable6NetItcFYIgst = NewAmount(), txtTable6NetItcFYCess = NewAmount()),
                Row(txtTable6SuppNonRchrgInputsCgst = NewAmount(total), txtTable6SuppNonRchrgInputsSgst = NewAmount(total),
                    txtTable6SuppNonRchrgInputsIgst = NewAmount(total), txtTable6SuppNonRchrgInputsCess = NewAmount(total)),
                Row(txtTable6SuppNonRchrgCapitalGoodsCgst = NewAmount(total), txtTable6SuppNonRchrgCapitalGoodsSgst = NewAmount(total),
                    txtTable6SuppNonRchrgCapitalGoodsIgst = NewAmount(total), txtTable6SuppNonRchrgCapitalGoodsCess = NewAmount(total)),
                Row(txtTable6SuppNonRchrgInputServicesCgst = NewAmount(total), txtTable6SuppNonRchrgInputServicesSgst = NewAmount(total),
                    txtTable6SuppNonRchrgInputServicesIgst = NewAmount(total), txtTable6SuppNonRchrgInputServicesCess = NewAmount(total)),
                Row(txtTable6SuppRchrgUnregInputsCgst = NewAmount(total), txtTable6SuppRchrgUnregInputsSgst = NewAmount(total),
                    txtTable6SuppRchrgUnregInputsIgst = NewAmount(total), txtTable6SuppRchrgUnregInputsCess = NewAmount(total)),
                Row(txtSuppRchrgUnregCapitalGoodsCgst = NewAmount(total), txtSuppRchrgUnregCapitalGoodsSgst = NewAmount(total),
                    txtSuppRchrgUnregCapitalGoodsIgst = NewAmount(total), txtSuppRchrgUnregCapitalGoodsCess = NewAmount(total)),
                Row(txtTable6SuppRchrgUnregInputServicesCgst = NewAmount(total), txtTable6SuppRchrgUnregInputServicesSgst = NewAmount(total),
                    txtTable6SuppRchrgUnregInputServicesIgst = NewAmount(total), txtTable6SuppRchrgUnregInputServicesCess = NewAmount(total)),
                Row(txtTable6SuppRchrgRegInputsCgst = NewAmount(total), txtTable6SuppRchrgRegInputsSgst = NewAmount(total),
                    txtTable6SuppRchrgRegInputsIgst = NewAmount(total), txtTable6SuppRchrgRegInputsCess = NewAmount(total)),
                Row(txtTable6txtTable6SuppRchrgRegCapitalGoodsCgst = NewAmount(total), txtTable6SuppRchrgRegCapitalGoodsSgst = NewAmount(total),
                    txtTable6SuppRchrgRegCapitalGoodsIgst = NewAmount(total), txtTable6SuppRchrgRegCapitalGoodsCess = NewAmount(total)),
                Row(txtTable6SuppRchrgRegInputServicesCgst = NewAmount(total), txtTable6SuppRchrgRegInputServicesSgst = NewAmount(total),
                    txtTable6SuppRchrgRegInputServicesIgst = NewAmount(total), txtTable6SuppRchrgRegInputServicesCess = NewAmount(total)),
                Row(txtTable6ImportOfGoodsInputsIgst = NewAmount(total), txtTable6ImportOfGoodsInputsCess = NewAmount(total)),
                Row(txtTable6ImportOfGoodsCapitalGoodsIgst = NewAmount(total), txtTable6ImportOfGoodsCapitalGoodsCess = NewAmount(total)),
                Row(txtTable6ImportOfServicesIgst = NewAmount(total), txtTable6ImportOfServicesCess = NewAmount(total)),
                Row(txtTable6IsdCgst = NewAmount(total), txtTable6IsdSgst = NewAmount(total), txtTable6IsdIgst = NewAmount(total), txtTable6IsdCess = NewAmount(total)),
                Row(txtTable6ItcClaimedCgst = NewAmount(total), txtTable6ItcClaimedSgst = NewAmount(total),
                    txtTable6ItcClaimedIgst = NewAmount(total), txtTable6ItcClaimedCess = NewAmount(total)),
                Row(txtTable6SubTotalBtoHCgst = NewAmount(), txtTable6SubTotalBtoHSgst = NewAmount(),
                    txtTable6SubTotalBtoHIgst = NewAmount(), txtTable6SubTotalBtoHCess = NewAmount()),
                Row(txtTable6J = NewText(), txtTable6JDesc = NewText(), txtTable6DifferenceCgst = NewAmount(),
                    txtTable6DifferenceSgst = NewAmount(), txtTable6DifferenceIgst = NewAmount(), txtTable6DifferenceCess = NewAmount()),
                Row(txtTable6Tran1Cgst = NewAmount(total), txtTable6Tran1Sgst = NewAmount(total)),
                Row(txtTable6Tran2Cgst = NewAmount(total), txtTable6Tran2Sgst = NewAmount(total)),
                Row(txtTable6MDesc = NewText(), txtTable6OtherItcCgst = NewAmount(total), txtTable6OtherItcSgst = NewAmount(total),
                    txtTable6OtherItcIgst = NewAmount(total), txtTable6OtherItcCess = NewAmount(total)),
                Row(txtTable6SubTotalKtoMCgst = NewAmount(), txtTable6SubTotalKtoMSgst = NewAmount(),
                    txtTable6SubTotalKtoMIgst = NewAmount(), txtTable6SubTotalKtoMCess = NewAmount()),
                Row(txtTable6TotalItcAvailedCgst = NewAmount(), txtTable6TotalItcAvailedSgst = NewAmount(),
                    txtTable6TotalItcAvailedIgst = NewAmount(), txtTable6TotalItcAvailedCess = NewAmount())));
            return Tab6;
        }

        private UIElement BuildTable7()
        {
            TextChangedEventHandler total = CalculateTotalForTable7;

            // Grid rows for other reversals feed Table 7 totals through CurrentCellEndEdit, not
            // TextChanged. A new value therefore counts only once the cell leaves edit mode.
            sfTable7Other = NewEntryGrid();
            sfTable7Other.AddNewRowInitiating += AddNewRowInChildGrid;
            sfTable7Other.CurrentCellEndEdit += CurrentCellEndEditTable7Event;

            Tab7 = NewTablePanel(BrdTable7 = new Border(), Rows(
                cboTable7ActionFlag = new ComboBox(),
                Row(txtTable7Rule37Cgst = NewAmount(total), txtTable7Rule37Sgst = NewAmount(total),
                    txtTable7Rule37Igst = NewAmount(total), txtTable7Rule37Cess = NewAmount(total)),
                Row(txtTable7A1Desc = NewText(), txtTable7Rule37ACgst = NewAmount(total), txtTable7Rule37ASgst = NewAmount(total),
                    txtTable7Rule37AIgst = NewAmount(total), txtTable7Rule37ACess = NewAmount(total)),
                Row(txtTable7A2Desc = NewText(), txtTable7Rule38Cgst = NewAmount(total), txtTable7Rule38Sgst = NewAmount(total),
                    txtTable7Rule38Igst = NewAmount(total), txtTable7Rule38Cess = NewAmount(total)),
                Row(txtTable7Rule39Cgst = NewAmount(total), txtTable7Rule39Sgst = NewAmount(total),
                    txtTable7Rule39Igst = NewAmount(total), txtTable7Rule39Cess = NewAmount(total)),
                Row(txtTable7Rule42Cgst = NewAmount(total), txtTable7Rule42Sgst = NewAmount(total),
                    txtTable7Rule42Igst = NewAmount(total), txtTable7Rule42Cess = NewAmount(total)),
                Row(txtTable7Rule43Cgst = NewAmount(total), txtTable7Rule43Sgst = NewAmount(total),
                    txtTable7Rule43Igst = NewAmount(total), txtTable7Rule43Cess = NewAmount(total)),
                Row(txtTable7Sec17Cgst = NewAmount(total), txtTable7Sec17Sgst = NewAmount(total),
                    txtTable7Sec17Igst = NewAmount(total), txtTable7Sec17Cess = NewAmount(total)),
                Row(txtTable7ReversalTran1CreditCgst = NewAmount(total), txtTable7ReversalTran1CreditSgst = NewAmount(total)),
                Row(txtTable7ReversalTran2CreditCgst = NewAmount(total), txtTable7ReversalTran2CreditSgst = NewAmount(total)),
                sfTable7Other,
                Row(txtTable7TotalItcReversedCgst = NewAmount(), txtTable7TotalItcReversedSgst = NewAmount(),
                    txtTable7TotalItcReversedIgst = NewAmount(), txtTable7TotalItcReversedCess = NewAmount()),
                Row(txtTable7NetItcAvailableCgst = NewAmount(), txtTable7NetItcAvailableSgst = NewAmount(),
                    txtTable7NetItcAvailableIgst = NewAmount(), txtTable7NetItcAvailableCess = NewAmount())));
            return Tab7;
        }

        private UIElement BuildTable8()
        {
            // In Table 8, the differences (A-B-C and G-H), ITC on imports not availed, and total
            // ITC lapsed are outputs with no handler.
            TextChangedEventHandler total = CalculateTotalForTable8;
            Tab8 = NewTablePanel(BrdTable8 = new Border(), Rows(
                cboTable8ActionFlag = new ComboBox(),
                Row(txtTable8AText = NewText(), txtTable8Itc2aCgst = NewAmount(total), txtTable8Itc2aSgst = NewAmount(total),
                    txtTable8Itc2aIgst = NewAmount(total), txtTable8Itc2aCess = NewAmount(total)),
                Row(txtTable8BDesc = NewText(), txtTable8ItcTotalCgst = NewAmount(total), txtTable8ItcTotalSgst = NewAmount(total),
                    txtTable8ItcTotalIgst = NewAmount(total), txtTable8ItcTotalCess = NewAmount(total)),
                Row(Label8C = NewText(), txtTable8ItcInwardSupplyCgst = NewAmount(total), txtTable8ItcInwardSupplySgst = NewAmount(total),
                    txtTable8ItcInwardSupplyIgst = NewAmount(total), txtTable8ItcInwardSupplyCess = NewAmount(total)),
                Row(txtTable8DifferenceABCCgst = NewAmount(), txtTable8DifferenceABCSgst = NewAmount(),
                    txtTable8DifferenceABCIgst = NewAmount(), txtTable8DifferenceABCCess = NewAmount()),
                Row(txtTable8ItcNotAvailedCgst = NewAmount(total), txtTable8ItcNotAvailedSgst = NewAmount(total),
                    txtTable8ItcNotAvailedIgst = NewAmount(total), txtTable8ItcNotAvailedCess = NewAmount(total)),
                Row(txtTable8ItcNotEligibleCgst = NewAmount(total), txtTable8ItcNotEligibleSgst = NewAmount(total),
                    txtTable8ItcNotEligibleIgst = NewAmount(total), txtTable8ItcNotEligibleCess = NewAmount(total)),
                Row(txtTable8ImportOfGoodsTaxPaidCgst = NewAmount(total), txtTable8ImportOfGoodsTaxPaidSgst = NewAmount(total),
                    txtTable8ImportOfGoodsTaxPaidIgst = NewAmount(total), txtTable8ImportOfGoodsTaxPaidCess = NewAmount(total)),
                Row(txtTable8HDesc = NewText(), txtTable8ImportOfGoodsItcAvailedCgst = NewAmount(total),
                    txtTable8ImportOfGoodsItcAvailedSgst = NewAmount(total), txtTable8ImportOfGoodsItcAvailedIgst = NewAmount(total),
                    txtTable8ImportOfGoodsItcAvailedCess = NewAmount(total)),
                Row(txtTable8H1Desc = NewText(), txtTable8ImportOfGoodsItcAvailedNextFYCgst = NewAmount(total),
                    txtTable8ImportOfGoodsItcAvailedNextFYSgst = NewAmount(total), txtTable8ImportOfGoodsItcAvailedNextFYIgst = NewAmount(total),
                    txtTable8ImportOfGoodsItcAvailedNextFYCess = NewAmount(total)),
                Row(txtTable8IDesc = NewText(), txtTable8DifferenceGHCgst = NewAmount(), txtTable8DifferenceGHSgst = NewAmount(),
                    txtTable8DifferenceGHIgst = NewAmount(), txtTable8DifferenceGHCess = NewAmount()),
                Row(txtTable8ImportOfGoodsItcNotAvailedCgst = NewAmount(), txtTable8ImportOfGoodsItcNotAvailedSgst = NewAmount(),
                    txtTable8ImportOfGoodsItcNotAvailedIgst = NewAmount(), txtTable8ImportOfGoodsItcNotAvailedCess = NewAmount()),
                Row(txtTable8TotalItcLapsedCgst = NewAmount(), txtTable8TotalItcLapsedSgst = NewAmount(),
                    txtTable8TotalItcLapsedIgst = NewAmount(), txtTable8TotalItcLapsedCess = NewAmount())));
            return Tab8;
        }

        private UIElement BuildTable8ADetails()
        {
            // This summary grid is a plain SfDataGrid, not a schedule grid. It gets no
            // RowValidated check, only QueryCoveredRange, which lets cells be merged across rows
            // or columns for the summary layout.
            sf8ASummary = new SfDataGrid();
            sf8ASummary.QueryCoveredRange += sf8ASummary_QueryCoveredRange;

            var detailTabs = new TabControlExt();
            detailTabs.Items.Add(TabTable8ASummary = NewTab("Table 8A Summary", Rows(
                Row(Table8ASummaryHeading = new TextBlock(),
                    btnRefresh8ASummary = NewButton("Refresh", btnRefresh8ASummary_Click)),
                Table8ASummaryNote1 = new TextBlock(),
                Table8ASummaryNote2 = new TextBlock(),
                Table8ASummaryNote3 = new TextBlock(),
                sf8ASummary)));
            // Each detail tab holds a schedule grid, so row validation goes through the shared
            // Schedule_RowValidated handler.
            detailTabs.Items.Add(TabTable8AB2bDetails = NewTab("B2B", sfb2b = NewScheduleGrid()));
            detailTabs.Items.Add(TabTable8AB2baDetails = NewTab("B2BA", sfb2ba = NewScheduleGrid()));
            detailTabs.Items.Add(TabTable8ACdnDetails = NewTab("CDN", sfCdn = NewScheduleGrid()));
            detailTabs.Items.Add(TabTable8ACdnaDetails = NewTab("CDNA", sfCdna = NewScheduleGrid()));
            detailTabs.Items.Add(TabTable8AEcomDetails = NewTab("ECOM", sfecom = NewScheduleGrid()));
            detailTabs.Items.Add(TabTable8AEcomaDetails = NewTab("ECOMA", sfecoma = NewScheduleGrid()));

            return Rows(
                Row(btnGenerateUpdatedGSTR8AData = NewButtonAdv("Generate Updated 8A Data", btnGenerateUpdatedGSTR8AData_Click),
                    TokenIDLabel = new TextBlock { Text = "Token ID" },
                    txtTokenID = NewText(),
                    btnGetTable8ADetails = NewButtonAdv("Get 8A Details", btnGetTable8ADetails_Click),
                    btnGetNameFromGSTINForAllSchedule = NewButtonAdv("Get Names From GSTIN", btnGetNameFromGSTINForAllSchedule_Click),
                    btnExport8ADetailsToExcel = NewButtonAdv("Export To Excel", btnExport8ADetailsToExcel_Click)),
                detailTabs);
        }

        private UIElement BuildTable9()
        {
            // Table 9 has one row per head. The payable and paid-by columns raise the total
            // handler; the total-paid and difference boxes are outputs.
            TextChangedEventHandler total = CalculateTotalForTable9;
            Tab9 = NewTablePanel(BrdTable9 = new Border(), Rows(
                cboTable9ActionFlag = new ComboBox(),
                Row(Table9TotalTaxPaidLabel = NewText(), Table9DiffTaxPaidLabel = NewText()),
                Row(txtTable9IgstTaxPayable = NewAmount(total), txtTable9IgstTaxPaidByCash = NewAmount(total),
                    txtTable9IgstTaxPaidByItcCgst = NewAmount(total), txtTable9IgstTaxPaidByItcSgst = NewAmount(total),
                    txtTable9IgstTaxPaidByItcIgst = NewAmount(total), txtTable9IgstTotalTaxPaid = NewAmount(), txtTable9IgstDifference = NewAmount()),
                Row(txtTable9CgstTaxPayable = NewAmount(total), txtTable9CgstTaxPaidByCash = NewAmount(total),
                    txtTable9CgstTaxPaidByItcCgst = NewAmount(total), txtTable9CgstTaxPaidByItcIgst = NewAmount(total),
                    txtTable9CgstTotalTaxPaid = NewAmount(), txtTable9CgstDifference = NewAmount()),
                Row(txtTable9SgstTaxPayable = NewAmount(total), txtTable9SgstTaxPaidByCash = NewAmount(total),
                    txtTable9SgstTaxPaidByItcSgst = NewAmount(total), txtTable9SgstTaxPaidByItcIgst = NewAmount(total),
                    txtTable9SgstTotalTaxPaid = NewAmount(), txtTable9SgstDifference = NewAmount()),
                Row(txtTable9CessTaxPayable = NewAmount(total), txtTable9CessTaxPaidByCash = NewAmount(total),
                    txtTable9CessTaxPaidByItcCess = NewAmount(total), txtTable9CessTotalTaxPaid = NewAmount(), txtTable9CessDifference = NewAmount()),
                Row(txtTable9InterestPayable = NewAmount(total), txtTable9InterestPaidByCash = NewAmount(total),
                    txtTable9InterestTotalTaxPaid = NewAmount(), txtTable9InterestDifference = NewAmount()),
                Row(txtTable9LateFeesPayable = NewAmount(total), txtTable9LateFeesPaidByCash = NewAmount(total),
                    txtTable9LateFeesTotalTaxPaid = NewAmount(), txtTable9LateFeesDifference = NewAmount()),
                Row(txtTable9PenaltyPayable = NewAmount(total), txtTable9PenaltyPaidByCash = NewAmount(total),
                    txtTable9PenaltyTotalTaxPaid = NewAmount(), txtTable9PenaltyDifference = NewAmount()),
                Row(txtTable9OtherPayable = NewAmount(total), txtTable9OtherPaidByCash = NewAmount(total),
                    txtTable9OtherTotalTaxPaid = NewAmount(), txtTable9OtherDifference = NewAmount())));
            return Tab9;
        }

        private UIElement BuildTable10()
        {
            // This one tab covers Tables 10 to 13. Only the Table 10 and 11 rows raise the total
            // handler, so the Table 12 and 13 rows and the turnover row are never changed by
            // recalculation triggers.
            TextChangedEventHandler total = CalculateTotalForTable10;
            Tab10 = NewTablePanel(BrdTable10 = new Border(), Rows(
                cboTable10ActionFlag = new ComboBox(),
                LabelPointV = NewText(),
                Row(Point10Desc = NewText(), txtTable10DebitNoteAmendmentTaxableValue = NewAmount(total),
                    txtTable10DebitNoteAmendmentCgst = NewAmount(total), txtTable10DebitNoteAmendmentSgst = NewAmount(total),
                    txtTable10DebitNoteAmendmentIgst = NewAmount(total), txtTable10DebitNoteAmendmentCess = NewAmount(total)),
                Row(Point11Desc = NewText(), txtTable11CreditNoteAmendmentTaxableValue = NewAmount(total),
                    txtTable11CreditNoteAmendmentCgst = NewAmount(total), txtTable11CreditNoteAmendmentSgst = NewAmount(total),
                    txtTable11CreditNoteAmendmentIgst = NewAmount(total), txtTable11CreditNoteAmendmentCess = NewAmount(total)),
                Row(Point12Desc = NewText(), txtTable12ItcReversalCgst = NewAmount(), txtTable12ItcReversalSgst = NewAmount(),
                    txtTable12ItcReversalIgst = NewAmount(), txtTable12ItcReversalCess = NewAmount()),
                Row(Point13Desc = NewText(), txtTable13ItcAvailedCgst = NewAmount(), txtTable13ItcAvailedSgst = NewAmount(),
                    txtTable13ItcAvailedIgst = NewAmount(), txtTable13ItcAvailedCess = NewAmount()),
                Row(txtTable13TotalTurnoverTaxableValue = NewAmount(), txtTable13TotalTurnoverCgst = NewAmount(),
                    txtTable13TotalTurnoverSgst = NewAmount(), txtTable13TotalTurnoverIgst = NewAmount(), txtTable13TurnoverCess = NewAmount())));
            return Tab10;
        }

        private UIElement BuildTable14()
        {
            // In Table 14, payable and paid raise the handler and the difference for each head is
            // an output.
            TextChangedEventHandler total = CalculateTotalForTable14;
            Tab14 = NewTablePanel(BrdTable14 = new Border(), Rows(
                cboTable14ActionFlag = new ComboBox(),
                txtTable14Difference = NewText(),
                Row(txtTable14IgstTaxPayable = NewAmount(total), txtTable14IgstTaxPaid = NewAmount(total), txtTable14IgstDifference = NewAmount()),
                Row(txtTable14CgstTaxPayable = NewAmount(total), txtTable14CgstTaxPaid = NewAmount(total), txtTable14CgstDifference = NewAmount()),
                Row(txtTable14SgstTaxPayable = NewAmount(total), txtTable14SgstTaxPaid = NewAmount(total), txtTable14SgstDifference = NewAmount()),
                Row(txtTable14CessTaxPayable = NewAmount(total), txtTable14CessTaxPaid = NewAmount(total), txtTable14CessDifference = NewAmount()),
                Row(txtTable14InterestPayable = NewAmount(total), txtTable14InterestPaid = NewAmount(total), txtTable14InterestDifference = NewAmount())));
            return Tab14;
        }

        private UIElement BuildTable15()
        {
            // No total handler is set on any Table 15 box, so nothing recalculates automatically
            // while these are edited.
            Tab15 = NewTablePanel(BrdTable15 = new Border(), Rows(
                cboTable15ActionFlag = new ComboBox(),
                Row(txtTable15RefundClaimedCgst = NewAmount(), txtTable15RefundClaimedSgst = NewAmount(),
                    txtTable15RefundClaimedIgst = NewAmount(), txtTable15RefundClaimedCess = NewAmount()),
                Row(txtTable15RefundSanctionedCgst = NewAmount(), txtTable15RefundSanctionedSgst = NewAmount(),
                    txtTable15RefundSanctionedIgst = NewAmount(), txtTable15RefundSanctionedCess = NewAmount()),
                Row(txtTable15RefundRejectedCgst = NewAmount(), txtTable15RefundRejectedSgst = NewAmount(),
                    txtTable15RefundRejectedIgst = NewAmount(), txtTable15RefundRejectedCess = NewAmount()),
                Row(txtTable15RefundPendingCgst = NewAmount(), txtTable15RefundPendingSgst = NewAmount(),
                    txtTable15RefundPendingIgst = NewAmount(), txtTable15RefundPendingCess = NewAmount()),
                Row(txtTable15TaxDemandCgst = NewAmount(), txtTable15TaxDemandSgst = NewAmount(), txtTable15TaxDemandIgst = NewAmount(),
                    txtTable15TaxDemandCess = NewAmount(), txtTable15TaxDemandInterest = NewAmount(), txtTable15TaxDemandPenalty = NewAmount(),
                    txtTable15TaxDemandLateFee = NewAmount()),
                Row(txtTable15TaxDemandPaidCgst = NewAmount(), txtTable15TaxDemandPaidSgst = NewAmount(), txtTable15TaxDemandPaidIgst = NewAmount(),
                    txtTable15TaxDemandPaidCess = NewAmount(), txtTable15TaxDemandPaidInterest = NewAmount(), txtTable15TaxDemandPaidPenalty = NewAmount(),
                    txtTable15TaxDemandPaidLateFee = NewAmount()),
                Row(txtTable15TaxDemandPendingCgst = NewAmount(), txtTable15TaxDemandPendingSgst = NewAmount(), txtTable15TaxDemandPendingIgst = NewAmount(),
                    txtTable15TaxDemandPendingCess = NewAmount(), txtTable15TaxDemandPendingInterest = NewAmount(), txtTable15TaxDemandPendingPenalty = NewAmount(),
                    txtTable15TaxDemandPendingLateFee = NewAmount())));
            return Tab15;
        }

        private UIElement BuildTable16()
        {
            // Table 16 likewise has no total handler.
            Tab16 = NewTablePanel(BrdTable16 = new Border(), Rows(
                cboTable16ActionFlag = new ComboBox(),
                Row(txtTable16CompositionSupplyTaxableValue = NewAmount()),
                Row(txtTable16DeemedSupplyTaxableValue = NewAmount(), txtTable16DeemedSupplyCgst = NewAmount(), txtTable16DeemedSupplySgst = NewAmount(),
                    txtTable16DeemedSupplyIgst = NewAmount(), txtTable16DeemedSupplyCess = NewAmount()),
                Row(txtTable16GoodsSentNotReturnedTaxableValue = NewAmount(), txtTable16GoodsSentNotReturnedCgst = NewAmount(),
                    txtTable16GoodsSentNotReturnedSgst = NewAmount(), txtTable16GoodsSentNotReturnedIgst = NewAmount(),
                    txtTable16GoodsSentNotReturnedCess = NewAmount())));
            return Tab16;
        }

        private UIElement BuildTable17()
        {
            // Entry grids get paste, key-down and add-row handlers. This grid also gets row
            // validation and an end-edit handler for the HSN outward summary.
            sfb2binv = NewEntryGrid();
            sfb2binv.RowValidated += Table17_RowValidated;
            sfb2binv.AddNewRowInitiating += AddNewRowInChildGrid;
            sfb2binv.CurrentCellEndEdit += CurrentCellEndEditTable17HsnOutSupplySummaryEvent;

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

        private UIElement BuildTable18()
        {
            // This mirrors Table 17, but for the inward HSN summary and with its own validation
            // and end-edit handlers.
            sfb2biv = NewEntryGrid();
            sfb2biv.RowValidated += Table18_RowValidated;
            sfb2biv.AddNewRowInitiating += AddNewRowInChildGrid;
            sfb2biv.CurrentCellEndEdit += CurrentCellEndEditTable18HsnInSupplySummaryEvent;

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

        private UIElement BuildPaymentOfTax()
        {
            // The tax payable grid is an entry grid with the schedule row validation added on top.
            sfTaxPayable = NewEntryGrid();
            sfTaxPayable.RowValidated += Schedule_RowValidated;

            return Rows(
                Row(NewButton("Get Balance", btnGetBalance_Click),
                    btnAutoSetOffWithAPI = NewButton("Auto Set Off", btnAutoSetOffWithAPI_Click)),
                sfTaxPayable);
        }

        private UIElement BuildOffsetSummary()
        {
            sfOffsetSummary = NewEntryGrid();
            sfOffsetSummary.RowValidated += Schedule_RowValidated;
            return sfOffsetSummary;
        }

        private UIElement BuildValidation()
        {
            // Schema errors are listed as text, while errors from the software's own checks go
            // into a separate grid. The two are kept in separate panels so that each can be shown
            // or hidden on its own.
            docSchemaValidationError = new DockPanel();
            docSchemaValidationError.Children.Add(ErrorList = new ListBox());

            docSoftwareValidationError = new DockPanel();
            docSoftwareValidationError.Children.Add(sfError = new SfDataGrid());

            return Rows(docSchemaValidationError, docSoftwareValidationError);
        }

        private UIElement BuildInstruction()
        {
            var panel = new DockPanel();
            btnFAQFY20242025 = NewButton("FAQ FY 2024-2025", btnFAQFY20242025_Click);
            // The FAQ button is docked to the top so that the browser, added last, fills the rest
            // of the panel.
            DockPanel.SetDock(btnFAQFY20242025, Dock.Top);
            panel.Children.Add(btnFAQFY20242025);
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
            var row = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var item in items)
                row.Children.Add(item);
            return row;
        }

        private static StackPanel Rows(params UIElement[] items)
        {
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
            border.Child = body;
            panel.Children.Add(border);
            return panel;
        }

        private static TabItemExt NewTab(string header, object content)
        {
            return new TabItemExt { Header = header, Content = content };
        }

        private static MenuItem NewMenuItem(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header };
            item.Click += click;
            return item;
        }

        private static Button NewButton(string caption, RoutedEventHandler click)
        {
            var button = new Button { Content = caption };
            button.Click += click;
            return button;
        }

        private static ButtonAdv NewButtonAdv(string caption, RoutedEventHandler click)
        {
            var button = new ButtonAdv { Label = caption };
            button.Click += click;
            return button;
        }

        private static TextBox NewText()
        {
            return new TextBox();
        }

        /// <summary>
        /// Leave changed as null for derived boxes, so that a handler writing totals into them does
        /// not set itself off again.
        /// </summary>
        private static CurrencyTextBox NewAmount(TextChangedEventHandler changed = null)
        {
            var box = new CurrencyTextBox();
            if (changed != null)
                box.TextChanged += changed;
            return box;
        }

        private SfDataGrid NewScheduleGrid()
        {
            var grid = new SfDataGrid();
            grid.RowValidated += Schedule_RowValidated;
            return grid;
        }

        /// <summary>
        /// Key down is added as a routed handler on the grid itself, so key presses raised inside
        /// its cells bubble up to GridKeyDownEvent. Without handledEventsToo, keys that a cell has
        /// already marked handled never reach it.
        /// </summary>
        private SfDataGrid NewEntryGrid()
        {
            var grid = new SfDataGrid();
            grid.GridPasteContent += SfGrid_GridPasteContent;
            grid.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(GridKeyDownEvent));
            grid.CurrentCellActivated += AddRowOnKeyDown;
            return grid;
        }

        #endregion
    }
}
