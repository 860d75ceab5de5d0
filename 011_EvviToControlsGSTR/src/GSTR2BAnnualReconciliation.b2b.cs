/*
 * Bulk-accepts GSTR-2B autofill values into the saved purchase register for the B2B reconciliation
 * grids. One handler covers the probable-match list and the other the mismatch list. Each handler
 * walks the "Auto Filled Data" rows of its in-memory list in GSTIN, date and number order, finds a
 * "Purchase Register Data" row in the same list and overwrites it field by field with the autofill
 * values. It then sets both rows' ReconcilationFlag to 1, saves through DatabaseContextSavedData,
 * and flags and saves the matching dbDocB2b rows in DatabaseContextAutoFill. Both handlers report
 * through the shared ProgressPanel and call LoadReconcileData once at the end so the grids show
 * the new flags.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Handles replace-all for B2B probable matches. Register rows with ReconcilationFlag 3 are
        /// paired with autofill rows either exactly or within a rounding tolerance, chosen by
        /// chkMatchWithRounding.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2b_Click(object sender, RoutedEventArgs e)
        {
            // With no probable-match list loaded there is nothing to pair, so the handler leaves
            // before ProgressPanel is touched.
            if (B2bProbableMatch == null)
            {
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    var intValue = Convert.ToInt32(txtAmountDifference.Text);
                }

                // Clears the panel's previous texts and marks work in progress. inProgress is set
                // back to false after the try block, whether the run finished or its exception was
                // logged.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // The sort fixes which autofill row claims a register row first. FirstOrDefault
                // takes the first eligible register row, and that row then leaves flag 3, so a
                // different order could pair rows differently when several candidates qualify.
                var lstAutoFillData = B2bProbableMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate)
                    .ThenBy(x => x.DocumentNumber).ToList();

                if (lstAutoFillData != null)
                {
                    foreach (var B2BAutoFillItem in lstAutoFillData)
                    {
                        ProgressPanel.progressText = $"Processing Autofill Document No. {B2BAutoFillItem.DocumentNumber}";

                        // The short await hands control back to the UI thread so the progress text
                        // just set can be drawn before the lookup runs.
                        await Task.Delay(20);

                        var recordOnWhichWeWillReconcile = new AnnualPurchaseRegisterInfo();

                        // IsChecked is a nullable bool; reading .Value throws when it holds null,
                        // and that exception is caught and logged below.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // Besides flag 3, type "I", an exact date and a trimmed,
                            // case-insensitive document number, each of the six amounts must pass
                            // one test: equal when rounded, equal floors, or a gap of at most 1.0,
                            // with null read as 0. Example: 100.4 against 101.3 fails on rounding
                            // (100 vs 101) and on floor, but the 0.9 gap passes. Math.Round here
                            // sends halves to even, so 100.5 rounds to 100.
                            recordOnWhichWeWillReconcile = B2bProbableMatch
                                .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3 &&
                                    x.DocumentType == "I" &&
                                    (x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper()
                                     || x.DocumentType == B2BAutoFillItem.DocumentType)
                                    && x.DocumentNumber.Trim().ToUpper() ==
                                    B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                    && x.DocumentDate == B2BAutoFillItem.DocumentDate &&
                                    (Math.Round(x?.TaxableValue ?? 0D, 0) ==
                                     Math.Round(B2BAutoFillItem?.TaxableValue ?? 0D, 0) ||
                                     Math.Floor(x?.TaxableValue ?? 0D) ==
                                     Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0D) ||
                                     Math.Abs((x?.TaxableValue ?? 0D) - (B2BAutoFillItem.TaxableValue ?? 0D)) <= 1.0) &&
                                    (Math.Round(x?.TotalTax ?? 0D, 0) ==
                                     Math.Round(B2BAutoFillItem?.TotalTax ?? 0D, 0) ||
                                     Math.Floor(x?.TotalTax ?? 0D) ==
                                     Math.Floor(B2BAutoFillItem?.TotalTax ?? 0D) ||
                                     Math.Abs((x?.TotalTax ?? 0D) - (B2BAutoFillItem.TotalTax ?? 0D)) <= 1.0) &&
                                    (Math.Round(x?.Igst ?? 0D, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0D, 0) ||
                                     Math.Floor(x?.Igst ?? 0D) == Math.Floor(B2BAutoFillItem?.Igst ?? 0D) ||
                                     Math.Abs((x?.Igst ?? 0D) - (B2BAutoFillItem.Igst ?? 0D)) <= 1.0) &&
                                    (Math.Round(x?.Cess ?? 0D, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0D, 0) ||
                                     Math.Floor(x?.Cess ?? 0D) == Math.Floor(B2BAutoFillItem?.Cess ?? 0D) ||
                                     Math.Abs((x?.Cess ?? 0D) - (B2BAutoFillItem.Cess ?? 0D)) <= 1.0) &&
                                    (Math.Round(x?.Cgst ?? 0D, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0D, 0) ||
                                     Math.Floor(x?.Cgst ?? 0D) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0D) ||
                                     Math.Abs((x?.Cgst ?? 0D) - (B2BAutoFillItem.Cgst ?? 0D)) <= 1.0) &&
                                    (Math.Round(x?.Sgst ?? 0D, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0D, 0) ||
                                     Math.Floor(x?.Sgst ?? 0D) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0D) ||
                                     Math.Abs((x?.Sgst ?? 0D) - (B2BAutoFillItem.Sgst ?? 0D)) <= 1.0));
                        }
                        else
                        {
                            // Without rounding, every amount must be equal as a nullable double.
                            // Two nulls match, but null against 0 does not, and 100.00 against
                            // 100.001 does not either.
                            recordOnWhichWeWillReconcile = B2bProbableMatch
                                .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3 &&
                                    x.DocumentType == "I" &&
                                    (x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper()
                                     || x.DocumentType == B2BAutoFillItem.DocumentType)
                                    && x.DocumentNumber.Trim().ToUpper() ==
                                    B2BAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                    x.DocumentDate == B2BAutoFillItem.DocumentDate &&
                                    (x.TaxableValue == B2BAutoFillItem.TaxableValue) &&
                                    (x.TotalTax == B2BAutoFillItem.TotalTax) &&
                                    (x.Igst == B2BAutoFillItem.Igst) &&
                                    (x.Cess == B2BAutoFillItem.Cess) &&
                                    (x.Cgst == B2BAutoFillItem.Cgst) &&
                                    (x.Sgst == B2BAutoFillItem.Sgst));

                        }

                        // When no register row qualifies, the autofill row is left as it is and
                        // nothing is written for it.
                        if (recordOnWhichWeWillReconcile != null)
                        {
                            // Overwrites the register row with the autofill values, identity
                            // fields such as GSTIN, number, date and type included, so the
                            // register row afterwards reads as the GSTR-2B data does.
                            recordOnWhichWeWillReconcile.ActionFlag = B2BAutoFillItem.ActionFlag;
                            recordOnWhichWeWillReconcile.Cess = B2BAutoFillItem.Cess;
                            recordOnWhichWeWillReconcile.Cgst = B2BAutoFillItem.Cgst;
                            recordOnWhichWeWillReconcile.CounterPartyFilingStatus =
                                B2BAutoFillItem.CounterPartyFilingStatus;
                            recordOnWhichWeWillReconcile.DocumentDate = B2BAutoFillItem.DocumentDate;
                            recordOnWhichWeWillReconcile.DocumentNumber = B2BAutoFillItem.DocumentNumber;
                            recordOnWhichWeWillReconcile.DocumentType = B2BAutoFillItem.DocumentType;
                            recordOnWhichWeWillReconcile.Igst = B2BAutoFillItem.Igst;
                            recordOnWhichWeWillReconcile.ITCEntitlement = B2BAutoFillItem.ITCEntitlement;
                            recordOnWhichWeWillReconcile.Sgst = B2BAutoFillItem.Sgst;
                            recordOnWhichWeWillReconcile.SupplierGstin = B2BAutoFillItem.SupplierGstin;
                            recordOnWhichWeWillReconcile.TaxableValue = B2BAutoFillItem.TaxableValue;
                            recordOnWhichWeWillReconcile.TotalAmount = B2BAutoFillItem.TotalAmount;
                            recordOnWhichWeWillReconcile.TotalTax = B2BAutoFillItem.TotalTax;
                            recordOnWhichWeWillReconcile.TradeName = B2BAutoFillItem.TradeName;
                            recordOnWhichWeWillReconcile.SupplierFilingDate = B2BAutoFillItem.SupplierFilingDate;
                            recordOnWhichWeWillReconcile.SupplierFilingPeriod = B2BAutoFillItem.SupplierFilingPeriod;
                            recordOnWhichWeWillReconcile.ITCAvailability = B2BAutoFillItem.ITCAvailability;
                            recordOnWhichWeWillReconcile.ReasonItcUnavailability =
                                B2BAutoFillItem.ReasonItcUnavailability;
                            // Setting the register row to 1 removes it from the flag-3 pool, so a
                            // later autofill row in this loop cannot claim the same register row
                            // again.
                            B2BAutoFillItem.ReconcilationFlag = 1;
                            recordOnWhichWeWillReconcile.ReconcilationFlag = 1;
                            // The autofill FilingPeriod is stored in FilingPeriodInAnx2, not in a
                            // field of the same name.
                            recordOnWhichWeWillReconcile.FilingPeriodInAnx2 = B2BAutoFillItem.FilingPeriod;

                            // Saving per autofill row means rows already handled stay saved if a
                            // later row throws, since the catch block only logs.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Finds the GSTR-2B B2B document rows for the same invoice in the
                            // autofill database. GSTIN is compared trimmed and case-insensitively,
                            // but invoice number and date must match exactly, so a number
                            // differing from the autofill row only in case or spacing is not
                            // flagged here.
                            var getGstrB2DataForReconcile = DatabaseContextAutoFill.dbDocB2b
                                .Where(x => x.Ctin.ToUpper().Trim() == B2BAutoFillItem.SupplierGstin.ToUpper().Trim() &&
                                            x.InvoiceNumber == B2BAutoFillItem.DocumentNumber &&
                                            x.InvoiceDate == B2BAutoFillItem.DocumentDate).ToList();

                            if (getGstrB2DataForReconcile != null)
                            {
                                foreach (var gstrData in getGstrB2DataForReconcile)
                                {
                                    // Each document row is flagged 1 and saved one at a time, so
                                    // rows before a failing save keep their new flag.
                                    gstrData.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }

                    // A single reload after the whole loop, rather than one per row, refreshes the
                    // grids with the new flags.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // dbLastAction gets its success text only after the reload completes; a
                    // failure during the reload goes to the catch block instead.
                    await LoadReconcileData(true, false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception exMismatch)
            {
                // Any exception from the checkbox read, a lookup, either save or the reload ends
                // the loop and is reported through the panel. Earlier saves are not undone.
                Logger.DBError(exMismatch, ProgressPanel);
            }

            // Runs on success and after a logged failure alike, releasing the progress state set
            // at the start.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Replace-all for the B2B mismatch list. Here register rows carry ReconcilationFlag 4 and
        /// are paired on identity fields only.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2b_Click(object sender, RoutedEventArgs e)
        {
            // With no mismatch list loaded the handler leaves before the panel is touched.
            if (B2bMismatch == null)
            {
                return;
            }

            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Uses the same GSTIN, date and number order as the probable-match handler, so the
                // first autofill row in that order claims any register row two of them share.
                var lstAutoFillData = B2bMismatch.Where(x => x.ViewMode == "Auto Filled Data")
                    .OrderBy(x => x.SupplierGstin)
                    .ThenBy(x => x.DocumentDate)
                    .ThenBy(x => x.DocumentNumber).ToList();

                if (lstAutoFillData != null)
                {
                    foreach (var B2BAutoFillItem in lstAutoFillData)
                    {
                        ProgressPanel.progressText = $"Processing Autofill Document No. {B2BAutoFillItem.DocumentNumber}";

                        // Yields to the UI so the document number just shown in the progress text
                        // is painted before the lookup.
                        await Task.Delay(20);

                        var recordOnWhichWeWillReconcile = new AnnualPurchaseRegisterInfo();

                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // Pairs on GSTIN ignoring case, equal document type limited to "I",
                            // trimmed case-insensitive document number and exact date. No amount
                            // is compared, so the autofill amounts replace whatever the register
                            // row held.
                            recordOnWhichWeWillReconcile = B2bMismatch.FirstOrDefault(x =>
                            (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 &&
                             x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper()
                             && x.DocumentType == B2BAutoFillItem.DocumentType &&
                             x.DocumentType == "I"
                             && x.DocumentNumber.Trim().ToUpper() ==
                             B2BAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                             x.DocumentDate == B2BAutoFillItem.DocumentDate));
                        }
                        else
                        {
                            recordOnWhichWeWillReconcile = B2bMismatch.FirstOrDefault(x =>
                            (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 &&
                             x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper()
                             && x.DocumentType == B2BAutoFillItem.DocumentType &&
                             x.DocumentType == "I"
                             && x.DocumentNumber.Trim().ToUpper() ==
                             B2BAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                             x.DocumentDate == B2BAutoFillItem.DocumentDate));
                        }

                        // An autofill row with no flag-4 partner is skipped without any write.
                        if (recordOnWhichWeWillReconcile != null)
                        {
                            // Field-by-field copy as in the probable-match handler, identity
                            // fields included.
                            recordOnWhichWeWillReconcile.ActionFlag = B2BAutoFillItem.ActionFlag;
                            recordOnWhichWeWillReconcile.Cess = B2BAutoFillItem.Cess;
                            recordOnWhichWeWillReconcile.Cgst = B2BAutoFillItem.Cgst;
                            recordOnWhichWeWillReconcile.CounterPartyFilingStatus =
                                B2BAutoFillItem.CounterPartyFilingStatus;
                            recordOnWhichWeWillReconcile.DocumentDate = B2BAutoFillItem.DocumentDate;
                            recordOnWhichWeWillReconcile.DocumentNumber = B2BAutoFillItem.DocumentNumber;
                            recordOnWhichWeWillReconcile.DocumentType = B2BAutoFillItem.DocumentType;
                            recordOnWhichWeWillReconcile.Igst = B2BAutoFillItem.Igst;
                            recordOnWhichWeWillReconcile.ITCEntitlement = B2BAutoFillItem.ITCEntitlement;
                            recordOnWhichWeWillReconcile.Sgst = B2BAutoFillItem.Sgst;
                            recordOnWhichWeWillReconcile.SupplierGstin = B2BAutoFillItem.SupplierGstin;
                            recordOnWhichWeWillReconcile.TaxableValue = B2BAutoFillItem.TaxableValue;
                            recordOnWhichWeWillReconcile.TotalAmount = B2BAutoFillItem.TotalAmount;
                            recordOnWhichWeWillReconcile.TotalTax = B2BAutoFillItem.TotalTax;
                            recordOnWhichWeWillReconcile.TradeName = B2BAutoFillItem.TradeName;
                            recordOnWhichWeWillReconcile.SupplierFilingDate = B2BAutoFillItem.SupplierFilingDate;
                            recordOnWhichWeWillReconcile.SupplierFilingPeriod = B2BAutoFillItem.SupplierFilingPeriod;
                            recordOnWhichWeWillReconcile.ITCAvailability = B2BAutoFillItem.ITCAvailability;
                            recordOnWhichWeWillReconcile.ReasonItcUnavailability =
                                B2BAutoFillItem.ReasonItcUnavailability;
                            // Flag 1 moves the register row out of the flag-4 pool, so it cannot
                            // be matched again later in this loop.
                            B2BAutoFillItem.ReconcilationFlag = 1;
                            recordOnWhichWeWillReconcile.ReconcilationFlag = 1;
                            recordOnWhichWeWillReconcile.FilingPeriodInAnx2 = B2BAutoFillItem.FilingPeriod;

                            // Saved per row, so earlier rows stay persisted if a later one fails.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Same lookup as above: GSTIN trimmed and case-insensitive, invoice
                            // number and date exact.
                            var getGstrB2DataForReconcile = DatabaseContextAutoFill.dbDocB2b
                                .Where(x => x.Ctin.ToUpper().Trim() == B2BAutoFillItem.SupplierGstin.ToUpper().Trim() &&
                                            x.InvoiceNumber == B2BAutoFillItem.DocumentNumber &&
                                            x.InvoiceDate == B2BAutoFillItem.DocumentDate).ToList();

                            if (getGstrB2DataForReconcile != null)
                            {
                                foreach (var gstrData in getGstrB2DataForReconcile)
                                {
                                    // Each matching GSTR-2B document row is marked reconciled and
                                    // saved on its own.
                                    gstrData.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }

                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads once after all rows. The success message is written only if this
                    // reload completes.
                    await LoadReconcileData(true, false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception exMismatch)
            {
                // Logs the failure through the panel; changes saved before it remain in both
                // databases.
                Logger.DBError(exMismatch, ProgressPanel);
            }

            ProgressPanel.inProgress = false;
        }
    }
}
