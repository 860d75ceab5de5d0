/*
 * Builds the summary panel for a Gstr1's SupEcoSec52Detail rows. One branch keeps every row with
 * at least one populated value, and the other also drops rows whose ActionFlag is R or D. Each
 * summary field is a separate LINQ pass over the same filtered set, and counts and totals are
 * turned into strings through Convert.ToInt64. The taxable value is set to "NA" in both branches.
 */
using System;
using System.Data.Entity;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// gstr1 or its detail list may be null: the null-conditional chains then leave
        /// NoOfSupplier at "0", NoOfRecords null and every total at "0", because Convert.ToInt64
        /// maps a null to 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetSupEcoSec52DetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false) 
        {
            GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();
            summary.SectionTitle = "SUPECO-Sec52";
            summary.ViewMode = gstr1?.ViewMode;

            // The filter in this branch admits a row when any of ETIN, SupplierVal, IGSTAmt,
            // CGSTAmt or SGSTAmt is non-null, whatever its ActionFlag; a row whose only value is
            // InvCessAmt is left out.
            if (IncludeRejectedDeletedRecord)
            {
                // ETINs are counted after Distinct, so rows sharing an ETIN count once and null
                // ETINs form one extra group: ETINs A, A and null give 2.
                summary.NoOfSupplier = gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Select(x => x.ETIN)?.Distinct()?.Count().ToString() ?? "0";
                // Unlike NoOfSupplier this has no ?? fallback, so a null list leaves NoOfRecords
                // null rather than "0".
                summary.NoOfRecords = gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Count().ToString();
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.SupplierVal)).ToString();
                summary.TotalTaxableValue = "NA";
                summary.TotalIGST = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.IGSTAmt)).ToString();
                summary.TotalCGST = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.CGSTAmt)).ToString();
                summary.TotalSGST = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.SGSTAmt)).ToString();
                summary.TotalCess = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.InvCessAmt)).ToString();
                // Each row adds IGST, CGST, SGST and cess with any missing part taken as 0, so a
                // row with IGSTAmt 18 and the rest null adds 18.
                summary.TotalTax = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // Because && binds tighter than ||, a row that is neither R nor D is kept when
                // ETIN and SupplierVal are both set, or when any of IGSTAmt, CGSTAmt or SGSTAmt is
                // set. A row holding only an ETIN, which the other branch counts, is dropped here.
                summary.NoOfSupplier = gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Select(x => x.ETIN)?.Distinct()?.Count().ToString() ?? "0";
                summary.NoOfRecords = gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Count().ToString();
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.SupplierVal)).ToString();
                summary.TotalTaxableValue = "NA";
                summary.TotalIGST = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.IGSTAmt)).ToString();
                summary.TotalCGST = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.CGSTAmt)).ToString();
                summary.TotalSGST = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.SGSTAmt)).ToString();
                summary.TotalCess = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => t.InvCessAmt)).ToString();
                // Same per-row sum as in the first branch, over the rows that are neither R nor D.
                summary.TotalTax = Convert.ToInt64(gstr1?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null && x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return summary;
        }

    }
}
