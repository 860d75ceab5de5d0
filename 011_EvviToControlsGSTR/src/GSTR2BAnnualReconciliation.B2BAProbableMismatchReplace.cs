/*
 * Two button handlers overwrite purchase-register rows with values from matching auto-filled B2BA
 * rows: one works over the probable-match list, the other over the mismatch list. Each handler
 * walks the auto-filled rows in order and, for each one, finds the first purchase-register row in
 * the same list that has the required reconciliation flag and matching document keys. It copies
 * the auto-filled values onto that row, sets both rows to flag 1, and saves the saved-data
 * context. It then flags and saves the matching rows in the auto-fill B2BA table. When the loop
 * ends, LoadReconcileData reloads the data, and the shared ProgressPanel shows progress
 * throughout, with any exception passed to Logger.DBError.
 */
using GenerateUDIN;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {


        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForProbableMatchB2ba_Click(object sender, RoutedEventArgs e)
        {
            // With no probable-match list there is nothing to pair, so the handler returns before
            // the progress panel is set busy.
            if (this.B2baProbableMatch == null || this.B2baProbableMatch == null)
            {
                return;
            }

            try
            {
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Text that is not a whole number makes Convert.ToInt32 throw, which jumps to
                    // the catch before any row is processed or the panel is set busy.
                    var customAmount = Convert.ToInt32(txtAmountDifference.Text);
                }
                // Clears the previous run's messages so the panel shows only this run's progress
                // and result.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // The sort by GSTIN, then date, then number fixes the processing order, and so
                // decides which auto-filled row claims a purchase row when several could match it.
                var B2BAUpdatedRows = this.B2baProbableMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                if (B2BAUpdatedRows != null)
                {
                    foreach (var B2BAAutoFillItem in B2BAUpdatedRows)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", B2BAAutoFillItem.DocumentNumber);
                        // The short await lets the UI render the new progress text, at a cost of
                        // 20 ms per document: 500 auto-filled rows add at least 10 seconds.
                        await Task.Delay(20);
                        AnnualPurchaseRegisterInfo purchRegItem = new AnnualPurchaseRegisterInfo();

                        // IsChecked.Value throws if the checkbox state is null, and that exception
                        // ends up in the catch.
                        if (chkMatchWithRounding.IsChecked.Value == true)
                        {
                            // In tolerant mode, each amount passes if the two values round to the
                            // same whole number, share the same floor, or differ by at most 1, and
                            // a null counts as 0. Example: 100.4 against 101.3 rounds to 100 and
                            // 101 and floors to 100 and 101, but the difference is 0.9, so it
                            // matches. Math.Round uses banker's rounding, so 100.5 gives 100 and
                            // 101.5 gives 102.
                            purchRegItem = this.B2baProbableMatch
                            .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3 && x.DocumentType == "I"
                            && (x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() ||(x.DocumentType == B2BAAutoFillItem.DocumentType))
                            && x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()
                            && x.DocumentDate == B2BAAutoFillItem.DocumentDate
                            && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x?.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)
                            && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x?.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)
                            && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x?.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)
                            && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x?.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)
                            && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x?.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)
                            && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x?.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1)
                            );
                        }
                        else
                        {
                            // In exact mode, the amounts are compared with lifted equality: two
                            // nulls are equal, but null against 0 is not.
                            purchRegItem = this.B2baProbableMatch
                            .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 3 && x.DocumentType == "I"
                            && (x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() || (x.DocumentType == B2BAAutoFillItem.DocumentType))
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

                        // A row that has been updated leaves flag 3 behind, so a later auto-filled
                        // row in this loop cannot claim the same purchase row again.
                        if (purchRegItem != null)
                        {
                            #region Update Annual Purchase Register Data
                            // The copy overwrites the purchase row's key fields as well as its
                            // amounts, so after it runs the row carries the auto-filled GSTIN,
                            // number, date and type.
                            purchRegItem.ActionFlag = B2BAAutoFillItem.ActionFlag;
                            purchRegItem.Cess = B2BAAutoFillItem.Cess;
                            purchRegItem.Cgst = B2BAAutoFillItem.Cgst;
                            purchRegItem.CounterPartyFilingStatus = B2BAAutoFillItem.CounterPartyFilingStatus;
                            purchRegItem.DocumentDate = B2BAAutoFillItem.DocumentDate;
                            purchRegItem.DocumentNumber = B2BAAutoFillItem.DocumentNumber;
                            purchRegItem.DocumentType = B2BAAutoFillItem.DocumentType;
                            purchRegItem.Igst = B2BAAutoFillItem.Igst;
                            purchRegItem.ITCEntitlement = B2BAAutoFillItem.ITCEntitlement;
                            purchRegItem.Sgst = B2BAAutoFillItem.Sgst;
                            purchRegItem.SupplierGstin = B2BAAutoFillItem.SupplierGstin;
                            purchRegItem.TaxableValue = B2BAAutoFillItem.TaxableValue;
                            purchRegItem.TotalAmount = B2BAAutoFillItem.TotalAmount;
                            purchRegItem.TotalTax = B2BAAutoFillItem.TotalTax;
                            purchRegItem.TradeName = B2BAAutoFillItem.TradeName;
                            purchRegItem.SupplierFilingDate = B2BAAutoFillItem.SupplierFilingDate;
                            purchRegItem.SupplierFilingPeriod = B2BAAutoFillItem.SupplierFilingPeriod;
                            purchRegItem.ITCAvailability = B2BAAutoFillItem.ITCAvailability;
                            purchRegItem.ReasonItcUnavailability = B2BAAutoFillItem.ReasonItcUnavailability;
                            // The auto-filled row in the in-memory list is flagged as well, so it
                            // shows as matched when the grids are rebuilt.
                            B2BAAutoFillItem.ReconcilationFlag = 1; //  Reconcilation Flag 1 : Documents of both source are matched
                            purchRegItem.ReconcilationFlag = 1; //  Reconcilation Flag 1 : Documents of both source are matched
                            purchRegItem.FilingPeriodInAnx2 = B2BAAutoFillItem.FilingPeriod;
                            // The save runs once per matched document, so documents already saved
                            // stay saved if a later one throws and the loop ends in the catch.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            #endregion

                            ///Update Auto filled record with Reconcilation Flag
                            var fetchProcessingBillingRecords = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == B2BAAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2BAAutoFillItem.DocumentNumber && x.InvoiceDate == B2BAAutoFillItem.DocumentDate).ToList();
                            if (fetchProcessingBillingRecords != null)
                            {
                                // Each B2BA row returned by the query, matched by trimmed,
                                // case-folded GSTIN, exact invoice number and date, is set to flag
                                // 1. If the query finds no rows, the auto-fill table is left
                                // unchanged.
                                foreach (var item in fetchProcessingBillingRecords)
                                {
                                    item.ReconcilationFlag = 1; ;
                                    // The save runs after each row, so rows flagged before a
                                    // failure stay saved.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }


                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // The reload runs only after every auto-filled row has been handled, so the
                    // grids show the saved state rather than the edited in-memory lists.
                    await LoadReconcileData(true, false);
                    // The success message is set only when the whole run finishes without an
                    // exception.
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // The exception is reported through the progress panel, and the run stops at the
                // row that failed.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line runs after both success and a caught exception, so the busy state is
            // cleared in either case.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// This handler follows the same steps as the probable-match handler, but it draws its rows
        /// from the mismatch list and takes purchase rows with flag 4.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForMismatchB2ba_Click(object sender, RoutedEventArgs e)
        {
            // With no mismatch list there is nothing to pair, so the handler returns before the
            // progress panel is set busy.
            if (this.B2baMismatch == null || this.B2baMismatch == null)
            {
                return;
            }

            try
            {
                // Clears the previous run's messages so the panel shows only this run's progress
                // and result.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // The same GSTIN, date and number ordering decides which auto-filled row is
                // handled first when several share keys.
                var B2BAUpdatedRows = this.B2baMismatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();
                if (B2BAUpdatedRows != null)
                {
                    foreach (var B2BAAutoFillItem in B2BAUpdatedRows)
                    {
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", B2BAAutoFillItem.DocumentNumber);
                        // Yields to the UI for 20 ms per document so the progress text updates.
                        await Task.Delay(20);
                        AnnualPurchaseRegisterInfo purchRegItem = new AnnualPurchaseRegisterInfo();
                        // This branch and the else branch apply the same conditions, namely flag
                        // 4, type "I", GSTIN, type, trimmed case-folded number and date, so the
                        // rounding checkbox does not change which row is found here. The amounts
                        // are not compared at all.
                        if (chkMatchWithRounding.IsChecked.Value == true)
                        {
                            purchRegItem = this.B2baMismatch
                            .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.DocumentType == "I" && x.ReconcilationFlag == 4
                            && x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() 
                            && x.DocumentType == B2BAAutoFillItem.DocumentType 
                            && x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()
                            && x.DocumentDate == B2BAAutoFillItem.DocumentDate
                            );
                        }
                        else
                        {
                            purchRegItem = this.B2baMismatch
                            .FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 4
                            && x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper()
                            && x.DocumentType == B2BAAutoFillItem.DocumentType
                            && x.DocumentType == "I"
                            && x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()
                            && x.DocumentDate == B2BAAutoFillItem.DocumentDate
                            ); ;
                        }
                        // Once updated to flag 1, a row no longer matches flag 4, so each purchase
                        // row is claimed by at most one auto-filled row.
                        if (purchRegItem != null)
                        {
                            #region Update Annual Purchase Register Data
                            // Copying the amounts replaces the purchase-register values that
                            // differed from the auto-filled ones.
                            purchRegItem.ActionFlag = B2BAAutoFillItem.ActionFlag;
                            purchRegItem.Cess = B2BAAutoFillItem.Cess;
                            purchRegItem.Cgst = B2BAAutoFillItem.Cgst;
                            purchRegItem.CounterPartyFilingStatus = B2BAAutoFillItem.CounterPartyFilingStatus;
                            purchRegItem.DocumentDate = B2BAAutoFillItem.DocumentDate;
                            purchRegItem.DocumentNumber = B2BAAutoFillItem.DocumentNumber;
                            purchRegItem.DocumentType = B2BAAutoFillItem.DocumentType;
                            purchRegItem.Igst = B2BAAutoFillItem.Igst;
                            purchRegItem.ITCEntitlement = B2BAAutoFillItem.ITCEntitlement;
                            purchRegItem.Sgst = B2BAAutoFillItem.Sgst;
                            purchRegItem.SupplierGstin = B2BAAutoFillItem.SupplierGstin;
                            purchRegItem.TaxableValue = B2BAAutoFillItem.TaxableValue;
                            purchRegItem.TotalAmount = B2BAAutoFillItem.TotalAmount;
                            purchRegItem.TotalTax = B2BAAutoFillItem.TotalTax;
                            purchRegItem.TradeName = B2BAAutoFillItem.TradeName;
                            purchRegItem.SupplierFilingDate = B2BAAutoFillItem.SupplierFilingDate;
                            purchRegItem.SupplierFilingPeriod = B2BAAutoFillItem.SupplierFilingPeriod;
                            purchRegItem.ITCAvailability = B2BAAutoFillItem.ITCAvailability;
                            purchRegItem.ReasonItcUnavailability = B2BAAutoFillItem.ReasonItcUnavailability;
                            // Both in-memory rows are marked matched before the save, so the
                            // reload reflects the pairing.
                            B2BAAutoFillItem.ReconcilationFlag = 1; //  Reconcilation Flag 1 : Documents of both source are matched
                            purchRegItem.ReconcilationFlag = 1; //  Reconcilation Flag 1 : Documents of both source are matched
                            purchRegItem.FilingPeriodInAnx2 = B2BAAutoFillItem.FilingPeriod;
                            // The save runs once per document, so documents already saved stay
                            // saved if a later document fails.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            #endregion

                            ///Update Auto filled record with Reconcilation Flag
                            var fetchProcessingBillingRecords = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == B2BAAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2BAAutoFillItem.DocumentNumber && x.InvoiceDate == B2BAAutoFillItem.DocumentDate).ToList();
                            if (fetchProcessingBillingRecords != null)
                            {
                                // The auto-fill B2BA rows with the same GSTIN, invoice number and
                                // date are set to flag 1. If there are none, nothing changes in
                                // that table.
                                foreach (var item in fetchProcessingBillingRecords)
                                {
                                    item.ReconcilationFlag = 1; ;
                                    // The save runs after each flagged row.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);

                    // The reload runs only after every mismatch row has been handled.
                    await LoadReconcileData(true, false);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // The exception is reported on the progress panel, and processing stops at the
                // failing document.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line runs whether or not an exception was caught, so the panel does not stay
            // busy.
            ProgressPanel.inProgress = false;
        }

    }
}
