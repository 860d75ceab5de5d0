/*
 * Builds the GSTR-1 summary panel for the SUPECO Sec 9(5) section from a Gstr1 object's
 * SupEcoSec9Of5Detail rows. Each total is re-filtered and aggregated from the same row list. Rows
 * count only when at least one of ETIN, SupplierVal, IGSTAmt, CGSTAmt or SGSTAmt is set. Unless
 * asked otherwise, rows flagged "R" or "D" are left out. Every figure is stored as a string.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        #region ===GetSupEcoSec9Of5DetailSummary===
        /// <summary>
        /// A null gstr1 or row list gives a panel with only the title set, NoOfSupplier "0",
        /// NoOfRecords null and each amount "0".
        /// </summary>
        public static GSTRSummaryPanelModel GetSupEcoSec9Of5DetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel gStrSummaryPanel = new GSTRSummaryPanelModel();
            gStrSummaryPanel.SectionTitle = "SUPECO-Sec9(5)";
            gStrSummaryPanel.ViewMode = gstr1?.ViewMode;

            // Both branches apply the same aggregates. The only difference is whether rows with
            // ActionFlag "R" or "D" are dropped.
            if (IncludeRejectedDeletedRecord)
            {
                // Rows whose only value is InvCessAmt fail this filter and are not counted, though
                // cess is totalled below. Rows with a null ETIN but some amount count as one extra
                // distinct supplier.
                gStrSummaryPanel.NoOfSupplier = gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Select(x => x.ETIN)?.Distinct()?.Count().ToString() ?? "0";
                // Unlike NoOfSupplier, this has no "0" fallback, so it stays null when gstr1 or
                // its row list is null.
                gStrSummaryPanel.NoOfRecords = gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count().ToString();
                // LINQ Sum skips null values and returns 0 for no rows. Convert.ToInt64 turns a
                // null result from a null chain into 0. It rounds fractional totals to the nearest
                // whole number, with halves going to even: 10.5 gives 10 and 11.5 gives 12.
                gStrSummaryPanel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.SupplierVal)).ToString();
                // No taxable value is summed for this section, so a fixed "NA" is shown.
                gStrSummaryPanel.TotalTaxableValue = "NA";
                gStrSummaryPanel.TotalIGST = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.IGSTAmt)).ToString();
                gStrSummaryPanel.TotalCGST = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.CGSTAmt)).ToString();
                gStrSummaryPanel.TotalSGST = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.SGSTAmt)).ToString();
                gStrSummaryPanel.TotalCess = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.InvCessAmt)).ToString();
                // Each row treats its missing amounts as zero before adding. For example, IGST 18,
                // CGST null, SGST null and cess 2 add 20 for that row.
                gStrSummaryPanel.TotalTax = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // A null ActionFlag is neither "R" nor "D", so such rows are kept here.
                gStrSummaryPanel.NoOfSupplier = gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Select(x => x.ETIN)?.Distinct()?.Count().ToString() ?? "0";
                // This also yields null rather than "0" when gstr1 or the row list is null.
                gStrSummaryPanel.NoOfRecords = gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Count().ToString();
                gStrSummaryPanel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.SupplierVal)).ToString();
                gStrSummaryPanel.TotalTaxableValue = "NA";
                gStrSummaryPanel.TotalIGST = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.IGSTAmt)).ToString();
                gStrSummaryPanel.TotalCGST = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.CGSTAmt)).ToString();
                gStrSummaryPanel.TotalSGST = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.SGSTAmt)).ToString();
                gStrSummaryPanel.TotalCess = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.InvCessAmt)).ToString();
                // Per-row null amounts count as zero, as in the other branch.
                gStrSummaryPanel.TotalTax = Convert.ToInt64(gstr1?.SupEcoSec9Of5Detail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            // The caller gets a new panel on each call, so nothing is shared between calls.
            return gStrSummaryPanel;
        }
        #endregion
    }
}
