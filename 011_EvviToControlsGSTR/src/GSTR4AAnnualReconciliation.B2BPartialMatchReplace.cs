/*
 * Overwrites purchase register entries in the B2B partial-match list with the supplier-side
 * auto-filled figures when the user chooses to replace all partial matches. The click handler
 * walks every auto-filled document in a fixed order and picks at most one partially matched
 * purchase entry for it, using either a tolerant rule or an exact rule chosen through
 * chkMatchWithRounding. It then copies the auto-filled values onto that entry and marks both sides
 * as exact matches. Each match is written at once through DatabaseContextSavedData, and the dbB2B
 * rows for the same invoice are flagged through DatabaseContextAutoFill. B2bPartialMatch is shared
 * state that the handler both searches and edits in place, and LoadReconcileData runs only after
 * every document has been handled, while ProgressPanel carries the busy flag and the messages for
 * the whole run.
 */
#region "Namespace to Include"

using Microsoft.Win32;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using EvviTo.Core;
using static EvviTo.Core.GSTR4A;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// The handler runs on the UI thread, and each await resumes there, so the in-place edits
        /// to B2bPartialMatch items and the ProgressPanel updates all happen on the dispatcher. The
        /// sender and event arguments are never read. Work goes one auto-filled document at a time,
        /// so a run over N documents does up to N searches of the whole partial-match list and at
        /// least one database save for every match found.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2b_Click(object sender, RoutedEventArgs e)
        {
            // Without loaded partial matches there is nothing to do, and the progress panel is
            // left untouched.
            if (B2bPartialMatch == null)
                return;
            // The first exception ends the whole run, so auto-filled documents after the failing
            // one keep their Partial flag until the button is clicked again.
            try
            {
                // Empty text skips the check entirely. Convert.ToInt32 parses with the current
                // culture and integer style, so "250" and " -250 " pass, while "2.5", "1,000" and
                // "3000000000" throw (the last by overflow). The tolerance used in the matching
                // below is fixed in the code and does not come from this box.
                if (!String.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // The parsed value is discarded. The call only checks the entry: text that is
                    // not a whole number in Int32 range throws, the catch logs it, and nothing is
                    // matched or saved.
                    Convert.ToInt32(txtAmountDifference.Text);
                }

                // The panel is reset before work starts, so messages from an earlier action do not
                // show during this run.
                ProgressPanel.inProgress = true;
                // progressText is rewritten for every auto-filled document and once more before
                // the reload, so it always shows the last step the run reached, including when an
                // exception stops it part way.
                ProgressPanel.progressText = "";
                // Within this handler dbLastAction is written again only after the reload
                // completes, so it stays empty for a run that ends in the catch.
                ProgressPanel.dbLastAction = "";
                // No later line of this handler sets apiLastAction. It is cleared here so that
                // text from an earlier action is not shown beside this run.
                ProgressPanel.apiLastAction = "";

                // The list is ordered by supplier, date and number so that processing and the
                // progress text follow a stable order. ToList materialises it, so changing flags
                // inside the loop does not alter which items are visited.
                var _autofillData = B2bPartialMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();

                // When no item in B2bPartialMatch is in the auto-filled view, the list is empty,
                // the loop body never runs, and the handler goes straight to the reload and the
                // success message.
                if (_autofillData != null)
                {
                    // Each pass scans all of B2bPartialMatch, so 400 auto-filled documents against
                    // 1,000 items means 400 full scans. When several candidates pass,
                    // FirstOrDefault takes the first in list order, not the one agreeing on the
                    // most fields. The predicates call ToUpper and Trim, so for a purchase
                    // candidate that is still Partial, a null GSTIN on either side, or a null
                    // document number once GSTIN and type agree, throws and ends the run through
                    // the catch.
                    foreach (var B2BAutoFillItem in _autofillData)
                    {
                        // The delay yields to the dispatcher so the progress text is drawn between
                        // items. Without it, the UI would not update until the loop ends.
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", B2BAutoFillItem.DocumentNumber);
                        // Twenty milliseconds per document adds at least 8 seconds to a run over
                        // 400 documents, before any database time is counted.
                        await Task.Delay(20);
                        // Both branches replace this instance with the result of FirstOrDefault,
                        // which is null when no candidate passes, and that null skips the copy. In
                        // the tolerant branch an amount passes on equal Math.Round, equal
                        // Math.Floor or a difference of at most 1, which together accept any pair
                        // at most 1 apart. So 1000.40 and 1000.60 round to 1000 and 1001 but share
                        // floor 1000, 1000.90 and 1001.80 differ by 0.90, and 100.00 against
                        // 101.50 fails all three. A null amount counts as 0 there, so null and
                        // 0.40 pass.
                        var PurchaseRegisterItem = new AnnualPurchaseRegisterInfo();
                        // IsChecked is a nullable bool. Value throws if the box is in the
                        // indeterminate state, and the catch below handles that.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // Tolerant match. The candidate must be a partially reconciled
                            // purchase entry with the same supplier GSTIN (case-insensitive) and
                            // document type. It must then pass one of eight alternatives. Each of
                            // the first five needs the same trimmed, case-insensitive document
                            // number, the same date, a matching taxable value and total tax, and
                            // four of the five figures IGST, cess, CGST, SGST and one more. Note
                            // that the first alternative leaves out SGST and the second leaves out
                            // CGST. The sixth drops taxable value, the seventh drops the date, and
                            // the eighth drops the document number. Any one of these suffices, so
                            // an entry can match while one field differs by any amount.
                            PurchaseRegisterItem = B2bPartialMatch.Where(x =>
                                    x.ViewMode == "Purchase Register Data"
                                        && x.ReconcilationFlag == (byte)ReconcilationFlag.PartialMatch
                                        && x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper()
                                        && x.DocumentType == B2BAutoFillItem.DocumentType
                                        && ((x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                    || (x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                        || Math.Abs((x.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                        || Math.Abs((x.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                        || Math.Abs((x.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                        || Math.Abs((x.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                        || Math.Abs((x.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                        || Math.Abs((x.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1)))
                                        ).FirstOrDefault();
                        }
                        else
                        {
                            // Exact match with the same eight alternatives as the rounding branch.
                            // Nullable amounts use lifted equality, so two nulls match each other,
                            // but a null never matches 0 or any other value.
                            PurchaseRegisterItem = B2bPartialMatch.Where(x =>
                                    x.ViewMode == "Purchase Register Data"
                                        && x.ReconcilationFlag == (byte)ReconcilationFlag.PartialMatch
                                        && x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper()
                                        && x.DocumentType == B2BAutoFillItem.DocumentType
                                        && ((x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                            && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                            && x.TotalTax == B2BAutoFillItem.TotalTax
                                            && x.Igst == B2BAutoFillItem.Igst
                                            && x.Cess == B2BAutoFillItem.Cess
                                            && x.Cgst == B2BAutoFillItem.Cgst)
                                        || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                            && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                            && x.TotalTax == B2BAutoFillItem.TotalTax
                                            && x.Igst == B2BAutoFillItem.Igst
                                            && x.Cess == B2BAutoFillItem.Cess
                                            && x.Sgst == B2BAutoFillItem.Sgst)
                                        || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                            && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                            && x.TotalTax == B2BAutoFillItem.TotalTax
                                            && x.Igst == B2BAutoFillItem.Igst
                                            && x.Cgst == B2BAutoFillItem.Cgst
                                            && x.Sgst == B2BAutoFillItem.Sgst)
                                        || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                            && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                            && x.TotalTax == B2BAutoFillItem.TotalTax
                                            && x.Cess == B2BAutoFillItem.Cess
                                            && x.Cgst == B2BAutoFillItem.Cgst
                                            && x.Sgst == B2BAutoFillItem.Sgst)
                                        || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                            && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                            && x.Igst == B2BAutoFillItem.Igst
                                            && x.Cess == B2BAutoFillItem.Cess
                                            && x.Cgst == B2BAutoFillItem.Cgst
                                            && x.Sgst == B2BAutoFillItem.Sgst)
                                        || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                            && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                            && x.TotalTax == B2BAutoFillItem.TotalTax
                                            && x.Igst == B2BAutoFillItem.Igst
                                            && x.Cess == B2BAutoFillItem.Cess
                                            && x.Cgst == B2BAutoFillItem.Cgst
                                            && x.Sgst == B2BAutoFillItem.Sgst)
                                        || (x.DocumentNumber.Trim().ToUpper() == B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                            && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                            && x.TotalTax == B2BAutoFillItem.TotalTax
                                            && x.Igst == B2BAutoFillItem.Igst
                                            && x.Cess == B2BAutoFillItem.Cess
                                            && x.Cgst == B2BAutoFillItem.Cgst
                                            && x.Sgst == B2BAutoFillItem.Sgst)
                                        || (x.DocumentDate == B2BAutoFillItem.DocumentDate
                                            && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                            && x.TotalTax == B2BAutoFillItem.TotalTax
                                            && x.Igst == B2BAutoFillItem.Igst
                                            && x.Cess == B2BAutoFillItem.Cess
                                            && x.Cgst == B2BAutoFillItem.Cgst
                                            && x.Sgst == B2BAutoFillItem.Sgst))
                                        ).FirstOrDefault();
                        }

                        // Once an entry is flagged Yes below, it no longer passes the Partial
                        // filter. This means a purchase entry is claimed by at most one
                        // auto-filled document per run. Because of this, the order of
                        // _autofillData decides which document wins a shared entry.
                        if (PurchaseRegisterItem != null)
                        {
                            // Values are written straight onto the object held in B2bPartialMatch,
                            // so the grid item itself changes before anything is saved. The
                            // purchase entry's own figures are no longer held on this object
                            // afterwards. Only the fields assigned in this block change, and any
                            // other purchase-side field keeps its earlier value.
                            PurchaseRegisterItem.ActionFlag = B2BAutoFillItem.ActionFlag;
                            PurchaseRegisterItem.Cess = B2BAutoFillItem.Cess;
                            // Cgst and Sgst are taken from the auto-filled side even under
                            // alternatives that left one of them out of the comparison, so a value
                            // that differed by any amount is replaced.
                            PurchaseRegisterItem.Cgst = B2BAutoFillItem.Cgst;
                            // CounterPartyFilingStatus plays no part in choosing the candidate and
                            // is simply carried over from the auto-filled side.
                            PurchaseRegisterItem.CounterPartyFilingStatus = B2BAutoFillItem.CounterPartyFilingStatus;
                            // Number, date, GSTIN and type are copied as well because some
                            // alternatives match without the same number or date. After the copy,
                            // the purchase entry carries the supplier-filed identity.
                            PurchaseRegisterItem.DocumentDate = B2BAutoFillItem.DocumentDate;
                            // The number is copied untrimmed and in the auto-filled letter case.
                            // The matching compared trimmed, uppercased forms, so a stored "inv-7
                            // " becomes "INV-7" if that is how the auto-filled side holds it.
                            PurchaseRegisterItem.DocumentNumber = B2BAutoFillItem.DocumentNumber;
                            PurchaseRegisterItem.DocumentType = B2BAutoFillItem.DocumentType;
                            PurchaseRegisterItem.Igst = B2BAutoFillItem.Igst;
                            // ITCEntitlement is taken from the auto-filled side even when the
                            // purchase entry held a different value, since no alternative compares
                            // it.
                            PurchaseRegisterItem.ITCEntitlement = B2BAutoFillItem.ITCEntitlement;
                            PurchaseRegisterItem.Sgst = B2BAutoFillItem.Sgst;
                            // The GSTIN already agreed when case was ignored, so this copy can
                            // change only its letter case, to the form held on the auto-filled
                            // side.
                            PurchaseRegisterItem.SupplierGstin = B2BAutoFillItem.SupplierGstin;
                            // Amounts are copied as they are, not rounded, so under the tolerant
                            // rule a purchase entry with taxable value 1000.40 matched to an
                            // auto-filled 1000.60 ends up at 1000.60.
                            PurchaseRegisterItem.TaxableValue = B2BAutoFillItem.TaxableValue;
                            // TotalAmount is in none of the alternatives, so it is taken over even
                            // when the two sides differ by any amount.
                            PurchaseRegisterItem.TotalAmount = B2BAutoFillItem.TotalAmount;
                            // TotalTax is copied as its own value, not summed from the component
                            // taxes, so it keeps whatever total the auto-filled side holds.
                            PurchaseRegisterItem.TotalTax = B2BAutoFillItem.TotalTax;
                            // TradeName is likewise never compared and is replaced outright.
                            PurchaseRegisterItem.TradeName = B2BAutoFillItem.TradeName;

                            // These four supplier filing and ITC availability fields are copied as
                            // a group. None of them is checked when the candidate is chosen, so
                            // afterwards they reflect only the auto-filled side.
                            PurchaseRegisterItem.SupplierFilingDate = B2BAutoFillItem.SupplierFilingDate;
                            PurchaseRegisterItem.SupplierFilingPeriod = B2BAutoFillItem.SupplierFilingPeriod;
                            PurchaseRegisterItem.ITCAvailability = B2BAutoFillItem.ITCAvailability;
                            PurchaseRegisterItem.ReasonItcUnavailability = B2BAutoFillItem.ReasonItcUnavailability;

                            // Both sides are marked reconciled. Only the purchase entry is saved
                            // through DatabaseContextSavedData. The supplier-filed side is
                            // persisted through the dbB2B rows below.
                            B2BAutoFillItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            // Both flags change in memory before the save below. If that save
                            // throws, the items keep ExactMatch in B2bPartialMatch even though the
                            // database write did not complete, and the reload that would replace
                            // them is skipped.
                            PurchaseRegisterItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            // The auto-filled item's FilingPeriod goes into a field with a
                            // different name on the purchase entry.
                            PurchaseRegisterItem.FilingPeriodInAnx2 = B2BAutoFillItem.FilingPeriod;

                            // Saving after each match means matches already written stay saved if
                            // a later item throws. The reload is then skipped, and the grid can
                            // show stale data.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // Rows are found by GSTIN, compared case-insensitively and trimmed,
                            // with invoice number and date compared exactly. This is stricter on
                            // the number than the matching above, so it may find no rows, and then
                            // nothing is flagged on that side.
                            var b2bItemsToUpdate = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == B2BAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2BAutoFillItem.DocumentNumber && x.InvoiceDate == B2BAutoFillItem.DocumentDate).ToList();

                            // When no dbB2B row has this GSTIN, number and date, the loop runs
                            // zero times. The purchase entry then stays reconciled in the saved
                            // data, while the auto-fill rows keep their earlier flag.
                            if (b2bItemsToUpdate != null)
                            {
                                // Every row sharing GSTIN, invoice number and date is flagged, so
                                // an invoice stored as three rows is updated three times, with
                                // three separate saves.
                                foreach (var documentItem in b2bItemsToUpdate)
                                {
                                    // Each assignment is written by the SaveChangesAsync call
                                    // right after it. So if the second of three saves throws, only
                                    // the first row is stored as ExactMatch.
                                    documentItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                                    // Each flagged row is saved on its own before moving to the
                                    // next.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }
                }


                // This text replaces the last per-document message and stays visible while
                // LoadReconcileData runs.
                ProgressPanel.progressText = "Refreshing Updated Data...";
                // The short delay lets the new text render before the reload starts.
                await Task.Delay(20);
                // The reconciliation view is reloaded after all saves so that newly reconciled
                // items leave the partial-match list.
                await LoadReconcileData(true);
                // The success message is set only if every item and the reload completed without
                // throwing.
                ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";

            }
            catch (Exception ex)
            {
                // Any failure, including the amount-entry check, is logged through the progress
                // panel instead of being rethrown from this async void handler, where it would
                // otherwise be unobserved.
                Logger.DBError(ex, ProgressPanel);
            }
            // This sits outside the try, so the busy state is cleared on both success and logged
            // failure.
            ProgressPanel.inProgress = false;
        }
    }
}
