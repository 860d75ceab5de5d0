/*
 * Freezes (submits) a GSTR9 return and recomputes the form's table totals. The freeze button
 * handler runs a chain of guards, asks the user to confirm, and then calls FreezeGSTR9Async, which
 * builds a SubmitGSTR request and hands it to the shared API. On success it raises the completion
 * event, records a new return-status row, and then saves the return-status data and the GSTR9 data
 * in that order. Each save is bracketed by its own begin and completed events. CallAllTotalEvent
 * refreshes schedule markers and every table total unless loading is in progress.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload
    {
        #region Button Event
        private async void btnFreezeGSTR9_Click(object sender, RoutedEventArgs e)
        {
            // Each guard returns before InProgress is set, so there is no busy state to reset on
            // these early exits.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            // A summary mismatch blocks the freeze only while the agree box is unticked. Ticking
            // it lets the freeze go on with a mismatch-specific confirmation message.
            if (!IsSummaryMatch && chkAgreeWithSummary.IsChecked == false)
            {
                MessageBox.Show("Saved Data and Download Data Summary is not Match. Kindly Check the Saved Data and Download Data Summary.", "Freez Data", MessageBoxButton.OK, MessageBoxImage.Hand);
                selectedTabIndex = 0;
                return;
            }

            try
            {
                // Any status row whose CheckedFlag is not exactly 1 blocks the freeze. With a null
                // list the count is null, the comparison is false, and the check passes.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }
                // A null ReturnStatus evaluates to false here, so it is treated as not yet filed.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not Freeze the Return because your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                string messageStr = "";
                if (!IsSummaryMatch && chkAgreeWithSummary.IsChecked == true)
                {
                    messageStr = "Do you want to Freeze return with Mismatch of Software Summary in Saved Data and Download Data? once submitted, no modification will be allowed.";
                }
                else
                {
                    messageStr = "Do you want to Freeze return? once submitted, no modification will be allowed.";
                }
                // Answering No skips the submission and falls through to clear InProgress.
                if (MessageBox.Show(messageStr, "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Clearing the last action first means the panel shows only this call's
                    // outcome.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await FreezeGSTR9Async(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR9Completed?.Invoke(this, txnResp);

                        // The local status changes to Submitted before either save runs,
                        // regardless of whether the saves succeed.
                        ReturnStatus = "Submitted";
                        ReturnStatusModel returnStatus = new ReturnStatusModel();
                        returnStatus.ClientId = TaxPayerID;
                        returnStatus.GSTIN = GSTIN;
                        returnStatus.TransID = txnResp.TransactionID;
                        returnStatus.FilingPeriod = FilingPeriod;
                        returnStatus.FormName = "GSTR9";
                        returnStatus.RefID = txnResp.ReferenceID;
                        returnStatus.TransID = GstSession.TxnID;
                        // The new submission is added to the list, when there is one, before it is
                        // saved, so the save includes it. With no loaded list the submission is not
                        // recorded: the status save fails and leaves the stored rows unchanged,
                        // and only the data save takes effect.
                        DataSourceReturnStatus?.Add(returnStatus);
                        selectedTabIndex = 0;
                        // The return-status save runs and completes before the GSTR9 data save
                        // begins.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch logs to the progress panel without returning, so InProgress is still
                // cleared below.
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        public virtual async Task<TxnRespWithTransAndRefID> FreezeGSTR9Async(APISession ApiSesssion, string ReturnPeriod)
        {
            // The request takes its gstin from the control and its period from
            // DataSource.FilingPeriod, not from the ReturnPeriod parameter.
            var obj = new SubmitGSTR();
            obj.gstin = GSTIN;
            obj.ret_period = DataSource.FilingPeriod;
            ProgressPanel.progressText = "Communicating with server...";


            // Sends the form name GSTR9 with the control's session and filing period. The JSON
            // logging flag is passed on unchanged.
            return await SharedAPI.ProceedToFileGSTRAsync<SubmitGSTR>(GstSession, "GSTR9", FilingPeriod, obj, LogUploadDownloadJson);
        }
        #endregion Button Event

        #region All Total Check boxes and text boxes change event

        private void CallAllTotalEvent()
        {
            // The method skips all work during form load, or while data-load events are
            // suppressed, so totals are not recomputed while fields are still being filled.
            if (blnPreventLoadDataEvent || blnFormLoad)
            {
                return;
            }

            // Schedule markers are refreshed first, then each table total is recalculated with
            // null sender and event arguments.
            MarkSchedulesWithData();
            CalculateTotalForTable4(null, null);
            CalculateTotalForTable5(null, null);
            CalculateTotalForTable6(null, null);
            CalculateTotalForTable7(null, null);
            CalculateTotalForTable8(null, null);
            CalculateTotalForTable10(null, null);
            CalculateTotalForTable9(null, null);
        }
        #endregion All Total Check boxes and text boxes change event
    }
}
