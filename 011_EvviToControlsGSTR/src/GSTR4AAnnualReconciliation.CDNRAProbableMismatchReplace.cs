/*
 * Replaces purchase-register CDNRA rows with their matching auto-filled rows, for both the
 * probable-match grid and the mismatch grid, through two button handlers that share one flow. Each
 * handler takes the auto-filled rows from its grid's list. For each one it looks for a
 * purchase-register row that still carries that grid's reconciliation flag. When it finds one, it
 * copies the auto-filled values over it and sets both rows, plus the matching CDNRA rows in the
 * autofill context, to flag 1. Changes are saved through DatabaseContextSavedData and
 * DatabaseContextAutoFill, ProgressPanel reports each step, and LoadReconcileData reloads the data
 * once the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.GSTR4A;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// CDNRA Probable Match
        /// Replace all Purchase Register Data with Autofill Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnra_Click(object sender, RoutedEventArgs e)
        {
            // A null list means there is nothing to process, and returning here happens before
            // ProgressPanel is touched, so no busy state is shown.
            if (CdnraProbableMatch == null)
                return;
            try
            {
                #region validation
                // A non-numeric entry makes Convert.ToInt32 throw before the panel is marked busy,
                // so control jumps to the catch, the error is logged and no rows are replaced.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    ///Amount Difference
                    int AmountDifference = Convert.ToInt32(txtAmountDifference.Text);
                }
                #endregion

                // inProgress is reset after the try/catch, so the busy state is cleared whether
                // the loop finishes or throws.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Only rows in the "Auto Filled Data" view drive the replace. Sorting by GSTIN,
                // then date, then number fixes the processing order, which decides which
                // auto-filled row claims a saved row first when several could match it.
                List<AnnualPurchaseRegisterInfo> CdnraAutofillList = CdnraProbableMatch
                                                        ?.Where(x => x.ViewMode == "Auto Filled Data")
                                                        .OrderBy(x => x.SupplierGstin)
                                                        .ThenBy(x => x.DocumentDate)
                                                        .ThenBy(x => x.DocumentNumber)
                                                        .ToList();
                if(CdnraAutofillList != null)
                {
                    
                    foreach (var CdnraAutoFillItem in CdnraAutofillList)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnraAutoFillItem.DocumentNumber);
                        // Awaiting the short delay hands control back to the UI dispatcher, so the
                        // new progress text can render before the item is processed.
                        await Task.Delay(20);

                        ///Match With Rounding
                        AnnualPurchaseRegisterInfo CdnraSavedItem = new AnnualPurchaseRegisterInfo();
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // The saved row must be a "Purchase Register Data" row still flagged
                            // 3, with the same trimmed, case-insensitive document number and the
                            // same date, and with either the same GSTIN (case-insensitive) or the
                            // same document type. Each of the six amounts passes if any of three
                            // tests holds, with null counted as 0: the values are equal after
                            // rounding, equal after flooring, or at most 1 apart. Example: 999.9
                            // against 1000.8 rounds to 1000 and 1001 and floors to 999 and 1000,
                            // but differs by only 0.9, so it passes.
                            CdnraSavedItem = CdnraProbableMatch
                            .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" &&
                                           x.ReconcilationFlag == 3 &&
                                          (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnraAutoFillItem.DocumentType) &&
                                           x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                           x.DocumentDate == CdnraAutoFillItem.DocumentDate &&
                                          (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (CdnraAutoFillItem.TaxableValue ?? 0)) <= 1) &&
                                          (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (CdnraAutoFillItem.TotalTax ?? 0)) <= 1) &&
                                          (Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnraAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (CdnraAutoFillItem.Igst ?? 0)) <= 1) &&
                                          (Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnraAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (CdnraAutoFillItem.Cess ?? 0)) <= 1) &&
                                          (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnraAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (CdnraAutoFillItem.Cgst ?? 0)) <= 1) &&
                                          (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnraAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (CdnraAutoFillItem.Sgst ?? 0)) <= 1)
                                          );
                        }
                        else
                        {
                            // Without rounding the same keys apply, but every amount must be
                            // exactly equal under nullable equality, so two nulls match each other
                            // while null against 0 does not.
                            CdnraSavedItem = CdnraProbableMatch
                           .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" &&
                                          x.ReconcilationFlag == 3 &&
                                         (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnraAutoFillItem.DocumentType) &&
                                          x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                          x.DocumentDate == CdnraAutoFillItem.DocumentDate &&
                                          x.TaxableValue == CdnraAutoFillItem.TaxableValue &&
                                          x.TotalTax == CdnraAutoFillItem.TotalTax &&
                                          x.Igst == CdnraAutoFillItem.Igst &&
                                          x.Cess == CdnraAutoFillItem.Cess &&
                                          x.Cgst == CdnraAutoFillItem.Cgst &&
                                          x.Sgst == CdnraAutoFillItem.Sgst
                                          );
                        }

                        // When no saved row is found, this auto-filled item is left unchanged. A
                        // null GSTIN or document number on a compared row throws inside the search
                        // instead, which ends the whole run in the catch, with the items handled
                        // before it already saved.
                        if (CdnraSavedItem != null)
                        {
                            #region Assign Autofill Data
                            // The identity fields (GSTIN, number, date, type) are overwritten as
                            // well, so the saved row takes on the auto-filled casing and spacing
                            // in place of its own.
                            CdnraSavedItem.ActionFlag = CdnraAutoFillItem.ActionFlag;
                            CdnraSavedItem.Cess = CdnraAutoFillItem.Cess;
                            CdnraSavedItem.Cgst = CdnraAutoFillItem.Cgst;
                            CdnraSavedItem.CounterPartyFilingStatus = CdnraAutoFillItem.CounterPartyFilingStatus;
                            CdnraSavedItem.DocumentDate = CdnraAutoFillItem.DocumentDate;
                            CdnraSavedItem.DocumentNumber = CdnraAutoFillItem.DocumentNumber;
                            CdnraSavedItem.DocumentType = CdnraAutoFillItem.DocumentType;
                            CdnraSavedItem.Igst = CdnraAutoFillItem.Igst;
                            CdnraSavedItem.ITCEntitlement = CdnraAutoFillItem.ITCEntitlement;
                            CdnraSavedItem.Sgst = CdnraAutoFillItem.Sgst;
                            CdnraSavedItem.SupplierGstin = CdnraAutoFillItem.SupplierGstin;
                            CdnraSavedItem.TaxableValue = CdnraAutoFillItem.TaxableValue;
                            CdnraSavedItem.TotalAmount = CdnraAutoFillItem.TotalAmount;
                            CdnraSavedItem.TotalTax = CdnraAutoFillItem.TotalTax;
                            CdnraSavedItem.TradeName = CdnraAutoFillItem.TradeName;
                            CdnraSavedItem.SupplierFilingDate = CdnraAutoFillItem.SupplierFilingDate;
                            CdnraSavedItem.SupplierFilingPeriod = CdnraAutoFillItem.SupplierFilingPeriod;
                            CdnraSavedItem.ITCAvailability = CdnraAutoFillItem.ITCAvailability;
                            CdnraSavedItem.ReasonItcUnavailability = CdnraAutoFillItem.ReasonItcUnavailability;

                            // Both rows move to flag 1, so this saved row no longer meets the
                            // flag-3 condition and cannot be claimed again by a later auto-filled
                            // item. The auto-filled filing period is kept in FilingPeriodInAnx2.
                            CdnraAutoFillItem.ReconcilationFlag = 1;
                            CdnraSavedItem.ReconcilationFlag = 1;
                            CdnraSavedItem.FilingPeriodInAnx2 = CdnraAutoFillItem.FilingPeriod;

                            // Saved-data changes are committed once per matched item, so an
                            // exception on a later item does not undo the items already written.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            ///Update Doc Flag For Perfect Match
                            
                            List<Cdnra> CdnraDocList = DatabaseContextAutoFill.dbCDNRA
                                .Where(x => x.Ctin.ToUpper().Trim() == CdnraAutoFillItem.SupplierGstin.ToUpper().Trim() &&
                                            x.NoteNumber == CdnraAutoFillItem.DocumentNumber &&
                                            x.NoteDate == CdnraAutoFillItem.DocumentDate)
                                            .ToList();
                            // The query above compares Ctin to the supplier GSTIN after trimming
                            // and upper-casing. NoteNumber and NoteDate, however, must match
                            // exactly, without the trimming and case folding used to find the
                            // saved row.
                            if (CdnraDocList != null)
                            {
                                // Each CDNRA row's flag change is saved with its own call, so a
                                // failure part-way leaves the earlier rows committed.
                                foreach (var CdnraDoc in CdnraDocList)
                                {
                                    CdnraDoc.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                            #endregion
                        }
                    }

                    // The reload runs only after every auto-filled item has been tried.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    await LoadReconcileData(true);

                    // The success message is set only when the loop and the reload both complete.
                    // An exception skips it, and the error is reported through Logger.DBError
                    // instead.
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }               
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// CDNRA Mismatch
        /// Replace all Purchase Register Data with Autofill Data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnra_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same flow as the probable-match handler, but over CdnraMismatch and
            // saved rows flagged 4, and without the amount-difference parse.
            if (CdnraMismatch == null)
                return;
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Rows are processed in order of GSTIN, date and number, so when several
                // auto-filled rows match the same saved row, the earliest in that order is the one
                // that overwrites it.
                List<AnnualPurchaseRegisterInfo> CdnraAutofillList = CdnraMismatch
                                                        ?.Where(x => x.ViewMode == "Auto Filled Data")
                                                        .OrderBy(x => x.SupplierGstin)
                                                        .ThenBy(x => x.DocumentDate)
                                                        .ThenBy(x => x.DocumentNumber)
                                                        .ToList();
                if (CdnraAutofillList != null)
                {

                    foreach (var CdnraAutoFillItem in CdnraAutofillList)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnraAutoFillItem.DocumentNumber);
                        // Yields to the UI dispatcher so the progress text for this document can
                        // be drawn.
                        await Task.Delay(20);

                        ///Match With Rounding
                        AnnualPurchaseRegisterInfo CdnraSavedItem = new AnnualPurchaseRegisterInfo();
                        // Both settings of chkMatchWithRounding use the same test here: flag 4,
                        // the same GSTIN (case-insensitive) and the same document type, the same
                        // trimmed case-insensitive number, and the same date. Amounts are not
                        // compared, so a saved row whose values differ is still overwritten.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            CdnraSavedItem = CdnraMismatch
                            .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" &&
                                           x.ReconcilationFlag == 4 &&
                                          (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType) &&
                                           x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                           x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                          );
                        }
                        else
                        {
                            CdnraSavedItem = CdnraMismatch
                           .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" &&
                                          x.ReconcilationFlag == 4 &&
                                         (x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType) &&
                                          x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                          x.DocumentDate == CdnraAutoFillItem.DocumentDate
                                          );
                        }

                        // An auto-filled row with no partner is skipped. After the overwrite, the
                        // partner's flag becomes 1, which takes it out of the flag-4 search for
                        // later items.
                        if (CdnraSavedItem != null)
                        {
                            #region Assign Autofill Data
                            CdnraSavedItem.ActionFlag = CdnraAutoFillItem.ActionFlag;
                            CdnraSavedItem.Cess = CdnraAutoFillItem.Cess;
                            CdnraSavedItem.Cgst = CdnraAutoFillItem.Cgst;
                            CdnraSavedItem.CounterPartyFilingStatus = CdnraAutoFillItem.CounterPartyFilingStatus;
                            CdnraSavedItem.DocumentDate = CdnraAutoFillItem.DocumentDate;
                            CdnraSavedItem.DocumentNumber = CdnraAutoFillItem.DocumentNumber;
                            CdnraSavedItem.DocumentType = CdnraAutoFillItem.DocumentType;
                            CdnraSavedItem.Igst = CdnraAutoFillItem.Igst;
                            CdnraSavedItem.ITCEntitlement = CdnraAutoFillItem.ITCEntitlement;
                            CdnraSavedItem.Sgst = CdnraAutoFillItem.Sgst;
                            CdnraSavedItem.SupplierGstin = CdnraAutoFillItem.SupplierGstin;
                            CdnraSavedItem.TaxableValue = CdnraAutoFillItem.TaxableValue;
                            CdnraSavedItem.TotalAmount = CdnraAutoFillItem.TotalAmount;
                            CdnraSavedItem.TotalTax = CdnraAutoFillItem.TotalTax;
                            CdnraSavedItem.TradeName = CdnraAutoFillItem.TradeName;
                            CdnraSavedItem.SupplierFilingDate = CdnraAutoFillItem.SupplierFilingDate;
                            CdnraSavedItem.SupplierFilingPeriod = CdnraAutoFillItem.SupplierFilingPeriod;
                            CdnraSavedItem.ITCAvailability = CdnraAutoFillItem.ITCAvailability;
                            CdnraSavedItem.ReasonItcUnavailability = CdnraAutoFillItem.ReasonItcUnavailability;

                            // Setting both rows to flag 1 keeps later iterations from matching the
                            // same saved row.
                            CdnraAutoFillItem.ReconcilationFlag = 1;
                            CdnraSavedItem.ReconcilationFlag = 1;
                            CdnraSavedItem.FilingPeriodInAnx2 = CdnraAutoFillItem.FilingPeriod;

                            // Committed per item, so rows already replaced stay written if a later
                            // item throws.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            ///Update Doc Flag For Perfect Match
                            
                            List<Cdnra> CdnraDocList = DatabaseContextAutoFill.dbCDNRA
                                .Where(x => x.Ctin.ToUpper().Trim() == CdnraAutoFillItem.SupplierGstin.ToUpper().Trim() &&
                                            x.NoteNumber == CdnraAutoFillItem.DocumentNumber &&
                                            x.NoteDate == CdnraAutoFillItem.DocumentDate)
                                            .ToList();
                            // The autofill CDNRA rows are found by trimmed, upper-cased Ctin
                            // together with the exact NoteNumber and NoteDate, and each one is
                            // flagged and saved individually.
                            if (CdnraDocList != null)
                            {
                                foreach (var CdnraDoc in CdnraDocList)
                                {
                                    CdnraDoc.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                            #endregion
                        }
                    }

                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // The data is reloaded after the loop, and the completion message follows only
                    // if the reload does not throw.
                    await LoadReconcileData(true);

                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // This line sits outside the try, so the busy state ends after either a success or a
            // logged failure.
            ProgressPanel.inProgress = false;
        }
    }
}
