/*
 * Overwrites purchase-register CDNRA rows with matching auto-filled rows, from either the
 * probable-match list or the mismatch list, and marks both sides as reconciled. Each button
 * handler walks the auto-filled rows in a fixed order. For each one it picks a single
 * purchase-register row from the same in-memory list, copies the auto-filled values onto it and
 * sets both flags to 1. The edited register row is saved through DatabaseContextSavedData, and the
 * matching dbDocCdnra records in DatabaseContextAutoFill are then flagged as well. At the end,
 * LoadReconcileData(true) reloads the data, and ProgressPanel reports progress, completion or the
 * logged error.
 */
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using System.Data.Entity;
using Syncfusion.XlsIO;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace EvviTo.Controls.GSTR
{
	/// <summary>
	/// Interaction logic for GSTR2BAnnualReconciliation.xaml
	/// </summary>
	public partial class GSTR2BAnnualReconciliation : ApiUCBase
	{
        /// <summary>
        /// Pairs each auto-filled row in CdnraProbableMatch with a register row whose flag is 3.
        /// When chkMatchWithRounding is checked the amounts may differ slightly; otherwise they
        /// must be equal.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnra_Click(object sender, RoutedEventArgs e)
        {
            // With no list loaded there is nothing to pair, and the progress panel is left
            // untouched.
            if (CdnraProbableMatch == null)
            {
                return;
            }
            try
            {
                // The result is discarded: Convert.ToInt32 only checks that the amount difference
                // box holds a whole number. Text such as "1.5" throws FormatException, which the
                // catch logs, so no row is changed.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    Convert.ToInt32(txtAmountDifference.Text);
                }
                // Marks the panel busy and clears messages from any earlier action before the loop
                // writes new ones.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Only the auto-filled side drives the loop. Sorting by GSTIN, then date, then
                // number fixes which auto-filled row reaches a shared register row first.
                List<AnnualPurchaseRegisterInfo> CdnraPurchaseRegisterDataAll = CdnraProbableMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                if (CdnraPurchaseRegisterDataAll != null)
                {
                    foreach (AnnualPurchaseRegisterInfo CdnraAutoFillItem in CdnraPurchaseRegisterDataAll)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnraAutoFillItem.DocumentNumber);
                        // The short delay yields to the UI thread so the new progress text is
                        // drawn before the next lookup.
                        await Task.Delay(20);
                        AnnualPurchaseRegisterInfo CdnraRow = new AnnualPurchaseRegisterInfo();
                        if ((bool)chkMatchWithRounding.IsChecked)
                        {
                            // A candidate is a flag 3 register row not of type "I". Either its
                            // GSTIN matches ignoring case or its document type is equal, and its
                            // trimmed number matches ignoring case and its date is equal. Each of
                            // the six amounts, with null read as 0, passes if both round to the
                            // same whole number, share a floor or differ by at most 1. Example:
                            // 100.4 against 101.2 fails rounding (100 vs 101) and floor (100 vs
                            // 101), but passes on the 0.8 gap.
                            CdnraRow = CdnraProbableMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3 && x.DocumentType != "I" &&
                                             (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnraAutoFillItem.DocumentType)
                                                 && (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                                && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                                && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? 0, 0)
                                                || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x?.TaxableValue ?? 0) - (CdnraAutoFillItem.TaxableValue ?? 0)) <= 1))
                                                && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? 0, 0)
                                                || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x?.TotalTax ?? 0) - (CdnraAutoFillItem.TotalTax ?? 0)) <= 1))
                                                && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Igst ?? 0, 0)
                                                || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraAutoFillItem?.Igst ?? 0) || (Math.Abs((x?.Igst ?? 0) - (CdnraAutoFillItem.Igst ?? 0)) <= 1))
                                                && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Cess ?? 0, 0)
                                                || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraAutoFillItem?.Cess ?? 0) || (Math.Abs((x?.Cess ?? 0) - (CdnraAutoFillItem.Cess ?? 0)) <= 1))
                                                && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? 0, 0)
                                                || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraAutoFillItem?.Cgst ?? 0) || (Math.Abs((x?.Cgst ?? 0) - (CdnraAutoFillItem.Cgst ?? 0)) <= 1))
                                                && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? 0, 0)
                                                || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraAutoFillItem?.Sgst ?? 0) || (Math.Abs((x?.Sgst ?? 0) - (CdnraAutoFillItem.Sgst ?? 0)) <= 1))
                                               );
                        }
                        else
                        {
                            // Without rounding every amount must be exactly equal. The amounts are
                            // nullable, so two nulls match but null against 0 does not.
                            CdnraRow = CdnraProbableMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3 && x.DocumentType != "I" &&
                                             (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnraAutoFillItem.DocumentType)
                                                 && (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                                && (x.DocumentDate == CdnraAutoFillItem.DocumentDate) && (x.TaxableValue == CdnraAutoFillItem.TaxableValue)&& (x.TotalTax == CdnraAutoFillItem.TotalTax)
                                               && (x.Igst == CdnraAutoFillItem.Igst)&& (x.Cess == CdnraAutoFillItem.Cess)&& (x.Cgst == CdnraAutoFillItem.Cgst)&& (x.Sgst == CdnraAutoFillItem.Sgst)
                                               );
                        }
                        // When no register row fits, the auto-filled row is skipped and stays
                        // unreconciled.
                        if (CdnraRow != null)
                        {
                            // Every listed field of the register row, amounts included, is
                            // overwritten with the auto-filled value. Its original values are not
                            // kept anywhere here.
                            CdnraRow.ActionFlag = CdnraAutoFillItem.ActionFlag;
                            CdnraRow.Cess = CdnraAutoFillItem.Cess;
                            CdnraRow.Cgst = CdnraAutoFillItem.Cgst;
                            CdnraRow.CounterPartyFilingStatus = CdnraAutoFillItem.CounterPartyFilingStatus;
                            CdnraRow.DocumentDate = CdnraAutoFillItem.DocumentDate;
                            CdnraRow.DocumentNumber = CdnraAutoFillItem.DocumentNumber;
                            CdnraRow.DocumentType = CdnraAutoFillItem.DocumentType;
                            CdnraRow.Igst = CdnraAutoFillItem.Igst;
                            CdnraRow.ITCEntitlement = CdnraAutoFillItem.ITCEntitlement;
                            CdnraRow.Sgst = CdnraAutoFillItem.Sgst;
                            CdnraRow.SupplierGstin = CdnraAutoFillItem.SupplierGstin;
                            CdnraRow.TaxableValue = CdnraAutoFillItem.TaxableValue;
                            CdnraRow.TotalAmount = CdnraAutoFillItem.TotalAmount;
                            CdnraRow.TotalTax = CdnraAutoFillItem.TotalTax;
                            CdnraRow.TradeName = CdnraAutoFillItem.TradeName;
                            CdnraRow.SupplierFilingDate = CdnraAutoFillItem.SupplierFilingDate;
                            CdnraRow.SupplierFilingPeriod = CdnraAutoFillItem.SupplierFilingPeriod;
                            CdnraRow.ITCAvailability = CdnraAutoFillItem.ITCAvailability;
                            CdnraRow.ReasonItcUnavailability = CdnraAutoFillItem.ReasonItcUnavailability;
                            // Flag 1 takes the register row out of the flag 3 filter above, so a
                            // later auto-filled row in this loop cannot claim the same register
                            // row.
                            CdnraAutoFillItem.ReconcilationFlag = 1;
                            CdnraRow.ReconcilationFlag = 1;
                            // The auto-filled FilingPeriod is stored in FilingPeriodInAnx2, not in
                            // a field of the same name.
                            CdnraRow.FilingPeriodInAnx2 = CdnraAutoFillItem.FilingPeriod;
                            // The register edit is saved before the auto-fill store is queried. A
                            // failure after this point leaves that edit saved while its auto-fill
                            // records stay unflagged.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            // Finds the stored auto-fill records for the same note. Ctin is
                            // compared upper-cased and trimmed, but NoteNumber and NoteDate must
                            // be exactly equal, unlike the trimmed, case-insensitive number match
                            // used in memory.
                            List<DocCdnraData> purchaseRegisterAutoFill = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == CdnraAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnraAutoFillItem.DocumentNumber && x.NoteDate == CdnraAutoFillItem.DocumentDate).ToList();
                            if (purchaseRegisterAutoFill != null)
                            {
                                foreach (DocCdnraData invItemsData in purchaseRegisterAutoFill)
                                {
                                    invItemsData.ReconcilationFlag = 1;
                                    // Each flagged record is written by its own SaveChangesAsync
                                    // call inside the loop.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    // The panel shows the refresh step so a slow reload is not mistaken for a
                    // stall.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads the reconciliation data once every auto-filled row has been tried,
                    // so the grids show the new flags.
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the whole-number check, is logged to the panel. Rows
                // saved in earlier iterations stay saved and the reload is skipped.
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after success and after a logged failure, so the panel is released in both
            // cases.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Follows the probable-match flow over CdnraMismatch, with register rows whose flag is 4
        /// and with no whole-number check on the amount difference box.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnra_Click(object sender, RoutedEventArgs e)
        {
            if (CdnraMismatch == null)
            {
                return;
            }
            try
            {
                // The panel is reset only after the null check, so an unloaded list leaves earlier
                // messages in place.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Same ordering as the probable-match handler: when several auto-filled rows fit
                // one register row, the earliest of them claims it.
                List<AnnualPurchaseRegisterInfo> CdnraPurchaseRegisterDataAll = CdnraMismatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                if (CdnraPurchaseRegisterDataAll != null)
                {
                    foreach (AnnualPurchaseRegisterInfo CdnraAutoFillItem in CdnraPurchaseRegisterDataAll)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnraAutoFillItem.DocumentNumber);
                        await Task.Delay(20);
                        AnnualPurchaseRegisterInfo CdnraRow = new AnnualPurchaseRegisterInfo();
                        if ((bool)chkMatchWithRounding.IsChecked)
                        {
                            // GSTIN, ignoring case, and document type must both match, together
                            // with the trimmed number and the date; type "I" rows are excluded.
                            // Amounts are not compared, so rows with different values still pair.
                            CdnraRow = CdnraMismatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 &&
                                             x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType && x.DocumentType != "I"
                                                 && (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                                && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                               );
                        }
                        else
                        {
                            // This branch applies the same key-only match as the checked branch,
                            // so chkMatchWithRounding does not change which row is picked in this
                            // handler.
                            CdnraRow = CdnraMismatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4 &&
                                             x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType && x.DocumentType != "I"
                                                 && (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper())
                                                && (x.DocumentDate == CdnraAutoFillItem.DocumentDate)
                                               );
                        }
                        // An auto-filled row without a fitting flag 4 register row is left as it
                        // is.
                        if (CdnraRow != null)
                        {
                            // The register row takes every listed auto-filled value, including
                            // amounts that differ from what it held before.
                            CdnraRow.ActionFlag = CdnraAutoFillItem.ActionFlag;
                            CdnraRow.Cess = CdnraAutoFillItem.Cess;
                            CdnraRow.Cgst = CdnraAutoFillItem.Cgst;
                            CdnraRow.CounterPartyFilingStatus = CdnraAutoFillItem.CounterPartyFilingStatus;
                            CdnraRow.DocumentDate = CdnraAutoFillItem.DocumentDate;
                            CdnraRow.DocumentNumber = CdnraAutoFillItem.DocumentNumber;
                            CdnraRow.DocumentType = CdnraAutoFillItem.DocumentType;
                            CdnraRow.Igst = CdnraAutoFillItem.Igst;
                            CdnraRow.ITCEntitlement = CdnraAutoFillItem.ITCEntitlement;
                            CdnraRow.Sgst = CdnraAutoFillItem.Sgst;
                            CdnraRow.SupplierGstin = CdnraAutoFillItem.SupplierGstin;
                            CdnraRow.TaxableValue = CdnraAutoFillItem.TaxableValue;
                            CdnraRow.TotalAmount = CdnraAutoFillItem.TotalAmount;
                            CdnraRow.TotalTax = CdnraAutoFillItem.TotalTax;
                            CdnraRow.TradeName = CdnraAutoFillItem.TradeName;
                            CdnraRow.SupplierFilingDate = CdnraAutoFillItem.SupplierFilingDate;
                            CdnraRow.SupplierFilingPeriod = CdnraAutoFillItem.SupplierFilingPeriod;
                            CdnraRow.ITCAvailability = CdnraAutoFillItem.ITCAvailability;
                            CdnraRow.ReasonItcUnavailability = CdnraAutoFillItem.ReasonItcUnavailability;
                            CdnraAutoFillItem.ReconcilationFlag = 1;
                            // Flag 1 drops the register row out of the flag 4 filter, so each
                            // register row is paired at most once per run.
                            CdnraRow.ReconcilationFlag = 1;
                            CdnraRow.FilingPeriodInAnx2 = CdnraAutoFillItem.FilingPeriod;
                            // The register edit is saved first; if the next step fails, the
                            // auto-fill records for this note stay unflagged.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            // Ctin is matched trimmed and ignoring case, while NoteNumber and
                            // NoteDate must be exactly equal.
                            List<DocCdnraData> purchaseRegisterAutoFill = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == CdnraAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnraAutoFillItem.DocumentNumber && x.NoteDate == CdnraAutoFillItem.DocumentDate).ToList();
                            if (purchaseRegisterAutoFill != null)
                            {
                                foreach (DocCdnraData invItemsData in purchaseRegisterAutoFill)
                                {
                                    invItemsData.ReconcilationFlag = 1;
                                    // Each auto-fill record is saved on its own as it is flagged.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads once after the loop so the grids show every row changed in this run.
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged to the panel. Changes saved before it stay saved and the
                // reload is skipped.
                Logger.DBError(ex, ProgressPanel);
            }
            // Releases the busy state after both success and a logged failure.
            ProgressPanel.inProgress = false;
        }
    }
}
