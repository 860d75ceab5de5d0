/*
 * Handles a button that has the B2B and CDNR schedules flagged through SetUploadFlag, then clears
 * the upload and payload-generated flags on just the records held in B2BNotInDownloadData and
 * CDNNotInDownloadData. Progress and the outcome are reported through ProgressPanel, whose busy
 * state is reset when the handler finishes, including after a logged exception.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Button Click events

        /// <summary>
        /// Being an async void event handler, it catches exceptions itself, because none could be
        /// observed by the caller.
        /// </summary>
        private async void btnUnmarkMissingData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the status strings first keeps messages from an earlier action from
                // showing beside this one.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                if ((this.B2BNotInDownloadData != null && this.B2BNotInDownloadData.Count > 0)
                   || (this.CDNNotInDownloadData != null && this.CDNNotInDownloadData.Count > 0)
                              )
                {
                    List<string> lstSchedule = new List<string>();


                    lstSchedule.Add("B2B");
                    lstSchedule.Add("CDNR");

                    ProgressPanel.progressText = "Please wait marking all records as Uploaded for B2B and CDNR";
                    // Awaiting a short delay yields to the UI thread so the new progress text can
                    // render before the work continues.
                    await Task.Delay(100);
                    
                    PayloadGenerationCompleteFlag = true;
                    // This must finish before the loops below, because the missing records are
                    // first flagged with the rest and only then unmarked; the reverse order would
                    // overwrite the unmarking.
                    await SetUploadFlag(lstSchedule, true);
                    
                    bool recordFound = false;

                    if (B2BNotInDownloadData != null && this.B2BNotInDownloadData.Count > 0)
                    {
                        ProgressPanel.progressText = "Please wait Unmarking B2B missing record for upload.";
                        await Task.Delay(100);
                        
                        foreach (B2BInv b2b in B2BNotInDownloadData)
                        {
                            recordFound = true;
                            // An empty upload flag and a zero payload flag leave each missing
                            // invoice unmarked, so the Upload button can pick it up again.
                            b2b.ctlUploadFlag = "";
                            b2b.PayLoadGeneratedFlag = 0;
                        }
                    }

                    if (CDNNotInDownloadData != null && this.CDNNotInDownloadData.Count > 0)
                    {
                        ProgressPanel.progressText = "Please wait Unmarking CDNR missing record for upload.";
                        await Task.Delay(100);
                        
                        foreach (CreditDebitRegistredDealer cdnr in CDNNotInDownloadData)
                        {
                            recordFound = true;
                            cdnr.ctlUploadFlag = "";
                            cdnr.PayLoadGeneratedFlag = 0;
                        }
                    }

                    ProgressPanel.progressText = "";
                    if (recordFound)
                        ProgressPanel.dbLastAction = "Missing Records Successfully Unmarked for Upload. You can now upload it using Upload button.";
                    else
                        ProgressPanel.dbLastAction = "Missing Records not present for Unmark.";
                }
                else
                {
                    ProgressPanel.progressText = "";
                    ProgressPanel.dbLastAction = "Missing Records not present for Unmark.";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // Runs after both normal completion and a caught exception, so the panel never stays
            // busy.
            ProgressPanel.inProgress = false;
        }
        #endregion Button Click events
    }
}
