/*
 * Builds the yearly B2B reconciliation summary from six category collections: B2bExactMatch,
 * B2bPartialMatch, B2bProbableMatch, B2bMismatch, B2bNotInPurchaseRegister and B2bNotInGstr2B. For
 * each category it drops records whose SupplierGstin, TaxableValue and DocumentNumber are all
 * null. It then counts the rest and sums their taxable value and four tax amounts, each rounded to
 * two places. The rows go into B2bReconciliationSummary in a fixed order, and the two closing
 * total rows read them back by ViewMode. A category that exists on only one side gets a zero row
 * on the other, and a null category collection yields zeros rather than an error. The method reads
 * the category collections as they stand when it runs, so they must be filled before it is
 * awaited.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvviTo.API;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Rebuilds the yearly B2B summary grid. Each match category gets an Auto Filled row and a
        /// Purchase Register row, followed by one total row per side.
        /// </summary>
        private async Task LoadB2BReconciliationSummary()
        {
            // Everything, including the await, sits inside this try. Exceptions from the body are
            // caught here and not passed to the awaiting caller, so a failure shows only in the
            // log and in a short or empty summary.
            try
            {
                // The short delay makes the rest of the method run as a continuation after
                // awaiting, rather than synchronously inside the caller's call.
                await Task.Delay(10);
                // A fresh collection on every call keeps the total rows from adding in rows left
                // over from an earlier load. The totals depend on it holding only this call's
                // rows.
                B2bReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
                // One local is reused for every row. Each assignment below creates a new instance,
                // so rows already added to the collection keep their values when the local moves
                // on to the next one.
                ReconciliationSmryModel b2bReconciliationSummary = new ReconciliationSmryModel();

                // Every category gives two rows: Flag "0" with ViewMode "Auto Filled Data", and
                // Flag "1" with ViewMode "Purchase Register Data". The totals below group on
                // ViewMode, so both fields must be kept in step.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    Flag = "0",
                    RecType = "Exact Match",
                    ViewMode = "Auto Filled Data",
                    RecCount = B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" &&
                    (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber!= null))
                        .Count() ?? 0,
                    TaxableValue = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" &&
                    (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // TotalTax is the sum of the four tax values after each was rounded, then rounded
                // again. For example, Igst 100.25, Cgst 0, Sgst 0 and Cess 1.50 give 101.75.
                // Math.Round with two digits uses the default midpoint rule, which rounds to even.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess,2);
                // The order of the Add calls is the row order of the collection. Each category's
                // Auto Filled row comes before its Purchase Register row, and the two totals come
                // last, giving fourteen rows in all.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This row has the same filter as the Auto Filled row above, but on the "Purchase
                // Register Data" side of B2bExactMatch.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    Flag = "1",
                    RecType = "Exact Match",
                    ViewMode = "Purchase Register Data",
                    RecCount = B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null))
                        .Count() ?? 0,
                    TaxableValue = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // The Purchase Register TotalTax uses the same formula on values that were already
                // rounded. For example, Cgst 45.004 and Sgst 45.004 each round to 45.00, so
                // TotalTax is 90.00, while rounding the raw sum 90.008 would give 90.01.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess,2);
                // With this Add the Exact Match pair is complete: two rows that share a RecType
                // and differ by Flag and ViewMode.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This row uses the same per-side filtering, applied to B2bPartialMatch.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Partial Match",
                    Flag = "0",
                    ViewMode = "Auto Filled Data",
                    RecCount = B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0,
                    TaxableValue = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // A null B2bPartialMatch makes every field above 0 through the ?? 0 fallbacks, so
                // this TotalTax is 0 too, and the row is still added.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess, 2);
                // Adds the Partial Match Auto Filled row, the third row in the collection.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // The filter keeps a record if any one of SupplierGstin, TaxableValue or
                // DocumentNumber is set. A record with only DocumentNumber set is counted. A
                // record with all three null is skipped even if its Igst is non-zero, so that tax
                // reaches neither this row nor the totals.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Partial Match",
                    Flag = "1",
                    ViewMode = "Purchase Register Data",
                    RecCount = B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0,
                    TaxableValue = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // TotalTax adds only Igst, Cgst, Sgst and Cess. TaxableValue is kept as its own
                // column and never enters TotalTax.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess, 2);
                // Adds the Partial Match Purchase Register row, the fourth row.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This row uses the same per-side filtering, applied to B2bProbableMatch.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Probable Match",
                    Flag = "0",
                    ViewMode = "Auto Filled Data",
                    RecCount = B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0,
                    TaxableValue = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // RecCount is a plain count of the filtered records. For example, ten Probable
                // Match records with ViewMode "Auto Filled Data", two of which have SupplierGstin,
                // TaxableValue and DocumentNumber all null, give RecCount 8.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess, 2);
                // Adds the Probable Match Auto Filled row, the fifth row.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // Each field of the initializer runs its own Where over the source collection. The
                // six figures of a row describe the same set of records only if B2bProbableMatch
                // is not changed while the row is being built.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Probable Match",
                    Flag = "1",
                    ViewMode = "Purchase Register Data",
                    RecCount = B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0,
                    TaxableValue = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // The ViewMode test is an exact, case-sensitive string comparison. A record in
                // B2bProbableMatch whose ViewMode is neither of the two strings is counted on
                // neither side.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess, 2);
                // Adds the Probable Match Purchase Register row, the sixth row.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This row uses the same per-side filtering, applied to B2bMismatch.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Mismatch",
                    Flag = "0",
                    ViewMode = "Auto Filled Data",
                    RecCount = B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0,
                    TaxableValue = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // Mismatch rows use the same two ViewMode strings as the matched categories, so
                // they flow into the same side totals below.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess, 2);
                // Adds the Mismatch Auto Filled row, the seventh row.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This is the last category built from a collection split by ViewMode. The
                // remaining categories either ignore ViewMode or are fixed zero rows.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Mismatch",
                    Flag = "1",
                    ViewMode = "Purchase Register Data",
                    RecCount = B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0,
                    TaxableValue = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0,2),
                };
                // TotalTax again adds the four rounded tax sums. If B2bMismatch is null, every
                // addend is 0.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess, 2);
                // After this Add the collection holds eight rows, four on each side.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This category is not filtered on ViewMode. Every record in
                // B2bNotInPurchaseRegister is counted on the Auto Filled side only.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Not in Purchase Register",
                    Flag = "0",
                    ViewMode = "Auto Filled Data",
                    RecCount = B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0,
                    TaxableValue = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.TaxableValue) ?? 0,2),
                    Igst = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Igst) ?? 0,2),
                    Cgst = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cgst) ?? 0,2),
                    Sgst = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Sgst) ?? 0,2),
                    Cess = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cess) ?? 0,2),
                };
                // With B2bNotInPurchaseRegister null, every field above falls back to 0 and this
                // TotalTax is 0, the same as the zero row that follows.
                b2bReconciliationSummary.TotalTax = Math.Round(b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess, 2);
                // Adds the Auto Filled row for Not in Purchase Register, the ninth row.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // A zero row keeps the Flag/ViewMode pair complete for this category, because it
                // has no Purchase Register side. TotalTax is set directly here since every addend
                // is zero.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Not in Purchase Register",
                    Flag = "1",
                    ViewMode = "Purchase Register Data",
                    RecCount = 0,
                    TaxableValue = 0,
                    Igst = 0,
                    Cgst = 0,
                    Sgst = 0,
                    Cess = 0,
                    TotalTax = 0
                };
                // The zero row is the tenth row. It adds 0 to every field of the Purchase Register
                // total, so it changes no figure there, but it keeps one row per category on that
                // side.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This is a zero row on the Auto Filled side. It adds nothing to the Auto Filled
                // total.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Not in GST Auto Fill",
                    Flag = "0",
                    ViewMode = "Auto Filled Data",
                    RecCount = 0,
                    TaxableValue = 0,
                    Igst = 0,
                    Cgst = 0,
                    Sgst = 0,
                    Cess = 0,
                    TotalTax = 0
                };
                // This is the eleventh row. This zero row and the Not in GSTR-2B row that follows
                // each fill one side, in Flag order 0 then 1, though their RecType values differ.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // This category is not filtered on ViewMode. Every record in B2bNotInGstr2B is
                // counted on the Purchase Register side only.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Not in GSTR-2B",
                    Flag = "1",
                    ViewMode = "Purchase Register Data",
                    RecCount = B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count()?? 0,
                    TaxableValue = Math.Round(B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.TaxableValue) ?? 0, 2),
                    Igst = Math.Round(B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Igst) ?? 0, 2),
                    Cgst = Math.Round(B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cgst) ?? 0, 2),
                    Sgst = Math.Round(B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Sgst) ?? 0, 2),
                    Cess = Math.Round(B2bNotInGstr2B?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cess) ?? 0, 2),
                };
                // For example, Igst 500.00, Cgst 0, Sgst 0 and Cess 12.35 give a Not in GSTR-2B
                // TotalTax of 512.35.
                b2bReconciliationSummary.TotalTax = Math.Round((b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess), 2);
                // After this Add there are twelve category rows, six with ViewMode "Auto Filled
                // Data" and six with "Purchase Register Data". Both totals read these rows.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // The Auto Filled total sums every row already in the collection whose ViewMode is
                // "Auto Filled Data", so it has to be built after all category rows and before it
                // is added itself. Moving it earlier drops categories from the total, and adding
                // it first would count it twice.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Total",
                    Flag = "0",
                    ViewMode = "Auto Filled Data",
                    RecCount = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data" ).Sum(x => x.RecCount)?? 0,
                    TaxableValue = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.TaxableValue) ?? 0,
                    Igst = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Igst) ?? 0,
                    Cgst = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Cgst) ?? 0,
                    Sgst = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Sgst) ?? 0,
                    Cess = B2bReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Cess) ?? 0,
                };
                // The Auto Filled total's fields are sums of category values that were already
                // rounded, and only TotalTax passes through Math.Round here. For example,
                // TaxableValue 1000.50 and 250.25 from two categories give 1250.75.
                b2bReconciliationSummary.TotalTax = Math.Round((b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess), 2);
                // The Auto Filled total goes in as the thirteenth row, after all twelve category
                // rows and before the Purchase Register total. The two totals therefore end the
                // collection in Flag order.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
                // The Purchase Register total filters on "Purchase Register Data", so the Auto
                // Filled total just added is left out of it. It sums the already rounded category
                // values, then rounds again.
                b2bReconciliationSummary = new ReconciliationSmryModel
                {
                    RecType = "Total",
                    Flag = "1",
                    ViewMode = "Purchase Register Data",
                    RecCount = B2bReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.RecCount) ?? 0,
                    TaxableValue = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.TaxableValue)?? 0, 2),
                    Igst = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Igst)?? 0, 2),
                    Cgst = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Cgst)?? 0, 2),
                    Sgst = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Sgst)?? 0, 2),
                    Cess = Math.Round(B2bReconciliationSummary?.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Cess)?? 0, 2),
                };
                // The Purchase Register TotalTax adds this total's four tax fields. For example,
                // Igst 180.00, Cgst 45.50, Sgst 45.50 and Cess 0 give 271.00.
                b2bReconciliationSummary.TotalTax = Math.Round((b2bReconciliationSummary.Igst + b2bReconciliationSummary.Cgst + b2bReconciliationSummary.Sgst + b2bReconciliationSummary.Cess), 2);
                // This is the fourteenth and last row. For example, Purchase Register counts of
                // Exact 4, Partial 1, Probable 0, Mismatch 2, the zero Not in Purchase Register
                // row and Not in GSTR-2B 3 give a total RecCount of 10.
                B2bReconciliationSummary.Add(b2bReconciliationSummary);
            }
            catch (Exception e)
            {
                // An exception is only logged. B2bReconciliationSummary may then hold only the
                // rows added before the failure, with no total rows.
                Logger.Error(e);
            }

        }
    }
}
