/*
 * Two button handlers write reconciliation decisions back to two Entity Framework contexts:
 * DatabaseContextSavedData holds purchase-register data and DatabaseContextAutoFill holds
 * auto-filled data. The first handler walks the auto-filled rows in ImpgSezProbableMatch. For each
 * one it looks for a purchase-register invoice row that agrees on document number, date and every
 * amount, either exactly or within a rounding tolerance. It overwrites that row with the
 * auto-filled values and sets the reconciliation flag to 1 on the row, the auto-filled row and the
 * matching dbDocImpgSez records. The second handler copies each row of B2bNotInPurchaseRegister
 * into a new register detail row under the taxpayer's register header for FYSavedData, then flags
 * the matching dbDocB2b records. Both handlers update ProgressPanel as they run, reload the
 * reconciliation data when they finish, and send any exception to Logger.DBError.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Data;
using System.Data.Entity;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr2B;
using Syncfusion.XlsIO;
using System.Windows.Threading;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Replaces purchase-register values with auto-filled values for ImpgSez probable matches.
        /// Each write is saved as soon as it is made, so if an exception stops the loop, the rows
        /// handled before it stay saved.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchImpgSez_Click(object sender, RoutedEventArgs e)
        {
            if (ImpgSezProbableMatch == null)
            {
                return;
            }

            try
            {
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // If the field holds text that is not an integer, this conversion throws, and
                    // the handler logs the error before any row is touched.
                    var amtVal = Convert.ToInt32(txtAmountDifference.Text);
                }
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Auto-filled rows are handled in order of supplier GSTIN, date and number. The
                // ordered list is copied with ToList first, so the flag changes made inside the
                // loop do not affect the enumeration.
                foreach (var ImpgSezAutoFillItem in ImpgSezProbableMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList())
                {
                    ProgressPanel.progressText = $"Processing Autofill Document No. {ImpgSezAutoFillItem.DocumentNumber}";
                    // The short delay gives the dispatcher a chance to repaint the progress text
                    // before the next item is processed.
                    await Task.Delay(20);
                    var savedDataSheetItem = new AnnualPurchaseRegisterInfo();

                    // With rounding on, each amount counts as equal if any of three tests passes:
                    // equal after rounding to whole units, equal after flooring, or at most 1
                    // apart. For example, 1000.40 and 1000.60 fail the rounding test (1000 against
                    // 1001) but pass the flooring test. 999.9 and 1000.8 fail both of those but
                    // pass because they differ by 0.9. A missing amount is treated as 0.
                    if (chkMatchWithRounding.IsChecked.Value == true)
                    {
                        // Only register rows of document type "I" that still have flag 3 are
                        // candidates. The matched row is set to flag 1 further down, so a later
                        // auto-filled item in this loop cannot claim the same row.
                        savedDataSheetItem = ImpgSezProbableMatch.Where(x => x.ViewMode == "Purchase Register Data" && x.DocumentType == "I" && x.ReconcilationFlag == 3 && (
                       (x.SupplierGstin.ToUpper() == ImpgSezAutoFillItem.SupplierGstin.ToUpper() || (x.DocumentType == ImpgSezAutoFillItem.DocumentType)) && (x.DocumentNumber.Trim().ToUpper() == ImpgSezAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == ImpgSezAutoFillItem.DocumentDate) && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(ImpgSezAutoFillItem?.TaxableValue ?? 0, 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(ImpgSezAutoFillItem?.TaxableValue ?? 0)) || (Math.Abs((x?.TaxableValue ?? 0) - (ImpgSezAutoFillItem?.TaxableValue ?? 0)) <= 1)) && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(ImpgSezAutoFillItem?.TotalTax ?? 0, 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(ImpgSezAutoFillItem?.TotalTax ?? 0)) || (Math.Abs((x?.TotalTax ?? 0) - (ImpgSezAutoFillItem?.TotalTax ?? 0)) <= 1)) && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(ImpgSezAutoFillItem?.Igst ?? 0, 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(ImpgSezAutoFillItem?.Igst ?? 0)) || (Math.Abs((x?.Igst ?? 0) - (ImpgSezAutoFillItem?.Igst ?? 0)) <= 1)) && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(ImpgSezAutoFillItem?.Cess ?? 0, 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(ImpgSezAutoFillItem?.Cess ?? 0)) || (Math.Abs((x?.Cess ?? 0) - (ImpgSezAutoFillItem?.Cess ?? 0)) <= 1)) && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(ImpgSezAutoFillItem?.Cgst ?? 0, 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(ImpgSezAutoFillItem?.Cgst ?? 0)) || (Math.Abs((x?.Cgst ?? 0) - (ImpgSezAutoFillItem?.Cgst ?? 0)) <= 1)) && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(ImpgSezAutoFillItem?.Sgst ?? 0, 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(ImpgSezAutoFillItem?.Sgst ?? 0)) || (Math.Abs((x?.Sgst ?? 0) - (ImpgSezAutoFillItem?.Sgst ?? 0)) <= 1)))).FirstOrDefault();
                    }
                    else
                    {
                        // Without rounding, every amount must be exactly equal, including any
                        // nulls. When several rows qualify, FirstOrDefault takes the first one in
                        // the collection's order.
                        savedDataSheetItem = ImpgSezProbableMatch.Where(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3 && x.DocumentType == "I" && (
                            (x.SupplierGstin.ToUpper() == ImpgSezAutoFillItem.SupplierGstin.ToUpper() || (x.DocumentType == ImpgSezAutoFillItem.DocumentType)) && (x.DocumentNumber.Trim().ToUpper() == ImpgSezAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == ImpgSezAutoFillItem.DocumentDate) && (x.TaxableValue == ImpgSezAutoFillItem.TaxableValue) && (x.TotalTax == ImpgSezAutoFillItem.TotalTax) && (x.Igst == ImpgSezAutoFillItem.Igst) && (x.Cess == ImpgSezAutoFillItem.Cess) && (x.Cgst == ImpgSezAutoFillItem.Cgst) && (x.Sgst == ImpgSezAutoFillItem.Sgst))).FirstOrDefault();
                    }

                    // When no register row qualifies, the auto-filled item is skipped and its flag
                    // stays as it was.
                    if (savedDataSheetItem != null)
                    {
                        savedDataSheetItem.ActionFlag = ImpgSezAutoFillItem.ActionFlag;
                        savedDataSheetItem.Cess = ImpgSezAutoFillItem.Cess;
                        savedDataSheetItem.Cgst = ImpgSezAutoFillItem.Cgst;
                        savedDataSheetItem.CounterPartyFilingStatus = ImpgSezAutoFillItem.CounterPartyFilingStatus;
                        savedDataSheetItem.DocumentDate = ImpgSezAutoFillItem.DocumentDate;
                        savedDataSheetItem.DocumentNumber = ImpgSezAutoFillItem.DocumentNumber;
                        savedDataSheetItem.DocumentType = ImpgSezAutoFillItem.DocumentType;
                        savedDataSheetItem.Igst = ImpgSezAutoFillItem.Igst;
                        savedDataSheetItem.ITCEntitlement = ImpgSezAutoFillItem.ITCEntitlement;
                        savedDataSheetItem.Sgst = ImpgSezAutoFillItem.Sgst;
                        savedDataSheetItem.SupplierGstin = ImpgSezAutoFillItem.SupplierGstin;
                        savedDataSheetItem.TaxableValue = ImpgSezAutoFillItem.TaxableValue;
                        savedDataSheetItem.TotalAmount = ImpgSezAutoFillItem.TotalAmount;
                        savedDataSheetItem.TotalTax = ImpgSezAutoFillItem.TotalTax;
                        savedDataSheetItem.TradeName = ImpgSezAutoFillItem.TradeName;
                        savedDataSheetItem.SupplierFilingDate = ImpgSezAutoFillItem.SupplierFilingDate;
                        savedDataSheetItem.SupplierFilingPeriod = ImpgSezAutoFillItem.SupplierFilingPeriod;
                        savedDataSheetItem.ITCAvailability = ImpgSezAutoFillItem.ITCAvailability;
                        savedDataSheetItem.ReasonItcUnavailability = ImpgSezAutoFillItem.ReasonItcUnavailability;
                        // Both sides of the pair are marked with flag 1. The flag on the
                        // auto-filled item changes only the in-memory object, while the register
                        // row is written by the save below.
                        ImpgSezAutoFillItem.ReconcilationFlag = 1;
                        savedDataSheetItem.ReconcilationFlag = 1;
                        // The auto-filled FilingPeriod goes into FilingPeriodInAnx2 on the
                        // register row, not into its own FilingPeriod.
                        savedDataSheetItem.FilingPeriodInAnx2 = ImpgSezAutoFillItem.FilingPeriod;

                        // Saves the pending changes of the saved-data context before the auto-fill
                        // context is touched. The two saves happen separately, so a failure in the
                        // second one leaves the first one in place.
                        await DatabaseContextSavedData.SaveChangesAsync();

                        // Finds the source bill-of-entry records by GSTIN, compared with case and
                        // surrounding spaces ignored, and by bill-of-entry number and date, which
                        // must match exactly. More than one record can match, and each one is
                        // flagged.
                        var ImpgSezAutoFill = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == ImpgSezAutoFillItem.SupplierGstin.ToUpper().Trim() && x.BillOfEntryNumber == ImpgSezAutoFillItem.DocumentNumber && x.BillOfEntryDate == ImpgSezAutoFillItem.DocumentDate).ToList();

                        if (ImpgSezAutoFill != null)
                        {
                            foreach (var DocImpgSez in ImpgSezAutoFill)
                            {
                                DocImpgSez.ReconcilationFlag = 1;
                                await DatabaseContextAutoFill.SaveChangesAsync();
                            }
                        }
                    }
                }
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // Reloads the reconciliation data only after all writes, so the grids show the new
                // flags in one refresh.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // Runs after both success and a logged exception, so the progress panel is always
            // released.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Adds every B2B row missing from the register into the saved purchase-register data. This
        /// is allowed only in the licensed version and only when the auto-fill year is covered by
        /// the license.
        /// </summary>
        private async void btnAddRecordToPurchaseRegisterDataForB2b_Click(object sender, RoutedEventArgs e)
        {

            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }

            // When the check fails, the handler returns silently here; only a missing license
            // shows a message box.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            if (B2bNotInPurchaseRegister == null)
            {
                return;
            }

            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Each row is saved on its own, so if an exception stops the loop, the rows added
                // before it stay added.
                foreach (var itemB2bNotInPR in B2bNotInPurchaseRegister)
                {
                    // The register header is looked up and created for FYSavedData, so a header
                    // created for one invoice is found again for the next.
                    var checkRec = await DatabaseContextSavedData.dbAnnualPurchaseRegister.FirstOrDefaultAsync(s => s.ClientId == TaxPayerID && s.FY == FYSavedData);
                    AnnualPurchaseRegisterModel fpr = checkRec;
                    int PurchaseRegisterId;
                    if (fpr != null)
                    {
                        PurchaseRegisterId = fpr.PurchaseRegisterId;
                    }
                    else
                    {
                        // A header is created only when the taxpayer has none for FYSavedData. It
                        // is saved right away, so that any key the database generates is filled
                        // into PurchaseRegisterId before the detail rows use it.
                        fpr = DatabaseContextSavedData.dbAnnualPurchaseRegister.Create();
                        fpr.ClientId = TaxPayerID;
                        fpr.FY = FYSavedData;
                        fpr.GSTIN = GSTIN;
                        DatabaseContextSavedData.dbAnnualPurchaseRegister.Add(fpr);
                        await DatabaseContextSavedData.SaveChangesAsync();
                        PurchaseRegisterId = fpr.PurchaseRegisterId;
                    }

                    ProgressPanel.progressText = $"Adding Document No. {itemB2bNotInPR.DocumentNumber}";
                    await Task.Delay(20);

                    // The new detail row copies the B2B values, including TypeOfInwardSupply and
                    // both filing periods, and is marked as reconciled with flag 1 from the start.
                    var itemPR = new AnnualPurchaseRegisterInfo();
                    itemPR.ActionFlag = itemB2bNotInPR.ActionFlag;
                    itemPR.Cess = itemB2bNotInPR.Cess;
                    itemPR.Cgst = itemB2bNotInPR.Cgst;
                    itemPR.CounterPartyFilingStatus = itemB2bNotInPR.CounterPartyFilingStatus;
                    itemPR.DocumentDate = itemB2bNotInPR.DocumentDate;
                    itemPR.DocumentNumber = itemB2bNotInPR.DocumentNumber;
                    itemPR.DocumentType = itemB2bNotInPR.DocumentType;
                    itemPR.FilingPeriod = itemB2bNotInPR.FilingPeriod;
                    itemPR.FilingPeriodInAnx2 = itemB2bNotInPR.FilingPeriodInAnx2;
                    itemPR.Igst = itemB2bNotInPR.Igst;
                    itemPR.ITCEntitlement = itemB2bNotInPR.ITCEntitlement;
                    // Links the detail row to the register header that was found or just created
                    // above.
                    itemPR.PurchaseRegisterId = PurchaseRegisterId;
                    itemPR.ReconcilationFlag = 1;
                    itemPR.Sgst = itemB2bNotInPR.Sgst;
                    itemPR.SupplierGstin = itemB2bNotInPR.SupplierGstin;
                    itemPR.TaxableValue = itemB2bNotInPR.TaxableValue;
                    itemPR.TotalAmount = itemB2bNotInPR.TotalAmount;
                    itemPR.TotalTax = itemB2bNotInPR.TotalTax;
                    itemPR.TradeName = itemB2bNotInPR.TradeName;
                    itemPR.TypeOfInwardSupply = itemB2bNotInPR.TypeOfInwardSupply;
                    itemPR.SupplierFilingDate = itemB2bNotInPR.SupplierFilingDate;
                    itemPR.SupplierFilingPeriod = itemB2bNotInPR.SupplierFilingPeriod;
                    itemPR.ITCAvailability = itemB2bNotInPR.ITCAvailability;
                    itemPR.ReasonItcUnavailability = itemB2bNotInPR.ReasonItcUnavailability;
                    DatabaseContextSavedData.dbAnnualPurchaseRegisterDetails.Add(itemPR);
                    // Saves each new register row before its auto-filled B2B sources are flagged.
                    await DatabaseContextSavedData.SaveChangesAsync();
                    // Finds the source B2B records by supplier GSTIN, compared with case and
                    // surrounding spaces ignored, and by invoice number and date, which must match
                    // exactly. Every record found gets flag 1.
                    var docB2BAutoFill = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == itemB2bNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == itemB2bNotInPR.DocumentNumber && x.InvoiceDate == itemB2bNotInPR.DocumentDate).ToList();

                    if (docB2BAutoFill != null)
                    {
                        foreach (var DocB2b in docB2BAutoFill)
                        {
                            DocB2b.ReconcilationFlag = 1;
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // Reloads the reconciliation data once after all rows are added, so the added rows
                // should no longer appear as missing from the register.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = $"Records added successfuly in Saved Data and Updated Reconcilation Data Loaded.";
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // Resets the busy state whether the loop finished or an exception was logged.
            ProgressPanel.inProgress = false;
        }
    }
}
