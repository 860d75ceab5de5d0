/*
 * Builds one summary panel for the Section 9(5) e-commerce supply rows in SupEcoSec9Of5Detail on
 * the passed return, returning counts and totals as strings. A row counts only if at least one of
 * ETIN, SupplierVal, IGSTAmt, CGSTAmt or SGSTAmt is set, and by default rows flagged "R" or "D"
 * are left out. Each figure reruns that filter over the rows.
 */
using System;
using System.Linq;
using EvviTo.API;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// When IncludeRejectedDeletedRecord is true, the ActionFlag check is skipped and only the
        /// non-null filter applies.
        /// </summary>
        public static GSTRSummaryPanelModel GetSupEcoSec9Of5DetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel SummaryPanel = new GSTRSummaryPanelModel();

            SummaryPanel.SectionTitle = "SUPECO-Sec9(5)";

            // Stays null when gstr1A is null.
            SummaryPanel.ViewMode = gstr1A?.ViewMode;

            if (IncludeRejectedDeletedRecord)
            {
                // Distinct keeps a null ETIN as one value, so rows without an ETIN still add one
                // supplier. If the return or its list is null, the count falls back to "0".
                SummaryPanel.NoOfSupplier = gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Select(x => x.ETIN)?.Distinct().Count().ToString() ?? "0";
                // Unlike the supplier count, this has no "0" fallback, so a null return or list
                // leaves NoOfRecords null.
                SummaryPanel.NoOfRecords = gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count().ToString();
                // Sum skips null SupplierVal entries. Convert.ToInt64 turns the total into a whole
                // number for display.
                SummaryPanel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.SupplierVal)).ToString();
                // Taxable value is not computed for this section and is shown as "NA".
                SummaryPanel.TotalTaxableValue = "NA";
                SummaryPanel.TotalIGST = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.IGSTAmt)).ToString();
                SummaryPanel.TotalCGST = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.CGSTAmt)).ToString();
                SummaryPanel.TotalSGST = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.SGSTAmt)).ToString();
                // InvCessAmt is not part of the row filter. A row whose only value is cess is
                // dropped and adds nothing here.
                SummaryPanel.TotalCess = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.InvCessAmt)).ToString();
                // Each row's four amounts are added with null taken as 0. For example, IGST 10,
                // CGST null, SGST null and cess 2 give 12 for that row.
                SummaryPanel.TotalTax = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // Same figures as above, minus rows whose ActionFlag is "R" or "D". For example,
                // row A has ETIN "X" and IGST 10, and row B has ETIN "X", flag "D" and IGST 5.
                // Here that gives 1 supplier, 1 record and IGST 10. With rejected and deleted rows
                // included, it gives 1 supplier, 2 records and IGST 15.
                SummaryPanel.NoOfSupplier = gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Select(x => x.ETIN)?.Distinct()?.Count().ToString() ?? "0";
                SummaryPanel.NoOfRecords = gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Count().ToString();
                SummaryPanel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SupplierVal)).ToString();
                SummaryPanel.TotalTaxableValue = "NA";
                SummaryPanel.TotalIGST = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.IGSTAmt)).ToString();
                SummaryPanel.TotalCGST = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.CGSTAmt)).ToString();
                SummaryPanel.TotalSGST = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SGSTAmt)).ToString();
                SummaryPanel.TotalCess = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.InvCessAmt)).ToString();
                SummaryPanel.TotalTax = Convert.ToInt64(gstr1A?.SupEcoSec9Of5Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return SummaryPanel;
        }
    }
}
