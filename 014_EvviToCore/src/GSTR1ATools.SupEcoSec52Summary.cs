/*
 * Builds the summary panel for the SUPECO-Sec52 detail rows of a Gstr1 object by filtering those
 * rows and then counting them and summing their value and tax amounts into display strings. A flag
 * chooses between two filters: one keeps any row with some data, the other also drops rows whose
 * ActionFlag is "R" or "D". Each figure re-runs its own filter over the list.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {


        /// <summary>
        /// A null gstr1A or a null detail list gives "0" for suppliers and amounts, but NoOfRecords
        /// stays null.
        /// </summary>
        public static GSTRSummaryPanelModel GetSupEcoSec52DetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord=false)
        {
            GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
            model.SectionTitle = "SUPECO-Sec52";
            model.ViewMode = gstr1A?.ViewMode;
            // In this branch the ActionFlag is ignored. A row is kept if any one of ETIN,
            // SupplierVal, IGSTAmt, CGSTAmt or SGSTAmt is non-null, so a row holding only cess is
            // left out.
            if (IncludeRejectedDeletedRecord)
            {
                // Suppliers are distinct ETIN values, and a null ETIN counts as one. For example,
                // rows with ETINs A, A and null give 3 records and 2 suppliers.
                model.NoOfSupplier = gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Select(x => x.ETIN).Distinct().Count().ToString() ?? "0";
                // Unlike NoOfSupplier, this has no "0" fallback, so a missing list yields a null
                // count.
                model.NoOfRecords = gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Count().ToString();
                // Convert.ToInt64 returns 0 for a null sum, which covers a missing list. Any
                // fractional total is rounded to a whole number rather than cut off.
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SupplierVal)).ToString();
                // No taxable value is summed for this section, so the panel shows "NA".
                model.TotalTaxableValue = "NA";
                model.TotalIGST = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.IGSTAmt)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.CGSTAmt)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SGSTAmt)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.InvCessAmt)).ToString();
                // The row's total tax adds IGST, CGST, SGST and cess, with each null part taken as
                // 0. For example, 18 + null + null + 2 gives 20.
                model.TotalTax = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => (t?.IGSTAmt??0) + (t?.CGSTAmt??0) + (t?.SGSTAmt??0) + (t?.InvCessAmt??0))).ToString();
            }
            else
            {
                // This filter drops rows flagged "R" or "D". A row with only an ETIN, or only a
                // SupplierVal, is not kept unless some tax amount is set.
                model.NoOfSupplier = gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Select(x => x.ETIN).Distinct()?.Count().ToString()??"0";
                model.NoOfRecords = gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Count().ToString();
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SupplierVal)).ToString();
                model.TotalTaxableValue = "NA";
                model.TotalIGST = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.IGSTAmt)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.CGSTAmt)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SGSTAmt)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.InvCessAmt)).ToString();
                // Uses the same per-row addition as the other branch, but only over the rows that
                // passed this branch's filter.
                model.TotalTax = Convert.ToInt64(gstr1A?.SupEcoSec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.ETIN != null && x.SupplierVal != null) || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => (t?.IGSTAmt??0) + (t?.CGSTAmt??0) + (t?.SGSTAmt??0) + (t?.InvCessAmt??0))).ToString();
            }
            return model;
        }

    }
}
