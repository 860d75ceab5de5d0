/*
 * Reconciles the B2BA partial-match list by letting the portal side win: each portal (Auto Filled
 * Data) row in B2baPartialMatch looks for one register (Purchase Register Data) row still at flag
 * 2, and the register row is rewritten with the portal's figures. Matching runs in memory over the
 * already loaded B2baPartialMatch collection, not against a fresh query. Each accepted pair is
 * written in a fixed order: first DatabaseContextSavedData for the register row, then
 * DatabaseContextAutoFill for the dbB2BA rows of the same invoice. ProgressPanel carries the busy
 * flag and the status text to the screen throughout. When the loop ends, LoadReconcileData(true,
 * false) rebuilds the view once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.GSTR4A;
using static EvviTo.Core.GSTR6A;
using System.Data.Entity;
using System.Threading.Tasks;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Overwrites each partly matching register entry with the figures from its portal (Auto
        /// Filled Data) counterpart. It then marks the register entry, the portal item and the
        /// stored portal rows as reconciled. The matching tolerance depends on
        /// chkMatchWithRounding.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2ba_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is loaded yet, so there is nothing to reconcile.
            if (B2baPartialMatch == null)
                return;

            // Everything from parsing the amount field through the reload sits inside this try.
            // One bad row or one failed save therefore ends the run for all later rows, rather
            // than skipping just that row. The null check above lies outside the try and returns
            // before the progress panel is touched. The reset of inProgress after the catch runs
            // on every other path.
            try
            {
                // Convert.ToInt32 throws on non-numeric text. That exception reaches the catch
                // before the progress panel is switched on.
                int amountDifference = 0;
                // Null or empty text leaves the difference at 0. Text made only of spaces is not
                // empty, so it reaches Convert.ToInt32 and throws. A decimal or a number beyond
                // the int range throws too. For example, an entry of 2 gives 2, while 2.5 raises a
                // FormatException that the catch below logs.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    amountDifference = Convert.ToInt32(txtAmountDifference.Text);

                // Clears the previous run's messages so only this run's progress shows.
                ProgressPanel.inProgress = true;
                // progressText is rewritten for each document inside the loop and once more before
                // the refresh. This reset only covers the moment before the first item is
                // processed.
                ProgressPanel.progressText = "";
                // dbLastAction is set again only on the success path after the reload. This reset
                // is what stops an earlier run's success message from showing after a run that
                // ends in the catch.
                ProgressPanel.dbLastAction = "";
                // Only cleared here; nothing later in this handler writes apiLastAction.
                ProgressPanel.apiLastAction = "";

                // Only portal rows are driven through the loop; register rows are the targets. The
                // sort by GSTIN, date and number decides which portal item claims a register entry
                // first when several could match the same one. Changing the order can change which
                // pairs are reconciled.
                List<AnnualPurchaseRegisterInfo> list = B2baPartialMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin)
                                    .ThenBy(x => x.DocumentDate)
                                    .ThenBy(x => x.DocumentNumber).ToList();

                // ToList returns a list even when nothing qualifies. With no portal rows the loop
                // body is skipped, but the refresh and the success message below still run.
                if (list != null)
                {
                    // The loop walks the sorted copy, not B2baPartialMatch itself, so changing
                    // flags and fields on the shared items inside the body does not disturb the
                    // enumeration. Portal rows are filtered only by ViewMode, not by flag. A
                    // portal row already at flag 1 is still processed and can claim a register row
                    // that is still at flag 2. Each await inside the body hands control back to
                    // the dispatcher, so the window keeps painting while rows are processed.
                    foreach (AnnualPurchaseRegisterInfo B2BAAutoFillItem in list)
                    {
                        // string.Format writes a null DocumentNumber as an empty string, so
                        // building the message itself never fails. The number is shown as the
                        // portal row holds it, untrimmed.
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", B2BAAutoFillItem.DocumentNumber);
                        // The short delay yields to the dispatcher so the progress text is drawn
                        // before the next match starts.
                        await Task.Delay(20);

                        // This placeholder is replaced by the FirstOrDefault result in both
                        // branches, so a miss leaves it null.
                        AnnualPurchaseRegisterInfo purchaseRegisterData = new AnnualPurchaseRegisterInfo();

                        //matched with rounding factor
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // Finds a register entry with flag 2 that matches this portal item,
                            // allowing small amount differences. The supplier GSTIN must match
                            // ignoring case and the document type must match exactly. Then any one
                            // of several alternatives is enough. Each alternative requires the
                            // same document number (trimmed, ignoring case) and the same date, and
                            // leaves out one amount: Sgst, Cgst, Cess, Igst, TotalTax or
                            // TaxableValue. The last two alternatives keep all six amounts but
                            // drop either the date or the number. Two amounts count as equal when
                            // they round to the same whole number, or have the same floor, or
                            // differ by at most 1. For example, 100.40 and 101.30 round to 100 and
                            // 101 and floor to 100 and 101, but they differ by 0.90, so they
                            // match. 100.20 and 100.90 match because both floor to 100. A null
                            // amount counts as 0 here, so null and 0.60 match. A null GSTIN or
                            // document number on either side throws inside ToUpper or Trim, and
                            // the catch below ends the whole run.
                            purchaseRegisterData = B2baPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() &&
                                                                                  x.DocumentType == B2BAAutoFillItem.DocumentType &&
                                                                                              ((((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                                                              (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)))) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                                                              (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                                                              (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                                                               ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                                                              (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper())) &&
                                                                                              ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                                                              (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                                                              ((x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TaxableValue ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAAutoFillItem?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (B2BAAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                                                              (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAAutoFillItem?.TotalTax ?? 0, 0) ||
                                                                                               (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAAutoFillItem?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (B2BAAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Igst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAAutoFillItem?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (B2BAAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cess ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAAutoFillItem?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (B2BAAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Cgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (B2BAAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                                                               (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAAutoFillItem?.Sgst ?? 0, 0) ||
                                                                                               (Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAAutoFillItem?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (B2BAAutoFillItem.Sgst ?? 0)) <= 1)))));
                        }

                        ///matched without rounding factor
                        else
                        {
                            // The same alternatives as the rounding branch, but every amount must
                            // be exactly equal. Lifted nullable equality applies: null equals
                            // null, but null never equals 0. A one-paisa difference such as 100.00
                            // against 100.01 fails here even though the rounding branch would
                            // accept it. FirstOrDefault takes the first candidate in the order
                            // B2baPartialMatch holds them. Only entries still at flag 2 are
                            // considered, so an entry overwritten earlier in this loop is never
                            // claimed twice.
                            purchaseRegisterData = B2baPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == B2BAAutoFillItem.SupplierGstin.ToUpper() &&
                                                                                 x.DocumentType == B2BAAutoFillItem.DocumentType &&
                                                                                             ((((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((x?.TaxableValue == B2BAAutoFillItem?.TaxableValue) &&
                                                                                              (x?.TotalTax == B2BAAutoFillItem?.TotalTax) &&
                                                                                              (x?.Igst == B2BAAutoFillItem?.Igst) &&
                                                                                              (x?.Cess == B2BAAutoFillItem?.Cess) &&
                                                                                              (x?.Cgst == B2BAAutoFillItem?.Cgst))) ||

                                                                                             ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((x?.TaxableValue == B2BAAutoFillItem?.TaxableValue) &&
                                                                                              (x?.TotalTax == B2BAAutoFillItem?.TotalTax) &&
                                                                                              (x?.Igst == B2BAAutoFillItem?.Igst) &&
                                                                                              (x?.Cess == B2BAAutoFillItem?.Cess) &&
                                                                                              (x?.Sgst == B2BAAutoFillItem?.Sgst)) ||
                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((x?.TaxableValue == B2BAAutoFillItem?.TaxableValue) &&
                                                                                              (x?.TotalTax == B2BAAutoFillItem?.TotalTax) &&
                                                                                              (x?.Igst == B2BAAutoFillItem?.Igst) &&
                                                                                              (x?.Cgst == B2BAAutoFillItem?.Cgst) &&
                                                                                              (x?.Sgst == B2BAAutoFillItem?.Sgst)) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((x?.TaxableValue == B2BAAutoFillItem?.TaxableValue) &&
                                                                                              (x?.TotalTax == B2BAAutoFillItem?.TotalTax) &&
                                                                                              (x?.Cess == B2BAAutoFillItem?.Cess) &&
                                                                                              (x?.Cgst == B2BAAutoFillItem?.Cgst) &&
                                                                                              (x?.Sgst == B2BAAutoFillItem?.Sgst)) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((x?.TaxableValue == B2BAAutoFillItem?.TaxableValue) &&
                                                                                              (x?.Igst == B2BAAutoFillItem?.Igst) &&
                                                                                              (x?.Cess == B2BAAutoFillItem?.Cess) &&
                                                                                              (x?.Cgst == B2BAAutoFillItem?.Cgst) &&
                                                                                              (x?.Sgst == B2BAAutoFillItem?.Sgst)) ||
                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((x?.TotalTax == B2BAAutoFillItem?.TotalTax) &&
                                                                                              (x?.Igst == B2BAAutoFillItem?.Igst) &&
                                                                                              (x?.Cess == B2BAAutoFillItem?.Cess) &&
                                                                                              (x?.Cgst == B2BAAutoFillItem?.Cgst) &&
                                                                                              (x?.Sgst == B2BAAutoFillItem?.Sgst)) ||

                                                                                              ((x.DocumentNumber.Trim().ToUpper() == B2BAAutoFillItem.DocumentNumber.Trim().ToUpper())) &&
                                                                                              ((x?.TaxableValue == B2BAAutoFillItem?.TaxableValue) &&
                                                                                              (x?.TotalTax == B2BAAutoFillItem?.TotalTax) &&
                                                                                              (x?.Igst == B2BAAutoFillItem?.Igst) &&
                                                                                              (x?.Cess == B2BAAutoFillItem?.Cess) &&
                                                                                              (x?.Cgst == B2BAAutoFillItem?.Cgst) &&
                                                                                              (x?.Sgst == B2BAAutoFillItem?.Sgst)) ||

                                                                                              ((x.DocumentDate == B2BAAutoFillItem.DocumentDate)) &&
                                                                                              ((x?.TaxableValue == B2BAAutoFillItem?.TaxableValue) &&
                                                                                              (x?.TotalTax == B2BAAutoFillItem?.TotalTax) &&
                                                                                              (x?.Igst == B2BAAutoFillItem?.Igst) &&
                                                                                              (x?.Cess == B2BAAutoFillItem?.Cess) &&
                                                                                              (x?.Cgst == B2BAAutoFillItem?.Cgst) &&
                                                                                              (x?.Sgst == B2BAAutoFillItem?.Sgst))));
                        }

                        // With no match, both items are left unchanged and keep flag 2, so they
                        // stay in the partial-match list after the refresh.
                        if (purchaseRegisterData != null)
                        {
                            // Copies the portal's figures over the register entry field by field.
                            // Any register field not listed here keeps its old value.
                            purchaseRegisterData.ActionFlag = B2BAAutoFillItem.ActionFlag;
                            // Amounts are copied as nullable values, so a null on the portal row
                            // replaces a register amount with null rather than 0. In the
                            // alternatives that leave Cess out of the match, the two values could
                            // differ by any amount. This line replaces the register value
                            // wholesale, for example 12.90 becoming 40.00.
                            purchaseRegisterData.Cess = B2BAAutoFillItem.Cess;
                            // Cgst, like the other tax amounts, is taken as it is and not
                            // recomputed. TotalTax is copied separately below, so the register row
                            // ends up with the portal's own total, whatever the parts add up to.
                            purchaseRegisterData.Cgst = B2BAAutoFillItem.Cgst;
                            // Copied along with the amounts, so the overwritten register row
                            // carries the same counterparty filing status as the portal row it now
                            // mirrors.
                            purchaseRegisterData.CounterPartyFilingStatus = B2BAAutoFillItem.CounterPartyFilingStatus;
                            // The number-only alternative ignores the date, so the register row's
                            // date can really change here. For example, a register row dated the
                            // 3rd that matched only on number and amounts takes the portal row's
                            // date of the 5th.
                            purchaseRegisterData.DocumentDate = B2BAAutoFillItem.DocumentDate;
                            // Numbers were compared trimmed and in upper case, so this copy also
                            // replaces spacing and letter case. For example, " inv-7 " in the
                            // register becomes the portal's "INV-7". In the date-only alternative
                            // the number can be entirely different before this line.
                            purchaseRegisterData.DocumentNumber = B2BAAutoFillItem.DocumentNumber;
                            // The match already required DocumentType to be equal on both sides,
                            // so this copy does not change which type the row has. It keeps the
                            // copy complete.
                            purchaseRegisterData.DocumentType = B2BAAutoFillItem.DocumentType;
                            // Igst is copied even when the matching alternative left it out. In
                            // that case the two sides could have differed by any amount.
                            purchaseRegisterData.Igst = B2BAAutoFillItem.Igst;
                            // ITCEntitlement and the other ITC fields below come from the portal
                            // row. Whatever the register row held for them before is discarded,
                            // not merged.
                            purchaseRegisterData.ITCEntitlement = B2BAAutoFillItem.ITCEntitlement;
                            // Sgst is the amount the first alternative leaves out, so register and
                            // portal values may have differed by any amount before this copy.
                            purchaseRegisterData.Sgst = B2BAAutoFillItem.Sgst;
                            // The GSTIN matched without regard to case, so only its letter case
                            // can change here.
                            purchaseRegisterData.SupplierGstin = B2BAAutoFillItem.SupplierGstin;
                            // In the alternative that skips TaxableValue, the two could differ
                            // widely. For example, 1000 against 1200 with equal number, date and
                            // taxes still matches there, and the register takes 1200.
                            purchaseRegisterData.TaxableValue = B2BAAutoFillItem.TaxableValue;
                            // TotalAmount takes no part in either matching branch. It can differ
                            // by any amount before this copy, and it is not recomputed from
                            // TaxableValue and TotalTax.
                            purchaseRegisterData.TotalAmount = B2BAAutoFillItem.TotalAmount;
                            // TotalTax is left out by one alternative, so this copy can change it
                            // by more than the rounding tolerance of 1. It is the portal's figure,
                            // not a sum of Igst, Cgst, Sgst and Cess.
                            purchaseRegisterData.TotalTax = B2BAAutoFillItem.TotalTax;
                            // TradeName plays no part in the match, so the register's text is
                            // simply replaced with the portal's.
                            purchaseRegisterData.TradeName = B2BAAutoFillItem.TradeName;
                            // SupplierFilingDate is not compared by either branch, so it is taken
                            // over as the portal states it.
                            purchaseRegisterData.SupplierFilingDate = B2BAAutoFillItem.SupplierFilingDate;
                            // Copied together with the filing date, so both supplier filing fields
                            // on the register row come from the same portal row.
                            purchaseRegisterData.SupplierFilingPeriod = B2BAAutoFillItem.SupplierFilingPeriod;
                            // ITCAvailability and the reason on the next line are copied as a
                            // pair. An unavailable mark from the portal arrives with its reason,
                            // and an available one replaces any old reason.
                            purchaseRegisterData.ITCAvailability = B2BAAutoFillItem.ITCAvailability;
                            // A null reason on the portal row clears any reason the register row
                            // held.
                            purchaseRegisterData.ReasonItcUnavailability = B2BAAutoFillItem.ReasonItcUnavailability;
                            // Setting both flags to 1 takes the pair out of the flag-2 pool. Later
                            // iterations cannot match this register entry again.
                            B2BAAutoFillItem.ReconcilationFlag = 1;
                            // The register flag is set before the save below, so it is written in
                            // the same save call as the copied fields. On the portal side, the
                            // stored dbB2BA rows are flagged separately further down.
                            purchaseRegisterData.ReconcilationFlag = 1;
                            // The register field is named FilingPeriodInAnx2 but takes the portal
                            // item's FilingPeriod.
                            purchaseRegisterData.FilingPeriodInAnx2 = B2BAAutoFillItem.FilingPeriod;

                            // The register entry is saved before the portal rows are flagged. The
                            // two contexts save separately. If the second save throws, this entry
                            // stays overwritten and reconciled while the portal rows keep their
                            // old flag.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Ctin is compared trimmed and ignoring case, but the invoice number
                            // and date must be exact. DocumentNumber and DocumentDate on the
                            // register entry now equal the portal item's, so this lookup finds the
                            // portal rows for the pair just reconciled.
                            List<B2ba> b2BaList = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == B2BAAutoFillItem.SupplierGstin.ToUpper().Trim() &&
                                                                                         x.InvoiceNumber == B2BAAutoFillItem.DocumentNumber &&
                                                                                         x.InvoiceDate == B2BAAutoFillItem.DocumentDate).ToList();
                            // ToList always yields a list, empty when no stored row has this
                            // GSTIN, number and date. In that case no row is flagged and no save
                            // is made, while the register row saved above stays reconciled.
                            if (b2BaList != null)
                            {
                                // Several stored rows can share the same GSTIN, invoice number and
                                // date. Every one of them is flagged, not only the first.
                                foreach (B2ba b2b in b2BaList)
                                {
                                    // The row came from a query on DatabaseContextAutoFill, so
                                    // Entity Framework tracks it by default. Setting the flag
                                    // marks it changed, and the next SaveChangesAsync on that
                                    // context writes it.
                                    b2b.ReconcilationFlag = 1;
                                    // Saves once per row, so rows flagged before a failure stay
                                    // flagged.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }

                    // Runs only after all portal items have been processed, so the grid is
                    // reloaded once, not per item.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    // Like the per-item delay, this lets the dispatcher paint the refresh message
                    // before the reload begins.
                    await Task.Delay(20);
                    // Reloads from the saved contexts so the grid shows the overwritten entries
                    // and the new flags.
                    await LoadReconcileData(true, false);
                    // Set only when the loop and the reload finish without an exception.
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the loop where it is. Pairs saved before that point stay
                // reconciled.
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after both success and a caught exception, so the progress panel is always
            // switched off.
            ProgressPanel.inProgress = false;
        }
    }

}
