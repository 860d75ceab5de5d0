/*
 * Builds the twelve-row summary table behind the annual reconciliation's B2BA view from the
 * match-category collections already held by the control. There are four match categories: exact,
 * partial, probable and mismatch. Each contributes one Auto Filled Data row and one Purchase
 * Register Data row. Three more rows cover records found on only one side, a padding row fills the
 * remaining slot, and a closing pair totals each side. Each row carries a record count, taxable
 * value and the four tax heads, each rounded to two places, plus a TotalTax derived from those
 * heads. The category collections must be filled before the method runs; null ones yield zero rows
 * rather than errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Path = System.IO.Path;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using EvviTo.API;
using TME = EvviTo.Core;
using GST = EvviTo.Controls.Common;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        #region Task for Annual Reconciliation Summary Page
        /// <summary>
        /// Swaps in a new summary collection and appends rows in a fixed order: category pairs
        /// first, then the one-sided rows, then the two totals. The totals read back from the
        /// collection itself, so they must stay last. Any exception is logged and swallowed. The
        /// summary property then keeps whatever rows were added before the failure, because it is
        /// replaced before the first row is built.
        /// </summary>
        private async Task LoadB2BAReconciliationSummary()
        {
            try
            {
                // Yields once before the summing work so the caller can continue. When called from
                // the WPF UI thread, the rest of the method resumes on that thread, which keeps
                // the later adds to the observable collection on the dispatcher.
                await Task.Delay(10);

                // The summary is replaced rather than cleared, so rows from an earlier load never
                // mix into the new totals.
                B2baReconciliationSummary = new System.Collections.ObjectModel.ObservableCollection<Core.ReconciliationSmryModel>();
                Core.ReconciliationSmryModel reconciliationModel = new Core.ReconciliationSmryModel();
                // Exact Match, Auto Filled Data side (Flag "0"). A record counts only if its
                // ViewMode matches and at least one of SupplierGstin, TaxableValue or
                // DocumentNumber is non-null, so blank placeholder rows are skipped even if their
                // tax fields hold values. A null collection gives 0 through the ?? fallback, and
                // Sum over an empty set is also 0. For example, two qualifying records with Igst
                // 10.10 and 5.25 give Igst 15.35 and RecCount 2. Each sum is rounded to two places
                // with the default to-even midpoint rule, so 10.125 becomes 10.12.
                reconciliationModel = new Core.ReconciliationSmryModel { Flag = "0", RecType = "Exact Match", ViewMode = "Auto Filled Data", RecCount = B2baExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0, TaxableValue = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                // TotalTax is derived from the already-rounded heads rather than summed from
                // records. With Igst 15.35, Cgst 0, Sgst 0 and Cess 1.00, it is 16.35. Every
                // non-padding row repeats this step after its initializer, because the initializer
                // cannot refer to the object's own fields.
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);
                // Purchase Register Data side (Flag "1") of the same Exact Match collection. It
                // uses the same non-blank filter, and only the ViewMode literal differs, so a
                // record whose ViewMode is neither literal is left out of both rows.
                reconciliationModel = new Core.ReconciliationSmryModel { Flag = "1", RecType = "Exact Match", ViewMode = "Purchase Register Data", RecCount = B2baExactMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Count() ?? 0, TaxableValue = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baExactMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);

                // Partial Match pair, built from B2baPartialMatch with the same ViewMode split,
                // blank-record filter and two-place rounding as the exact-match rows. Flag "0"
                // again pairs with Auto Filled Data. The Total rows later select by ViewMode, so
                // that string must stay exactly as written for a row to be counted.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Partial Match", Flag = "0", ViewMode = "Auto Filled Data", RecCount = B2baPartialMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Count() ?? 0, TaxableValue = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Partial Match", Flag = "1", ViewMode = "Purchase Register Data", RecCount = B2baPartialMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Count() ?? 0, TaxableValue = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baPartialMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);

                // Probable Match pair from B2baProbableMatch, following the same per-side
                // filtering and rounding. A null collection produces rows with zero counts and
                // zero amounts instead of an exception.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Probable Match", Flag = "0", ViewMode = "Auto Filled Data", RecCount = B2baProbableMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Count() ?? 0, TaxableValue = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Probable Match", Flag = "1", ViewMode = "Purchase Register Data", RecCount = B2baProbableMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Count() ?? 0, TaxableValue = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baProbableMatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);

                // Mismatch pair from B2baMismatch, again split by ViewMode, so each side of a
                // mismatched record pair is summed on its own row. For example, if the auto-filled
                // side shows Cgst 9.00 and the register side 8.50, the two rows report 9.00 and
                // 8.50 separately.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Mismatch", Flag = "0", ViewMode = "Auto Filled Data", RecCount = B2baMismatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Count() ?? 0, TaxableValue = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Mismatch", Flag = "1", ViewMode = "Purchase Register Data", RecCount = B2baMismatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Count() ?? 0, TaxableValue = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baMismatch?.Where(x => (x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);

                // Records only on the auto-filled side. B2baNotInPurchaseRegister is not filtered
                // by ViewMode, so every non-blank record in it is counted here whatever its own
                // ViewMode value is, and the row is labelled Auto Filled Data.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Not in Purchase Register", Flag = "0", ViewMode = "Auto Filled Data", RecCount = B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0, TaxableValue = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baNotInPurchaseRegister?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);
                // The register-side partner of the previous row is fixed at zero with TotalTax set
                // directly, because such records have no register counterpart. It still joins the
                // Purchase Register Data total, adding nothing.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Not in Purchase Register", Flag = "1", ViewMode = "Purchase Register Data", RecCount = 0, TaxableValue = 0, Igst = 0, Cgst = 0, Sgst = 0, Cess = 0, TotalTax = 0 };
                B2baReconciliationSummary.Add(reconciliationModel);
                // Zero-filled Auto Filled Data row that keeps the sides at six rows each before
                // the totals. Because its ViewMode is Auto Filled Data, it falls into the
                // auto-side total, adding nothing.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Not in GST Auto Fill", Flag = "0", ViewMode = "Auto Filled Data", RecCount = 0, TaxableValue = 0, Igst = 0, Cgst = 0, Sgst = 0, Cess = 0, TotalTax = 0 };
                B2baReconciliationSummary.Add(reconciliationModel);
                // Records only on the register side. B2baNotInGstr4A is counted without a ViewMode
                // filter, using only the non-blank check, and is labelled Purchase Register Data
                // so it feeds the register-side total.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Not in GSTR-4A", Flag = "1", ViewMode = "Purchase Register Data", RecCount = B2baNotInGstr4A?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0, TaxableValue = Math.Round(B2baNotInGstr4A?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baNotInGstr4A?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baNotInGstr4A?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baNotInGstr4A?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baNotInGstr4A?.Where(x => (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);

                // Auto-side total over the six Auto Filled Data rows added above. This row is
                // built before it is added, so it does not count itself. If category rows had
                // RecCount 3, 1, 0, 2, 4 and 0, the total RecCount is 10. The sums here are not
                // rounded again; they add values that were each rounded already, and decimal
                // addition of those keeps two places.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Total", Flag = "0", ViewMode = "Auto Filled Data", RecCount = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.RecCount) ?? 0, TaxableValue = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.TaxableValue) ?? 0, Igst = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Igst) ?? 0, Cgst = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Cgst) ?? 0, Sgst = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Sgst) ?? 0, Cess = B2baReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Cess) ?? 0 };
                // The total's TotalTax is recomputed from its summed heads rather than by adding
                // the rows' TotalTax values. Both routes give the same figure only when no
                // rounding happened between them.
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);
                // Register-side total. It filters by Purchase Register Data, so the auto Total row
                // just appended is excluded. The same rule means any new row must carry one of the
                // two ViewMode strings to be totalled. These sums are rounded to two places again.
                reconciliationModel = new Core.ReconciliationSmryModel { RecType = "Total", Flag = "1", ViewMode = "Purchase Register Data", RecCount = B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.RecCount) ?? 0, TaxableValue = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.TaxableValue) ?? 0,2), Igst = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Igst) ?? 0,2), Cgst = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Cgst) ?? 0,2), Sgst = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Sgst) ?? 0,2), Cess = Math.Round(B2baReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Cess) ?? 0,2) };
                reconciliationModel.TotalTax = Math.Round((reconciliationModel.Igst + reconciliationModel.Cgst + reconciliationModel.Sgst + reconciliationModel.Cess), 2);
                B2baReconciliationSummary.Add(reconciliationModel);
            }
            catch (Exception ex)
            {
                // Failures are only logged. The caller's await completes normally, and the summary
                // may be partly filled or missing its Total rows.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
