/*
 * Handles the Generate Summary button for a GSTR-1 upload. It checks that a single month is
 * selected and that the return is not filed or submitted, then asks for a Yes confirmation before
 * submitting the filing period through SubmitGSTR1Async. On success it adds a new return-status
 * row, then saves return-status data and GSTR-1 data in turn, raising a begin and a completed
 * event around each save. ProgressPanel.apiLastAction and InProgress hold the progress state shown
 * while this runs.
 */
using System;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{

    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        private async void btnGenerateSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A month of "00" stands for All here, so a summary needs one specific month.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // The null-conditional checks let a null ReturnStatus pass as neither filed nor
                // submitted.
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("Action not allowed because your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                if (MessageBox.Show("Do you want to generate summary?", "Generate Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // The response supplies the outcome text, the success flag and the transaction
                    // and reference IDs used below.
                    TxnRespWithTransAndRefID txnResp = await SubmitGSTR1Async(GstSession, FilingPeriod, true);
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
                        returnStatusModel.FormName = "GSTR1";
                        returnStatusModel.RefID = txnResp.ReferenceID;
                        returnStatusModel.TransID = GstSession.TxnID;
                        DataSourceReturnStatus.Add(returnStatusModel);
                        selectedTabIndex = 1;

                        // Each save is awaited, so its Completed event fires only after it
                        // finishes, and return-status data is saved before GSTR-1 data.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR1Data(); 
                        SaveDataCompleted?.Invoke(sender, e);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, since an async void handler has no
                // caller to catch them.
                Logger.APIError(ex, ProgressPanel);
            }

            // This line is reached after a No answer, a failed response or a caught exception; the
            // early returns above exit before InProgress was set.
            InProgress = false;
        }


    }
}
