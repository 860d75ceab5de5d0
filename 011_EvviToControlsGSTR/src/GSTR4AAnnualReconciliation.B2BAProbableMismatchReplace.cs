/*
 * Overwrites purchase-register rows in the B2BA probable-match and mismatch lists with the values
 * of their paired auto-filled rows. Each handler goes through the "Auto Filled Data" rows in order
 * and finds the first "Purchase Register Data" row that carries the list's reconciliation flag (3
 * or 4) and matches it. It copies the auto-filled fields onto that row, sets both rows to flag 1
 * and saves through DatabaseContextSavedData. It then sets flag 1 on the matching dbB2BA rows in
 * DatabaseContextAutoFill and reloads the grids with LoadReconcileData(true). ProgressPanel is set
 * busy at the start and released at the end, and exceptions go to Logger.DBError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Entity;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using EvviTo.Core;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Data;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Handles the probable-match list, whose purchase-register rows carry ReconcilationFlag 3;
        /// it does nothing when that list is null.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2ba_Click(object sender, RoutedEventArgs e)
        {
            if (B2baProbableMatch == null)
            {
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // The parsed value is discarded. Non-integer text throws here, before any row
                    // is changed, and the handler ends in the catch block.
                    Convert.ToInt32(txtAmountDifference.Text);
                }
                // Clears the progress texts so messages from an earlier run are not left showing
                // while this one works.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // The list is built once, before any flags change. Sorting by GSTIN, then date,
                // then number fixes the order in which the documents are processed and reported.
                var AutoFillSelectedItems = B2baProbableMatch
                                                .Where(x => (x.ViewMode == "Auto Filled Data"))
                                                .OrderBy(x => x.SupplierGstin)
                                                .ThenBy(x => x.DocumentDate)
                                                .ThenBy(x => x.DocumentNumber)
                                                .ToList();
                if (AutoFillSelectedItems != null)
                {
                    foreach (var B2BAAutoFillItem in AutoFillSelectedItems)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", B2BAAutoFillItem.DocumentNumber);
                        // The short awaited delay returns control to the UI thread so the progress
                        // text can repaint between documents.
                        await Task.Delay(20);
                        // This instance is always replaced by the FirstOrDefault result below,
                        // which is null when nothing matches.
                        AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo item = new AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo();
                        // With rounding on, each amount matches when the rounded values are equal,
                        // the floors are equal, or the values differ by at most 1. For example,
                        // 100.4 against 101.3 fails the first two tests (100 vs 101) but passes
                        // the third (difference 0.9). Null amounts count as 0 in this mode.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // The supplier GSTIN (compared without regard to case) or the document
                            // type is enough to match. The document number must match after
                            // trimming, ignoring case, and the date must be exactly equal.
                            item = B2baProbableMatch
                            .FirstOrDefault(x =>
                                x.ViewMode == "Purchase Register Data"
                                && x.ReconcilationFlag == 3
                                && (x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == B2BAAutoFillItem.DocumentType)
                                && x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == B2BAAutoFillItem.DocumentDate
                                && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1))
                                && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1))
                                && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1))
                                && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1))
                                && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1))
                                && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1))

                                );
                        }
                        else
                        {
                            // Without rounding, each amount must be exactly equal. Two null
                            // amounts compare equal, but null against 0 does not.
                            item = B2baProbableMatch
                            .FirstOrDefault(x =>
                                x.ViewMode == "Purchase Register Data"
                                && x.ReconcilationFlag == 3
                                && (x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == B2BAAutoFillItem.DocumentType)
                                && x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == B2BAAutoFillItem.DocumentDate
                                && x.TaxableValue == B2BAAutoFillItem.TaxableValue
                                && x.TotalTax == B2BAAutoFillItem.TotalTax
                                && x.Igst == B2BAAutoFillItem.Igst
                                && x.Cess == B2BAAutoFillItem.Cess
                                && x.Cgst == B2BAAutoFillItem.Cgst
                                && x.Sgst == B2BAAutoFillItem.Sgst

                                );
                        }
                        // Auto-filled rows with no matching register row are left as they are,
                        // with their flags unchanged.
                        if (item != null)
                        {
                            item.ActionFlag = B2BAAutoFillItem.ActionFlag;
                            item.Cess = B2BAAutoFillItem.Cess;
                            item.Cgst = B2BAAutoFillItem.Cgst;
                            item.CounterPartyFilingStatus = B2BAAutoFillItem.CounterPartyFilingStatus;
                            item.DocumentDate = B2BAAutoFillItem.DocumentDate;
                            item.DocumentNumber = B2BAAutoFillItem.DocumentNumber;
                            item.DocumentType = B2BAAutoFillItem.DocumentType;
                            item.Igst = B2BAAutoFillItem.Igst;
                            item.ITCEntitlement = B2BAAutoFillItem.ITCEntitlement;
                            item.Sgst = B2BAAutoFillItem.Sgst;
                            item.SupplierGstin = B2BAAutoFillItem.SupplierGstin;
                            item.TaxableValue = B2BAAutoFillItem.TaxableValue;
                            item.TotalAmount = B2BAAutoFillItem.TotalAmount;
                            item.TotalTax = B2BAAutoFillItem.TotalTax;
                            item.TradeName = B2BAAutoFillItem.TradeName;
                            item.SupplierFilingDate = B2BAAutoFillItem.SupplierFilingDate;
                            item.SupplierFilingPeriod = B2BAAutoFillItem.SupplierFilingPeriod;
                            item.ITCAvailability = B2BAAutoFillItem.ITCAvailability;
                            item.ReasonItcUnavailability = B2BAAutoFillItem.ReasonItcUnavailability;
                            // Setting the register row to flag 1 removes it from the flag-3
                            // candidates. A later auto-filled row in the same loop therefore
                            // cannot claim it again.
                            B2BAAutoFillItem.ReconcilationFlag = 1;
                            item.ReconcilationFlag = 1;
                            // The auto-filled FilingPeriod is stored in the register row's
                            // FilingPeriodInAnx2 field.
                            item.FilingPeriodInAnx2 = B2BAAutoFillItem.FilingPeriod;
                            // Changes are saved per document. If a later document throws, the
                            // documents saved before it stay committed.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            // Update autofill
                            var autofillItems = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == B2BAAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2BAAutoFillItem.DocumentNumber && x.InvoiceDate == B2BAAutoFillItem.DocumentDate).ToList();
                            if (autofillItems != null)
                            {
                                foreach (var container in autofillItems)
                                {
                                    container.ReconcilationFlag = 1;
                                    // Saves once for each auto-fill row rather than once for the
                                    // whole batch.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    // The grids are reloaded only after every document is handled, so the changed
                    // rows move to their new lists in one step.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Passing true to LoadReconcileData refreshes the reconciliation views from
                    // the saved data.
                    await LoadReconcileData(true);
                    // This message is set only when the whole run ends without an exception.
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing, matching, saving or reloading all end here. Documents
                // saved before the failure are not rolled back.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after the catch as well, so the progress panel is released on both success and
            // failure.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Handles the mismatch list, whose purchase-register rows carry ReconcilationFlag 4. Its
        /// flow is the same as the probable-match handler, but it does not read txtAmountDifference
        /// and never compares amounts.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2ba_Click(object sender, RoutedEventArgs e)
        {
            if (B2baMismatch == null)
            {
                return;
            }
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Sorted the same way as in the probable-match handler, so documents are processed
                // in supplier, date and number order.
                var AutoFillSelectedItems = B2baMismatch
                                                .Where(x => (x.ViewMode == "Auto Filled Data"))
                                                .OrderBy(x => x.SupplierGstin)
                                                .ThenBy(x => x.DocumentDate)
                                                .ThenBy(x => x.DocumentNumber)
                                                .ToList();
                if (AutoFillSelectedItems != null)
                {
                    foreach (var B2BAAutoFillItem in AutoFillSelectedItems)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", B2BAAutoFillItem.DocumentNumber);
                        // Yields to the UI thread so each "Processing Autofill Document" message
                        // is drawn.
                        await Task.Delay(20);
                        AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo item = new AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo();
                        // Both branches use the same criteria, so chkMatchWithRounding does not
                        // change which row is found here.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // Unlike the probable-match handler, this match requires both the
                            // GSTIN (ignoring case) and the document type to be equal. The number
                            // must match after trimming and ignoring case, and the date must be
                            // equal. Amounts may differ freely.
                            item = B2baMismatch.FirstOrDefault(x =>
                                   x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 && x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == B2BAAutoFillItem.DocumentType
                                   && x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2BAAutoFillItem.DocumentDate);
                        }
                        else
                        {
                            item = B2baMismatch.FirstOrDefault(x =>
                                x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 && x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == B2BAAutoFillItem.DocumentType
                                && x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == B2BAAutoFillItem.DocumentDate);
                        }
                        // A null result leaves the auto-filled row unchanged and still at its
                        // original flag.
                        if (item != null)
                        {
                            item.ActionFlag = B2BAAutoFillItem.ActionFlag;
                            item.Cess = B2BAAutoFillItem.Cess;
                            item.Cgst = B2BAAutoFillItem.Cgst;
                            item.CounterPartyFilingStatus = B2BAAutoFillItem.CounterPartyFilingStatus;
                            item.DocumentDate = B2BAAutoFillItem.DocumentDate;
                            item.DocumentNumber = B2BAAutoFillItem.DocumentNumber;
                            item.DocumentType = B2BAAutoFillItem.DocumentType;
                            item.Igst = B2BAAutoFillItem.Igst;
                            item.ITCEntitlement = B2BAAutoFillItem.ITCEntitlement;
                            item.Sgst = B2BAAutoFillItem.Sgst;
                            item.SupplierGstin = B2BAAutoFillItem.SupplierGstin;
                            item.TaxableValue = B2BAAutoFillItem.TaxableValue;
                            item.TotalAmount = B2BAAutoFillItem.TotalAmount;
                            item.TotalTax = B2BAAutoFillItem.TotalTax;
                            item.TradeName = B2BAAutoFillItem.TradeName;
                            item.SupplierFilingDate = B2BAAutoFillItem.SupplierFilingDate;
                            item.SupplierFilingPeriod = B2BAAutoFillItem.SupplierFilingPeriod;
                            item.ITCAvailability = B2BAAutoFillItem.ITCAvailability;
                            item.ReasonItcUnavailability = B2BAAutoFillItem.ReasonItcUnavailability;
                            // Flag 1 on both rows removes the register row from the flag-4
                            // candidates for the rest of the loop. After the reload, both rows are
                            // also out of the mismatch list.
                            B2BAAutoFillItem.ReconcilationFlag = 1;
                            item.ReconcilationFlag = 1;
                            // FilingPeriod from the auto-filled row goes into FilingPeriodInAnx2,
                            // as in the probable-match handler.
                            item.FilingPeriodInAnx2 = B2BAAutoFillItem.FilingPeriod;
                            // Each document is committed on its own before its auto-fill rows are
                            // updated.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            // Update autofill
                            var autofillItems = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == B2BAAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2BAAutoFillItem.DocumentNumber && x.InvoiceDate == B2BAAutoFillItem.DocumentDate).ToList();
                            if (autofillItems != null)
                            {
                                foreach (var container in autofillItems)
                                {
                                    container.ReconcilationFlag = 1;
                                    // One save for each auto-fill row found. An empty result means
                                    // no save happens here.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads all reconciliation data once, after the whole loop.
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Always clears the busy state, even when the catch block has logged an error.
            ProgressPanel.inProgress = false;
        }
    }
}
