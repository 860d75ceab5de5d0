/*
 * Builds the B2B supplier reconciliation summary as fourteen rows: two per category, one for Auto
 * Filled Data (Flag "0") and one for Purchase Register Data (Flag "1"). Each data row counts the
 * non-blank records in one match collection (exact, partial, probable, mismatch, not in purchase
 * register, not in GSTR-4A) and sums their taxable value, IGST, CGST, SGST and cess. It filters by
 * ViewMode where a collection holds both sides. Two category cells have no source collection and
 * are fixed zero rows. The two Total rows read back the rows already added, so they must stay
 * last.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Syncfusion.SfSkinManager;
using System.Data;
using Syncfusion.XlsIO;
using WF = System.Windows.Forms;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Runtime.InteropServices.ComTypes;
using Syncfusion.Windows.Controls.Notification;
 
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        #region --Supplier--
        /// <summary>
        /// Rebuilds B2bReconciliationSummary from the current match collections, so those
        /// collections must be filled before it runs. It returns no value; the result is the
        /// replaced collection. Rows are added in display order: category after category, each with
        /// its Auto Filled row before its Purchase Register row.
        /// </summary>
        private async Task LoadB2BReconciliationSummary()
        {
            // Any exception is logged and swallowed, so callers awaiting this task see it complete
            // normally. If it fails midway, the collection keeps only the rows added before the
            // failure.
            try
            {
                // Awaiting the short delay makes the rest of the method run as a continuation
                // instead of inside the caller's synchronous call. When started on the UI thread,
                // the await resumes on that thread's context.
                await Task.Delay(10);
                // A new collection is created on every call, so reloading replaces the rows
                // instead of appending a second set of fourteen.
                B2bReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();

                #region --Exact Match Start--

                #region --Auto Filled Data--

                // First row, Exact Match on the Auto Filled side. Every row sets RecType, Flag and
                // ViewMode, then a count, five rounded sums and TotalTax.
                ReconciliationSmryModel NewItem = new ReconciliationSmryModel();
                NewItem = new ReconciliationSmryModel();
                // Flag is "0" on every Auto Filled Data row and "1" on every Purchase Register
                // Data row in this method, including the Total rows.
                NewItem.Flag = "0";
                NewItem.RecType = "Exact Match";
                NewItem.ViewMode = "Auto Filled Data";
                // A record counts only if at least one of SupplierGstin, TaxableValue or
                // DocumentNumber is non-null, so records with all three null are skipped. If
                // B2bExactMatch is null, the ?. stops the chain and ?? 0 gives a count of 0.
                NewItem.RecCount = B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                // Each amount re-runs the same Where over the source and sums one field, so the
                // source is scanned six times per row. A null source gives 0 through ?? before
                // rounding. Math.Round to two places uses round-half-to-even by default, e.g.
                // 10.125 becomes 10.12, not 10.13.
                NewItem.TaxableValue = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                // TotalTax is the rounded sum of the four already-rounded tax heads, not of
                // taxable value. Example: IGST 100.00, CGST 9.50, SGST 9.50 and cess 1.25 give
                // 120.25.
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                // Each row is added as soon as it is complete; the Total rows below depend on
                // finding these rows in the collection by ViewMode.
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Auto Filled Data--

                #region --Purchase Register Data--

                // Exact Match on the Purchase Register side uses the same B2bExactMatch
                // collection, split by ViewMode "Purchase Register Data". Flag "1" marks this
                // side.
                NewItem = new ReconciliationSmryModel();
                NewItem.Flag = "1";
                NewItem.RecType = "Exact Match";
                NewItem.ViewMode = "Purchase Register Data";
                // The ViewMode text must match exactly, including case, or the record falls out of
                // both sides of the summary.
                NewItem.RecCount = B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bExactMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Purchase Register Data--

                #endregion --Exact Match End--

                #region --Partial Match Start--

                #region --Auto Filled Data--

                // Partial Match rows follow the same pattern as Exact Match, reading
                // B2bPartialMatch.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Partial Match";
                NewItem.Flag = "0";
                NewItem.ViewMode = "Auto Filled Data";
                // The same non-blank test is used here; only records with ViewMode "Auto Filled
                // Data" are counted.
                NewItem.RecCount = B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Auto Filled Data--

                #region --Purchase Register Data--

                // Purchase Register side of Partial Match, taken from the same collection by
                // ViewMode.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Partial Match";
                NewItem.Flag = "1";
                NewItem.ViewMode = "Purchase Register Data";
                NewItem.RecCount = B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bPartialMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Purchase Register Data--

                #endregion --Partial Match End--

                #region --Probable Match Start--

                #region --Auto Filled Data--

                // Probable Match rows read B2bProbableMatch and split it by ViewMode, like the two
                // categories above.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Probable Match";
                NewItem.Flag = "0";
                NewItem.ViewMode = "Auto Filled Data";
                // A null B2bProbableMatch produces a row of zeros through the ?? 0 fallbacks
                // rather than an exception.
                NewItem.RecCount = B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Auto Filled Data--

                #region --Purchase Register Data--

                // Purchase Register side of Probable Match.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Probable Match";
                NewItem.Flag = "1";
                NewItem.ViewMode = "Purchase Register Data";
                NewItem.RecCount = B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bProbableMatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Purchase Register Data--

                #endregion --Probable Match End--

                #region --Mismatch Start--

                #region --Auto Filled Data--

                // Mismatch rows read B2bMismatch, which also holds records from both sides told
                // apart by ViewMode.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Mismatch";
                NewItem.Flag = "0";
                NewItem.ViewMode = "Auto Filled Data";
                // Only non-blank Auto Filled records of B2bMismatch are counted and summed here.
                NewItem.RecCount = B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Auto Filled Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Auto Filled Data--

                #region --Purchase Register Data--

                // Purchase Register side of Mismatch; its figures feed the Purchase Register Total
                // row below.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Mismatch";
                NewItem.Flag = "1";
                NewItem.ViewMode = "Purchase Register Data";
                NewItem.RecCount = B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bMismatch?.Where(x => x.ViewMode == "Purchase Register Data" && (x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null)).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Purchase Register Data--

                #endregion --Mismatch End--

                #region --Not in Purchase Register Start--

                #region --Auto Filled Data--

                // Not in Purchase Register holds records from the auto-filled side only, so only
                // its Auto Filled row carries figures.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Not in Purchase Register";
                NewItem.Flag = "0";
                NewItem.ViewMode = "Auto Filled Data";
                // Unlike the match collections, this filter does not test ViewMode: every
                // non-blank record in B2bNotInPurchaseRegister is counted on the Auto Filled side.
                NewItem.RecCount = B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bNotInPurchaseRegister?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Auto Filled Data--

                #region --Purchase Register Data--

                // This row keeps the grid at two rows per category even though the category has no
                // Purchase Register figures.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Not in Purchase Register";
                NewItem.Flag = "1";
                NewItem.ViewMode = "Purchase Register Data";
                // Zeros are set explicitly, so this row adds nothing to the Purchase Register
                // Total.
                NewItem.RecCount = 0;
                NewItem.TaxableValue = 0;
                NewItem.Igst = 0;
                NewItem.Cgst = 0;
                NewItem.Sgst = 0;
                NewItem.Cess = 0;
                NewItem.TotalTax = 0;
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Purchase Register Data--

                #endregion --Not in Purchase Register End--

                #region --Not in GST Auto Fill Start--

                #region --Auto Filled Data--

                // Auto Filled side of the category for records missing from the auto-filled data:
                // a fixed zero row, like the one above.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Not in GST Auto Fill";
                NewItem.Flag = "0";
                NewItem.ViewMode = "Auto Filled Data";
                // All figures are zero, so this row adds nothing to the Auto Filled Total.
                NewItem.RecCount = 0;
                NewItem.TaxableValue = 0;
                NewItem.Igst = 0;
                NewItem.Cgst = 0;
                NewItem.Sgst = 0;
                NewItem.Cess = 0;
                NewItem.TotalTax = 0;
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Auto Filled Data--

                #region --Purchase Register Data--

                // RecType here is "Not in GSTR-4A", while its Auto Filled partner uses "Not in GST
                // Auto Fill". Anything that looks rows up by RecType text must use the exact
                // string of the row it wants.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Not in GSTR-4A";
                NewItem.Flag = "1";
                NewItem.ViewMode = "Purchase Register Data";
                // As with B2bNotInPurchaseRegister, ViewMode is not tested: every non-blank record
                // of B2bNotInGstr4A goes on the Purchase Register side.
                NewItem.RecCount = B2bNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Count() ?? 0;
                NewItem.TaxableValue = Math.Round(B2bNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.TaxableValue) ?? 0, 2);
                NewItem.Igst = Math.Round(B2bNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Igst) ?? 0, 2);
                NewItem.Cgst = Math.Round(B2bNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cgst) ?? 0, 2);
                NewItem.Sgst = Math.Round(B2bNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Sgst) ?? 0, 2);
                NewItem.Cess = Math.Round(B2bNotInGstr4A?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).Sum(x => x.Cess) ?? 0, 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Purchase Register Data--

                #endregion --Not in GST Auto Fill End--

                #region --Total Start--

                #region --Auto Filled Data--

                // The Auto Filled Total is built from the six Auto Filled rows already in the
                // collection, not from the source collections. It must be added after them.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Total";
                NewItem.Flag = "0";
                NewItem.ViewMode = "Auto Filled Data";
                // Example: counts of 5 exact, 2 partial, 1 probable, 3 mismatch, 4 not in purchase
                // register and 0 in the zero row give a total of 15.
                NewItem.RecCount = B2bReconciliationSummary.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.RecCount);
                // The summed values are already rounded to two places. Only this row's TotalTax is
                // passed through Math.Round again.
                NewItem.TaxableValue = B2bReconciliationSummary.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.TaxableValue);
                NewItem.Igst = B2bReconciliationSummary.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Igst);
                NewItem.Cgst = B2bReconciliationSummary.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Cgst);
                NewItem.Sgst = B2bReconciliationSummary.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Sgst);
                NewItem.Cess = B2bReconciliationSummary.Where(x => x.ViewMode == "Auto Filled Data").Sum(x => x.Cess);
                // TotalTax is recomputed from this row's own summed tax heads, which gives the
                // same figure as adding the six TotalTax values when their inputs agree.
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Auto Filled Data--

                #region --Purchase Register Data--

                // The Auto Filled Total is already in the collection when this row is built. The
                // ViewMode filter keeps it out, so neither total counts the other.
                NewItem = new ReconciliationSmryModel();
                NewItem.RecType = "Total";
                NewItem.Flag = "1";
                NewItem.ViewMode = "Purchase Register Data";
                // It sums the six Purchase Register rows, including the fixed zero row for Not in
                // Purchase Register. Example: 4, 2, 1, 3, 0 and 6 give 16.
                NewItem.RecCount = B2bReconciliationSummary.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.RecCount);
                // Each summed amount is rounded again to two places, with the same half-to-even
                // rule as the rows above.
                NewItem.TaxableValue = Math.Round(B2bReconciliationSummary.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.TaxableValue), 2);
                NewItem.Igst = Math.Round(B2bReconciliationSummary.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Igst), 2);
                NewItem.Cgst = Math.Round(B2bReconciliationSummary.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Cgst), 2);
                NewItem.Sgst = Math.Round(B2bReconciliationSummary.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Sgst), 2);
                NewItem.Cess = Math.Round(B2bReconciliationSummary.Where(x => x.ViewMode == "Purchase Register Data").Sum(x => x.Cess), 2);
                NewItem.TotalTax = Math.Round(NewItem.Igst + NewItem.Cgst + NewItem.Sgst + NewItem.Cess, 2);
                // This is the last row; any new category row must be added before the two Total
                // rows, or the totals will leave it out.
                B2bReconciliationSummary.Add(NewItem);

                #endregion --Purchase Register Data--

                #endregion --Total End--

            }
            catch (Exception ex)
            {
                // The exception is only logged and not rethrown. The summary then holds whatever
                // rows were added before the failure.
                Logger.Error(ex);
            }

        }
        
        #endregion
    }
}
