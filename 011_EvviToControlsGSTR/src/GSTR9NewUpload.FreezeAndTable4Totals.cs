/*
 * Freezes (submits) the GSTR-9 return from a button click and keeps the Table 4 totals in step
 * with the entered figures. The freeze handler runs a chain of guards (licence, summary agreement,
 * pending status checks, FY licence, filed status), asks for confirmation, and then calls
 * FreezeGSTR9Async. On success it records a new return-status row and saves both the status data
 * and the GSTR-9 data, raising begin and completed events around each save. CallAllTotalEvent
 * recomputes every table's totals in a fixed order unless a load flag is set.
 * CalculateTotalForTable4 builds Table 4's sub-totals and totals and also writes the turnover
 * fields of the Table 5 object. The handlers share ProgressPanel, InProgress and the table
 * objects.
 */
using System;
using System.Linq;
using EvviTo.API;
using static EvviTo.Core.Gstr9;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.GSTR;
using Syncfusion.UI.Xaml.Grid;
using System.Data;
using System.Threading.Tasks;
using EvviTo.Core;
using EvviTo.Controls.Common;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region Submit

        /// <summary>
        /// Returns before any server call whenever a guard fails. InProgress is set only after the
        /// user confirms, so the early returns above that point leave it untouched.
        /// </summary>
        private async void btnFreezeGSTR9_Click(object sender, RoutedEventArgs e)
        {
            // The licence check comes first, so an unlicensed user never reaches the summary or
            // status checks.
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            // A summary mismatch blocks freezing only while the agree checkbox is unchecked.
            // Ticking it lets the flow continue, and the confirmation text below then warns about
            // the mismatch.
            if (!IsSummaryMatch && chkAgreeWithSummary.IsChecked == false)
            {
                MessageBox.Show("Saved Data and Download Data Summary is not Match. Kindly Check the Saved Data and Download Data Summary.", "Freez Data", MessageBoxButton.OK, MessageBoxImage.Hand);
                // Switches the view back to the first tab so the user can compare the saved and
                // downloaded summaries.
                selectedTabIndex = 0;
                return;
            }

            try
            {
                // Every uploaded request must have CheckedFlag equal to 1. If
                // DataSourceReturnStatus is null, the ?. yields null, the comparison with 0 is
                // false, and the check passes through to the FY licence check.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }
                else if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == true)
                {
                    // A status containing "Return Filed" blocks the freeze. The ?. plus == true
                    // treats a null status as not filed.
                    if (ReturnStatus?.Contains("Return Filed") == true)
                    {
                        MessageBox.Show("You can not Freeze the Return because your Return Status is " + ReturnStatus ?? "");
                        return;
                    }
                    else
                    {
                        string strMsg = "";
                        // Chooses the confirmation wording. The mismatch wording appears only when
                        // the summaries differ and the user has ticked the agree checkbox.
                        if(IsSummaryMatch == false && chkAgreeWithSummary.IsChecked == true)
                            strMsg = "Do you want to Freeze return with Mismatch of Software Summary in Saved Data and Download Data? once submitted, no modification will be allowed.";
                        else
                            strMsg = "Do you want to Freeze return? once submitted, no modification will be allowed.";

                        // Only an explicit Yes proceeds. Choosing No falls through to the
                        // InProgress reset without calling the server.
                        if (MessageBox.Show(strMsg, "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // Clears the last action text so the panel does not show a previous
                            // outcome while this call runs.
                            ProgressPanel.apiLastAction = "";
                            InProgress = true;

                            TxnRespWithTransAndRefID txnResp = await FreezeGSTR9Async(GstSession, FilingPeriod);

                            // Shows the server outcome immediately, whether or not the freeze
                            // succeeded.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                            if (txnResp.IsSuccess)
                            {
                                // Subscribers are notified before the local status, status list
                                // and saved data are updated.
                                SubmitGSTR9Completed?.Invoke(this, txnResp);

                                // The new status is "Submitted", not "Return Filed", so the filed
                                // check above does not block a later attempt on this instance.
                                ReturnStatus = "Submitted";

                                // Builds the status row that ties this submission to the client,
                                // GSTIN, period and form.
                                ReturnStatusModel retStatusModel = new ReturnStatusModel();
                                retStatusModel.ClientId = TaxPayerID;
                                retStatusModel.GSTIN = GSTIN;
                                retStatusModel.TransID = txnResp.TransactionID;
                                retStatusModel.FilingPeriod = FilingPeriod;
                                retStatusModel.FormName = "GSTR9";
                                retStatusModel.RefID = txnResp.ReferenceID;
                                // This assigns TransID a second time, so the stored TransID is the
                                // session's TxnID rather than the response's TransactionID.
                                retStatusModel.TransID = GstSession.TxnID;

                                // Adds the new row to the list that the pending-status check above
                                // inspects.
                                DataSourceReturnStatus.Add(retStatusModel);

                                selectedTabIndex = 0;
                                // Status data is saved before the GSTR-9 data, and each save is
                                // bracketed by its own begin and completed events. The GSTR-9 save
                                // events pass on the original sender and event args.
                                SaveReturnStatusDataBegin?.Invoke(this, null);
                                await SaveReturnStatusData();
                                SaveReturnStatusDataCompleted?.Invoke(this, null);

                                SaveDataBegin?.Invoke(sender, e);
                                await SaveGSTR9Data();
                                SaveDataCompleted?.Invoke(sender, e);

                                // Sets the outcome again after both saves, so the panel ends on
                                // the freeze result.
                                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            }
                        }
                    }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                // Any failure in the checks, the server call or the saves is logged to the
                // progress panel and not rethrown. Execution then continues to the InProgress
                // reset.
                Logger.APIError(ex, ProgressPanel);
            }

            // Runs after success, after a declined confirmation and after a caught exception. It
            // is not reached by the early returns inside the try, which all happen before
            // InProgress is set.
            InProgress = false;

        }

        /// <summary>
        /// Builds the submit payload from GSTIN and DataSource.FilingPeriod and hands it to
        /// SharedAPI.ProceedToFileGSTRAsync with the form name "GSTR9" and the
        /// LogUploadDownloadJson setting. The call uses the instance's GstSession and FilingPeriod.
        /// Because it is virtual, a derived control can replace the submit call.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> FreezeGSTR9Async(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR jGSTR = new SubmitGSTR()
            {
                gstin = GSTIN,
                ret_period = DataSource.FilingPeriod,
            };

            // Set before the await, so the text is visible for the whole round trip.
            ProgressPanel.progressText = "Communicating with server...";
            return await SharedAPI.ProceedToFileGSTRAsync(GstSession, "GSTR9", FilingPeriod, jGSTR, LogUploadDownloadJson);
        }

        #endregion

        /// <summary>
        /// Does nothing during form load or while data-load events are suppressed. In other cases
        /// it marks the schedules that have data and then recomputes the tables in order. Table 4
        /// runs before Table 5, so the Table 5 turnover fields that Table 4 writes are already
        /// updated when CalculateTotalForTable5 runs.
        /// </summary>
        private void CallAllTotalEvent()
        {
            if (blnPreventLoadDataEvent || blnFormLoad)
                return;

            MarkSchedulesWithData();
            CalculateTotalForTable4(null, null);
            CalculateTotalForTable5(null, null);
            CalculateTotalForTable6(null, null);
            CalculateTotalForTable7(null, null);
            CalculateTotalForTable8(null, null);
            CalculateTotalForTable10(null, null);
        }
        #region Table 4 - Details of Advances, inward and outward supplies during FY (on which Tax is Payable)

        /// <summary>
        /// Has a TextChanged handler signature, so it can be attached to text boxes directly.
        /// CallAllTotalEvent passes nulls. It checks only blnFormLoad, not blnPreventLoadDataEvent.
        /// </summary>
        private void CalculateTotalForTable4(object sender, TextChangedEventArgs e)
        {
            if (blnFormLoad)
                return;

            try
            {
                // Only the Table 4 object is null-checked. If the Table 5 object is null, the
                // Table 5 assignments throw and the catch records the message. By then the Table 4
                // totals have already been written.
                if (Table4_DetailsOfAdvInOutDuringFyTaxPayable != null)
                {
                    // Each component is rounded to two places with AwayFromZero, and null is
                    // treated as 0, before summing. Example: B2c 100.50, B2b 200.25 and the rest
                    // null give 300.75.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The CGST subtotal has five terms: Export and SEZ contribute nothing here.
                    // The IGST and Cess subtotals have seven terms.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // SGST uses the same five components as CGST.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // IGST includes the Export and SEZ amounts that the CGST and SGST subtotals
                    // leave out.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Credit notes and negative amendments are subtracted, while debit notes and
                    // positive amendments are added. Example: credit 50, debit 20, positive 10 and
                    // negative 5 give -25, so this subtotal can be negative.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLTaxableValue = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLCgst = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLSgst = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLIgst = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLCess = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The total adds the two subtotals just computed and rounds each again.
                    // Example: 300.75 + (-25) = 275.75. These lines must stay after the subtotal
                    // assignments because they read those fields.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                     + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                    
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                              + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Turnover taxable value is the Table 4 total plus Table 5's tax-not-paid
                    // turnover minus the reverse-charge value. Example: 275.75 + 100 - 30 =
                    // 345.75.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The tax turnover columns have no Table 5 term and only subtract the
                    // reverse-charge amount from the Table 4 total. Example: a CGST total of 40
                    // with reverse-charge CGST of 6 gives 34.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // Errors are stored as the panel's database last-action text, not rethrown. Fields
                // assigned before the failure keep their new values.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }

        #endregion
    }
}
