/*
 * Freezes (submits) the GSTR9A return for the period and recomputes the form's derived totals. The
 * freeze click runs several guards, asks for confirmation, then awaits FreezeGSTR9AAsync, which
 * sends the filing request. On success it appends a status row and saves the status list before
 * the form data, raising a begin and a completed event around each save. The calculation handlers
 * write computed totals back onto the table objects. Table 10's totals build on Table 6's stored
 * totals, so Table 6 must be computed first. Every calculation is skipped while blnFormLoad is
 * true, and CallAllTotalEvent is also skipped while blnPreventLoadDataEvent is true.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using EvviTo.Core;
using System.Linq;
using System.Net.Http;
using Syncfusion.Data.Extensions;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.IO.Compression;
using EvviTo.API;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;
using Syncfusion.DocToPDFConverter;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        #region Main Method
        #region Events

        private async void btnFreezeGSTR9A_Click(object sender, RoutedEventArgs e)
        {
            // Unlicensed copies stop here with a message, before any status or network checks run.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Blocks the freeze while any status row has a CheckedFlag other than 1. With
                // flags 1, 0 and 1 the count is 1, so the user is told to check pending statuses.
                // A null list gives null > 0, which is false, so the check passes.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1)?.Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }
                // Returns without showing a message here when the financial-year license check
                // fails.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                    return;
                // A null ReturnStatus counts as not filed through ?? false. Only a status
                // containing "Return Filed" stops the freeze at this point.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not Freeze the Return because your Return Status is " + ReturnStatus??"");
                    return;
                }
                if (MessageBox.Show("Do you want to Freeze return? once submitted, no modification will be allowed.", "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Clears the previous action text so the panel shows only this attempt's
                    // outcome.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await FreezeGSTR9AAsync(base.GstSession, FilingPeriod);
                    // The outcome text is shown whether or not the call succeeded; only success
                    // goes on to the status and save steps.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        // Subscribers get the full response, including the transaction and
                        // reference IDs, before the local status and saves change.
                        SubmitGSTR9ACompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Submitted";
                        ReturnStatusModel _ReturnStatusModel = new ReturnStatusModel();
                        _ReturnStatusModel.ClientId = this.TaxPayerID;
                        _ReturnStatusModel.GSTIN = this.GSTIN;
                        _ReturnStatusModel.TransID = txnResp.TransactionID;
                        _ReturnStatusModel.FilingPeriod = this.FilingPeriod;
                        _ReturnStatusModel.FormName = "GSTR9A";
                        _ReturnStatusModel.RefID = txnResp.ReferenceID;
                        _ReturnStatusModel.TransID = this.GstSession.TxnID;
                        // Added, when there is a list, before SaveReturnStatusData so the saved
                        // status rows include this submission.
                        DataSourceReturnStatus?.Add(_ReturnStatusModel);
                        // Resets the selected tab to the first one once the submission has been
                        // accepted.
                        selectedTabIndex = 0;
                        // The status rows are saved first, then the form data. Each save is
                        // awaited between its begin and completed events, so listeners see
                        // strictly paired notifications.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9AData();
                        SaveDataCompleted?.Invoke(sender, e);
                        // Shows the filing outcome again after both saves have finished.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Overridable. It builds the submit payload from the GSTIN and DataSource.FilingPeriod,
        /// passes "GSTR9A", FilingPeriod, the payload and LogUploadDownloadJson to the shared
        /// filing call, and returns that call's response unchanged.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> FreezeGSTR9AAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR objSaveGSTR = new SubmitGSTR();
            objSaveGSTR.gstin = GSTIN;
            objSaveGSTR.ret_period = DataSource.FilingPeriod; ;
            // Updates the progress text before the awaited server call, so it shows while the
            // request is in flight.
            ProgressPanel.progressText = "Communicating with server...";
            Task<TxnRespWithTransAndRefID> t1 = EvviTo.API.SharedAPI.ProceedToFileGSTRAsync(base.GstSession, "GSTR9A", FilingPeriod, objSaveGSTR, LogUploadDownloadJson);
            TxnRespWithTransAndRefID txnResp = await t1;
            return txnResp;
        }
        #endregion

        #region Calculation Event

        /// <summary>
        /// Recomputes every derived table total in one pass, then refreshes the summary.
        /// </summary>
        private void CallAllTotalEvent()
        {
            if (blnPreventLoadDataEvent || blnFormLoad == true)
                return;
            // Runs before the totals are computed, while the schedules' entered values are still
            // untouched.
            MarkSchedulesWithData();
            // The handlers do not use sender or event args, so null is passed. Table 6 must run
            // before Table 10, because Table 10 reads Table 6's stored totals.
            CalculateTotalForTable6(null, null);
            CalculateTotalForTable7(null, null);
            CalculateTotalForTable10(null, null);
            CalculateTotalForTable15(null, null);
            // Runs after all table totals have been recomputed.
            LoadSummary();

        }

        /// <summary>
        /// Derives Table 6 CGST and SGST from each rated turnover. Each rate is split evenly
        /// between the two: 1% gives 0.005 each, 2% gives 0.01 each and 5% gives 0.025 each.
        /// Results are rounded to 2 places away from zero.
        /// </summary>
        private void CalculateTotalForTable6(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Skipped during form load so that values being loaded are not overwritten with
            // recomputed ones.
            if (blnFormLoad == true)
                return;
            try
            {
                if (Table6_DetailsOfTaxableOutwordSupplies != null)
                {
                    // For example, a Turnover1Percent of 2000 gives 2000 × 0.005 = 10.00 each for
                    // CGST and SGST. A null turnover counts as 0.
                    Table6_DetailsOfTaxableOutwordSupplies.Cgst1Percent = Math.Round((Table6_DetailsOfTaxableOutwordSupplies?.Turnover1Percent ?? 0) * 0.005, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfTaxableOutwordSupplies.Sgst1Percent = Math.Round((Table6_DetailsOfTaxableOutwordSupplies?.Turnover1Percent ?? 0) * 0.005, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfTaxableOutwordSupplies.Cgst2Percent = Math.Round((Table6_DetailsOfTaxableOutwordSupplies?.Turnover2Percent ?? 0) * 0.01, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfTaxableOutwordSupplies.Sgst2Percent = Math.Round((Table6_DetailsOfTaxableOutwordSupplies?.Turnover2Percent ?? 0) * 0.01, 2, MidpointRounding.AwayFromZero);
                    // A Turnover5Percent of 1000 gives 25.00 each for CGST and SGST.
                    Table6_DetailsOfTaxableOutwordSupplies.Cgst5Percent = Math.Round((Table6_DetailsOfTaxableOutwordSupplies?.Turnover5Percent ?? 0) * 0.025, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfTaxableOutwordSupplies.Sgst5Percent = Math.Round((Table6_DetailsOfTaxableOutwordSupplies?.Turnover5Percent ?? 0) * 0.025, 2, MidpointRounding.AwayFromZero);
                    // Adds the three rated turnovers and the exempted/nil turnover, each rounded
                    // first. For example, 1000 + 2000 + 500 + 300 = 3800. ExemptedNilTurnover is
                    // taken as entered and is not computed here.
                    Table6_DetailsOfTaxableOutwordSupplies.TotalTurnover = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Turnover5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Turnover1Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Turnover2Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.ExemptedNilTurnover ?? 0, 2, MidpointRounding.AwayFromZero);
                    // The tax totals include the entered ExemptedNil amounts alongside the
                    // computed rated taxes.
                    Table6_DetailsOfTaxableOutwordSupplies.TotalCgst = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Cgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Cgst1Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Cgst2Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.ExemptedNilCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfTaxableOutwordSupplies.TotalSgst = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Sgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Sgst1Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.Sgst2Percent ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.ExemptedNilSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    // Table 10 is refreshed here as well, because its totals start from the Table
                    // 6 totals just written. Without this, an edit to Table 6 would leave Table 10
                    // stale until its own handler ran.
                    if (Table10_PrevYearTranDeclaredInCurrentFY != null)
                    {
                        // Total equals Table 6 total plus debit-note amendments minus credit-note
                        // amendments. For example, 3800 + 200 − 50 = 3950.
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnover = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.TotalTurnover ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalCgst = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.TotalCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalSgst = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.TotalSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to the panel's database-action text and are swallowed, so a failed
                // recalculation leaves the fields as they were before the failing assignment.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }

        /// <summary>
        /// Sums the Table 7 reverse-charge components into their totals, rounding each part to 2
        /// places first.
        /// </summary>
        private void CalculateTotalForTable7(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (blnFormLoad == true)
                return;
            try
            {
                if (Table7_DetailsOfInwardSuppliesTaxWithReverseCharge != null)
                {
                    // The taxable value includes the Imps value alongside B2b and B2bUr.
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalTaxableValue = Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.ImpsTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                    // CGST and SGST totals have no Imps term, so only B2b and B2bUr contribute to
                    // them.
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalCgst = Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalSgst = Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    // IGST does include Imps. For example, B2bIgst 100, B2bUrIgst 20 and ImpsIgst
                    // 30 give 150.
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalIgst = Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.ImpsIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalCess = Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.ImpsCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }

        /// <summary>
        /// Recomputes only Table 10, using Table 6's totals as they are currently stored. If Table
        /// 6 has not been recalculated, its old totals are used, and a null Table 6 gives a base of
        /// 0.
        /// </summary>
        private void CalculateTotalForTable10(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (blnFormLoad == true)
                return;
            try
            {
                if (Table10_PrevYearTranDeclaredInCurrentFY != null)
                {
                    // With no Table 6 object, a debit amendment of 200 and a credit amendment of
                    // 50 give 0 + 200 − 50 = 150.
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnover = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.TotalTurnover ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentTurnover ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalCgst = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.TotalCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalSgst = Math.Round(Table6_DetailsOfTaxableOutwordSupplies?.TotalSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }

        /// <summary>
        /// Computes each Table 15 pending demand as the demand minus the amount paid, per tax head
        /// and for interest, penalty and late fee.
        /// </summary>
        private void CalculateTotalForTable15(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (blnFormLoad == true)
                return;
            try
            {
                if (Table15_OtherInfoDemandsAndRefunds != null)
                {
                    // For example, a CGST demand of 5000 with 3000 paid leaves 2000. The result is
                    // not clamped, so paying more than the demand gives a negative pending value.
                    Table15_OtherInfoDemandsAndRefunds.TaxDemandPendingCgst = Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table15_OtherInfoDemandsAndRefunds.TaxDemandPendingSgst = Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table15_OtherInfoDemandsAndRefunds.TaxDemandPendingIgst = Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table15_OtherInfoDemandsAndRefunds.TaxDemandPendingCess = Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table15_OtherInfoDemandsAndRefunds.TaxDemandPendingInterest = Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandInterest ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidInterest ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table15_OtherInfoDemandsAndRefunds.TaxDemandPendingPenalty = Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPenalty ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidPenalty ?? 0, 2, MidpointRounding.AwayFromZero);
                    // Null inputs count as 0, so a late fee with nothing paid leaves the full
                    // demand pending.
                    Table15_OtherInfoDemandsAndRefunds.TaxDemandPendingLateFee = Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandLateFee ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidLateFee ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are recorded on the panel and not rethrown, so a typing event never
                // crashes the form.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }
        #endregion
        #endregion
    }
}
