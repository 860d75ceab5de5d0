/*
 * Compares GSTR2 auto-fill B2B invoices and CDN notes with the user's saved purchase records, and
 * tags each auto-fill record with a reconciliation flag. The click handler checks both database
 * contexts and the license, saves and reloads data, and resets the result collections. It then
 * runs either the exact-match or the with-rounding pass for B2B and for CDN, chosen by
 * chkMatchWithRounding. Each pass walks auto-fill records still at flag 0 and looks for saved
 * records, also at 0, with the same CTIN; it then sets the auto-fill record to 1, 2 or 3. A paired
 * saved record is set to 1 and saved at once, so no later auto-fill record can pair with it.
 * Afterwards the handler processes and counts records, rebinds grids and loads both summaries,
 * reporting progress on ProgressPanel throughout.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity;
using System.Threading.Tasks;
using EvviTo.Controls.Common;
using static EvviTo.Controls.GSTR1;

using EvviTo.Core;
using static EvviTo.Core.Gstr2;

using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// This class is used for reconciling GSTR2 Auto Fill Data with Saved Data.
	/// </summary>
	public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Runs the whole reconciliation from the button. An exception from any step is logged to
        /// ProgressPanel, and inProgress is cleared at the end whether or not a step failed.
        /// </summary>
        private async void btnReconcileData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both contexts are needed, because the passes write paired saved records through
                // DatabaseContextSavedData. If either context is missing, the handler returns
                // silently and changes nothing.
                if (DatabaseContextAutoFill == null)
                    return;
                if (DatabaseContextSavedData == null)
                    return;
                // Without a license the handler stops here with a message, before anything is
                // saved, reloaded or reset.
                if (!LicenseVersion)
                {
                    MessageBox.Show("This facility available only in License Version");
                    return;
                }
                //Save Data First
                btnSaveData_Click(sender, e);

                // Awaited so that loading finishes before any matching starts.
                await LoadReconcileData(false, false);

                // Clears the previous run's messages so the panel shows only this run's status.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.progressText = "B2B Reconciliation In Process...";
                // The short await lets the dispatcher repaint the progress text before the
                // synchronous B2B pass occupies the UI thread.
                await Task.Delay(20);
                //Reconcile B2B Data
                B2BMatchData = new ObservableCollection<B2BInv>();
                B2BMismatchData = new ObservableCollection<B2BInv>();
                B2BNotInGSTAutoFillData = new ObservableCollection<B2BInv>();
                B2BNotInSavedData = new ObservableCollection<B2BInv>();
                // The overwrite question is asked only when matching with rounding. The answer is
                // reused for both the B2B and CDN passes, so the user is asked at most once per
                // run.
                bool IsReplaceSavedDataInCaseOfMatchWithRounding = false;
                if (chkMatchWithRounding.IsChecked.Value)
                    if (MessageBox.Show("Whether to overwrite amount in Saved Data [Purchase Register] with Amount in Auto Fill Data in case of Match with Rounding? ", "Whether to Overwrite Saved Data?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        IsReplaceSavedDataInCaseOfMatchWithRounding = true;
                // For B2B, the rounding pass uses the same tolerance and flag rules as the exact
                // pass. It differs only in optionally copying auto-fill amounts into the paired
                // saved invoices.
                if (chkMatchWithRounding.IsChecked.Value)
                    ReconcilationOfB2BDataWithRounding(IsReplaceSavedDataInCaseOfMatchWithRounding);
                else
                    ReconcilationOfB2BDataExactMatch();

                ProgressPanel.progressText = "CDN Reconciliation In Process...";
                //Reconcile CDN Data
                CDNMatchData = new ObservableCollection<CreditDebit>();
                CDNMismatchData = new ObservableCollection<CreditDebit>();
                CDNNotInGSTAutoFillData = new ObservableCollection<CreditDebit>();
                CDNNotInSavedData = new ObservableCollection<CreditDebit>();
                if (chkMatchWithRounding.IsChecked.Value)
                    ReconcilationOfCDNDataWithRounding(IsReplaceSavedDataInCaseOfMatchWithRounding);
                else
                    ReconcilationOfCDNDataExactMatch();

                // Each progress change is followed by a short await so the text appears before the
                // next step starts.
                ProgressPanel.progressText = "";
                await Task.Delay(10);
                ProgressPanel.progressText = "Processing B2B Records...";
                await Task.Delay(10);
                // Records are processed only after both passes have finished setting their flags,
                // B2B before CDN.
                await ProcessB2BDataAndCount();
                ProgressPanel.progressText = "Processing CDN Records...";
                await Task.Delay(10);
                await ProcessCDNDataAndCount();
                await Task.Delay(10);
                // Grids are rebound only when the second or third tab is selected; the other tabs
                // keep their current sources.
                if (tabMainTab.SelectedIndex == 1 || tabMainTab.SelectedIndex == 2)
                    await AssignItemSourceToGrid();
                ProgressPanel.apiLastAction = "Reconciliation of Data Completed Successfully.";
                await Task.Delay(10);
                ProgressPanel.apiLastAction = "Loading Reconciliation Summary.";
                // The summaries load last, after the flags and counts are final.
                await LoadB2BReconciliationSummary();
                await LoadCdnReconciliationSummary();
            }
            catch (Exception ex)
            {
                // Errors are logged here rather than rethrown, because an async void handler has
                // no caller that could catch them.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Tags each auto-fill B2B invoice still at 0 by comparing it with saved invoices still at
        /// 0, using the tolerance typed in txtAmountDifference. Flag 1 needs the same CTIN and
        /// invoice number (case and surrounding spaces ignored), invoice and taxable values within
        /// tolerance, and the same calendar date. Flag 2 means a saved invoice with the same CTIN
        /// and number exists but its amounts or date differ. Flag 3 is set when the record fits
        /// neither case.
        /// </summary>
        private void ReconcilationOfB2BDataExactMatch()
        {
            try
            {
                // Empty text gives a tolerance of zero, so the amounts must be exactly equal.
                // Non-numeric text makes Convert.ToInt32 throw; the catch below logs it before any
                // record is tagged.
                var AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                // flagMatch2 is not reset for each record, but every branch that reads it assigns
                // it first, so no value carries over from one record to the next.
                int flagMatch2 = 0;
                // Only records still at 0 are tagged, so records flagged earlier keep their flags.
                var gstAutoFillB2BList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 0);
                if (gstAutoFillB2BList == null)
                    return;
                foreach (var rdB2b in gstAutoFillB2BList)
                {
                    // Tolerance example: with a tolerance of 5 and a saved invoice value of 1000,
                    // any auto-fill value from 995 to 1005 passes. The taxable value must pass the
                    // same test on its own. A null InvoiceNum on either side throws inside
                    // ToLower, which ends the pass through the catch.
                    if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.ReconcilationFlag == 0)).Count() > 0)
                    {
                        flagMatch2 = 2;
                        // The same test with the date added decides between a full match and a
                        // mismatch. Comparing the nullable .Date values treats two missing dates
                        // as equal, and one missing date as different.
                        if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.ReconcilationFlag == 0)).Count() > 0)
                        {
                            flagMatch2 = 1;
                            // Every saved invoice returned here is consumed, not only the first.
                            // With several of them, the auto-fill record ends up holding the ITC
                            // values of the last one. ToList takes a snapshot, so flags set inside
                            // the loop do not change which records it visits.
                            foreach (var saveREcord in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.ReconcilationFlag == 0).ToList())
                            {
                                // The auto-fill record takes its ITC eligibility and the available
                                // IGST, CGST, SGST and cess ITC from the saved invoice.
                                rdB2b.ITCEligibilityType = saveREcord.ITCEligibilityType;
                                rdB2b.TotalITCAvailableCess = saveREcord.TotalITCAvailableCess;
                                rdB2b.TotalITCAvailableIGST = saveREcord.TotalITCAvailableIGST;
                                rdB2b.TotalITCAvailableCGST = saveREcord.TotalITCAvailableCGST;
                                rdB2b.TotalITCAvailableSGST = saveREcord.TotalITCAvailableSGST;
                                // Setting the saved invoice to 1 removes it from every later
                                // filter, so it cannot pair with another auto-fill record.
                                // SaveChanges runs once for each consumed saved invoice.
                                saveREcord.ReconcilationFlag = 1;
                                DatabaseContextSavedData.SaveChanges();
                            }
                        }

                        // Reaching this point means the amounts were within tolerance; without a
                        // date match the result is 2.
                        if (flagMatch2 == 1)
                            rdB2b.ReconcilationFlag = 1;
                        else
                            rdB2b.ReconcilationFlag = 2;
                    }
                    else if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && x.ReconcilationFlag == 0)).Count() > 0)
                    {
                        // Same CTIN and invoice number, but amounts outside the tolerance, counts
                        // as a mismatch.
                        rdB2b.ReconcilationFlag = 2;
                    }
                    else if (chkMatchWithoutInvNo.IsChecked.Value)
                    {
                        if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.InvoiceNum == rdB2b.InvoiceNum && x.ReconcilationFlag == 0)).Count() > 0)
                        {
                            flagMatch2 = 2;
                            if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.InvoiceNum == rdB2b.InvoiceNum && x.ReconcilationFlag == 0)).Count() > 0)
                            {
                                flagMatch2 = 1;
                                foreach (var saveREcord in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.InvoiceNum == rdB2b.InvoiceNum && x.ReconcilationFlag == 0).ToList())
                                {
                                    rdB2b.ITCEligibilityType = saveREcord.ITCEligibilityType;
                                    rdB2b.TotalITCAvailableCess = saveREcord.TotalITCAvailableCess;
                                    rdB2b.TotalITCAvailableIGST = saveREcord.TotalITCAvailableIGST;
                                    rdB2b.TotalITCAvailableCGST = saveREcord.TotalITCAvailableCGST;
                                    rdB2b.TotalITCAvailableSGST = saveREcord.TotalITCAvailableSGST;
                                    saveREcord.ReconcilationFlag = 1;
                                    DatabaseContextSavedData.SaveChanges();
                                }
                            }
                            // In this branch, failing the date test gives 3 rather than 2.
                            if (flagMatch2 == 1)
                                rdB2b.ReconcilationFlag = 1;
                            else
                                rdB2b.ReconcilationFlag = 3;
                        }
                        else
                            rdB2b.ReconcilationFlag = 3;
                    }
                    else
                    {
                        // No saved invoice has this CTIN and number, and matching without the
                        // number is switched off, so the invoice is tagged 3.
                        rdB2b.ReconcilationFlag = 3;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the handler goes on to the CDN pass and
                // later steps. Records the loop did not reach keep flag 0.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Uses the same matching rules and flags as the exact B2B pass. When the parameter is
        /// true, each consumed saved invoice also takes the auto-fill invoice value, taxable value,
        /// IGST, CGST, SGST and cess before it is saved.
        /// </summary>
        private void ReconcilationOfB2BDataWithRounding(bool IsReplaceSavedDataInCaseOfMatchWithRounding = false)
        {
            try
            {
                var AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                int flagMatch2 = 0;
                var gstAutoFillB2BList = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag == 0);
                if (gstAutoFillB2BList == null)
                    return;
                foreach (var rdB2b in gstAutoFillB2BList)
                {
                    if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.ReconcilationFlag == 0)).Count() > 0)
                    {
                        flagMatch2 = 2;
                        if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.ReconcilationFlag == 0)).Count() > 0)
                        {
                            flagMatch2 = 1;
                            foreach (var saveREcord in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.ReconcilationFlag == 0).ToList())
                            {
                                rdB2b.ITCEligibilityType = saveREcord.ITCEligibilityType;
                                rdB2b.TotalITCAvailableCess = saveREcord.TotalITCAvailableCess;
                                rdB2b.TotalITCAvailableIGST = saveREcord.TotalITCAvailableIGST;
                                rdB2b.TotalITCAvailableCGST = saveREcord.TotalITCAvailableCGST;
                                rdB2b.TotalITCAvailableSGST = saveREcord.TotalITCAvailableSGST;
                                saveREcord.ReconcilationFlag = 1;
                                // Example: with a tolerance of 5, a saved value of 1000 and an
                                // auto-fill value of 1003, the saved invoice holds 1003 after the
                                // overwrite, so the purchase register agrees with the auto-fill
                                // figure.
                                if (IsReplaceSavedDataInCaseOfMatchWithRounding)//replacing data
                                {
                                    saveREcord.InvoiceValue = rdB2b.InvoiceValue;
                                    saveREcord.TaxableValue = rdB2b.TaxableValue;
                                    saveREcord.IGSTAmt = rdB2b.IGSTAmt;
                                    saveREcord.CGSTAmt = rdB2b.CGSTAmt;
                                    saveREcord.SGSTAmt = rdB2b.SGSTAmt;
                                    saveREcord.InvCessAmt = rdB2b.InvCessAmt;
                                }
                                // Runs after the optional overwrite, so the replaced amounts and
                                // the flag are saved together.
                                DatabaseContextSavedData.SaveChanges();
                            }
                        }

                        if (flagMatch2 == 1)
                            rdB2b.ReconcilationFlag = 1;
                        else
                            rdB2b.ReconcilationFlag = 2;
                    }
                    else if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && x.InvoiceNum.ToLower().Trim() == rdB2b.InvoiceNum.ToLower().Trim() && x.ReconcilationFlag == 0)).Count() > 0)
                    {
                        rdB2b.ReconcilationFlag = 2;
                    }
                    else if (chkMatchWithoutInvNo.IsChecked.Value)
                    {
                        if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.InvoiceNum == rdB2b.InvoiceNum && x.ReconcilationFlag == 0)).Count() > 0)
                        {
                            flagMatch2 = 2;
                            if ((DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.InvoiceNum == rdB2b.InvoiceNum && x.ReconcilationFlag == 0)).Count() > 0)
                            {
                                flagMatch2 = 1;
                                foreach (var saveREcord in DataSourceSavedDataB2B.Where(x => x.CTIN == rdB2b.CTIN && rdB2b.InvoiceValue >= (x.InvoiceValue - AmountDifferenceAllowed) && rdB2b.InvoiceValue <= (x.InvoiceValue + AmountDifferenceAllowed) && rdB2b.TaxableValue >= (x.TaxableValue - AmountDifferenceAllowed) && rdB2b.TaxableValue <= (x.TaxableValue + AmountDifferenceAllowed) && x.InvoiceDate?.Date == rdB2b.InvoiceDate?.Date && x.InvoiceNum == rdB2b.InvoiceNum && x.ReconcilationFlag == 0).ToList())
                                {
                                    rdB2b.ITCEligibilityType = saveREcord.ITCEligibilityType;
                                    rdB2b.TotalITCAvailableCess = saveREcord.TotalITCAvailableCess;
                                    rdB2b.TotalITCAvailableIGST = saveREcord.TotalITCAvailableIGST;
                                    rdB2b.TotalITCAvailableCGST = saveREcord.TotalITCAvailableCGST;
                                    rdB2b.TotalITCAvailableSGST = saveREcord.TotalITCAvailableSGST;
                                    saveREcord.ReconcilationFlag = 1;
                                    // Same overwrite as in the first branch, applied to saved
                                    // invoices consumed in this branch.
                                    if (IsReplaceSavedDataInCaseOfMatchWithRounding)//replacing data
                                    {
                                        saveREcord.InvoiceValue = rdB2b.InvoiceValue;
                                        saveREcord.TaxableValue = rdB2b.TaxableValue;
                                        saveREcord.IGSTAmt = rdB2b.IGSTAmt;
                                        saveREcord.CGSTAmt = rdB2b.CGSTAmt;
                                        saveREcord.SGSTAmt = rdB2b.SGSTAmt;
                                        saveREcord.InvCessAmt = rdB2b.InvCessAmt;
                                    }
                                    DatabaseContextSavedData.SaveChanges();
                                }
                            }
                            if (flagMatch2 == 1)
                                rdB2b.ReconcilationFlag = 1;
                            else
                                rdB2b.ReconcilationFlag = 3;
                        }
                        else
                            rdB2b.ReconcilationFlag = 3;
                    }
                    else
                    {
                        rdB2b.ReconcilationFlag = 3;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the exact pass, the failure is logged and the handler carries on with the
                // CDN step.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// CDN counterpart of the exact B2B pass: notes must also share the same NoteType, and the
        /// test uses NoteNum, NoteValue, TaxableValue and NoteDate. Flag 1 is set on the auto-fill
        /// note before its paired saved notes are consumed.
        /// </summary>
        private void ReconcilationOfCDNDataExactMatch()
        {
            try
            {
                var AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                // As in the B2B pass, only auto-fill notes still at 0 are examined.
                var gstAutoFillList = DataSourceAutoFillCDN.Where(x => x.ReconcilationFlag == 0);
                foreach (var rd in gstAutoFillList)
                {
                    // Here the saved value is checked against the auto-fill value plus or minus
                    // the tolerance, which accepts the same pairs as the B2B form. With a
                    // tolerance of 2 and an auto-fill note of 500, saved notes from 498 to 502
                    // pass.
                    if ((DataSourceSavedDataCDN.Where(x => x.CTIN == rd.CTIN && x.NoteType == rd.NoteType && (x.NoteNum.ToLower().Trim() == rd.NoteNum.ToLower().Trim() && x.NoteValue >= (rd.NoteValue - AmountDifferenceAllowed) && x.NoteValue <= (rd.NoteValue + AmountDifferenceAllowed) && x.TaxableValue >= (rd.TaxableValue - AmountDifferenceAllowed) && x.TaxableValue <= (rd.TaxableValue + AmountDifferenceAllowed)) && x.ReconcilationFlag == 0)).Count() > 0)
                    {
                        if ((DataSourceSavedDataCDN.Where(x => x.CTIN == rd.CTIN && x.NoteType == rd.NoteType && (x.NoteNum.ToLower().Trim() == rd.NoteNum.ToLower().Trim() && x.NoteValue >= (rd.NoteValue - AmountDifferenceAllowed) && x.NoteValue <= (rd.NoteValue + AmountDifferenceAllowed) && x.TaxableValue >= (rd.TaxableValue - AmountDifferenceAllowed) && x.TaxableValue <= (rd.TaxableValue + AmountDifferenceAllowed) && x.NoteDate?.Date == rd.NoteDate?.Date) && x.ReconcilationFlag == 0)).Count() > 0)
                        {
                            rd.ReconcilationFlag = 1;
                            // This loop repeats the full amount and date test, so only saved notes
                            // that passed the check above are consumed.
                            foreach (var saveREcord in DataSourceSavedDataCDN.Where(x => x.CTIN == rd.CTIN && x.NoteType == rd.NoteType && (x.NoteNum.ToLower().Trim() == rd.NoteNum.ToLower().Trim() && x.NoteValue >= (rd.NoteValue - AmountDifferenceAllowed) && x.NoteValue <= (rd.NoteValue + AmountDifferenceAllowed) && x.TaxableValue >= (rd.TaxableValue - AmountDifferenceAllowed) && x.TaxableValue <= (rd.TaxableValue + AmountDifferenceAllowed) && x.NoteDate?.Date == rd.NoteDate?.Date) && x.ReconcilationFlag == 0).ToList())
                            {
                                rd.ITCEligibilityType = saveREcord.ITCEligibilityType;
                                rd.TotalITCAvailableCess = saveREcord.TotalITCAvailableCess;
                                rd.TotalITCAvailableIGST = saveREcord.TotalITCAvailableIGST;
                                rd.TotalITCAvailableCGST = saveREcord.TotalITCAvailableCGST;
                                rd.TotalITCAvailableSGST = saveREcord.TotalITCAvailableSGST;
                                // Consumed saved notes leave every later filter and are written at
                                // once, one SaveChanges for each note.
                                saveREcord.ReconcilationFlag = 1;
                                DatabaseContextSavedData.SaveChanges();
                            }
                        }
                        else
                        {
                            // The amounts agree within the tolerance but the date differs, so the
                            // note is a mismatch.
                            rd.ReconcilationFlag = 2;
                        }
                    }
                    else if ((DataSourceSavedDataCDN.Where(x => x.CTIN == rd.CTIN && x.NoteType == rd.NoteType && (x.NoteNum.ToLower().Trim() == rd.NoteNum.ToLower().Trim()) && x.ReconcilationFlag == 0)).Count() > 0)
                    {
                        // Same CTIN, type and number, but amounts outside the tolerance.
                        rd.ReconcilationFlag = 2;
                    }
                    else if (chkMatchWithoutInvNo.IsChecked.Value)
                    {
                        // With matching without the number switched on, a saved note with the same
                        // CTIN and type, amounts within tolerance and the same date is accepted
                        // whatever its NoteNum.
                        if ((DataSourceSavedDataCDN.Where(x => x.CTIN == rd.CTIN && x.NoteType == rd.NoteType && (x.NoteValue >= (rd.NoteValue - AmountDifferenceAllowed) && x.NoteValue <= (rd.NoteValue + AmountDifferenceAllowed) && x.TaxableValue >= (rd.TaxableValue - AmountDifferenceAllowed) && x.TaxableValue <= (rd.TaxableValue + AmountDifferenceAllowed) && x.NoteDate?.Date == rd.NoteDate?.Date) && x.ReconcilationFlag == 0)).Count() > 0)
                        {
                            // This repeats the condition above, so the else that sets flag 3 never
                            // runs. A record with no candidates here gets flag 3 from the outer else.
                            if ((DataSourceSavedDataCDN.Where(x => x.CTIN == rd.CTIN && x.NoteType == rd.NoteType && (x.NoteValue >= (rd.NoteValue - AmountDifferenceAllowed) && x.NoteValue <= (rd.NoteValue + AmountDifferenceAllowed) && x.TaxableValue >= (rd.TaxableValue - AmountDifferenceAllowed) && x.TaxableValue <= (rd.TaxableValue + AmountDifferenceAllowed) && x.NoteDate?.Date == rd.NoteDate?.Date) && x.ReconcilationFlag == 0)).Count() > 0)
                            {
                                rd.ReconcilationFlag = 1;
                                // Copies the ITC values and consumes each qualifying saved note,
                                // as in the numbered branch; with several notes, the last one's
                                // ITC values remain.
                                foreach (var saveREcord in DataSourceSavedDataCDN.Where(x => x.CTIN == rd.CTIN && x.NoteType == rd.NoteType && (x.NoteValue >= (rd.NoteValue - AmountDifferenceAllowed) && x.NoteValue <= (rd.NoteValue + AmountDifferenceAllowed) && x.TaxableValue >= (rd.TaxableValue - AmountDifferenceAllowed) && x.TaxableValue <= (rd.TaxableValue + AmountDifferenceAllowed) && x.NoteDate?.Date == rd.NoteDate?.Date) && x.ReconcilationFlag == 0).ToList())
                                {
                                    rd.ITCEligibilityType = saveREcord.ITCEligibilityType;
                                    rd.TotalITCAvailableCess = saveREcord.TotalITCAvailableCess;
                                    rd.TotalITCAvailableIGST = saveREcord.TotalITCAvailableIGST;
                                    rd.TotalITCAvailableCGST = saveREcord.TotalITCAvailableCGST;
                                    rd.TotalITCAvailableSGST = saveREcord.TotalITCAvailableSGST;
                                    saveREcord.ReconcilationFlag = 1;
                                    DatabaseContextSavedData.SaveChanges();
                                }
                            }
                            else
                            {
                                rd.ReconcilationFlag = 3;
                            }
                        }
                        else
                        {
                            // No note of this CTIN and type fits on amounts and date, so the
                            // auto-fill note is tagged 3.
                            rd.ReconcilationFlag = 3;
                        }
                    }
                    else
                    {
                        // No saved note has the same number, and matching without the number is
                        // switched off.
                        rd.ReconcilationFlag = 3;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the CDN pass; notes not yet reached keep flag 0, and the handler
                // goes on to processing and summaries.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
