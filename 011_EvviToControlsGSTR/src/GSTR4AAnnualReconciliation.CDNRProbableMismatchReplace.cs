/*
 * Two click handlers copy autofill credit/debit note values onto matching purchase-register rows:
 * one works on the probable-match list and one on the mismatch list. Each handler takes the "Auto
 * Filled Data" rows of its list in supplier, date and number order. For each one it finds the
 * first "Purchase Register Data" row in the same list that carries the expected reconciliation
 * flag (3 or 4) and matches it, copies the autofill fields onto that row and sets both rows' flag
 * to 1. It saves the saved-data context for each match, then flags the related dbCDNR rows in the
 * autofill context and saves them too. After the loop, LoadReconcileData(true, false) reloads the
 * data, and ProgressPanel shows progress, the final status or the logged error.
 */
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Data.Entity;

using System.Windows;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Handles the probable-match list, where register rows wait with ReconcilationFlag 3;
        /// matching depends on chkMatchWithRounding, and each autofill row updates at most one
        /// register row.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchCdnr_Click(object sender, RoutedEventArgs e)
        {

            // Returning here, before the try, leaves ProgressPanel untouched, so inProgress is
            // never set without being reset.
            if (CdnrProbableMatch == null)
                return;

            try
            {
                // Convert.ToInt32 throws on non-numeric text, which sends control to the catch
                // before any row is processed.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    int amt_Diff = Convert.ToInt32(txtAmountDifference.Text);
                }
                // Clears the previous status texts so only this run's messages show while the busy
                // state is on.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";


                // The ordering only sets the sequence of processing and progress messages; the
                // register row is still looked up in CdnrProbableMatch's own order.
                var cdnrItems = CdnrProbableMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();

                if (cdnrItems != null)
                {
                    foreach (var CdnrAutoFillItem in cdnrItems)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnrAutoFillItem.DocumentNumber);
                        // The short delay yields to the dispatcher so the new progress text can
                        // render before the lookup runs.
                        await Task.Delay(20);

                        var cdnrGstnData = new AnnualPurchaseRegisterInfo();

                        if (chkMatchWithRounding.IsChecked.Value)
                        {

                            // With rounding on, a register row needs a matching GSTIN
                            // (case-insensitive) or a matching document type, plus the trimmed,
                            // case-insensitive number and the exact date. Each of the six amounts,
                            // with null taken as 0, passes if their rounded values are equal,
                            // their floors are equal, or they differ by at most 1. Example: 99.6
                            // and 100.4 both round to 100; 100.4 and 101.3 fail rounding and floor
                            // but differ by 0.9, so they pass.
                            cdnrGstnData = CdnrProbableMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3
                         && (x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnrAutoFillItem.DocumentType)
                         && x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()
                         && x.DocumentDate == CdnrAutoFillItem.DocumentDate
                         && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0, 0)
                         || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)
                         || Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1))
                         && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0, 0)
                         || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)
                         || Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1))
                         && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0)
                         || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)
                         || Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1))
                         && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0)
                         || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)
                         || Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1))
                         && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0)
                         || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)
                         || Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1))
                         && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0)
                         || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)
                         || Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1))

                        );
                        }
                        else
                        {

                            // Without rounding, every amount must be exactly equal; under C#
                            // lifted equality two null amounts count as equal, but null and 0 do
                            // not.
                            cdnrGstnData = CdnrProbableMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3
                         && (x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() || x.DocumentType == CdnrAutoFillItem.DocumentType)
                         && x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()
                         && x.DocumentDate == CdnrAutoFillItem.DocumentDate
                         && x.TaxableValue == CdnrAutoFillItem.TaxableValue && x.TotalTax == CdnrAutoFillItem.TotalTax && x.Igst == CdnrAutoFillItem.Igst && x.Cess == CdnrAutoFillItem.Cess
                         && x.Cgst == CdnrAutoFillItem.Cgst && x.Sgst == CdnrAutoFillItem.Sgst
                        );
                        }

                        // When no register row qualifies, the autofill row is left as it is and
                        // keeps its current flag.
                        if (cdnrGstnData != null)
                        {
                            cdnrGstnData.ActionFlag = CdnrAutoFillItem.ActionFlag;
                            cdnrGstnData.Cess = CdnrAutoFillItem.Cess;
                            cdnrGstnData.Cgst = CdnrAutoFillItem.Cgst;
                            cdnrGstnData.CounterPartyFilingStatus = CdnrAutoFillItem.CounterPartyFilingStatus;
                            cdnrGstnData.DocumentDate = CdnrAutoFillItem.DocumentDate;
                            cdnrGstnData.DocumentNumber = CdnrAutoFillItem.DocumentNumber;
                            cdnrGstnData.DocumentType = CdnrAutoFillItem.DocumentType;
                            cdnrGstnData.Igst = CdnrAutoFillItem.Igst;

                            cdnrGstnData.ITCEntitlement = CdnrAutoFillItem.ITCEntitlement;
                            cdnrGstnData.Sgst = CdnrAutoFillItem.Sgst;
                            cdnrGstnData.SupplierGstin = CdnrAutoFillItem.SupplierGstin;
                            cdnrGstnData.TaxableValue = CdnrAutoFillItem.TaxableValue;
                            cdnrGstnData.TotalAmount = CdnrAutoFillItem.TotalAmount;
                            cdnrGstnData.TotalTax = CdnrAutoFillItem.TotalTax;
                            cdnrGstnData.TradeName = CdnrAutoFillItem.TradeName;

                            cdnrGstnData.SupplierFilingDate = CdnrAutoFillItem.SupplierFilingDate;
                            cdnrGstnData.SupplierFilingPeriod = CdnrAutoFillItem.SupplierFilingPeriod;
                            cdnrGstnData.ITCAvailability = CdnrAutoFillItem.ITCAvailability;
                            cdnrGstnData.ReasonItcUnavailability = CdnrAutoFillItem.ReasonItcUnavailability;
                            // Setting the register row to 1 removes it from later searches, which
                            // require flag 3. A second autofill row with the same keys therefore
                            // cannot overwrite the same register row.
                            CdnrAutoFillItem.ReconcilationFlag = 1;
                            cdnrGstnData.ReconcilationFlag = 1;
                            // The autofill FilingPeriod is stored in the register row's
                            // FilingPeriodInAnx2 field.
                            cdnrGstnData.FilingPeriodInAnx2 = CdnrAutoFillItem.FilingPeriod;

                            // Commits pending changes in the saved-data context for each matched
                            // row. Rows handled before a later exception therefore stay saved.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // The autofill table is matched by Ctin, trimmed and case-insensitive,
                            // and by the exact note number and date. Unlike the register lookup,
                            // the number is not trimmed or case-folded here, so every stored note
                            // with those keys is flagged.
                            var cdnrData = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == CdnrAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnrAutoFillItem.DocumentNumber && x.NoteDate == CdnrAutoFillItem.DocumentDate).ToList();
                            if (cdnrData != null)
                            {
                                foreach (var cdnr in cdnrData)
                                {
                                    cdnr.ReconcilationFlag = 1;
                                    // Saves after each flagged note, so notes flagged before an
                                    // error persist.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }


                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads the reconcile data after all rows have been handled, so the grids
                    // show the new flags.
                    await LoadReconcileData(true, false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";

                }

            }
            catch (Exception ee)
            {
                // Any exception ends the loop; the logger receives the panel so the error can be
                // reported there, and rows already saved are not rolled back.
                Logger.DBError(ee, ProgressPanel);
            }
            // Runs after both success and a caught error, so the busy state is always cleared once
            // the try has been entered.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Handles the mismatch list, where register rows wait with ReconcilationFlag 4. Its
        /// copy-and-flag steps are the same as the probable-match handler's.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchCdnr_Click(object sender, RoutedEventArgs e)
        {
            // A null list returns before the panel is touched.
            if (CdnrMismatch == null)
                return;

            try
            {

                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";


                // Sorted by supplier, date and number for the order of processing and progress
                // messages.
                var cdnrItems = CdnrMismatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();

                if (cdnrItems != null)
                {
                    foreach (var CdnrAutoFillItem in cdnrItems)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnrAutoFillItem.DocumentNumber);
                        // Yields so the progress text can render between documents.
                        await Task.Delay(20);

                        var cdnrGstnData = new AnnualPurchaseRegisterInfo();
                        // Both states of the checkbox use the same key-only match here.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {

                            // The lookup requires GSTIN (case-insensitive) and document type both
                            // to match, plus the trimmed, case-insensitive number and the exact
                            // date. Amounts are not compared, so the autofill amounts replace
                            // whatever the register row held.
                            cdnrGstnData = CdnrMismatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4
                         && x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrAutoFillItem.DocumentType
                         && x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()
                         && x.DocumentDate == CdnrAutoFillItem.DocumentDate
                        );
                        }
                        else
                        {

                            cdnrGstnData = CdnrMismatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4
                         && x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrAutoFillItem.DocumentType
                         && x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()
                         && x.DocumentDate == CdnrAutoFillItem.DocumentDate
                        );
                        }

                        // Autofill rows without a flag-4 register partner are skipped unchanged.
                        if (cdnrGstnData != null)
                        {
                            cdnrGstnData.ActionFlag = CdnrAutoFillItem.ActionFlag;
                            cdnrGstnData.Cess = CdnrAutoFillItem.Cess;
                            cdnrGstnData.Cgst = CdnrAutoFillItem.Cgst;
                            cdnrGstnData.CounterPartyFilingStatus = CdnrAutoFillItem.CounterPartyFilingStatus;
                            cdnrGstnData.DocumentDate = CdnrAutoFillItem.DocumentDate;
                            cdnrGstnData.DocumentNumber = CdnrAutoFillItem.DocumentNumber;
                            cdnrGstnData.DocumentType = CdnrAutoFillItem.DocumentType;
                            cdnrGstnData.Igst = CdnrAutoFillItem.Igst;

                            cdnrGstnData.ITCEntitlement = CdnrAutoFillItem.ITCEntitlement;
                            cdnrGstnData.Sgst = CdnrAutoFillItem.Sgst;
                            cdnrGstnData.SupplierGstin = CdnrAutoFillItem.SupplierGstin;
                            cdnrGstnData.TaxableValue = CdnrAutoFillItem.TaxableValue;
                            cdnrGstnData.TotalAmount = CdnrAutoFillItem.TotalAmount;
                            cdnrGstnData.TotalTax = CdnrAutoFillItem.TotalTax;
                            cdnrGstnData.TradeName = CdnrAutoFillItem.TradeName;

                            cdnrGstnData.SupplierFilingDate = CdnrAutoFillItem.SupplierFilingDate;
                            cdnrGstnData.SupplierFilingPeriod = CdnrAutoFillItem.SupplierFilingPeriod;
                            cdnrGstnData.ITCAvailability = CdnrAutoFillItem.ITCAvailability;
                            cdnrGstnData.ReasonItcUnavailability = CdnrAutoFillItem.ReasonItcUnavailability;
                            // Flag 1 on the register row excludes it from later lookups, which
                            // require flag 4, so it is overwritten at most once per run.
                            CdnrAutoFillItem.ReconcilationFlag = 1;
                            cdnrGstnData.ReconcilationFlag = 1;
                            cdnrGstnData.FilingPeriodInAnx2 = CdnrAutoFillItem.FilingPeriod;

                            // Persists the copied values of this register row before the autofill
                            // table is touched.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Finds the stored autofill notes by supplier, note number and date so
                            // their flag matches the reconciled pair.
                            var cdnrData = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == CdnrAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnrAutoFillItem.DocumentNumber && x.NoteDate == CdnrAutoFillItem.DocumentDate).ToList();
                            if (cdnrData != null)
                            {
                                foreach (var cdnr in cdnrData)
                                {
                                    cdnr.ReconcilationFlag = 1;
                                    // Saves after each note, as in the probable-match handler.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // Reloads the data so both lists reflect the new flags.
                    await LoadReconcileData(true, false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";

                }

            }
            catch (Exception ee)
            {
                // Errors are logged to the panel, and work already saved remains.
                Logger.DBError(ee, ProgressPanel);
            }
            // Clears the busy state after success or a logged error.
            ProgressPanel.inProgress = false;
        }
    }
}
