/*
 * Handles one button click that pairs each auto-filled row in the CdnrPartialMatch list with an
 * unreconciled purchase register row of the same supplier GSTIN and document type. For each pair
 * it overwrites the register row with the autofill values and marks both rows reconciled. Matching
 * is either exact or tolerant to about one unit per amount, depending on the chkMatchWithRounding
 * check box. Each match is saved through DatabaseContextSavedData, and the matching dbDocCdnr rows
 * in DatabaseContextAutoFill are flagged as reconciled too. ProgressPanel shows progress during
 * the run and then the outcome or error, and LoadReconcileData(true) reloads the reconciliation
 * data once the loop ends.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using GSTR2BModel = EvviTo.Core.Gstr2B;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        #region Autofill Filter Events
        /// <summary>
        /// Runs as an async void handler on the UI thread, and every failure inside the try is
        /// caught, so none escapes to the dispatcher. The pass works on CdnrPartialMatch in memory,
        /// saves after each match and reloads only after the loop. A failure midway therefore
        /// leaves earlier matches saved but the data not yet reloaded.
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnr_Click(System.Object sender, RoutedEventArgs e)
        {
            // With no partial-match list there is nothing to pair. This return comes before the
            // progress panel is switched on, so the panel is left untouched.
            if (CdnrPartialMatch == null) return;

            // Everything from here on sits in one try. An exception from a search, a save or the
            // reload stops the remaining items, is logged, and still lets the panel be switched
            // off at the end.
            try
            {
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    _ = Convert.ToInt32(txtAmountDifference.Text);
                }

                // The panel is switched on before any work and switched off only after the catch.
                // It is therefore cleared after both success and failure.
                ProgressPanel.inProgress = true;

                // Messages from a previous run are cleared so they do not show while this one
                // works. The status line is filled again only when the whole run succeeds.
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Only the autofill side drives the loop. Sorting by supplier GSTIN, then date,
                // then number fixes the order in which autofill rows claim register rows. If two
                // autofill rows could match the same register row, the earlier one in this order
                // takes it, because the claimed row's flag leaves 2 and no later search finds it.
                // ToList fixes the set of autofill rows before any of them is changed.
                var CdnrPartialMatchData = CdnrPartialMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();

                if (CdnrPartialMatchData != null)
                {
                    foreach (AnnualPurchaseRegisterInfo CdnrAutoFillItem in CdnrPartialMatchData)
                    {
                        // The progress text names the autofill document being tried, whether or
                        // not a register row is then found for it.
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnrAutoFillItem.DocumentNumber);
                        // The short delay yields to the dispatcher so the progress text can be
                        // redrawn between items. It adds roughly 20 ms per autofill row, so 500
                        // rows spend roughly ten seconds just waiting.
                        await Task.Delay(20);

                        AnnualPurchaseRegisterInfo PurchaseRegisterData = new AnnualPurchaseRegisterInfo();

                        // This chooses the comparison used in the search. In the tolerant branch a
                        // missing amount counts as 0, and two amounts agree when they round to the
                        // same whole number, share the same floor, or differ by at most 1. For
                        // example, 100.40 and 101.30 round to 100 and 101 and floor to 100 and
                        // 101, yet they pass because they differ by 0.90. In the exact branch
                        // amounts must be equal, and a missing amount equals only another missing
                        // one, so null and 0 do not match there.
                        if (chkMatchWithRounding.IsChecked.Value)
                        {
                            // A candidate must be a register row with flag 2, the same supplier
                            // GSTIN (compared case-insensitively), the same document type, and a
                            // type other than "I". It then matches through any of eight
                            // alternatives. Either number and date both agree and at most one of
                            // the six amounts (taxable value, total tax, IGST, cess, CGST, SGST)
                            // is out of tolerance, or the number agrees with all six amounts in
                            // tolerance, or the date agrees with all six in tolerance. Numbers are
                            // compared trimmed and case-insensitively, and FirstOrDefault takes
                            // the first fitting row in list order.
                            PurchaseRegisterData = CdnrPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 && 
                                                   x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrAutoFillItem.DocumentType && x.DocumentType != "I" &&
                                                  (
                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                   x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((Math.Round(x?.TaxableValue ?? 0,0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0,0)) ||
                                                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)) ||
                                                    (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.TotalTax ?? 0,0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0,0)) ||
                                                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)) ||
                                                    (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)) ||
                                                    (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)) ||
                                                    (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)) ||
                                                    (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((Math.Round(x?.TaxableValue ?? 0,0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0,0)) ||
                                                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)) ||
                                                    (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.TotalTax ?? 0,0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0,0)) ||
                                                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)) ||
                                                    (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)) ||
                                                    (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)) ||
                                                    (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)) ||
                                                    (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((Math.Round(x?.TaxableValue ?? 0,0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0,0)) ||
                                                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)) ||
                                                    (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.TotalTax ?? 0,0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0,0)) ||
                                                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)) ||
                                                    (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)) ||
                                                    (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)) ||
                                                    (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)) ||
                                                    (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((Math.Round(x?.TaxableValue ?? 0,0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0,0)) ||
                                                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)) ||
                                                    (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.TotalTax ?? 0,0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0,0)) ||
                                                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)) ||
                                                    (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)) ||
                                                    (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)) ||
                                                    (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)) ||
                                                    (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((Math.Round(x?.TaxableValue ?? 0,0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0,0)) ||
                                                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)) ||
                                                    (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Igst ?? 0,0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0,0)) ||
                                                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)) ||
                                                    (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cess ?? 0,0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0,0)) ||
                                                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)) ||
                                                    (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cgst ?? 0,0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0,0)) ||
                                                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)) ||
                                                    (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Sgst ?? 0,0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0,0)) ||
                                                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)) ||
                                                    (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((Math.Round(x?.TotalTax ?? 0,0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0,0)) ||
                                                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)) ||
                                                    (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)) ||
                                                    (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)) ||
                                                    (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)) ||
                                                    (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)) ||
                                                    (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                   ((Math.Round(x?.TaxableValue ?? 0,0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0,0)) ||
                                                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)) ||
                                                    (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.TotalTax ?? 0,0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0,0)) ||
                                                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)) ||
                                                    (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)) ||
                                                    (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)) ||
                                                    (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)) ||
                                                    (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)) ||
                                                    (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1))) ||

                                                   (x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((Math.Round(x?.TaxableValue ?? 0,0) == Math.Round(CdnrAutoFillItem?.TaxableValue ?? 0,0)) ||
                                                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(CdnrAutoFillItem?.TaxableValue ?? 0)) ||
                                                    (Math.Abs((x?.TaxableValue ?? 0) - (CdnrAutoFillItem.TaxableValue ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.TotalTax ?? 0,0) == Math.Round(CdnrAutoFillItem?.TotalTax ?? 0,0)) ||
                                                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(CdnrAutoFillItem?.TotalTax ?? 0)) ||
                                                    (Math.Abs((x?.TotalTax ?? 0) - (CdnrAutoFillItem.TotalTax ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Igst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(CdnrAutoFillItem?.Igst ?? 0)) ||
                                                    (Math.Abs((x?.Igst ?? 0) - (CdnrAutoFillItem.Igst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cess ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(CdnrAutoFillItem?.Cess ?? 0)) ||
                                                    (Math.Abs((x?.Cess ?? 0) - (CdnrAutoFillItem.Cess ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Cgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Cgst ?? 0)) ||
                                                    (Math.Abs((x?.Cgst ?? 0) - (CdnrAutoFillItem.Cgst ?? 0)) <= 1)) &&
                                                   ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(CdnrAutoFillItem?.Sgst ?? 0, 0)) ||
                                                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(CdnrAutoFillItem?.Sgst ?? 0)) ||
                                                    (Math.Abs((x?.Sgst ?? 0) - (CdnrAutoFillItem.Sgst ?? 0)) <= 1)))
                                                  ));
                        }
                        else
                        {
                            // This uses the same filters and eight alternatives as the tolerant
                            // search, with every amount compared for strict equality. It accepts
                            // number and date plus any five of the six amounts, or the number
                            // alone with all six, or the date alone with all six. A register row
                            // whose taxable value differs by 0.01 and whose total tax also differs
                            // fails every alternative. Only one amount may differ when number and
                            // date agree, and the other two alternatives need all six.
                            PurchaseRegisterData = CdnrPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 && 
                                                   x.SupplierGstin.ToUpper() == CdnrAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnrAutoFillItem.DocumentType && x.DocumentType != "I" &&
                                                  (
                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                   x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((x?.TaxableValue == CdnrAutoFillItem?.TaxableValue) && (x?.TotalTax == CdnrAutoFillItem?.TotalTax) && (x?.Igst == CdnrAutoFillItem?.Igst) && (x?.Cess == CdnrAutoFillItem?.Cess) && (x?.Cgst == CdnrAutoFillItem?.Cgst))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((x?.TaxableValue == CdnrAutoFillItem?.TaxableValue) && (x?.TotalTax == CdnrAutoFillItem?.TotalTax) && (x?.Igst == CdnrAutoFillItem?.Igst) && (x?.Cess == CdnrAutoFillItem?.Cess) && (x?.Sgst == CdnrAutoFillItem?.Sgst))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((x?.TaxableValue == CdnrAutoFillItem?.TaxableValue) && (x?.TotalTax == CdnrAutoFillItem?.TotalTax) && (x?.Igst == CdnrAutoFillItem?.Igst) && (x?.Sgst == CdnrAutoFillItem?.Sgst) && (x?.Cgst == CdnrAutoFillItem?.Cgst))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((x?.TaxableValue == CdnrAutoFillItem?.TaxableValue) && (x?.TotalTax == CdnrAutoFillItem?.TotalTax) && (x?.Cess == CdnrAutoFillItem?.Cess) && (x?.Cgst == CdnrAutoFillItem?.Cgst) && (x?.Sgst == CdnrAutoFillItem?.Sgst))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((x?.TaxableValue == CdnrAutoFillItem?.TaxableValue) && (x?.Igst == CdnrAutoFillItem?.Igst) && (x?.Cess == CdnrAutoFillItem?.Cess) && (x?.Cgst == CdnrAutoFillItem?.Cgst) && (x?.Sgst == CdnrAutoFillItem?.Sgst))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                    x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((x?.TotalTax == CdnrAutoFillItem?.TotalTax) && (x?.Igst == CdnrAutoFillItem?.Igst) && (x?.Cess == CdnrAutoFillItem?.Cess) && (x?.Cgst == CdnrAutoFillItem?.Cgst) && (x?.Sgst == CdnrAutoFillItem?.Sgst))) ||

                                                   (x.DocumentNumber.Trim().ToUpper() == CdnrAutoFillItem.DocumentNumber.Trim().ToUpper() &&
                                                   ((x?.TaxableValue == CdnrAutoFillItem?.TaxableValue) && (x?.TotalTax == CdnrAutoFillItem?.TotalTax) && (x?.Igst == CdnrAutoFillItem?.Igst) && (x?.Cess == CdnrAutoFillItem?.Cess) && (x?.Cgst == CdnrAutoFillItem?.Cgst) && (x?.Sgst == CdnrAutoFillItem?.Sgst))) ||

                                                   (x.DocumentDate == CdnrAutoFillItem.DocumentDate &&
                                                   ((x?.TaxableValue == CdnrAutoFillItem?.TaxableValue) && (x?.TotalTax == CdnrAutoFillItem?.TotalTax) && (x?.Igst == CdnrAutoFillItem?.Igst) && (x?.Cess == CdnrAutoFillItem?.Cess) && (x?.Cgst == CdnrAutoFillItem?.Cgst) && (x?.Sgst == CdnrAutoFillItem?.Sgst)))
                                                  ));
                        }


                        // When no register row fits, the autofill row is skipped: nothing is
                        // changed or saved for it, and the loop moves on to the next one.
                        if (PurchaseRegisterData != null)
                        {
                            // The register row takes over the autofill values field by field,
                            // including number, date, GSTIN and type. After this the pair reads
                            // the same even when the match was by tolerance or ignored the date or
                            // the number. Fields not listed here keep their register values.
                            PurchaseRegisterData.ActionFlag = CdnrAutoFillItem.ActionFlag;
                            PurchaseRegisterData.Cess = CdnrAutoFillItem.Cess;
                            PurchaseRegisterData.Cgst = CdnrAutoFillItem.Cgst;
                            PurchaseRegisterData.CounterPartyFilingStatus = CdnrAutoFillItem.CounterPartyFilingStatus;
                            PurchaseRegisterData.DocumentDate = CdnrAutoFillItem.DocumentDate;
                            PurchaseRegisterData.DocumentNumber = CdnrAutoFillItem.DocumentNumber;
                            PurchaseRegisterData.DocumentType = CdnrAutoFillItem.DocumentType;
                            PurchaseRegisterData.Igst = CdnrAutoFillItem.Igst;
                            PurchaseRegisterData.ITCEntitlement = CdnrAutoFillItem.ITCEntitlement;
                            PurchaseRegisterData.Sgst = CdnrAutoFillItem.Sgst;
                            PurchaseRegisterData.SupplierGstin = CdnrAutoFillItem.SupplierGstin;
                            PurchaseRegisterData.TaxableValue = CdnrAutoFillItem.TaxableValue;
                            // TotalAmount plays no part in either search, so the pair may have
                            // differed by any amount here before this copy.
                            PurchaseRegisterData.TotalAmount = CdnrAutoFillItem.TotalAmount;
                            PurchaseRegisterData.TotalTax = CdnrAutoFillItem.TotalTax;
                            PurchaseRegisterData.TradeName = CdnrAutoFillItem.TradeName;
                            // Supplier filing details and the ITC fields come only from the
                            // autofill side and replace whatever the register row held.
                            PurchaseRegisterData.SupplierFilingDate = CdnrAutoFillItem.SupplierFilingDate;
                            PurchaseRegisterData.SupplierFilingPeriod = CdnrAutoFillItem.SupplierFilingPeriod;
                            PurchaseRegisterData.ITCAvailability = CdnrAutoFillItem.ITCAvailability;
                            PurchaseRegisterData.ReasonItcUnavailability = CdnrAutoFillItem.ReasonItcUnavailability;

                            // The autofill row is marked 1 as well, so both rows of the pair carry
                            // the same reconciled flag.
                            CdnrAutoFillItem.ReconcilationFlag = 1;
                            // Moving the register row from flag 2 to 1 takes it out of every later
                            // search, which all require flag 2. Each register row can therefore be
                            // claimed by at most one autofill row per click.
                            PurchaseRegisterData.ReconcilationFlag = 1;
                            // The register row's FilingPeriodInAnx2 is filled from the autofill
                            // row's FilingPeriod, which has a different name on each side.
                            PurchaseRegisterData.FilingPeriodInAnx2 = CdnrAutoFillItem.FilingPeriod;

                            // Changes are saved once per matched item rather than once at the end.
                            // If a later item fails, the matches already made stay written and the
                            // remaining items are not processed.
                            await DatabaseContextSavedData.SaveChangesAsync();

                            // This looks up the dbDocCdnr rows for the same note, using the
                            // autofill row's values. The GSTIN is compared upper-cased and
                            // trimmed, but NoteNumber and NoteDate must equal the autofill values
                            // exactly. A stored note whose number differs only in case or spacing
                            // is therefore not flagged.
                            var PurchaseRegisterDataCdnr = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == CdnrAutoFillItem.SupplierGstin.ToUpper().Trim() && x.NoteNumber == CdnrAutoFillItem.DocumentNumber && x.NoteDate == CdnrAutoFillItem.DocumentDate).ToList();
                            if (PurchaseRegisterDataCdnr != null)
                            {
                                // Every dbDocCdnr row found is flagged 1 and saved at once, with
                                // one SaveChangesAsync per row. When none is found, nothing is
                                // written to the autofill context for this item.
                                foreach (DocCdnrData cdnrData in PurchaseRegisterDataCdnr)
                                {
                                    cdnrData.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }

                    // This runs only after every autofill row has been tried, so the
                    // reconciliation data is reloaded once per click rather than once per match.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    await Task.Delay(20);
                    // The reload is awaited before the success text is set. A failure during the
                    // reload goes to the catch, and the success message is not shown.
                    await LoadReconcileData(true);
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex)
            {
                // Failures from searching, saving or reloading all end here and are reported
                // through Logger.DBError with the progress panel. Nothing is rethrown, so the
                // method always goes on to switch the panel off.
                Logger.DBError(ex, ProgressPanel);
            }

            // This sits outside the try, so the panel is switched off after both success and a
            // logged failure. The early return at the null check never reached the point where the
            // panel was switched on, so it skips this line safely.
            ProgressPanel.inProgress = false;
        }
        #endregion
    }
}
