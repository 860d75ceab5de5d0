/*
 * Handles one button click that pairs each auto-filled row in the partial-match list
 * CdnrPartialMatch with a purchase-register row still flagged 2, copies the auto-filled values
 * over that register row and marks both sides reconciled with flag 1. A pairing needs supplier
 * GSTIN and document type to agree, then lets at most one of eight compared items (document
 * number, date and six amounts) differ. Amounts are compared exactly, or within a one-unit
 * tolerance when the rounding checkbox is ticked. Each pairing is saved at once through
 * DatabaseContextSavedData, and the matching dbCDNR note rows in DatabaseContextAutoFill are
 * flagged as well. LoadReconcileData then reloads the data, and ProgressPanel reports progress
 * throughout.
 */
#region ..... USING .....


#region USING SYSTEM
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

#region USING COMMON
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.XlsIO;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.GSTR4A;
#endregion

#region USING SYNCFUSION
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
#endregion

#endregion

namespace EvviTo.Controls.GSTR
{
  #region CLASS ANR ( GSTR 4A ) -------------------------------------------------------
  //
  //  INHERITED WITH [ --> ApiUCBase]
  //
  //_________________________________________________________________________________________________
  public partial class GSTR4AAnnualReconciliation : ApiUCBase
  {
    #region BUTTON CLICK EVENT ( REPLACE ALL PURCHASE REGISTER WITH AUTO FILL DATA )
    /// <summary>
    /// Runs as an async void handler on the UI thread. Every await hands control back to the
    /// dispatcher so the progress panel can repaint, and any exception thrown inside the try lands
    /// in the catch below instead of escaping the handler.
    /// </summary>
    private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnr_Click(object sender, RoutedEventArgs e)
    {
      // With nothing loaded the click is ignored, and the progress panel is never switched on.
      if (CdnrPartialMatch == null)
        return;
      try
      {
        int amountDifference;
        // The box is parsed only when it has text. Convert.ToInt32 throws on text such as "1.5" or
        // "abc", which the catch below logs before any row is touched.
        if (!string.IsNullOrEmpty(txtAmountDifference.Text))
          amountDifference = Convert.ToInt32(txtAmountDifference.Text);
        //ProgressDialog
        ProgressPanel.inProgress = true;
        // Clears messages left from a previous run so stale text is not shown while this one
        // starts.
        ProgressPanel.progressText = "";
        ProgressPanel.dbLastAction = "";
        ProgressPanel.apiLastAction = "";

        // Only the auto-filled side is iterated. Sorting by supplier GSTIN, then date, then number
        // fixes which auto-filled row gets first pick when two could pair with the same register
        // row, because a register row leaves the pool once taken.
        var b2bAutofillData = CdnrPartialMatch.Where(x => x.ViewMode == "Auto Filled Data")
        .OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber)
        .ToList();
        if (b2bAutofillData != null)
        {
          // Rows are handled one at a time, and each pairing is saved before the next begins. If
          // an exception stops the loop midway, the rows already processed stay replaced in the
          // database and the refresh below is skipped.
          foreach (var CdnrAutoFillItem in b2bAutofillData)
          {
            ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnrAutoFillItem.DocumentNumber);
            // The short delay yields to the dispatcher so the new progress text is drawn before
            // the search runs.
            await Task.Delay(20);

            AnnualPurchaseRegisterInfo matchedItem = new AnnualPurchaseRegisterInfo();
            // The checkbox chooses between tolerant and exact amount comparison. Both branches try
            // the same eight alternative field sets and take the first qualifying register row in
            // list order.
            if (chkMatchWithRounding.IsChecked.Value)
            {
              // A register row qualifies when it is flagged 2, has the same GSTIN ignoring case
              // and the same type, and agrees on all but at most one of: trimmed number ignoring
              // case, date, taxable value, total tax, IGST, CESS, CGST, SGST. Missing amounts
              // count as 0. Two amounts agree if they round equal, floor equal or differ by at
              // most 1: 99.9 and 100.2 both round to 100, and 100.4 and 100.6 both floor to 100.
              // 99.2 and 100.1 differ by 0.9. 98.0 and 99.5 fail all three tests (98 vs 100, 98 vs
              // 99, a gap of 1.5).
              matchedItem = CdnrPartialMatch.FirstOrDefault(x => ((x.ViewMode == "Purchase Register Data") && (x.ReconcilationFlag == 2) && (x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper()) && (x.DocumentType == CdnrAutoFillItem.DocumentType)
                 && (((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (
                     Math.Round(x?.TaxableValue ?? 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                     (Math.Round(x?.TotalTax ?? 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                     (Math.Round(x?.Igst ?? 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0) || (Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cess ?? 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0) || (Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cgst ?? 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0) || (Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (
                     Math.Round(x?.TaxableValue ?? 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                     (Math.Round(x?.TotalTax ?? 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                     (Math.Round(x?.Igst ?? 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0) || (Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cess ?? 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0) || (Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                     (Math.Round(x?.Sgst ?? 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Round((CdnrAutoFillItem?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (
                     Math.Round(x?.TaxableValue ?? 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                     (Math.Round(x?.TotalTax ?? 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                     (Math.Round(x?.Igst ?? 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0) || (Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cgst ?? 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0) || (Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Sgst ?? 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0) || (Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (
                     Math.Round(x?.TaxableValue ?? 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                     (Math.Round(x?.TotalTax ?? 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cess ?? 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0) || (Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cgst ?? 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0) || (Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Sgst ?? 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0) || (Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (
                     Math.Round(x?.TaxableValue ?? 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                     (Math.Round(x?.Igst ?? 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0) || (Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cess ?? 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0) || (Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cgst ?? 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0) || (Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Sgst ?? 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0) || (Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (
                     Math.Round(x?.TotalTax ?? 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                     (Math.Round(x?.Igst ?? 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0) || (Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cess ?? 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0) || (Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cgst ?? 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0) || (Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Sgst ?? 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0) || (Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (
                     Math.Round(x?.TaxableValue ?? 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                     (Math.Round(x?.TotalTax ?? 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                     (Math.Round(x?.Igst ?? 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0) || (Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cess ?? 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0) || (Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cgst ?? 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0) || (Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Sgst ?? 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0) || (Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (
                     Math.Round(x?.TaxableValue ?? 0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0) || (Math.Abs((x.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                     (Math.Round(x?.TotalTax ?? 0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0) || (Math.Abs((x.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                     (Math.Round(x?.Igst ?? 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0) || (Math.Abs((x.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cess ?? 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0) || (Math.Abs((x.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                     (Math.Round(x?.Cgst ?? 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0) || (Math.Abs((x.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                     (Math.Round(x?.Sgst ?? 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Round((CdnrAutoFillItem?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
              )));
            }
            else
            {
              // Exact mode keeps the same eight alternatives, but amounts must be equal as stored,
              // with no rounding. A null amount matches only another null and not 0, because
              // nullable equality is lifted here rather than defaulted to zero.
              matchedItem = CdnrPartialMatch.FirstOrDefault(x => ((x.ViewMode == "Purchase Register Data") && (x.ReconcilationFlag == 2) && (x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper()) && (x.DocumentType == CdnrAutoFillItem.DocumentType)
                 && (((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (x.TaxableValue == CdnrAutoFillItem.TaxableValue) && (x.TotalTax == CdnrAutoFillItem.TotalTax) && (x.Igst == CdnrAutoFillItem.Igst) && (x.Cess == CdnrAutoFillItem.Cess) && (x.Cgst == CdnrAutoFillItem.Cgst))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (x.TaxableValue == CdnrAutoFillItem.TaxableValue) && (x.TotalTax == CdnrAutoFillItem.TotalTax) && (x.Igst == CdnrAutoFillItem.Igst) && (x.Cess == CdnrAutoFillItem.Cess) && (x.Sgst == CdnrAutoFillItem.Sgst))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (x.TaxableValue == CdnrAutoFillItem.TaxableValue) && (x.TotalTax == CdnrAutoFillItem.TotalTax) && (x.Igst == CdnrAutoFillItem.Igst) && (x.Cgst == CdnrAutoFillItem.Cgst) && (x.Sgst == CdnrAutoFillItem.Sgst))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (x.TaxableValue == CdnrAutoFillItem.TaxableValue) && (x.TotalTax == CdnrAutoFillItem.TotalTax) && (x.Cess == CdnrAutoFillItem.Cess) && (x.Cgst == CdnrAutoFillItem.Cgst) && (x.Sgst == CdnrAutoFillItem.Sgst))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (x.TaxableValue == CdnrAutoFillItem.TaxableValue) && (x.Igst == CdnrAutoFillItem.Igst) && (x.Cess == CdnrAutoFillItem.Cess) && (x.Cgst == CdnrAutoFillItem.Cgst) && (x.Sgst == CdnrAutoFillItem.Sgst))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (x.TotalTax == CdnrAutoFillItem.TotalTax) && (x.Igst == CdnrAutoFillItem.Igst) && (x.Cess == CdnrAutoFillItem.Cess) && (x.Cgst == CdnrAutoFillItem.Cgst) && (x.Sgst == CdnrAutoFillItem.Sgst))
                      || ((x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper()) && (x.TaxableValue == CdnrAutoFillItem.TaxableValue) && (x.TotalTax == CdnrAutoFillItem.TotalTax) && (x.Igst == CdnrAutoFillItem.Igst) && (x.Cess == CdnrAutoFillItem.Cess) && (x.Cgst == CdnrAutoFillItem.Cgst) && (x.Sgst == CdnrAutoFillItem.Sgst))
                      || ((x.DocumentDate == CdnrAutoFillItem.DocumentDate) && (x.TaxableValue == CdnrAutoFillItem.TaxableValue) && (x.TotalTax == CdnrAutoFillItem.TotalTax) && (x.Igst == CdnrAutoFillItem.Igst) && (x.Cess == CdnrAutoFillItem.Cess) && (x.Cgst == CdnrAutoFillItem.Cgst) && (x.Sgst == CdnrAutoFillItem.Sgst))
              )));
            }
            // When no register row qualifies, the auto-filled row is left untouched and stays in
            // the partial-match set.
            if (matchedItem != null)
            {
              // The register row takes over the auto-filled document identity, amounts, filing
              // details and ITC fields, so after the refresh it carries the auto-filled values.
              matchedItem.ActionFlag = CdnrAutoFillItem.ActionFlag;
              matchedItem.Cess = CdnrAutoFillItem.Cess;
              matchedItem.Cgst = CdnrAutoFillItem.Cgst;
              matchedItem.CounterPartyFilingStatus = CdnrAutoFillItem.CounterPartyFilingStatus;
              // Number, date and type are overwritten too. A pairing accepted despite a differing
              // number or date therefore ends up holding the auto-filled number or date.
              matchedItem.DocumentDate = CdnrAutoFillItem.DocumentDate;
              matchedItem.DocumentNumber = CdnrAutoFillItem.DocumentNumber;
              matchedItem.DocumentType = CdnrAutoFillItem.DocumentType;
              matchedItem.Igst = CdnrAutoFillItem.Igst;
              matchedItem.ITCEntitlement = CdnrAutoFillItem.ITCEntitlement;
              matchedItem.Sgst = CdnrAutoFillItem.Sgst;
              // Copying the GSTIN also replaces any difference in letter case that the
              // case-insensitive match let through.
              matchedItem.SupplierGstin = CdnrAutoFillItem.SupplierGstin;
              matchedItem.TaxableValue = CdnrAutoFillItem.TaxableValue;
              matchedItem.TotalAmount = CdnrAutoFillItem.TotalAmount;
              matchedItem.TotalTax = CdnrAutoFillItem.TotalTax;
              matchedItem.TradeName = CdnrAutoFillItem.TradeName;
              matchedItem.SupplierFilingDate = CdnrAutoFillItem.SupplierFilingDate;
              matchedItem.SupplierFilingPeriod = CdnrAutoFillItem.SupplierFilingPeriod;
              matchedItem.ITCAvailability = CdnrAutoFillItem.ITCAvailability;
              matchedItem.ReasonItcUnavailability = CdnrAutoFillItem.ReasonItcUnavailability;
              // SET RECON FLAG TO BE UPDATED IN DATABASE AFTER REPLACING DATA
              CdnrAutoFillItem.ReconcilationFlag = 1;
              // Flag 1 takes this register row out of the pool, because both searches above accept
              // only rows flagged 2. A later auto-filled row in the same run can therefore never
              // claim it a second time.
              matchedItem.ReconcilationFlag = 1;
              //
              matchedItem.FilingPeriodInAnx2 = CdnrAutoFillItem.FilingPeriod;
              // Saves the saved-data context before the auto-filled rows are looked up, so each
              // pairing is stored on its own.
              await DatabaseContextSavedData.SaveChangesAsync();
              // Finds the stored auto-filled note rows for this document. The GSTIN is compared
              // trimmed and upper-cased, but number and date must be equal as stored, so a stored
              // note number that differs only in spaces or case is not found.
              var db2b = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == CdnrAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnrAutoFillItem.DocumentNumber && x.NoteDate == CdnrAutoFillItem.DocumentDate)
              .ToList();
              if (db2b != null)
                foreach (var x in db2b)
                {
                  // Every stored row with this GSTIN, number and date is marked reconciled, not
                  // just the first one found.
                  x.ReconcilationFlag = 1;
                  // The context is saved once per found row rather than once after the inner loop.
                  await DatabaseContextAutoFill.SaveChangesAsync();
                }
            }
          }
          // Reached only when the loop finishes without an exception.
          ProgressPanel.progressText = "Refreshing Updated Data...";
          await Task.Delay(20);
          // Reloads the reconciliation data after all changes are saved. The success message below
          // is set only after this completes.
          await LoadReconcileData(true, false);
          // Set whenever this point is reached, even if no register row was paired in this run.
          ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
        }
      }
      catch (Exception ex)
      { Logger.DBError(ex, ProgressPanel); }
      // Runs after both success and a logged failure, so the panel is released either way. The
      // early return at the top never switched it on.
      ProgressPanel.inProgress = false;
    }
    #endregion
  }
  #endregion
}
