/*
 * Handles the summary-generation button on the GSTR1A upload control. It blocks the "All" month
 * and filed or submitted returns, then asks for confirmation before calling SubmitGSTR1Async with
 * true. On success it records a return-status row, then saves the status data and then the GSTR1A
 * data, raising begin and completed events around each save. Any exception is logged to the
 * progress panel.
 */
using System;
using System.Data.Entity;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Events

        private async void btnGenerateSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                // A null ReturnStatus makes both checks false, so the action is allowed.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("Action not allowed because your Return Status is " + ReturnStatus);
                    return;
                }
                if (MessageBox.Show("Do you want to generate summary?","Generate Summary",MessageBoxButton.YesNo,MessageBoxImage.Question)== MessageBoxResult.Yes)
                {
                    // Cleared before the call so the panel does not keep a previous outcome while
                    // this one runs.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await SubmitGSTR1Async(GstSession, FilingPeriod, true);
                    // The outcome is shown whether or not the submit succeeded.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {                        
                        UploadDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Data Uploaded";
                        ReturnStatusModel returnStatusModel = new ReturnStatusModel();
                        returnStatusModel.ClientId = TaxPayerID;
                        returnStatusModel.GSTIN = GSTIN;
                        returnStatusModel.TransID = txnResp.TransactionID;
                        returnStatusModel.FilingPeriod = FilingPeriod;
                        returnStatusModel.FormName = "GSTR1A";
                        returnStatusModel.RefID = txnResp.ReferenceID;
                        returnStatusModel.TransID = GstSession.TxnID;
                        // Added to the grid source, when there is one, before the save, so
                        // SaveReturnStatusData runs with the new row already in it.
                        DataSourceReturnStatus?.Add(returnStatusModel);
                        selectedTabIndex = 1 ;
                        // The status save runs before the data save; if either throws, its
                        // completed event and the later steps are skipped and the catch logs the
                        // error.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR1AData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // Reached after success, a "No" answer or a caught exception; the early returns leave
            // before InProgress was set.
            InProgress = false;
        }
        #endregion
    }
}
