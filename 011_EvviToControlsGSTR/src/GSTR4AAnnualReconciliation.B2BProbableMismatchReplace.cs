/*
 * Two button handlers overwrite purchase-register rows in the reconciliation grids with the
 * auto-filled rows they pair with: one works on the probable-match set B2bProbableMatch, the other
 * on the mismatch set B2bMismatch. Each takes the auto-filled rows of its set in supplier GSTIN,
 * date and number order. For each one it looks for a purchase-register row in the same set, copies
 * the auto-filled values onto it, and sets ReconcilationFlag to 1 on both rows and on the matching
 * dbB2B records in DatabaseContextAutoFill. Register changes are saved through
 * DatabaseContextSavedData, then LoadReconcileData(true) reloads the view, while ProgressPanel
 * carries the busy state and status text throughout.
 */
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.GSTR4A;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Handles the probable-match grid. Only purchase-register rows still flagged 3 are
        /// candidates. A candidate must share the document number (trimmed, case-insensitive) and
        /// the date with the auto-filled row, plus either the supplier GSTIN or the document type.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2b_Click(object sender, RoutedEventArgs e)
        {
            // With no probable-match list loaded there is nothing to pair, so the handler returns
            // before it touches ProgressPanel.
            if (B2bProbableMatch == null)
                return;
            try
            {
                // Non-numeric text in txtAmountDifference makes Convert.ToInt32 throw, and the
                // catch below logs it, so no row is replaced in that case.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    var amtDifference = Convert.ToInt32(txtAmountDifference.Text);
                }
                // The status fields are cleared so the messages shown come from this run only.
                // inProgress is reset after the try/catch, so it drops back to false whether or
                // not an exception occurred.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Sorting by GSTIN, then date, then number fixes the processing order. That order
                // matters because FirstOrDefault takes the first eligible register row, and a
                // paired row leaves the flag-3 pool once its flag becomes 1. ToList takes a
                // snapshot, so later flag changes do not alter the loop.
                var b2bAutoFillItems = B2bProbableMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();

                if (b2bAutoFillItems != null)
                {
                    foreach (var B2BAutoFillItem in b2bAutoFillItems)
                    {
                        ProgressPanel.progressText = $"Processing Autofill Document No. {B2BAutoFillItem.DocumentNumber}";
                        // The short delay yields to the dispatcher so the progress text can
                        // repaint between documents.
                        await Task.Delay(20);
                        // Both branches below overwrite this placeholder. When no candidate
                        // qualifies, FirstOrDefault returns null and the document is skipped.
                        var PurchaseRegisterItem = new AnnualPurchaseRegisterInfo();
                        // Each of the six amounts matches when both sides round to the same whole
                        // number, have the same floor, or differ by at most 1, with null treated
                        // as 0. Example: 100.6 against 99.7 rounds to 101 and 100 and floors to
                        // 100 and 99, but the difference is 0.9, so it matches. 100 against 101.5
                        // fails all three tests.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            PurchaseRegisterItem = B2bProbableMatch.FirstOrDefault(x =>
                            (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3) &&
                            (x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == B2BAutoFillItem.DocumentType) &&
                            (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2BAutoFillItem.DocumentDate) &&
                            (
                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0) ||
                            Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0) ||
                            Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                            &&

                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0) ||
                            Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0) ||
                            Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                            &&

                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0) ||
                            Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0) ||
                            Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                            &&

                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0) ||
                            Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0) ||
                            Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                            &&

                            (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0) ||
                            Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0) ||
                            Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                            &&

                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0) ||
                            Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0) ||
                            Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1)
                            )
                            );
                        }
                        else
                        {
                            // Without rounding every amount must be equal. These are nullable
                            // comparisons in memory, so two nulls match but null against 0 does
                            // not.
                            PurchaseRegisterItem = B2bProbableMatch.FirstOrDefault(x =>
                            (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3) &&
                            (x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == B2BAutoFillItem.DocumentType) &&
                            (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2BAutoFillItem.DocumentDate) &&
                            x.TaxableValue == B2BAutoFillItem.TaxableValue &&
                            x.TotalTax == B2BAutoFillItem.TotalTax &&
                            x.Igst == B2BAutoFillItem.Igst &&
                            x.Cess == B2BAutoFillItem.Cess &&
                            x.Cgst == B2BAutoFillItem.Cgst &&
                            x.Sgst == B2BAutoFillItem.Sgst
                            );
                        }

                        // The copy includes identifying fields such as GSTIN, number, type and
                        // date, so the register row ends up with the auto-filled values exactly,
                        // even where the rounding option let small differences through.
                        if (PurchaseRegisterItem != null)
                        {
                            PurchaseRegisterItem.ActionFlag = B2BAutoFillItem.ActionFlag;
                            PurchaseRegisterItem.Cess = B2BAutoFillItem.Cess;
                            PurchaseRegisterItem.Cgst = B2BAutoFillItem.Cgst;
                            PurchaseRegisterItem.CounterPartyFilingStatus = B2BAutoFillItem.CounterPartyFilingStatus;
                            PurchaseRegisterItem.DocumentDate = B2BAutoFillItem.DocumentDate;
                            PurchaseRegisterItem.DocumentNumber = B2BAutoFillItem.DocumentNumber;
                            PurchaseRegisterItem.DocumentType = B2BAutoFillItem.DocumentType;
                            PurchaseRegisterItem.Igst = B2BAutoFillItem.Igst;
                            PurchaseRegisterItem.ITCEntitlement = B2BAutoFillItem.ITCEntitlement;
                            PurchaseRegisterItem.Sgst = B2BAutoFillItem.Sgst;
                            PurchaseRegisterItem.SupplierGstin = B2BAutoFillItem.SupplierGstin;
                            PurchaseRegisterItem.TaxableValue = B2BAutoFillItem.TaxableValue;
                            PurchaseRegisterItem.TotalAmount = B2BAutoFillItem.TotalAmount;
                            PurchaseRegisterItem.TotalTax = B2BAutoFillItem.TotalTax;
                            PurchaseRegisterItem.TradeName = B2BAutoFillItem.TradeName;
                            PurchaseRegisterItem.SupplierFilingDate = B2BAutoFillItem.SupplierFilingDate;
                            PurchaseRegisterItem.SupplierFilingPeriod = B2BAutoFillItem.SupplierFilingPeriod;
                            PurchaseRegisterItem.ITCAvailability = B2BAutoFillItem.ITCAvailability;
                            PurchaseRegisterItem.ReasonItcUnavailability = B2BAutoFillItem.ReasonItcUnavailability;
                            // Setting both flags to 1 removes the register row from the flag-3
                            // candidate pool, so a later auto-filled row cannot claim it again.
                            B2BAutoFillItem.ReconcilationFlag = 1; //status of b2b item
                            PurchaseRegisterItem.ReconcilationFlag = 1; //status of PurchaseRegisterItem item
                            PurchaseRegisterItem.FilingPeriodInAnx2 = B2BAutoFillItem.FilingPeriod;
                            // Saving once per document commits each pair before the next lookup.
                            // If a later document fails, the pairs already saved stay written.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // The autofill records are found by supplier GSTIN (upper-cased and
                            // trimmed), invoice number and invoice date. The invoice number is
                            // compared as stored, not trimmed or upper-cased as in the register
                            // lookup.
                            var gstr4ADbItems = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == B2BAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2BAutoFillItem.DocumentNumber && x.InvoiceDate == B2BAutoFillItem.DocumentDate).ToList();
                            if (gstr4ADbItems != null)
                            {
                                foreach (var gstr4aDbItem in gstr4ADbItems)
                                {
                                    // Each record is saved as soon as its flag changes, so there
                                    // is one SaveChangesAsync call per record.
                                    gstr4aDbItem.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }

                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // The reload rebuilds the grids so paired rows show their new flag. The
                    // success message is set only after the reload has finished.
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Errors from parsing, lookup, saving or reloading all land here, and the success
                // message is not set. The handler keeps no rollback, so earlier saves remain.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }


        /// <summary>
        /// Same replace flow for the mismatch grid. Here the candidates are register rows flagged
        /// 4, and they must match supplier GSTIN, document type, number (trimmed, case-insensitive)
        /// and date all together. Amounts are not compared.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2b_Click(object sender, RoutedEventArgs e)
        {
            // Returns before touching ProgressPanel when the mismatch list has not been loaded.
            if (B2bMismatch == null)
                return;
            try
            {

                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Same ordering and snapshot as the probable-match handler. The first eligible
                // flag-4 register row is taken for each auto-filled row in this order.
                var b2bAutoFillItems = B2bMismatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();

                if (b2bAutoFillItems != null)
                {
                    foreach (var B2BAutoFillItem in b2bAutoFillItems)
                    {
                        ProgressPanel.progressText = $"Processing Autofill Document No. {B2BAutoFillItem.DocumentNumber}";
                        // Yields so the per-document progress text can repaint.
                        await Task.Delay(20);
                        var PurchaseRegisterItem = new AnnualPurchaseRegisterInfo();
                        // Both branches apply the same identity match, so the checkbox state does
                        // not change which row is chosen here. Reading .Value still throws if the
                        // box is indeterminate.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            PurchaseRegisterItem = B2bMismatch.FirstOrDefault(x =>
                            (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4) &&
                             (x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == B2BAutoFillItem.DocumentType &&
                            x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper())
                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                            );
                        }
                        else
                        {
                            PurchaseRegisterItem = B2bMismatch.FirstOrDefault(x =>
                            (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4) &&
                             (x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == B2BAutoFillItem.DocumentType &&
                            x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper())
                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                            );
                        }

                        // Same field copy as above, so amounts that differed between the two
                        // sources are overwritten with the auto-filled amounts.
                        if (PurchaseRegisterItem != null)
                        {
                            PurchaseRegisterItem.ActionFlag = B2BAutoFillItem.ActionFlag;
                            PurchaseRegisterItem.Cess = B2BAutoFillItem.Cess;
                            PurchaseRegisterItem.Cgst = B2BAutoFillItem.Cgst;
                            PurchaseRegisterItem.CounterPartyFilingStatus = B2BAutoFillItem.CounterPartyFilingStatus;
                            PurchaseRegisterItem.DocumentDate = B2BAutoFillItem.DocumentDate;
                            PurchaseRegisterItem.DocumentNumber = B2BAutoFillItem.DocumentNumber;
                            PurchaseRegisterItem.DocumentType = B2BAutoFillItem.DocumentType;
                            PurchaseRegisterItem.Igst = B2BAutoFillItem.Igst;
                            PurchaseRegisterItem.ITCEntitlement = B2BAutoFillItem.ITCEntitlement;
                            PurchaseRegisterItem.Sgst = B2BAutoFillItem.Sgst;
                            PurchaseRegisterItem.SupplierGstin = B2BAutoFillItem.SupplierGstin;
                            PurchaseRegisterItem.TaxableValue = B2BAutoFillItem.TaxableValue;
                            PurchaseRegisterItem.TotalAmount = B2BAutoFillItem.TotalAmount;
                            PurchaseRegisterItem.TotalTax = B2BAutoFillItem.TotalTax;
                            PurchaseRegisterItem.TradeName = B2BAutoFillItem.TradeName;
                            PurchaseRegisterItem.SupplierFilingDate = B2BAutoFillItem.SupplierFilingDate;
                            PurchaseRegisterItem.SupplierFilingPeriod = B2BAutoFillItem.SupplierFilingPeriod;
                            PurchaseRegisterItem.ITCAvailability = B2BAutoFillItem.ITCAvailability;
                            PurchaseRegisterItem.ReasonItcUnavailability = B2BAutoFillItem.ReasonItcUnavailability;
                            // Flag 1 on the register row takes it out of the flag-4 pool, so it
                            // cannot pair with a second auto-filled row.
                            B2BAutoFillItem.ReconcilationFlag = 1; //status of b2b item
                            PurchaseRegisterItem.ReconcilationFlag = 1; //status of PurchaseRegisterItem item
                            PurchaseRegisterItem.FilingPeriodInAnx2 = B2BAutoFillItem.FilingPeriod;
                            // Each pair is committed before the next document is processed.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Same autofill record lookup as in the probable-match handler, with
                            // the invoice number compared as stored.
                            var gstr4ADbItems = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == B2BAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2BAutoFillItem.DocumentNumber && x.InvoiceDate == B2BAutoFillItem.DocumentDate).ToList();
                            if (gstr4ADbItems != null)
                            {
                                foreach (var gstr4aDbItem in gstr4ADbItems)
                                {
                                    gstr4aDbItem.ReconcilationFlag = 1;
                                    // One save per flagged autofill record.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }

                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads the grids before the completion message is shown.
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {

                Logger.DBError(ex, ProgressPanel);
            }

            // Placed after the try/catch, so the busy state clears on success and on failure
            // alike.
            ProgressPanel.inProgress = false;
        }



    }
}
