/*
 * Replaces purchase-register rows in the B2B partial-match list with the values of matching
 * auto-filled supplier documents, then marks both sides and the underlying autofill B2B documents
 * as reconciled. The click handler walks the auto-filled rows in supplier GSTIN, date and number
 * order. For each one it takes the first register row with flag 2 from the same supplier that
 * agrees on all but at most one of eight key fields, compared either exactly or within one unit
 * per amount depending on a checkbox, and copies the autofill values onto it. Edits are saved
 * through DatabaseContextSavedData for the register row and DatabaseContextAutoFill for the
 * dbDocB2b rows, and LoadReconcileData then reloads the view. ProgressPanel holds the progress
 * text and final status shown to the user; once work has started it is switched off at the end
 * whether the run succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using EvviTo.API;
using EvviTo.Controls.Common;
using static EvviTo.Controls.GSTR1;
using EvviTo.Core;
using GenerateUDIN;
using Syncfusion.Windows.Shared;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Button handler declared async void, as WPF event handlers must be, so the awaits below
        /// hand control back to the UI thread between documents. Everything that can fail after the
        /// null check sits inside the try block, so exceptions reach the logger instead of escaping
        /// to the dispatcher.
        /// </summary>
        private async void
            btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2b_Click(object sender,
                RoutedEventArgs e)
        {
            // With no partial-match list loaded there is nothing to pair. Returning here comes
            // before ProgressPanel is touched, so no progress state needs resetting.
            if (B2bPartialMatch == null)
                return;
            try
            {
                // The text is parsed only so that a value that is not a whole number throws before
                // any record is changed. For example "12.5" raises a FormatException and
                // "99999999999" an OverflowException. Either one goes straight to the catch block,
                // and an empty box skips the check.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    Convert.ToInt32(txtAmountDifference.Text);
                // Turns the progress overlay on and clears the three text fields so that messages
                // from an earlier action are not left on screen while this run starts.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";
                // Only the auto-filled side of the partial-match list drives the loop, and
                // register rows are looked up per item. Sorting by GSTIN, then date, then number
                // fixes the order in which autofill items claim register rows. When two autofill
                // documents could both match the same register row, the one that sorts first gets
                // it, because a claimed row leaves the pool (see the flag change further down).
                List<AnnualPurchaseRegisterInfo> ddd =
                    B2bPartialMatch.Where(x => x.ViewMode == "Auto Filled Data")
                        .OrderBy(x => x.SupplierGstin)
                        .ThenBy(x => x.DocumentDate)
                        .ThenBy(x => x.DocumentNumber).ToList();
                // Each pass does four things for one autofill document: it finds at most one
                // register row, copies the autofill values over it, marks both rows as reconciled
                // and saves. It then flags every dbDocB2b row for the same supplier, number and
                // date. No later pass undoes the work of an earlier one.
                if (ddd != null)
                    foreach (AnnualPurchaseRegisterInfo B2BAutoFillItem in ddd)
                    {
                        // Shows which autofill document is being processed, using its number as it
                        // stands in the autofill data.
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}",
                            B2BAutoFillItem.DocumentNumber);
                        // The 20 ms await yields to the dispatcher so the progress text can
                        // repaint. It also adds at least 20 ms per autofill item, so 500 items add
                        // roughly ten seconds on their own.
                        await Task.Delay(20);

                        // Both branches below assign this variable. FirstOrDefault returns null
                        // when no register row qualifies, and the null check further down then
                        // skips the item.
                        AnnualPurchaseRegisterInfo PartialMatchdata = new AnnualPurchaseRegisterInfo();
                        // The checkbox picks the comparison mode for amounts. Checked means each
                        // amount may differ within rounding, as shown in the predicate below.
                        // Unchecked means amounts must be equal as nullable values, and dates and
                        // document numbers are compared the same way in both modes.
                        if (chkMatchWithRounding.IsChecked.Value)
                            PartialMatchdata = B2bPartialMatch.FirstOrDefault(x =>
                            {
                                // A candidate must be register data that is still unpaired (flag
                                // 2), from the same supplier GSTIN ignoring case, and of the same
                                // document type, where only type "I" qualifies. The eight rules
                                // then each leave out exactly one of document number, date,
                                // taxable value, total tax, IGST, CESS, CGST and SGST, so the row
                                // matches when at most one of those fields disagrees. Numbers are
                                // trimmed and compared ignoring case, and dates must be equal.
                                // Each amount agrees when the values round to the same whole
                                // number, share a floor or differ by at most 1, with null counted
                                // as 0. For example, 1000.40 against 1001.30 agrees because the
                                // difference is 0.90, while 1000 against 1001.60 fails all three
                                // tests.
                                if (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 &&
                                    x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper() &&
                                    x.DocumentType == B2BAutoFillItem.DocumentType &&
                                    x.DocumentType == "I")
                                {
                                    //Document Number, Document Date, Taxable Value, Total Tax, IGST, CESS and CGST within rounding
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0)
                                            || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                            || Math.Abs((x?.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0)
                                            || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                            || Math.Abs((x?.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0)
                                            || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                            || Math.Abs((x?.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0)
                                            || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                            || Math.Abs((x?.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0)
                                            || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                            || Math.Abs((x?.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1))
                                        return true;
                                    //Document Number, Document Date, Taxable Value, Total Tax, IGST, CESS and SGST within rounding
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0)
                                            || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                            || Math.Abs((x?.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0)
                                            || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                            || Math.Abs((x?.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0)
                                            || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                            || Math.Abs((x?.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0)
                                            || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                            || Math.Abs((x?.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0)
                                            || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                            || Math.Abs((x?.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                        return true;
                                    //Document Number, Document Date, Taxable Value, Total Tax, IGST, CGST and SGST within rounding
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0)
                                            || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                            || Math.Abs((x?.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0)
                                            || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                            || Math.Abs((x?.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0)
                                            || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                            || Math.Abs((x?.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0)
                                            || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                            || Math.Abs((x?.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0)
                                            || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                            || Math.Abs((x?.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                        return true;
                                    //Document Number, Document Date, Taxable Value, Total Tax, CESS, CGST and SGST within rounding
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0)
                                            || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                            || Math.Abs((x?.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0)
                                            || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                            || Math.Abs((x?.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0)
                                            || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                            || Math.Abs((x?.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0)
                                            || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                            || Math.Abs((x?.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0)
                                            || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                            || Math.Abs((x?.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                        return true;
                                    //Document Number, Document Date, Taxable Value, IGST, CESS, CGST and SGST within rounding
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0)
                                            || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                            || Math.Abs((x?.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0)
                                            || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                            || Math.Abs((x?.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0)
                                            || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                            || Math.Abs((x?.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0)
                                            || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                            || Math.Abs((x?.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0)
                                            || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                            || Math.Abs((x?.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                        return true;
                                    //Document Number, Document Date, Total Tax, IGST, CESS, CGST and SGST within rounding
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0)
                                            || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                            || Math.Abs((x?.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0)
                                            || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                            || Math.Abs((x?.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0)
                                            || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                            || Math.Abs((x?.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0)
                                            || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                            || Math.Abs((x?.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0)
                                            || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                            || Math.Abs((x?.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                        return true;
                                    //Document Number and all amounts within rounding, Document Date may differ
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0)
                                            || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                            || Math.Abs((x?.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0)
                                            || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                            || Math.Abs((x?.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0)
                                            || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                            || Math.Abs((x?.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0)
                                            || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                            || Math.Abs((x?.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0)
                                            || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                            || Math.Abs((x?.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0)
                                            || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                            || Math.Abs((x?.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                        return true;
                                    //Document Date and all amounts within rounding, Document Number may differ
                                    if (x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(B2BAutoFillItem?.TaxableValue ?? 0, 0)
                                            || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(B2BAutoFillItem?.TaxableValue ?? 0)
                                            || Math.Abs((x?.TaxableValue ?? 0) - (B2BAutoFillItem.TaxableValue ?? 0)) <= 1)
                                        && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(B2BAutoFillItem?.TotalTax ?? 0, 0)
                                            || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(B2BAutoFillItem?.TotalTax ?? 0)
                                            || Math.Abs((x?.TotalTax ?? 0) - (B2BAutoFillItem.TotalTax ?? 0)) <= 1)
                                        && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Igst ?? 0, 0)
                                            || Math.Floor(x?.Igst ?? 0) == Math.Floor(B2BAutoFillItem?.Igst ?? 0)
                                            || Math.Abs((x?.Igst ?? 0) - (B2BAutoFillItem.Igst ?? 0)) <= 1)
                                        && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cess ?? 0, 0)
                                            || Math.Floor(x?.Cess ?? 0) == Math.Floor(B2BAutoFillItem?.Cess ?? 0)
                                            || Math.Abs((x?.Cess ?? 0) - (B2BAutoFillItem.Cess ?? 0)) <= 1)
                                        && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Cgst ?? 0, 0)
                                            || Math.Floor(x?.Cgst ?? 0) == Math.Floor(B2BAutoFillItem?.Cgst ?? 0)
                                            || Math.Abs((x?.Cgst ?? 0) - (B2BAutoFillItem.Cgst ?? 0)) <= 1)
                                        && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(B2BAutoFillItem?.Sgst ?? 0, 0)
                                            || Math.Floor(x?.Sgst ?? 0) == Math.Floor(B2BAutoFillItem?.Sgst ?? 0)
                                            || Math.Abs((x?.Sgst ?? 0) - (B2BAutoFillItem.Sgst ?? 0)) <= 1))
                                        return true;


                                    // The candidate passed the supplier filter, but two or more
                                    // key fields disagree, so every rule fails. For example, if
                                    // CGST and SGST both differ, each rule still demands at least
                                    // one of them.
                                    return false;
                                }

                                // The row is autofill data, already reconciled, from another
                                // supplier or not of type "I", so it is never a candidate whatever
                                // its amounts.
                                return false;
                            });
                        else
                            PartialMatchdata = B2bPartialMatch.FirstOrDefault(x =>
                            {
                                // The candidate filter and the eight one-field-omitted rules match
                                // the rounding branch above, but each amount must be exactly
                                // equal. These amounts are nullable, and here == treats null as
                                // equal only to null. A register row with a null IGST therefore
                                // does not match an autofill IGST of 0, whereas the rounding
                                // branch counts both as 0. FirstOrDefault takes the first
                                // qualifying row in list order, even if a later row agrees on all
                                // eight fields.
                                if (x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 &&
                                    x.SupplierGstin.ToUpper() == B2BAutoFillItem.SupplierGstin.ToUpper() &&
                                    x.DocumentType == B2BAutoFillItem.DocumentType &&
                                    x.DocumentType == "I")
                                {
                                    //Document Number, Document Date, Taxable Value, Total Tax, IGST, CESS and CGST
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                        && x.TotalTax == B2BAutoFillItem.TotalTax
                                        && x.Igst == B2BAutoFillItem.Igst
                                        && x.Cess == B2BAutoFillItem.Cess
                                        && x.Cgst == B2BAutoFillItem.Cgst)
                                        return true;
                                    //Document Number, Document Date, Taxable Value, Total Tax, IGST, CESS and SGST
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                        && x.TotalTax == B2BAutoFillItem.TotalTax
                                        && x.Igst == B2BAutoFillItem.Igst
                                        && x.Cess == B2BAutoFillItem.Cess
                                        && x.Sgst == B2BAutoFillItem.Sgst)
                                        return true;
                                    //Document Number, Document Date, Taxable Value, Total Tax, IGST, CGST and SGST
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                        && x.TotalTax == B2BAutoFillItem.TotalTax
                                        && x.Igst == B2BAutoFillItem.Igst
                                        && x.Cgst == B2BAutoFillItem.Cgst
                                        && x.Sgst == B2BAutoFillItem.Sgst)
                                        return true;
                                    //Document Number, Document Date, Taxable Value, Total Tax, CESS, CGST and SGST
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                        && x.TotalTax == B2BAutoFillItem.TotalTax
                                        && x.Cess == B2BAutoFillItem.Cess
                                        && x.Cgst == B2BAutoFillItem.Cgst
                                        && x.Sgst == B2BAutoFillItem.Sgst)
                                        return true;
                                    //Document Number, Document Date, Taxable Value, IGST, CESS, CGST and SGST
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                        && x.Igst == B2BAutoFillItem.Igst
                                        && x.Cess == B2BAutoFillItem.Cess
                                        && x.Cgst == B2BAutoFillItem.Cgst
                                        && x.Sgst == B2BAutoFillItem.Sgst)
                                        return true;
                                    //Document Number, Document Date, Total Tax, IGST, CESS, CGST and SGST
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && x.TotalTax == B2BAutoFillItem.TotalTax
                                        && x.Igst == B2BAutoFillItem.Igst
                                        && x.Cess == B2BAutoFillItem.Cess
                                        && x.Cgst == B2BAutoFillItem.Cgst
                                        && x.Sgst == B2BAutoFillItem.Sgst)
                                        return true;
                                    //Document Number and all amounts, Document Date may differ
                                    if (x.DocumentNumber.Trim().ToUpper() ==
                                        B2BAutoFillItem.DocumentNumber.Trim().ToUpper()
                                        && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                        && x.TotalTax == B2BAutoFillItem.TotalTax
                                        && x.Igst == B2BAutoFillItem.Igst
                                        && x.Cess == B2BAutoFillItem.Cess
                                        && x.Cgst == B2BAutoFillItem.Cgst
                                        && x.Sgst == B2BAutoFillItem.Sgst)
                                        return true;
                                    //Document Date and all amounts, Document Number may differ
                                    if (x.DocumentDate == B2BAutoFillItem.DocumentDate
                                        && x.TaxableValue == B2BAutoFillItem.TaxableValue
                                        && x.TotalTax == B2BAutoFillItem.TotalTax
                                        && x.Igst == B2BAutoFillItem.Igst
                                        && x.Cess == B2BAutoFillItem.Cess
                                        && x.Cgst == B2BAutoFillItem.Cgst
                                        && x.Sgst == B2BAutoFillItem.Sgst)
                                        return true;

                                    // The exact-comparison candidate had two or more fields
                                    // disagreeing, so no rule applied.
                                    return false;
                                }

                                // The row failed the supplier, type, flag or view-mode filter and
                                // is not compared at all.
                                return false;
                            });
                        // Only a found register row is overwritten. When none qualifies, the
                        // autofill item keeps its flag, nothing is saved for it, and the loop
                        // moves to the next document.
                        if (PartialMatchdata != null)
                        {
                            // The assignments below overwrite the register row with the autofill
                            // values, including every amount compared above, so a difference that
                            // was tolerated during matching disappears from the saved row. Fields
                            // not assigned here keep their register values.
                            PartialMatchdata.ActionFlag = B2BAutoFillItem.ActionFlag;
                            PartialMatchdata.Cess = B2BAutoFillItem.Cess;
                            PartialMatchdata.Cgst = B2BAutoFillItem.Cgst;
                            PartialMatchdata.CounterPartyFilingStatus = B2BAutoFillItem.CounterPartyFilingStatus;
                            // Date and number are copied as well, which matters for the last two
                            // rules. A row matched despite a different date or number ends up
                            // carrying the autofill date and number.
                            PartialMatchdata.DocumentDate = B2BAutoFillItem.DocumentDate;
                            PartialMatchdata.DocumentNumber = B2BAutoFillItem.DocumentNumber;
                            PartialMatchdata.DocumentType = B2BAutoFillItem.DocumentType;
                            PartialMatchdata.Igst = B2BAutoFillItem.Igst;
                            PartialMatchdata.ITCEntitlement = B2BAutoFillItem.ITCEntitlement;
                            PartialMatchdata.Sgst = B2BAutoFillItem.Sgst;
                            PartialMatchdata.SupplierGstin = B2BAutoFillItem.SupplierGstin;
                            PartialMatchdata.TaxableValue = B2BAutoFillItem.TaxableValue;
                            // TotalAmount was not part of any matching rule, but it is still
                            // replaced, so the saved total follows the autofill document even
                            // where it differed.
                            PartialMatchdata.TotalAmount = B2BAutoFillItem.TotalAmount;
                            PartialMatchdata.TotalTax = B2BAutoFillItem.TotalTax;
                            PartialMatchdata.TradeName = B2BAutoFillItem.TradeName;
                            PartialMatchdata.SupplierFilingDate = B2BAutoFillItem.SupplierFilingDate;
                            PartialMatchdata.SupplierFilingPeriod = B2BAutoFillItem.SupplierFilingPeriod;
                            PartialMatchdata.ITCAvailability = B2BAutoFillItem.ITCAvailability;
                            PartialMatchdata.ReasonItcUnavailability = B2BAutoFillItem.ReasonItcUnavailability;
                            // Setting flag 1 on the register row takes it out of the pool, because
                            // both predicates demand flag 2. No later autofill item in this run
                            // can claim the same row, so each register row is replaced at most
                            // once. The autofill row is marked 1 as well.
                            B2BAutoFillItem.ReconcilationFlag = 1;
                            PartialMatchdata.ReconcilationFlag = 1;
                            // The autofill FilingPeriod value is stored in the register row's
                            // FilingPeriodInAnx2 property, a field with a different name.
                            PartialMatchdata.FilingPeriodInAnx2 = B2BAutoFillItem.FilingPeriod;
                            // Pending changes in DatabaseContextSavedData are committed after each
                            // match rather than once at the end. If a later document throws,
                            // matches already processed stay saved, and the reload that would show
                            // them is skipped.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            // Loads the autofill B2B rows behind this document: same counterparty
                            // GSTIN, trimmed and compared ignoring case, with invoice number and
                            // date compared exactly against the autofill item's own values. More
                            // than one row may come back, and all of them are flagged.
                            List<DocB2bData> data = DatabaseContextAutoFill.dbDocB2b
                                .Where(x => x.Ctin.ToUpper().Trim() ==
                                            B2BAutoFillItem.SupplierGstin.ToUpper().Trim() &&
                                            x.InvoiceNumber == B2BAutoFillItem.DocumentNumber &&
                                            x.InvoiceDate == B2BAutoFillItem.DocumentDate).ToList();
                            // ToList returns an empty list when nothing matches, and the loop then
                            // does no work.
                            if (data != null)
                                foreach (DocB2bData item in data)
                                {
                                    // Marks the underlying autofill document as reconciled, in
                                    // line with the flag set on the partial-match rows above.
                                    item.ReconcilationFlag = 1;
                                    // Commits through the autofill context after each row. A
                                    // failure midway leaves the earlier rows of this document
                                    // already flagged in the store.
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                        }
                    }

                // Reached after every autofill item is processed. The short delay lets this
                // message paint before the reload starts.
                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The reload is awaited, so the grids show the new flags and values before the
                // success message appears. It is also inside the try block, so a failed reload is
                // logged instead of reported as success.
                await LoadReconcileData(true, false);
                // Set only on the success path. When an exception occurs, this message is never
                // written and the logger reports the failure instead.
                ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
            }
            catch (Exception e1)
            {
                // The exception and the progress panel are passed to the logger. Rows already
                // saved through either context are not rolled back.
                Logger.DBError(e1, ProgressPanel);
            }

            // Runs after both success and failure, including a failed parse of the amount
            // difference, so the overlay never stays on. It is not reached by the early return for
            // a null list, which exits before the overlay is turned on.
            ProgressPanel.inProgress = false;
        }
    }
}
