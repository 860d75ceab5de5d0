/*
 * Bolds the header of each GSTR-9C schedule tab that holds data, and fills in document details
 * picked in the upload grid. MarkSchedulesWithData first resets nine tab headers to regular
 * weight, then tests the table objects and the DataSource lists, and bolds a tab when any of its
 * amounts is non-zero or any of its rows has text. In the upload grid, an edit to the master-list
 * column looks up the chosen ID in DocUploadMasterList and copies that entry's ID, type and name
 * into the selected row. The print and Word export buttons both call PreviewPrintForm and differ
 * only in the flag they pass.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Pdf;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        #region "Tab Selection Changed"
        private async Task MarkSchedulesWithData()
        {
            try
            {
                // The short delay makes the method yield before it touches the tabs, so the
                // styling runs as a continuation after the caller's current work rather than
                // inside the call.
                await Task.Delay(10);

                // Every tab goes back to regular first because the checks below only ever set
                // bold. Without this reset, a tab whose data had been cleared since the last call
                // would stay bold.
                TabRecGrossTurnover.FontWeight = FontWeights.Regular;
                TabRecTaxableTurnover.FontWeight = FontWeights.Regular;
                TabRecTaxPaid.FontWeight = FontWeights.Regular;

                TabAddAmtPayable.FontWeight = FontWeights.Regular;
                TabRecNetITC.FontWeight = FontWeights.Regular;
                TabRecItcDeclared.FontWeight = FontWeights.Regular;

                TabTaxPayable.FontWeight = FontWeights.Regular;
                TabAdditionalLiability.FontWeight = FontWeights.Regular;
                TabUploadDocuments.FontWeight = FontWeights.Regular;

                // Each null table or null list counts as zero through the null-conditional and ??
                // 0 pattern. For example, with both turnover amounts at 0 and two Table6 rows
                // where only one has a ReasonNo, the count is 1, so the tab turns bold.
                if ((Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverAfterAdjustment ?? 0) != 0 || (Table5_ReconciliationOfGrossTurnover?.UnReconciledTurnover ?? 0) != 0
                   || (DataSource?.Table6_ReasonsForReconciled?.Where(x => !string.IsNullOrEmpty(x.ReasonNo)).Count() ?? 0) > 0)
                    TabRecGrossTurnover.FontWeight = FontWeights.Bold;

                // Same test for taxable turnover: either amount is non-zero, or at least one
                // Table8 reason row has a ReasonNo.
                if ((Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverAsPerAdjustment ?? 0) != 0 || (Table7_ReconciliationOfTaxableTurnover?.UnreconciledTaxableTurnover ?? 0) != 0 || (DataSource?.Table8_ReasonsForReconciled?.Where(x => !string.IsNullOrEmpty(x.ReasonNo)).Count() ?? 0) > 0)
                    TabRecTaxableTurnover.FontWeight = FontWeights.Bold;

                // The tab is bold when any of the four tax heads (CGST, SGST, IGST, cess) is
                // non-zero in either the amount-to-be-paid or the unreconciled-payment figures, or
                // when any Table10 reason row has a ReasonNo. The test is != 0, so negative
                // amounts also count as data.
                if ((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCgst ?? 0) != 0 || (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidSgst ?? 0) != 0
                    || (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidIgst ?? 0) != 0 || (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCess ?? 0) != 0
                    || (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCgst ?? 0) != 0 || (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentSgst ?? 0) != 0 || (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentIgst ?? 0) != 0
                    || (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCess ?? 0) != 0 || (DataSource?.Table10_ReasonsForReconciled?.Where(x => !string.IsNullOrEmpty(x.ReasonNo)).Count() ?? 0) > 0)
                    TabRecTaxPaid.FontWeight = FontWeights.Bold;
            

                // Table11 has no reason list here, so only amounts decide. These are the taxable
                // value in any rate slab, or any interest, late fee, penalty or other amount under
                // any of the four tax heads.
                if ((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue5Percent ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue6Percent ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue12Percent ?? 0) != 0
                   || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue18Percent ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue28Percent ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue3Percent ?? 0) != 0
                   || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt25Percent ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt10Percent ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.TaxableValueOtherPercent ?? 0) != 0
                   || (Table11_AdditionalAmtPayableButNotPaid?.InterestCgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.InterestSgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.InterestIgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.InterestCess ?? 0) != 0
                   || (Table11_AdditionalAmtPayableButNotPaid?.LateFeeCgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.LateFeeSgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.LateFeeIgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.LateFeeCess ?? 0) != 0
                   || (Table11_AdditionalAmtPayableButNotPaid?.PenaltyCgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.PenaltySgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.PenaltyIgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.PenaltyCess ?? 0) != 0
                   || (Table11_AdditionalAmtPayableButNotPaid?.OthersCgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.OthersSgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.OthersIgst ?? 0) != 0 || (Table11_AdditionalAmtPayableButNotPaid?.OthersCess ?? 0) != 0)
                    TabAddAmtPayable.FontWeight = FontWeights.Bold;

                // Net ITC reconciliation is bold when any of its three ITC figures is non-zero, or
                // when any Table13 reason row has a ReasonNo.
                if ((Table12_ReconciliationOfNetItc?.ItcAvailAsPerAuditedFinStatement ?? 0) != 0 || (Table12_ReconciliationOfNetItc?.ItcClaimInGstr9 ?? 0) != 0 || (Table12_ReconciliationOfNetItc?.UnReconciledItc ?? 0) != 0
                    || (DataSource?.Table13_ReasonsForReconciled?.Where(x => !string.IsNullOrEmpty(x.ReasonNo)).Count() ?? 0) > 0)
                    TabRecNetITC.FontWeight = FontWeights.Bold;


                // ITC declared in GSTR-9 is bold when any of its three figures is non-zero, or
                // when any Table15 reason row has a ReasonNo.
                if ((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.TotalAmtElgItcAvailed ?? 0) != 0 || (Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ItcClaimedInGstr9 ?? 0) != 0 || (Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.UnReconciledItc ?? 0) != 0
                    || (DataSource?.Table15_ReasonsForReconciled?.Where(x => !string.IsNullOrEmpty(x.ReasonNo)).Count() ?? 0) > 0)
                    TabRecItcDeclared.FontWeight = FontWeights.Bold;

                // Table16 is tested on its six payable figures only, with no reason list involved.
                if ((Table16_TaxPayableOnUnReconciledDifferenceInItc?.CgstPayable ?? 0) != 0 || (Table16_TaxPayableOnUnReconciledDifferenceInItc?.SgstPayable ?? 0) != 0 || (Table16_TaxPayableOnUnReconciledDifferenceInItc?.IgstPayable ?? 0) != 0
                     || (Table16_TaxPayableOnUnReconciledDifferenceInItc?.CessPayable ?? 0) != 0 || (Table16_TaxPayableOnUnReconciledDifferenceInItc?.InterestPayable ?? 0) != 0 || (Table16_TaxPayableOnUnReconciledDifferenceInItc?.PenaltyPayable ?? 0) != 0)
                    TabTaxPayable.FontWeight = FontWeights.Bold;


                // The auditor recommendation tab turns bold when any single value is non-zero,
                // whether it is a rate slab, ITC, interest, late fee, penalty, any other amount
                // paid, refund, demand or other.
                if ((AuditorRecomOnAdditionalLiability?.Value5Percent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.Value6Percent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.Value12Percent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.Value18Percent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.Value28Percent ?? 0) != 0
                    || (AuditorRecomOnAdditionalLiability?.Value3Percent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValuePt25Percent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValuePt10Percent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValueOtherPercent ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValueItc ?? 0) != 0
                    || (AuditorRecomOnAdditionalLiability?.ValueInterest ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValueLateFee ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValuePenalty ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValueAnyOherAmtPaid ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValueErrRefund ?? 0) != 0
                    || (AuditorRecomOnAdditionalLiability?.ValueDemand ?? 0) != 0 || (AuditorRecomOnAdditionalLiability?.ValueOther ?? 0) != 0)
                    TabAdditionalLiability.FontWeight = FontWeights.Bold;


                // A document row counts when at least one of its name, type or ID is non-empty. A
                // row with all three empty is ignored, so a grid of blank rows leaves the tab
                // regular.
                if ((DataSource?.DocumentUploadDetails?.Where(x => !string.IsNullOrEmpty(x.DocumentName) || !string.IsNullOrEmpty(x.DocumentType) || !string.IsNullOrEmpty(x.DocumentID)).Count() ?? 0) > 0)
                    TabUploadDocuments.FontWeight = FontWeights.Bold;
            }
            catch (Exception ex)
            {
                // An exception stops the checks partway and is logged with ProgressPanel. Tabs
                // already reset but not yet checked stay regular.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion



        #region "Data Grid Method"

        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
        }


        private void CurrentCellEndEditTable8Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        private void CurrentCellEndEditTable13Event(object sender, CurrentCellEndEditEventArgs e)
        {

            try
            {
                // If the sender is not an SfDataGrid, dg is null and the next line throws. That
                // exception is then caught and logged below.
                var dg = sender as SfDataGrid;
                // The selected item is read instead of the edited row from the event args, so the
                // lookup works only when the edited row is also the selected one; with no
                // selection the method returns without touching anything.
                var record = dg.SelectedItem as DocumentUpload;
                if (record == null)
                    return;

                // The lookup runs only when the edited column both maps to DocumentID and carries
                // that exact header text, and only when an ID is present.
                if (dg.CurrentColumn.MappingName == "DocumentID" && !string.IsNullOrEmpty(record.DocumentID)
                    && dg.CurrentColumn.HeaderText == "Document List (from Master)")
                {
                    // When several master entries share an ID, the first one in list order is
                    // used.
                    var selRecord = DocUploadMasterList.FirstOrDefault(x => x.DocumentID == record.DocumentID);
                    // When no master entry matches the ID, all three fields become empty strings.
                    // For example, an ID absent from DocUploadMasterList leaves the row with no
                    // ID, type or name instead of keeping the unmatched ID.
                    record.DocumentID = selRecord?.DocumentID ?? "";
                    record.DocumentType = selRecord?.DocumentType ?? "";
                    record.DocumentName = selRecord?.DocumentName ?? "";
                }
            }
            catch (Exception ex)
            {
                // Errors here go to Logger.Error without the progress panel.
                Logger.Error(ex);
            }
        }

        private void CurrentCellEndEditTable10Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        private void CurrentCellEndEditTable15Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        private void CurrentCellEndEditTable6Event(object sender, CurrentCellEndEditEventArgs e)
        {
        }

        #endregion



    

        /// <summary>
        /// For Preview and Print
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {

            // Passing false is the only difference between this handler and the Word export
            // handler below, which passes true to the same routine.
            PreviewPrintForm(false);

        }

        /// <summary>
        /// For Word Export
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportToWord9C_Click(object sender, RoutedEventArgs e)
        {

            // Shares PreviewPrintForm with the print button; the true flag selects the Word export
            // path.
            PreviewPrintForm(true);
        }

    }
}
