/*
 * Reconciles credit/debit note (CDNR) rows by overwriting purchase register rows with the matching
 * auto-filled rows, as two button handlers: one for the probable-match list and one for the
 * mismatch list. Each handler walks the "Auto Filled Data" rows in order and looks for a "Purchase
 * Register Data" row in the same list that matches it. A matched register row takes the auto-fill
 * values and both rows get ReconcilationFlag 1. The register row is saved through
 * DatabaseContextSavedData, the matching dbDocCdnr rows through DatabaseContextAutoFill, and then
 * the grids are reloaded with LoadReconcileData while ProgressPanel shows progress.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using EntityState = System.Data.Entity.EntityState;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {

        #region Application Specific


        #region Events
        /// <summary>
        /// Handles the button that overwrites purchase register rows in CdnrProbableMatch. A
        /// register row is overwritten only if it still has ReconcilationFlag 3, is not of type
        /// "I", and has the same document number and date as the auto-fill row. Its amounts must
        /// also match, either exactly or within the rounding tolerance, depending on
        /// chkMatchWithRounding.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnr_Click(object sender, RoutedEventArgs e)
        {

            // Returns before ProgressPanel is touched, so a click with no loaded probable-match
            // list leaves the panel as it was.
            if (CdnrProbableMatch == null)
            {
                return;
            }
            try
            {
                if (!String.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    Convert.ToInt32(txtAmountDifference.Text);
                }
                // Clears the last progress and action texts and raises the busy state; the busy
                // state is lowered after the try/catch, whether the work succeeds or fails.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Only auto-fill rows drive the loop, sorted by supplier GSTIN, then date, then
                // number. Because each match changes its register row's flag to 1, this order
                // decides which auto-fill row gets a register row when several could match it.
                var Data = CdnrProbableMatch.Where(x => x.ViewMode == "Auto Filled Data").ToList().OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate)
          .ThenBy(x => x.DocumentNumber).ToList();
                if (Data != null)
                {
                    foreach (var CdnrAutoFillItem in Data)
                    {

                        ProgressPanel.progressText = $"Processing Autofill Document No. {CdnrAutoFillItem.DocumentNumber}";
                        // The short delay yields back to the UI thread so the progress text above
                        // can be drawn before the next lookup and save.
                        await Task.Delay(20);
                        // This instance is replaced by the FirstOrDefault result below, which is
                        // null when no register row qualifies.
                        AnnualPurchaseRegisterInfo SavedDocInfo = new AnnualPurchaseRegisterInfo();

                        // When rounding is allowed, each amount may differ within a tolerance;
                        // otherwise every amount must be exactly equal.
                        if (chkMatchWithRounding.IsChecked.Value == true)
                        {
                            SavedDocInfo = CdnrProbableMatch.FirstOrDefault(x =>
                            {
                                // Only register rows are candidates; auto-fill rows in the same
                                // list are skipped here.
                                if (x.ViewMode == "Purchase Register Data")
                                {

                                    // Flag 3 restricts candidates to rows still in the
                                    // probable-match state. Rows already set to 1 by an earlier
                                    // pass of this loop no longer qualify, so no register row is
                                    // overwritten twice in one run.
                                    if (x.ReconcilationFlag == 3 && x.DocumentType !="I")
                                    {
                                        // This test passes when either the GSTIN matches ignoring
                                        // case or the document type is equal; the number and date
                                        // tests below must both pass as well.
                                        if (x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnrAutoFillItem.DocumentType)
                                        {
                                            // Document numbers are compared after trimming and
                                            // upper-casing, so " cn-01" and "CN-01" count as the
                                            // same number.
                                            if (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper())
                                            {
                                                if (x.DocumentDate == CdnrAutoFillItem.DocumentDate)
                                                {
                                                    // An amount passes if the two values round to the
                                                    // same whole number, floor to the same whole number,
                                                    // or differ by at most 1, and null counts as 0. For
                                                    // example, 100.4 against 100.6 rounds to 100 and 101
                                                    // but floors to 100 and 100, so it passes. 99.5
                                                    // against 101.2 rounds to 100 and 101 (midpoint to
                                                    // even), floors to 99 and 101, and differs by 1.7,
                                                    // so the row is rejected.
                                                    if (Math.Round(x?.TaxableValue ?? 0, 0) != Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0, 0))
                                                    {
                                                        if (Math.Floor(x?.TaxableValue ?? 0) != Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0))
                                                        {
                                                            if (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) > 1)
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    // The same three-step tolerance is applied in turn
                                                    // to TotalTax, Igst, Cess, Cgst and Sgst; the first
                                                    // amount that fails rejects the row.
                                                    if (Math.Round(x?.TotalTax ?? 0, 0) != Math.Round(CdnrAutoFillItem?.TotalTax ?? 0, 0))
                                                    {
                                                        if (Math.Floor(x?.TotalTax ?? 0) != Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0))
                                                        {
                                                            if (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) > 1)
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    if (Math.Round(x?.Igst ?? 0, 0) != Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0))
                                                    {
                                                        if (Math.Floor(x?.Igst ?? 0) != Math.Floor(CdnrAutoFillItem?.Igst ?? 0))
                                                        {
                                                            if (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) > 1)
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    if (Math.Round(x?.Cess ?? 0, 0) != Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0))
                                                    {
                                                        if (Math.Floor(x?.Cess ?? 0) != Math.Floor(CdnrAutoFillItem?.Cess ?? 0))
                                                        {
                                                            if (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) > 1)
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    if (Math.Round(x?.Cgst ?? 0, 0) != Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0))
                                                    {
                                                        if (Math.Floor(x?.Cgst ?? 0) != Math.Floor(CdnrAutoFillItem?.Cgst ?? 0))
                                                        {
                                                            if (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) > 1)
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    if (Math.Round(x?.Sgst ?? 0, 0) != Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0))
                                                    {
                                                        if (Math.Floor(x?.Sgst ?? 0) != Math.Floor(CdnrAutoFillItem?.Sgst ?? 0))
                                                        {
                                                            if (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) > 1)
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    // Reached only when all six amounts are within
                                                    // tolerance.
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                                return false;
                            });

                        }
                        else
                        {
                            // Exact branch: the same candidate filters as above, but every amount
                            // must be equal.
                            SavedDocInfo = CdnrProbableMatch.FirstOrDefault(x =>
                            {
                                if (x.ViewMode == "Purchase Register Data")
                                {

                                    if (x.ReconcilationFlag == 3 && x.DocumentType != "I")
                                    {
                                        if (x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnrAutoFillItem.DocumentType)
                                        {
                                            if (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper())
                                            {
                                                if (x.DocumentDate == CdnrAutoFillItem.DocumentDate)
                                                {
                                                    // These are direct equality checks on the amount
                                                    // properties, so two null amounts count as equal,
                                                    // while null and 0 count as different.
                                                    if (x.TaxableValue==CdnrAutoFillItem.TaxableValue)
                                                    {
                                                        if(x.TotalTax==CdnrAutoFillItem.TotalTax)
                                                        {
                                                            if(x.Igst==CdnrAutoFillItem.Igst)
                                                            {
                                                                if(x.Cess==CdnrAutoFillItem.Cess)
                                                                {
                                                                    if(x.Cgst==CdnrAutoFillItem.Cgst)
                                                                    {
                                                                        if(x.Sgst==CdnrAutoFillItem.Sgst)
                                                                        {
                                                                            return true;
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                return false;
                            });

                        }
                        // When no register row qualifies, this auto-fill row is left unchanged and
                        // the loop moves on.
                        if (SavedDocInfo != null)
                        {
                            // The register row takes over all the supplier, document, tax and ITC
                            // fields of the auto-fill row, so after the save it mirrors the
                            // auto-filled document.
                            SavedDocInfo.ActionFlag = CdnrAutoFillItem.ActionFlag;
                            SavedDocInfo.Cess = CdnrAutoFillItem.Cess;
                            SavedDocInfo.Cgst = CdnrAutoFillItem.Cgst;
                            SavedDocInfo.CounterPartyFilingStatus = CdnrAutoFillItem.CounterPartyFilingStatus;
                            SavedDocInfo.DocumentDate = CdnrAutoFillItem.DocumentDate;
                            SavedDocInfo.DocumentNumber = CdnrAutoFillItem.DocumentNumber;
                            SavedDocInfo.DocumentType = CdnrAutoFillItem.DocumentType;
                            SavedDocInfo.Igst = CdnrAutoFillItem.Igst;
                            SavedDocInfo.ITCEntitlement = CdnrAutoFillItem.ITCEntitlement;
                            SavedDocInfo.Sgst = CdnrAutoFillItem.Sgst;
                            SavedDocInfo.SupplierGstin = CdnrAutoFillItem.SupplierGstin;
                            SavedDocInfo.TaxableValue = CdnrAutoFillItem.TaxableValue;
                            SavedDocInfo.TotalAmount = CdnrAutoFillItem.TotalAmount;
                            SavedDocInfo.TotalTax = CdnrAutoFillItem.TotalTax;
                            SavedDocInfo.TradeName = CdnrAutoFillItem.TradeName;
                            SavedDocInfo.SupplierFilingDate = CdnrAutoFillItem.SupplierFilingDate;
                            SavedDocInfo.SupplierFilingPeriod = CdnrAutoFillItem.SupplierFilingPeriod;
                            SavedDocInfo.ITCAvailability = CdnrAutoFillItem.ITCAvailability;
                            SavedDocInfo.ReasonItcUnavailability = CdnrAutoFillItem.ReasonItcUnavailability;
                            // Both sides are set to 1. On the register row this removes it from
                            // the flag-3 filter for the remaining auto-fill rows. The auto-fill
                            // row's change is only made in memory here; its stored counterpart is
                            // updated through dbDocCdnr below.
                            CdnrAutoFillItem.ReconcilationFlag = 1;
                            SavedDocInfo.ReconcilationFlag = 1;
                            // The auto-fill FilingPeriod is stored in the register row's
                            // FilingPeriodInAnx2 field, not in a field with the same name.
                            SavedDocInfo.FilingPeriodInAnx2 = CdnrAutoFillItem.FilingPeriod;
                            // Each matched register row is saved as soon as it is matched, so rows
                            // saved before a later exception stay saved.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Finds the stored auto-fill note rows by Ctin (trimmed, ignoring
                            // case), with NoteNumber and NoteDate compared exactly. ToList loads
                            // them all before the loop, so the saves inside the loop do not run
                            // while the query is still being read.
                            var RecordForUpdate2 = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == CdnrAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnrAutoFillItem.DocumentNumber && x.NoteDate == CdnrAutoFillItem.DocumentDate).ToList();
                            if (RecordForUpdate2 != null)
                            {
                                // Each stored note row is flagged 1 and saved separately; an empty
                                // result saves nothing.
                                foreach (var RecordTobeUpdated in RecordForUpdate2)
                                {
                                    RecordTobeUpdated.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    // Runs once after all auto-fill rows have been handled, reloading the grids so
                    // they show the new flags and values.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    await LoadReconcileData(true,false);
                    // The success message is set only when the loop and the reload finish without
                    // an exception.
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing, lookup, saving or reloading stops the remaining work
                // and is logged to the progress panel; saves that already happened are kept.
                Logger.DBError(ex, ProgressPanel);
            }
            // Placed after the catch, so the busy state is cleared after both success and a logged
            // failure.
            ProgressPanel.inProgress = false;
        }


        /// <summary>
        /// Handles the button that overwrites purchase register rows in CdnrMismatch. A register
        /// row qualifies if it has flag 4, is not of type "I", and matches the auto-fill row on
        /// GSTIN (ignoring case), document type, trimmed number and exact date. No amounts are
        /// compared.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnr_Click(object sender, RoutedEventArgs e)

        {

            // Returns before ProgressPanel is touched when no mismatch list is loaded.
            if (CdnrMismatch == null)
            {
                return;
            }
            try
            {

                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // The same auto-fill selection and order as the probable-match handler, applied to
                // the mismatch list.
                var Data = CdnrMismatch.Where(x => x.ViewMode == "Auto Filled Data").ToList().OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate)
          .ThenBy(x => x.DocumentNumber).ToList();
                if (Data !=null)
                {
                    foreach (var CdnrAutoFillItem in Data)
                    {

                        ProgressPanel.progressText = $"Processing Autofill Document No. {CdnrAutoFillItem.DocumentNumber}";
                        await Task.Delay(20);
                        AnnualPurchaseRegisterInfo SavedDocInfo = new AnnualPurchaseRegisterInfo();

                        // Both branches below use the same test, so chkMatchWithRounding has no
                        // effect on which register row is chosen in this handler.
                        if (chkMatchWithRounding.IsChecked.Value == true)
                        {

                            SavedDocInfo = CdnrMismatch.FirstOrDefault(x =>
                            {
                                if (x.ViewMode == "Purchase Register Data")
                                {

                                    // Unlike the probable-match test, GSTIN and document type must
                                    // both match. Flag 4 limits candidates to rows still in the
                                    // mismatch state, so a row already set to 1 earlier in this
                                    // loop is not picked again.
                                    if (x.ReconcilationFlag == 4 && x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrAutoFillItem.DocumentType && x.DocumentType != "I" && x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper())
                                    {
                                        // A row that passes the checks above but has a different
                                        // date is rejected, so the date must match exactly.
                                        if (x.DocumentDate!= CdnrAutoFillItem.DocumentDate)
                                        {
                                            return false;
                                        }

                                        return true;
                                    }
                                }
                                return false;
                            });


                        }
                        else
                        {

                            SavedDocInfo = CdnrMismatch.FirstOrDefault(x =>
                            {
                                if (x.ViewMode == "Purchase Register Data")
                                {

                                    if (x.ReconcilationFlag == 4 && x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrAutoFillItem.DocumentType && x.DocumentType != "I" && x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper())
                                    {
                                        if (x.DocumentDate != CdnrAutoFillItem.DocumentDate)
                                        {
                                            return false;
                                        }

                                        return true;
                                    }
                                }
                                return false;
                            });
                        }
                        // The copy, flagging and saving below follow the same steps as in the
                        // probable-match handler.
                        if (SavedDocInfo != null)
                        {
                            SavedDocInfo.ActionFlag = CdnrAutoFillItem.ActionFlag;
                            SavedDocInfo.Cess = CdnrAutoFillItem.Cess;
                            SavedDocInfo.Cgst = CdnrAutoFillItem.Cgst;
                            SavedDocInfo.CounterPartyFilingStatus = CdnrAutoFillItem.CounterPartyFilingStatus;
                            SavedDocInfo.DocumentDate = CdnrAutoFillItem.DocumentDate;
                            SavedDocInfo.DocumentNumber = CdnrAutoFillItem.DocumentNumber;
                            SavedDocInfo.DocumentType = CdnrAutoFillItem.DocumentType;
                            SavedDocInfo.Igst = CdnrAutoFillItem.Igst;
                            SavedDocInfo.ITCEntitlement = CdnrAutoFillItem.ITCEntitlement;
                            SavedDocInfo.Sgst = CdnrAutoFillItem.Sgst;
                            SavedDocInfo.SupplierGstin = CdnrAutoFillItem.SupplierGstin;
                            SavedDocInfo.TaxableValue = CdnrAutoFillItem.TaxableValue;
                            SavedDocInfo.TotalAmount = CdnrAutoFillItem.TotalAmount;
                            SavedDocInfo.TotalTax = CdnrAutoFillItem.TotalTax;
                            SavedDocInfo.TradeName = CdnrAutoFillItem.TradeName;
                            SavedDocInfo.SupplierFilingDate = CdnrAutoFillItem.SupplierFilingDate;
                            SavedDocInfo.SupplierFilingPeriod = CdnrAutoFillItem.SupplierFilingPeriod;
                            SavedDocInfo.ITCAvailability = CdnrAutoFillItem.ITCAvailability;
                            SavedDocInfo.ReasonItcUnavailability = CdnrAutoFillItem.ReasonItcUnavailability;
                            // Setting the register row to 1 removes it from the flag-4 filter for
                            // the auto-fill rows still to come in this loop.
                            CdnrAutoFillItem.ReconcilationFlag = 1;
                            SavedDocInfo.ReconcilationFlag = 1;
                            SavedDocInfo.FilingPeriodInAnx2 = CdnrAutoFillItem.FilingPeriod;
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Finds the stored auto-fill note rows by trimmed, case-insensitive
                            // Ctin and exact NoteNumber and NoteDate, loading them all before any
                            // of them is saved.
                            var RecordForUpdate2 = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == CdnrAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnrAutoFillItem.DocumentNumber && x.NoteDate == CdnrAutoFillItem.DocumentDate).ToList();

                            if (RecordForUpdate2 != null)
                            {
                                foreach (var RecordTobeUpdated in RecordForUpdate2)
                                {
                                    RecordTobeUpdated.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads the grids once, after every auto-fill row in the mismatch list has
                    // been handled.
                    await LoadReconcileData(true,false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Clears the busy state after both success and a logged failure; the early return for
            // a null list never set it.
            ProgressPanel.inProgress = false;
        }

        #endregion


        #endregion

    }
}
