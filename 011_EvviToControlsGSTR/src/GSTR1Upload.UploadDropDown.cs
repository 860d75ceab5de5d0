/*
 * Runs when the GSTR-1 upload drop-down closes: it saves the GSTR-1 data, then passes a chain of
 * guards (month, return status, schedule selection, software validation, licence record limits)
 * where any failure shows a message and returns before upload starts. After the user confirms, it
 * uploads in repeated passes until PayloadGenerationCompleteFlag is true, recording each
 * successful pass's reference ID as a ReturnStatusModel row. The shared fields lstUploadSchedules,
 * lstReferenceID, CurrentProcessRecords, PayloadGenerationCompleteFlag and InProgress carry state
 * between this handler and the upload, flag and save methods it awaits. It then saves the
 * return-status rows and the GSTR-1 data again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        private async void btnUploadGSTR1_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month "00" is the value the message calls "All"; an upload needs one specific
                // filing month.
                if(Month=="00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                // The save runs before the return-status check, so data is saved even when the
                // status then blocks the upload.
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR1Data();
                SaveDataCompleted?.Invoke(sender, e);

                // A null ReturnStatus makes both Contains checks false through "?? false", so an
                // unknown status does not block the upload.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("You can not upload data now because your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                // The drop-down's content is a CheckListBox whose selected items carry the
                // schedule names, such as "B2B" or "HSN".
                var checklist = (sender as DropDownButtonAdv).Content as CheckListBox;

                if (checklist.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }

                // Rebuilt on each close so that only the schedules ticked this time reach the
                // record counts and SetUploadFlag below.
                lstUploadSchedules = new List<string>();
                foreach (var uploadOption in checklist.SelectedItems)
                {
                    lstUploadSchedules.Add(((CheckListBoxItem)uploadOption).Content.ToString());
                }
                // The dialog appears only while validation is not done; answering No skips
                // validation and the upload goes on without it.
                if (!blnDataValidationCompleted && MessageBox.Show("Software Data Validation not done. Do you want to continue with data validation? ", "Data Validation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    await ValidateData(true);
                    await Task.Delay(2500);
                    // With errors found, No cancels the upload and Yes continues despite them;
                    // with no errors there is no prompt.
                    if (ValidationErrorList.Count > 0 &&  MessageBox.Show("Error Found in Software Data Validation. Do you want to continue upload by skipping the software validation error?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.No)
                    {
                        return;
                    }
                }

                // Corporate versions are limited by the total NumberOfTransactions, not by the
                // count of records in the selected schedules.
                if (IsCorporateVersion && NumberOfTransactions > NumberOfTransactionsSupported)
                {
                    MessageBox.Show($"Total Records ({NumberOfTransactions}) are exceeded than Number of Transactions Supported ({NumberOfTransactionsSupported}) in your EvviTo Corporate Version. Contact Northwind Softworks Pvt. Ltd. for upgrading your Transaction Limit.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // The per-schedule checks below read this copy of DataSource.
                _DataSource = DataSource;
                // An empty licence year or a "Demo" licence limits the consolidated count for the
                // selected schedules to 200: 200 passes, 201 stops the upload.
                if (String.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    if (GetCountNoOfRecordsToUpload(lstUploadSchedules) > 200)
                    {
                        MessageBox.Show("Now Free Version is supported only Consolidated 200 Records only. Your consolidated records are more than 200 and it will not uploaded in Free Version. For support of more than 200 records purchase License Version.", "Upload Data", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }
                else if (!IsCorporateVersion)
                {
                    // A licensed non-corporate version is checked twice against 5000: first the
                    // records to upload in the selected schedules, then the total transactions.
                    // For example, 4000 selected records but 6000 transactions are still refused
                    // by the second check.
                    var recordsToUpload = this.GetCountNoOfRecordsToUpload(lstUploadSchedules);
                    if (recordsToUpload > 5000)
                    {
                        MessageBox.Show($"This Return contains High Volume Data in Schedules. Total Records to upload are {recordsToUpload}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else if(NumberOfTransactions>5000)
                    {
                        MessageBox.Show($"This Return contains High Volume Data in Schedules. Total Records are {NumberOfTransactions}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                // Each schedule that is ticked and holds more than 5000 records not flagged "U"
                // raises one shared warning. Unlike the checks above, this warning does not stop
                // the upload. A null data source or a null list gives a null count, and a null
                // count compared with 5000 is false, so it is skipped.
                if (!IsCorporateVersion)
                {
                    var blnSchedule5000RecordsExceed = false;

                    if (_DataSource?.B2BAInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("B2BA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.B2BInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("B2B"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.B2CLAInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("B2CLA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.B2CLInvs?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("B2CL"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.B2CS?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("B2CS"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.B2CSA?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("B2CSA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.CreditDebitsRegDealer?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("CDNR"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("CDNRA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.CreditDebitsUnRegDealer?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("CDNUR"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("CDNURA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.DocIssued?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("DOC_ISSUE"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.Export?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("EXP"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.ExportAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("EXPA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.HsnSac?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("HSN"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    // The HSN B2B and B2C summaries are also counted when the FY start year is
                    // after 2024, the period is not "042025" and the bifurcation setting is on, or
                    // on a sandbox ASP for FY 2023-2024 months other than 04 to 06 or any later
                    // FY. For example, FY "2025-2026" with period "052025" and the setting on
                    // qualifies. If FY does not start with four digits, Convert.ToInt16 throws and
                    // the outer catch logs the error.
                    if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction) || (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                    {
                        if (_DataSource?.HsnB2BSummary?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("HSN"))
                        {
                            blnSchedule5000RecordsExceed = true;
                        }
                        if (_DataSource?.HsnB2CSummary?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("HSN"))
                        {
                            blnSchedule5000RecordsExceed = true;
                        }
                    }
                    if (_DataSource?.TaxLiabilities?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("AT"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    
                    if (_DataSource?.TaxLiabilitiesAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("ATA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.taxPaid?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("TXPD"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (_DataSource?.taxPaidAmedment?.Where(x => x.ctlUploadFlag != "U")?.Count() > 5000 && lstUploadSchedules.Contains("TXPDA"))
                    {
                        blnSchedule5000RecordsExceed = true;
                    }
                    if (blnSchedule5000RecordsExceed)
                    {
                        MessageBox.Show("This Return contains High Volume Data in Schedules. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                // Answering No ends the handler without uploading.
                if (MessageBox.Show("Do you want to upload the data? Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    var PayloadCount = 0;
                    int TotalProcessRecords = 0;
                    lstReferenceID = new List<string>();
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    ProgressPanel.progressText = "Generating Json for Upload...";
                    PayloadGenerationCompleteFlag = false;
                    await Task.Delay(100);
                    // Each pass uploads one payload. Within this method the exit flag is set only
                    // in the failure branch.
                    while (!PayloadGenerationCompleteFlag)
                    {
                        PayloadCount = PayloadCount + 1;
                        // CurrentProcessRecords still holds the previous pass's count here, so the
                        // running total lags one pass. For example, after passes of 300 and 250
                        // records, the third pass reports 550 and "Part3".
                        if (CurrentProcessRecords > 0)
                        {
                            TotalProcessRecords = TotalProcessRecords + CurrentProcessRecords;
                            InProgress = true;
                            ProgressPanel.apiLastAction = "Uploaded Consolidated " + TotalProcessRecords + " Invoice.Generating Json for Upload Part" + PayloadCount.ToString() + "...";
                            await Task.Delay(200);
                        }
                        // Reset so that the next pass adds only what this upload processed.
                        CurrentProcessRecords = 0;

                        var txnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        await Task.Delay(50);
                        if (txnResp.IsSuccess)
                        {
                            this.UploadDataCompleted?.Invoke(this, txnResp);
                            ReturnStatus = "Data Uploaded";
                            // On success the selected schedules' upload flags are set with a true
                            // result before the reference is recorded.
                            await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess);

                            var RS = new ReturnStatusModel();
                            RS.ClientId = TaxPayerID;
                            RS.GSTIN = GSTIN;
                            RS.TransID = txnResp.TransactionID;
                            RS.FilingPeriod = FilingPeriod;
                            RS.FormName = "GSTR1";
                            RS.RefID = txnResp.ReferenceID;
                            // TransID keeps GstSession.TxnID, because this assignment comes after
                            // the one from txnResp.
                            RS.TransID = GstSession.TxnID;
                            DataSourceReturnStatus?.Add(RS);
                            lstReferenceID.Add(txnResp.ReferenceID);
                            // Sets selectedTabIndex to 1 after every successful pass.
                            selectedTabIndex = 1;
                        }
                        else
                        {
                            // A failed pass still calls SetUploadFlag, with false, and ends the
                            // loop; payloads that succeeded earlier keep their recorded
                            // references.
                            await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess);
                            PayloadGenerationCompleteFlag = true;
                        }

                    }


                    // The status check starts at once only when exactly one payload succeeded;
                    // with none or several it does not.
                    if(lstReferenceID.Count()==1)
                    {
                        btnCheckReturnStatus_Click(sender, e);
                    }
                    // The new return-status rows are saved first, then the GSTR-1 data is saved
                    // again after the upload flags were updated.
                    SaveReturnStatusDataBegin?.Invoke(this, null);
                    await SaveReturnStatusData();
                    SaveReturnStatusDataCompleted?.Invoke(this, null);

                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1Data();
                    SaveDataCompleted?.Invoke(sender, e);
                    // Cleared so the next upload starts with no references.
                    lstReferenceID = new List<string>();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a failed cast or a failed upload, is logged
                // instead of leaving this async void handler.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after normal completion or a caught exception; the early returns inside try
            // all happen before InProgress is set true.
            InProgress = false;
        }


    }
}
