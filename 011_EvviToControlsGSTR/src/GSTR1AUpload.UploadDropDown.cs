/*
 * Handles the closing of the upload drop-down for GSTR1A data. It saves pending data first, then
 * runs a chain of guards: month, return status, selected schedules, validation, and licence and
 * volume limits. After the user confirms, it uploads in repeated passes until the completion flag
 * is set. Each successful pass records a return-status row and a reference ID and updates the
 * upload flags for the chosen schedules. Afterwards it saves return-status and GSTR1A data again,
 * with begin and completed events around each save. Fields such as lstUploadSchedules,
 * _DataSource, CurrentProcessRecords and PayloadGenerationCompleteFlag carry state between these
 * steps and the rest of the partial class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Threading.Tasks;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1A_Upload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// This is an async void event handler, so any failure must be caught inside it. The catch
        /// at the end logs the failure, and execution then reaches the InProgress reset.
        /// </summary>
        private async void btnUploadGSTR1_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" is the All-months choice, and upload needs a single month, so in that case
                // nothing is saved or uploaded.
                if (Month == "00")
                {
                    System.Windows.MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                // Pending edits are saved before the return-status check, so they are persisted
                // even when the upload is refused just below.
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR1AData();

                SaveDataCompleted?.Invoke(sender, e);
                // These are substring checks: any status containing either phrase blocks the
                // upload, and a null status lets it continue.
                if (this.ReturnStatus != null && (this.ReturnStatus.Contains("Return Filed") || this.ReturnStatus.Contains("Submitted")))
                {
                    System.Windows.MessageBox.Show("You can not upload data now because your Return Status is " + ReturnStatus);
                    return;
                }

                // The drop-down content is expected to be a CheckListBox. If the sender is not a
                // DropDownButtonAdv or its content is something else, the null dereference on the
                // next line is caught and logged.
                var DropDown = (sender as DropDownButtonAdv).Content as CheckListBox;

                if (DropDown.SelectedItems.Count == 0)
                {
                    System.Windows.MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }

                // The item texts become the schedule codes, such as B2B or CDNR, that the checks
                // below look up with an exact-string Contains on this list. Item content must
                // therefore match those codes exactly.
                lstUploadSchedules = new List<string>();
                foreach (CheckListBoxItem item in DropDown.SelectedItems)
                {
                    lstUploadSchedules.Add(item.Content.ToString());
                }

                // Declining the first prompt skips validation and still proceeds. Only accepting
                // it and then answering No to the error prompt stops the upload.
                if (!blnDataValidationCompleted)
                {
                    if (System.Windows.MessageBox.Show("Software Data Validation not done. Do you want to continue with data validation? ", "Data Validation", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        await ValidateData(true);
                        // Waits 2.5 seconds after validation before reading ValidationErrorList.
                        await Task.Delay(2500);

                        if (ValidationErrorList.Count > 0)
                        {
                            if (System.Windows.MessageBox.Show("Error Found in Software Data Validation. Do you want to continue upload by skipping the software validation error?", "Upload Data", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.No)
                                return;
                        }
                    }
                }

                if (IsCorporateVersion)
                {
                    // Corporate licences are capped by NumberOfTransactionsSupported; for example,
                    // 12000 records against a 10000 limit stops here.
                    if (NumberOfTransactions > NumberOfTransactionsSupported)
                    {
                        System.Windows.MessageBox.Show($"Total Records ({NumberOfTransactions}) are exceeded than Number of Transactions Supported ({NumberOfTransactionsSupported}) in your GalreRen GST Corporate Version. Contact Contoso Software House for upgrading your Transaction Limit.", "High Volume Data",
                          System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                        return;
                    }
                }
                _DataSource = this.DataSource;
                // An empty licence year, or one containing Demo, is treated as the free tier. More
                // than 200 records in the selected schedules stops the upload: 201 blocks, 200
                // passes. This branch runs whether or not IsCorporateVersion is set.
                if (string.IsNullOrEmpty(this.LicenseYear) || this.LicenseYear.Contains("Demo"))
                {
                    if (GetCountNoOfRecordsToUpload(lstUploadSchedules) > 200)
                    {
                        System.Windows.MessageBox.Show("Now Free Version is supported only Consolidated 200 Records only. Your consolidated records are more than 200 and it will not uploaded in Free Version. For support of more than 200 records purchase License Version.", "Upload Data", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        return;
                    }
                }
                else
                {
                    // For a licensed non-corporate version, both the count for the selected
                    // schedules and the overall NumberOfTransactions must be at most 5000.
                    if (!IsCorporateVersion)
                    {

                        long NoOfRecords = GetCountNoOfRecordsToUpload(lstUploadSchedules);
                        if (NoOfRecords > 5000)
                        {
                            System.Windows.MessageBox.Show($"This Return contains High Volume Data in Schedules. Total Records to upload are {NoOfRecords}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data",
                                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                            return;
                        }

                        if (NumberOfTransactions > 5000)
                        {
                            System.Windows.MessageBox.Show($"This Return contains High Volume Data in Schedules. Total Records are {NumberOfTransactions}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                            return;
                        }
                    }
                }
                // The per-schedule check counts, in each selected schedule, the records whose
                // ctlUploadFlag is not "U". If _DataSource or a list is null, the lifted
                // comparison of null with 5000 is false, so that schedule is skipped. A true flag
                // only shows a warning; the method still continues to the upload prompt.
                if (!IsCorporateVersion)
                {
                    bool blnNotAllowToUploadInNonCorporate = false;

                    if (_DataSource?.B2BAInvs?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("B2BA"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.B2BInvs?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("B2B"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.B2CLAInvs?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("B2CLA"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.B2CLInvs?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("B2CL"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.B2CS?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("B2CS"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.B2CSA?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("B2CSA"))
                        blnNotAllowToUploadInNonCorporate = true;

                    // The credit and debit note lists are matched to the CDNR, CDNRA, CDNUR and
                    // CDNURA codes.
                    if (_DataSource?.CreditDebitsRegDealer?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("CDNR"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.CreditDebitsRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("CDNRA"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.CreditDebitsUnRegDealer?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("CDNUR"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.CreditDebitsUnRegDealerAmedment?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("CDNURA"))
                        blnNotAllowToUploadInNonCorporate = true;

                    if (_DataSource?.DocIssued?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("DOC_ISSUE"))
                        blnNotAllowToUploadInNonCorporate = true;

                    if (_DataSource?.Export?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("EXP"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.ExportAmedment?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("EXPA"))
                        blnNotAllowToUploadInNonCorporate = true;

                    if (_DataSource?.HsnSac?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("HSN"))
                        blnNotAllowToUploadInNonCorporate = true;
                    // The HSN B2B and B2C summaries count toward the HSN limit only in two cases.
                    // The first is when the FY starts after 2024, the period is not 042025 and the
                    // production switch is on. The second is when the ASP name contains SANDBOX
                    // and the FY is either 2023-2024 outside months 04 to 06 or starts after 2023.
                    // FY must begin with four digits, so "2025-2026" gives 2025; a non-numeric
                    // prefix makes Convert.ToInt16 throw, which the catch logs.
                    if ((Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction)
                        || (GstSession != null && GstSession.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true
                            && ((FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") || Convert.ToInt16(FY.Substring(0, 4)) > 2023)))
                    {
                        if (_DataSource?.HsnB2BSummary?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("HSN"))
                            blnNotAllowToUploadInNonCorporate = true;
                        if (_DataSource?.HsnB2CSummary?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("HSN"))
                            blnNotAllowToUploadInNonCorporate = true;
                    }
                    if (_DataSource?.TaxLiabilities?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("AT"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.TaxLiabilitiesAmedment?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("ATA"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.taxPaid?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("TXPD"))
                        blnNotAllowToUploadInNonCorporate = true;
                    if (_DataSource?.taxPaidAmedment?.Where(x => x.ctlUploadFlag != "U").Count() > 5000 && lstUploadSchedules.Contains("TXPDA"))
                        blnNotAllowToUploadInNonCorporate = true;

                    if (blnNotAllowToUploadInNonCorporate == true)
                        System.Windows.MessageBox.Show("This Return contains High Volume Data in Schedules. It is recommended to Upgrade to Corporate Version to enable uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", "High Volume Data",
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                }

                // Declining here skips the whole upload block and falls through to the InProgress
                // reset at the end.
                if (System.Windows.MessageBox.Show("Do you want to upload the data? Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ", "Upload Data", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    int PayloadCount = 0;
                    int TotalProcessRecords = 0;
                    // Collects one reference ID per successful pass; the final count decides
                    // whether the status is checked automatically.
                    lstReferenceID = new List<string>();

                    ProgressPanel.apiLastAction = "";
                    this.InProgress = true;

                    ProgressPanel.progressText = "Generating Json for Upload...";
                    PayloadGenerationCompleteFlag = false;
                    // Awaiting a short delay yields to the dispatcher so the progress text can
                    // render before payload generation starts.
                    await Task.Delay(100);

                    // The loop ends only when PayloadGenerationCompleteFlag becomes true. In this
                    // method that happens on a failed response, so after a success another pass
                    // runs unless the flag was set during the upload call.
                    while (!PayloadGenerationCompleteFlag)
                    {
                        PayloadCount = PayloadCount + 1;
                        // CurrentProcessRecords holds what the previous pass handled. For example,
                        // 500 and then 300 records give TotalProcessRecords 500 with "Part2" in
                        // pass two, then 800 with "Part3" in pass three.
                        if (CurrentProcessRecords > 0)
                        {
                            TotalProcessRecords += CurrentProcessRecords;
                            this.InProgress = true;
                            ProgressPanel.apiLastAction = "Uploaded Consolidated " + TotalProcessRecords + " Invoice.Generating Json for Upload Part" + PayloadCount.ToString() + "...";

                            await Task.Delay(200);
                        }
                        // Reset before each call, so the value read at the start of the next pass
                        // reflects only what was recorded during this call.
                        CurrentProcessRecords = 0;

                        TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(this.GstSession, this.FilingPeriod);

                        // Shows the outcome text of each pass in the progress panel, on success or
                        // failure.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        await Task.Delay(50);

                        if (txnResp.IsSuccess)
                        {
                            UploadDataCompleted?.Invoke(this, txnResp);
                            this.ReturnStatus = "Data Uploaded";

                            // Passes the outcome so SetUploadFlag can mark the chosen schedules
                            // according to whether the pass succeeded.
                            await SetUploadFlag(this.lstUploadSchedules, txnResp.IsSuccess);
                            ReturnStatusModel dbReturnStatus = new ReturnStatusModel();

                            {
                                dbReturnStatus.ClientId = this.TaxPayerID;
                                dbReturnStatus.GSTIN = this.GSTIN;
                                // TransID is assigned twice; the later value from GstSession.TxnID
                                // is the one stored.
                                dbReturnStatus.TransID = txnResp.TransactionID;
                                dbReturnStatus.FilingPeriod = this.FilingPeriod;
                                dbReturnStatus.FormName = "GSTR1A";
                                dbReturnStatus.RefID = txnResp.ReferenceID;
                                dbReturnStatus.TransID = GstSession.TxnID;
                                // If DataSourceReturnStatus is null, the row is built but not
                                // kept.
                                DataSourceReturnStatus?.Add(dbReturnStatus);
                            }
                            lstReferenceID.Add(txnResp.ReferenceID);
                            selectedTabIndex = 1;
                        }
                        else
                        {
                            // The same flag update runs on failure, with false passed, before the
                            // loop is ended.
                            await SetUploadFlag(this.lstUploadSchedules, txnResp.IsSuccess);
                            PayloadGenerationCompleteFlag = true;
                        }

                    }
                    // The status is checked automatically only when exactly one reference ID was
                    // collected; with none or several, nothing is called here.
                    if (lstReferenceID.Count() == 1)
                    {
                        btnCheckReturnStatus_Click(sender, e);
                    }
                    // Saves the return-status rows gathered in the loop and then the updated
                    // GSTR1A data, each save bracketed by its own begin and completed events.
                    SaveReturnStatusDataBegin?.Invoke(this, null);
                    await SaveReturnStatusData();
                    SaveReturnStatusDataCompleted?.Invoke(this, null);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1AData();
                    SaveDataCompleted?.Invoke(sender, e);

                    // Cleared so that a later run starts without reference IDs from this one.
                    lstReferenceID = new List<string>();
                }
            }
            catch (Exception ex)
            {
                // Errors from any step, including the upload loop and the saves, end here and are
                // logged through the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }

            // Reached after normal completion, a declined prompt or a caught exception. The
            // earlier returns all occur before InProgress is set to true in this method.
            InProgress = false;
        }
    }
}
