/*
 * Builds the imports and SEZ section of the annual GSTR-2B reconciliation summary from six
 * per-category result collections: exact match, partial match, probable match, mismatch, not in
 * purchase register and not in GSTR-2B. A collection that is null counts as empty. Each category
 * becomes a pair of rows, one for the Auto Filled Data side (Flag "0") and one for the Purchase
 * Register Data side (Flag "1"). Each row holds a record count, taxable value, IGST, cess and
 * their total. Two closing Total rows sum the rows of each side, so they must be built after all
 * category rows. Exceptions are logged and not passed to the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        // Imports of goods reconciliation

        #region Reconciliation Summary for Imports and SEZ

        private async Task LoadImpgSezReconciliationSummary()
        {
            // The try covers the whole build. If any step throws, the error is logged and the
            // summary keeps whatever rows were added before the failure, so it can end up shorter
            // than the full set of fourteen rows.
            try
            {
                // Awaiting the delay makes the method yield to its caller straight away. The rest
                // of the build then runs about 10 ms later, on the captured synchronization
                // context if there is one.
                await Task.Delay(10);

                // A fresh collection replaces the previous one before any rows are added, so
                // calling this method again rebuilds the summary instead of appending a second set
                // of rows.
                ImpgSezReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();

                // One variable is reused for every row. Each block must create a new instance
                // before setting fields; otherwise it would overwrite a row already added to the
                // collection.
                ReconciliationSmryModel smryObj;

                // Exact match;
                smryObj = new ReconciliationSmryModel();
                smryObj = new ReconciliationSmryModel();
                // Flag "0" always goes with "Auto Filled Data" and Flag "1" with "Purchase
                // Register Data" throughout this method, so the two values must be changed
                // together.
                smryObj.Flag = "0";
                smryObj.RecType = "Exact Match"; smryObj.ViewMode = "Auto Filled Data";
                // An entry is counted only if at least one of SupplierGstin, TaxableValue or
                // DocumentNumber is non-null; entries with all three null are skipped. For
                // example, three exact-match entries with one all-null entry give a count of 2. If
                // the source collection is null, the whole chain short-circuits and the count
                // falls back to 0.
                smryObj.RecCount = ImpgSezExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // Sum skips null TaxableValue entries and returns 0 for an empty sequence; the
                // fallback covers only a null source collection. Rounding to two places uses the
                // default midpoint-to-even rule, so 10.125 becomes 10.12.
                smryObj.TaxableValue = Math.Round(ImpgSezExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                // The filter is repeated in each of the four aggregate lines of a row. A change to
                // the predicate must be made in all four, or the count and the amounts will
                // describe different sets of entries.
                smryObj.Igst = Math.Round(ImpgSezExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                // The row's tax total is IGST plus cess only, built from the already rounded
                // parts. For example, IGST 1800.00 and cess 120.50 give 1920.50.
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                smryObj = new ReconciliationSmryModel();
                smryObj.Flag = "1";
                smryObj.RecType = "Exact Match"; smryObj.ViewMode = "Purchase Register Data";
                // The same exact-match collection feeds both sides. Only the ViewMode value on
                // each entry decides which side an entry is counted on.
                smryObj.RecCount = ImpgSezExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                // Partial match
                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Partial Match";
                smryObj.Flag = "0";
                smryObj.ViewMode = "Auto Filled Data";
                // Partial matches follow the same pattern as exact matches: the same ViewMode
                // split and the same non-empty test.
                smryObj.RecCount = ImpgSezPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Partial Match";
                smryObj.Flag = "1";
                smryObj.ViewMode = "Purchase Register Data";
                // This row uses the same non-empty test with the Purchase Register Data value, so
                // an entry whose ViewMode is neither value is counted on no side.
                smryObj.RecCount = ImpgSezPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                // Probable match
                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Probable Match";
                smryObj.Flag = "0";
                smryObj.ViewMode = "Auto Filled Data";
                // Probable matches are split by ViewMode in the same way as the categories above.
                smryObj.RecCount = ImpgSezProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Probable Match";
                smryObj.Flag = "1";
                smryObj.ViewMode = "Purchase Register Data";
                smryObj.RecCount = ImpgSezProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                // Mismatch
                smryObj = new ReconciliationSmryModel();

                smryObj.RecType = "Mismatch";
                smryObj.Flag = "0";
                smryObj.ViewMode = "Auto Filled Data";
                // Mismatch rows follow the same pattern as the other matched categories, split by
                // ViewMode.
                smryObj.RecCount = ImpgSezMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Mismatch";
                smryObj.Flag = "1";                
                smryObj.ViewMode = "Purchase Register Data";
                // This is the last category read with a ViewMode filter. The two categories after
                // it are each counted on one side only.
                smryObj.RecCount = ImpgSezMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                /* ########## Not in Purchase Register ### */

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Not in Purchase Register";
                smryObj.Flag = "0";
                smryObj.ViewMode = "Auto Filled Data";
                // No ViewMode filter is applied here. Every non-empty entry in this collection is
                // counted on the Auto Filled Data side.
                smryObj.RecCount = ImpgSezNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Not in Purchase Register";
                smryObj.Flag = "1";
                smryObj.ViewMode = "Purchase Register Data";
                // The Purchase Register side of this category is fixed at zero. This keeps the
                // pairing of one row per side, so the Total rows still see one entry per category
                // on each side.
                smryObj.RecCount = 0;
                smryObj.TaxableValue = 0;
                smryObj.Igst = 0;
                smryObj.Cess = 0;
                smryObj.TotalTax = 0;
                ImpgSezReconciliationSummary.Add(smryObj);

                /* ########## Not in GST Data ### */

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Not in GST Auto Fill";
                smryObj.Flag = "0";
                smryObj.ViewMode = "Auto Filled Data";
                // The Auto Filled side of this pair is fixed at zero, the mirror of the row above.
                // Its RecType differs from the label on the Purchase Register row that follows.
                smryObj.RecCount = 0;
                smryObj.TaxableValue = 0;
                smryObj.Igst = 0;
                smryObj.Cess = 0;
                smryObj.TotalTax = 0;
                ImpgSezReconciliationSummary.Add(smryObj);

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Not in GSTR-2B";
                smryObj.Flag = "1";
                smryObj.ViewMode = "Purchase Register Data";
                // Every non-empty entry of the not-in-GSTR-2B collection is counted on the
                // Purchase Register Data side, again without a ViewMode filter.
                smryObj.RecCount = ImpgSezNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                /* Total Auto Filled Data   */

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Total";
                smryObj.Flag = "0";
                smryObj.ViewMode = "Auto Filled Data";
                // This total is computed before its own row is added, so it sums only the six Auto
                // Filled category rows. For example, counts of 5, 2, 1, 0, 3 and 0 give 11. The
                // summary collection cannot be null here, because it was assigned at the start of
                // the method.
                smryObj.RecCount = ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.RecCount) ?? 0;
                // These amounts add up category values that were already rounded to two places, so
                // the total matches the sum of the rows shown above it.
                smryObj.TaxableValue = ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.TaxableValue) ?? 0;
                smryObj.Igst = ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Igst) ?? 0;
                smryObj.Cess = ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Cess) ?? 0;
                // The total row's tax is recomputed from its own IGST and cess, not summed from
                // the rows' TotalTax values. Both routes give the same figure because each row's
                // TotalTax is IGST plus cess.
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);

                /* Total Purchase Register Data  */

                smryObj = new ReconciliationSmryModel();
                smryObj.RecType = "Total";
                smryObj.Flag = "1";
                smryObj.ViewMode = "Purchase Register Data";
                // The Auto Filled total row is already in the collection at this point. The
                // ViewMode filter keeps it out of this sum, so only the six Purchase Register
                // category rows are added.
                smryObj.RecCount = ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.RecCount) ?? 0;
                smryObj.TaxableValue = Math.Round(ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.TaxableValue) ?? 0, 2);
                smryObj.Igst = Math.Round(ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.Igst) ?? 0, 2);
                smryObj.Cess = Math.Round(ImpgSezReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data")?.Sum(x => x.Cess) ?? 0, 2);
                smryObj.TotalTax = Math.Round(smryObj.Igst + smryObj.Cess, 2);
                ImpgSezReconciliationSummary.Add(smryObj);
            }
            catch (Exception ex)
            {
                // The exception ends here. The caller's await finishes normally, and any rows
                // added before the failure stay in the summary.
                Logger.Error(ex);
            }
        }

        #endregion

    }
}
