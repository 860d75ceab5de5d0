/*
 * Builds the B2BA part of the annual GSTR-2B reconciliation summary by reducing six row
 * collections held on the control into fourteen rows of a new ObservableCollection. For each match
 * category, rows are filtered by ViewMode, and rows whose supplier GSTIN, taxable value and
 * document number are all null are dropped. The remaining rows are counted, and their taxable
 * value, IGST, CGST, SGST and cess are summed and rounded to two places. Rows alternate between
 * the auto-filled side (Flag "0") and the purchase-register side (Flag "1"). Two Total rows come
 * last because they are computed from the rows already added.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Reads B2baExactMatch, B2baPartialMatch, B2baProbableMatch, B2baMismatch,
        /// B2baNotInPurchaseRegister and B2baNotInGstr2B, and replaces B2baReconciliationSummary
        /// with the result. Those source collections should be filled before this runs, or every
        /// figure comes out as zero. Row order is fixed: each category gives an Auto Filled Data
        /// row followed by a Purchase Register Data row, and the two Total rows are added last.
        /// </summary>
        private async Task LoadB2BAReconciliationSummary()
        {
            try
            {
                // Awaiting a short delay makes the method return to its caller before any summary
                // work starts. The rest of the body then runs as a continuation, on the captured
                // synchronization context if there is one.
                await Task.Delay(10);
                // Each call starts from a new empty collection, so rows from a previous run are
                // never counted again by the Total rows at the end.
                B2baReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();


                // Exact Match, auto-filled side. Every computed block below follows the same
                // pattern: filter, then Count, then five separate Sums over the same filter. Each
                // Where is evaluated again for each aggregate, so the source collection is walked
                // six times per row.
                ReconciliationSmryModel reconciliation = new ReconciliationSmryModel();
                reconciliation = new ReconciliationSmryModel();
                // Flag "0" marks every Auto Filled Data row in this method, and Flag "1" marks
                // every Purchase Register Data row. Keep this pairing if you add rows, since both
                // sides are set by hand in every block.
                reconciliation.Flag = "0";
                reconciliation.RecType = "Exact Match";
                reconciliation.ViewMode = "Auto Filled Data";
                // The null check keeps a row when at least one of SupplierGstin, TaxableValue or
                // DocumentNumber is set. A row with all three null is neither counted nor summed,
                // even if its tax fields hold values. The ?. and ?? default(int) give 0 when
                // B2baExactMatch itself is null, and Count on an empty filtered set is also 0.
                reconciliation.RecCount = B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                // LINQ Sum over nullable values skips nulls and returns 0 for an empty sequence.
                // The ?? fallback therefore only matters when the source collection is null.
                // Math.Round with two digits uses to-even rounding at midpoints, so 10.125 becomes
                // 10.12, not 10.13.
                reconciliation.TaxableValue = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                // TotalTax adds the four already-rounded tax parts and rounds once more. For
                // example, IGST 100.50, CGST 0, SGST 0 and cess 1.25 give 101.75. Taxable value is
                // not part of this total.
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                // The row must be in the collection before the Total rows are built, because those
                // rows sum whatever is present in B2baReconciliationSummary.
                B2baReconciliationSummary.Add(reconciliation);

                // Exact Match, purchase-register side. It uses the same source collection as the
                // row above, filtered on ViewMode "Purchase Register Data" instead.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.Flag = "1";
                reconciliation.RecType = "Exact Match";
                reconciliation.ViewMode = "Purchase Register Data";
                // The ViewMode string must match exactly, including case and spacing. A source row
                // with any other ViewMode value falls out of both Exact Match rows without error.
                reconciliation.RecCount = B2baExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Partial Match, auto-filled side, built from B2baPartialMatch with the same
                // filter and rounding as the Exact Match rows.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Partial Match";
                reconciliation.Flag = "0";
                reconciliation.ViewMode = "Auto Filled Data";
                // The empty-row check is the same one used everywhere else in this method. A
                // change to the rule for which rows count has to be made in every one of these
                // lambdas to keep the categories consistent.
                reconciliation.RecCount = B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Partial Match, purchase-register side. Only ViewMode and Flag differ from the
                // block above.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Partial Match";
                reconciliation.Flag = "1";
                reconciliation.ViewMode = "Purchase Register Data";
                reconciliation.RecCount = B2baPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Probable Match, auto-filled side, built from B2baProbableMatch.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Probable Match";
                reconciliation.Flag = "0";
                reconciliation.ViewMode = "Auto Filled Data";
                reconciliation.RecCount = B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Probable Match, purchase-register side. Rows in B2baProbableMatch whose ViewMode
                // is neither of the two strings are left out of both Probable rows.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Probable Match";
                reconciliation.Flag = "1";
                reconciliation.ViewMode = "Purchase Register Data";
                reconciliation.RecCount = B2baProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Mismatch, auto-filled side, built from B2baMismatch.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Mismatch";
                reconciliation.Flag = "0";
                reconciliation.ViewMode = "Auto Filled Data";
                reconciliation.RecCount = B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Mismatch, purchase-register side. Together with the row above, this completes
                // the four categories that are split by ViewMode.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Mismatch";
                reconciliation.Flag = "1";
                reconciliation.ViewMode = "Purchase Register Data";
                reconciliation.RecCount = B2baMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Not in Purchase Register, auto-filled side. Unlike the four categories above,
                // this filter does not test ViewMode at all. Every row of
                // B2baNotInPurchaseRegister that passes the null check feeds this row, whatever
                // its ViewMode says.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Not in Purchase Register";
                reconciliation.Flag = "0";
                reconciliation.ViewMode = "Auto Filled Data";
                // With no ViewMode test, a source row marked "Purchase Register Data" would still
                // be counted here. The purchase-register row of this category is fixed at zero
                // below and never reads the collection.
                reconciliation.RecCount = B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Not in Purchase Register, purchase-register side. It is kept as an explicit zero
                // row so the category still shows as a pair, and it adds nothing to the Purchase
                // Register total.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Not in Purchase Register";
                reconciliation.Flag = "1";
                reconciliation.ViewMode = "Purchase Register Data";
                // The zeros are set directly instead of being computed, so this row stays zero
                // whatever the source collections contain.
                reconciliation.RecCount = 0;
                reconciliation.TaxableValue = 0;
                reconciliation.Igst = 0;
                reconciliation.Cgst = 0;
                reconciliation.Sgst = 0;
                reconciliation.Cess = 0;
                reconciliation.TotalTax = 0;
                B2baReconciliationSummary.Add(reconciliation);

                // Not in GST Auto Fill has only an auto-filled row, with Flag "0" and all figures
                // zero. Because its ViewMode is "Auto Filled Data", the auto-filled Total below
                // includes it, adding 0 to the count and to each amount.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Not in GST Auto Fill";
                reconciliation.Flag = "0";
                reconciliation.ViewMode = "Auto Filled Data";
                reconciliation.RecCount = 0;
                reconciliation.TaxableValue = 0;
                reconciliation.Igst = 0;
                reconciliation.Cgst = 0;
                reconciliation.Sgst = 0;
                reconciliation.Cess = 0;
                reconciliation.TotalTax = 0;
                B2baReconciliationSummary.Add(reconciliation);

                // Not in GSTR-2B has only a purchase-register row, built from B2baNotInGstr2B.
                // Like Not in Purchase Register, it ignores ViewMode and counts every row with at
                // least one of the three key fields set.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Not in GSTR-2B";
                reconciliation.Flag = "1";
                reconciliation.ViewMode = "Purchase Register Data";
                // The count and all five amounts come from the same filter. For example, three
                // rows, one of which has GSTIN, taxable value and document number all null, give a
                // RecCount of 2, and only those two rows' amounts are summed.
                reconciliation.RecCount = B2baNotInGstr2B?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Count() ?? default(int);
                reconciliation.TaxableValue = Math.Round(B2baNotInGstr2B?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? default(int), 2);
                reconciliation.Igst = Math.Round(B2baNotInGstr2B?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? default(int), 2);
                reconciliation.Cgst = Math.Round(B2baNotInGstr2B?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cgst) ?? default(int), 2);
                reconciliation.Sgst = Math.Round(B2baNotInGstr2B?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Sgst) ?? default(int), 2);
                reconciliation.Cess = Math.Round(B2baNotInGstr2B?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? default(int), 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Auto-filled Total. It must be built after all twelve category rows, because it
                // reads them back from B2baReconciliationSummary rather than from the source
                // collections.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Total";
                reconciliation.Flag = "0";
                reconciliation.ViewMode = "Auto Filled Data";
                // The filter picks the six category rows marked "Auto Filled Data": Exact,
                // Partial, Probable, Mismatch, Not in Purchase Register and Not in GST Auto Fill.
                // For example, counts of 4, 2, 1, 3, 5 and 0 give a RecCount of 15.
                reconciliation.RecCount = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.RecCount) ?? default(int);
                // These five sums add values that were each rounded to two places when their rows
                // were built, and they are stored as they are. TotalTax below is still rounded.
                reconciliation.TaxableValue = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.TaxableValue) ?? 0;
                reconciliation.Igst = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Igst) ?? 0;
                reconciliation.Cgst = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Cgst) ?? 0;
                reconciliation.Sgst = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Sgst) ?? 0;
                reconciliation.Cess = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Cess) ?? 0;
                // TotalTax is computed from this row's own summed parts, not by summing the
                // category rows' TotalTax values. The two can differ only through rounding.
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                B2baReconciliationSummary.Add(reconciliation);

                // Purchase-register Total, added after the auto-filled Total. Its ViewMode filter
                // keeps the auto-filled Total out of its own sums.
                reconciliation = new ReconciliationSmryModel();
                reconciliation.RecType = "Total";
                reconciliation.Flag = "1";
                reconciliation.ViewMode = "Purchase Register Data";
                // This covers the six "Purchase Register Data" category rows: Exact, Partial,
                // Probable, Mismatch, the zero Not in Purchase Register row, and Not in GSTR-2B.
                // It does not include the auto-filled Total row added just above.
                reconciliation.RecCount = B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.RecCount) ?? default(int);
                // On this side, each summed amount is rounded again to two places before it is
                // stored, and TotalTax is then derived from those rounded parts.
                reconciliation.TaxableValue = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.TaxableValue) ?? 0, 2);
                reconciliation.Igst = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.Igst) ?? 0, 2);
                reconciliation.Cgst = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.Cgst) ?? 0, 2);
                reconciliation.Sgst = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.Sgst) ?? 0, 2);
                reconciliation.Cess = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.Cess) ?? 0, 2);
                reconciliation.TotalTax = Math.Round(reconciliation.Igst + reconciliation.Cgst + reconciliation.Sgst + reconciliation.Cess, 2);
                // Once this row is added, the collection holds fourteen rows in the order category
                // pairs first, then the two Totals. Anything that shows or exports the summary by
                // position depends on that order.
                B2baReconciliationSummary.Add(reconciliation);
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, so the caller's await still completes
                // normally. If the failure happens partway through, B2baReconciliationSummary
                // keeps only the rows added before the throw, and no Total rows are added.
                Logger.Error(ex);
            }
        }
    }
}
