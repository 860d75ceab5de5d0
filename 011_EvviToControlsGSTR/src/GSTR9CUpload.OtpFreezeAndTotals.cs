/*
 * Polls for an OTP forwarded by email on a countdown timer, submits (freezes) the GSTR-9C return,
 * and recalculates the reconciliation totals. OTPTimerTick counts SecondsElapsed down and, at each
 * multiple of TryFetchOTPEverySeconds, queues CheckForOTPonCloud on the Dispatcher.
 * OTPFetchInProgress keeps those fetches from overlapping, and a six-character reply is stored in
 * EVCOTP and stops the timer. The freeze handler checks the licence and status, asks for
 * confirmation, calls FreezeGSTR9CAsync, and on success saves status and data in order.
 * CallAllTotalEvent runs table 5 before table 7 because table 5 writes table 7's adjusted
 * turnover.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using static EvviTo.API.GspAPI;
using Newtonsoft.Json;
using System.IO.Compression;
using Syncfusion.Pdf;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using Syncfusion.DocToPDFConverter;
using EvviTo.API;
using System.Timers;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// OTP Timer Tick event to track seconds elapsed and display in the intreval and also to Stop timer after defined 5 min.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OTPTimerTick(object sender, EventArgs e)
        {
            // SecondsElapsed is a remaining-time countdown, so each tick takes one second off.
            SecondsElapsed--;
            // The timer stops only when the count hits exactly zero, and the zero tick still runs
            // the steps below.
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            // The remaining seconds become a TimeSpan, so 125 seconds gives 00:02:05.
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            // A zero or negative interval turns polling off and keeps the modulo from dividing by
            // zero. With an interval of 10, fetches are queued at 290, 280 and so on. Zero also
            // qualifies because 0 % 10 is 0, so one last fetch is queued as the timer stops.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && (SecondsElapsed) % _Session.TryFetchOTPEverySeconds == 0)
            {
                // The flag is set before queueing so that the next tick skips polling until this
                // fetch clears it.
                OTPFetchInProgress = true;
                // BeginInvoke queues the fetch on the UI thread and returns without waiting for
                // it.
                Dispatcher.BeginInvoke(() =>
                {
                    CheckForOTPonCloud();
                });
            }
        }

        /// <summary>
        /// This function will connect to GST Portal and get Forwarded OTP on registered user Email ID.
        /// </summary>
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            // Every attempt is counted, and the count appears in the failure message below.
            FetchOTPAttempt++;
            string sResp;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                sResp = await EvviTo.API.GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                sResp = null;
            }
            // && binds tighter than ||, so this succeeds when the response is six characters long
            // or when EVCOTP already holds six characters. An OTP already held is replaced
            // only by a six-character sResp.
            if (!string.IsNullOrEmpty(sResp) && sResp.Length == 6 || !string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6)
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";                
                // OTPFetchInProgress stays true on this path, so later ticks queue no further
                // fetch.
                timOTP.Stop();
                if (!string.IsNullOrEmpty(sResp) && sResp.Length == 6)
                    EVCOTP = sResp;
            }
            else
            {
                // The flag is cleared only on failure, which lets the next matching tick retry.
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(sResp))
                {
                    // A non-empty reply that is not six characters is read as a JSON error
                    // payload. If parsing fails, resperr stays null and the message shows only the
                    // attempt number and a bare ":".
                    RespErrPl resperr = null;
                    try
                    {
                        resperr = JsonConvert.DeserializeObject<RespErrPl>(sResp);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt.ToString() + System.Environment.NewLine + resperr?.error?.error_cd + ":" + resperr?.error?.message;
                }
                else
                {
                    // This covers a null or empty reply, including one caused by the caught
                    // exception.
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server"  ;
                }
            }
            // The busy flags are cleared on success and on failure alike.
            ProgressPanel.inProgress = false;
            InProgress = false;
        }


     

        private async void btnFreezeGSTR9C_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Every status row must have CheckedFlag equal to 1. A null DataSourceReturnStatus
                // counts as nothing pending.
                if ((DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1)?.Count() ?? 0) > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion)) return;
                {                
                    // A null ReturnStatus is treated as not filed.
                    if (this.ReturnStatus?.Contains("Return Filed") ?? false)
                    {
                        MessageBox.Show(@"You can not Freeze the Return because your Return Status is " + this.ReturnStatus ?? "");
                        return;
                    }

                    // Only a Yes answer continues; No falls through to clear InProgress.
                    if (MessageBox.Show(@"Do you want to Freeze return? once submitted, no modification will be allowed.", "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        ProgressPanel.apiLastAction = "";
                        InProgress = true;
                        TxnRespWithTransAndRefID txnResp = await FreezeGSTR9CAsync(this.GstSession, this.FilingPeriod);
                       
                            // The outcome is shown whether or not the freeze succeeded.
                            ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            if (txnResp.IsSuccess)
                            {
                                // On success the steps run in order: notify completion, mark the
                                // status Submitted, save the status between its Begin and
                                // Completed events, then save the return data between its own
                                // events.
                                SubmitGSTR9CCompleted?.Invoke(this, txnResp);
                                ReturnStatus = @"Submitted";
                                SaveReturnStatusDataBegin?.Invoke(this, null);
                                await SaveReturnStatusData();
                                SaveReturnStatusDataCompleted?.Invoke(this, null);
                                SaveDataBegin?.Invoke(sender, e);
                                await SaveGSTR9CData();
                                SaveDataCompleted?.Invoke(sender, e);
                                // The outcome is written again last, so it is the final action
                                // text after both saves.
                                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                            }                       
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception at any step, including either save, is reported on the progress
                // panel. Steps already done are not undone.
                Logger.APIError(ex, this.ProgressPanel);
            }
            // The early returns above leave before InProgress is set, so only the confirmed path
            // needs this reset.
            InProgress = false;
        }
        /// <summary>
        /// The payload is built from instance properties. ret_period comes from
        /// DataSource.FilingPeriod, while the portal call is given this.FilingPeriod.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<TxnRespWithTransAndRefID> FreezeGSTR9CAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            EvviTo.API.SubmitGSTR gstr9DSubmit = new EvviTo.API.SubmitGSTR();
            gstr9DSubmit.gstin = this.GSTIN;
            gstr9DSubmit.ret_period = this.DataSource.FilingPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            EvviTo.API.TxnRespWithTransAndRefID txnResp = await EvviTo.API.SharedAPI.ProceedToFileGSTRAsync<EvviTo.API.SubmitGSTR>(this.GstSession, "GSTR9C", this.FilingPeriod, gstr9DSubmit, LogUploadDownloadJson);
            return txnResp;
        }

        /// <summary>
        /// Recalculates the totals of all tables.
        /// </summary>
        void CallAllTotalEvent()
        {
            // Totals are skipped while the form loads or while load-data events are suppressed.
            if (blnPreventLoadDataEvent || blnFormLoad) return;
            MarkSchedulesWithData();
            // The table handlers double as text-changed handlers, so they are called here with
            // null sender and args.
            CalculateTotalForTable5(null, null);
            CalculateTotalForTable7(null, null);
            CalculateTotalForTable9(null, null);
            CalculateTotalForTable12(null, null);
            CalculateTotalForTable14(null, null);


        }


        private void CalculateTotalForTable5(object sender, TextChangedEventArgs e)
        {
            // The guard is repeated because this method is also called directly as an event
            // handler.
            if (blnFormLoad) return;
            try
            {
                if (Table5_ReconciliationOfGrossTurnover != null)
                {
                    // Each term is rounded to two decimals away from zero, and a null table value
                    // counts as 0, so 12.3456 becomes 12.35. "- +x" is subtraction, so six terms
                    // are subtracted: credit notes issued after year end, Apr–Jun 2017 turnover,
                    // unbilled revenue at year end, advances at year start, SEZ-to-DTA and
                    // composition-period turnover. The other nine terms are added. Example:
                    // Turnover 1000, DeemedSupply 50, credit notes after year end 20.5 and the
                    // rest 0 give 1029.5.
                    Table5_ReconciliationOfGrossTurnover.AnnualTurnoverAfterAdjustment = Math.Round(Table5_ReconciliationOfGrossTurnover?.Turnover ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtBegFY ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtEndFY ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.DeemedSupply ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.CreditNotesIssuedAfterEndOfFY ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.TradeDiscountsAccounted ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.TurnoverAprToJun2017 ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtEndFY ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                Math.Round(Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtBegFY ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                +Math.Round(Table5_ReconciliationOfGrossTurnover?.CreditNotesAccounted ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                +Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentOnSupplySezToDtaUnit ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                                +Math.Round(Table5_ReconciliationOfGrossTurnover?.TurnoverForCompositionSchemePeriod ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                +Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverSec15 ?? 0, 2, MidpointRounding.AwayFromZero) +
                                                                                +Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToForeignExchangeFluctuation ?? 0, 2, MidpointRounding.AwayFromZero)                                                                              
                                                                                +Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToOtherReason ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                ;

                    // The unreconciled amount is the GSTR-9 declared turnover minus the adjusted
                    // figure, so 1100 − 1029.5 = 70.5.
                    Table5_ReconciliationOfGrossTurnover.UnReconciledTurnover= Math.Round(Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverDeclaredInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero) -
                                                                              Math.Round(Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverAfterAdjustment ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The adjusted turnover is copied into table 7 only when table 7 exists. Table
                    // 7's own totals are not recomputed here; CallAllTotalEvent runs that next.
                    if (Table7_ReconciliationOfTaxableTurnover != null)
                    {
                        Table7_ReconciliationOfTaxableTurnover.AnnualTurnoverAfterAdjustments = Table5_ReconciliationOfGrossTurnover.AnnualTurnoverAfterAdjustment;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown on the panel's db action text instead of being thrown to the
                // caller.
                this.ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }

        private void CalculateTotalForTable7(object sender, TextChangedEventArgs e)
        {
            if (blnFormLoad) return;
            try
            {
                if (Table7_ReconciliationOfTaxableTurnover != null)
                {
                    // Taxable turnover is the adjusted turnover minus exempt/nil/non-GST,
                    // zero-rated-without-tax and reverse-charge supplies. Example: 1029.5 − 200 −
                    // 100 − 29.5 = 700.
                    Table7_ReconciliationOfTaxableTurnover.TaxableTurnoverAsPerAdjustment = Math.Round(Table7_ReconciliationOfTaxableTurnover?.AnnualTurnoverAfterAdjustments ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                          - Math.Round(Table7_ReconciliationOfTaxableTurnover?.OtherTurnoverExemptedNilRatedNonGstNoSupply ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                          - Math.Round(Table7_ReconciliationOfTaxableTurnover?.ZeroRatedSuppliesWithoutPaymentOfTax ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                          - Math.Round(Table7_ReconciliationOfTaxableTurnover?.ReverseChargeSupply ?? 0, 2, MidpointRounding.AwayFromZero);

                    // With 750 declared in GSTR-9 and 700 from the step above, the unreconciled
                    // taxable turnover is 50.
                    Table7_ReconciliationOfTaxableTurnover.UnreconciledTaxableTurnover = Math.Round(Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverDeclaredInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                          - Math.Round(Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverAsPerAdjustment ?? 0, 2, MidpointRounding.AwayFromZero);
                                                                                         
                }
            }
            catch (Exception ex)
            {
                this.ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }     
    }
}
