/*
 * Builds the HSN panel of a GSTR1 summary from the HsnSac rows of a Gstr1 and returns its counts
 * and totals as strings. A row is used only if at least one of TotalValue, Quantity, HsnSac,
 * Description or TaxableValue is non-null. The caller's flag chooses whether rows flagged "R" or
 * "D" are also kept.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// The two branches differ only in the ActionFlag check. Each total re-filters the list, so
        /// any change to the filter must be made on every line of both branches.
        /// </summary>
        public static GSTRSummaryPanelModel GetHSNSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
            model.SectionTitle = "HSN";

            // A null gstr1 still gives a model, with an empty ViewMode. Its totals become "0",
            // because Convert.ToInt64 of a null object is 0, and NoOfRecords stays null because
            // the whole ?. chain short-circuits.
            model.ViewMode = gstr1?.ViewMode ?? "";

            model.NoOfSupplier = "NA";

            if (IncludeRejectedDeletedRecord)
            {
                // Distinct compares anonymous objects by value over all five fields, so rows that
                // are identical in those fields count once. For example, two identical rows of
                // value 500 give a count of 1.
                model.NoOfRecords = gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count().ToString();
                // This is summed over the same distinct rows as the count. In the example the
                // total is 500, not 1000.
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Sum(t => t.TotalValue)).ToString();
                // Unlike the two lines above, this sum and the tax sums below have no Distinct. In
                // the example the taxable values of both identical rows are added. Convert.ToInt64
                // rounds any fractional sum to the nearest whole number, with halves going to the
                // even number.
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                // A null tax amount is treated as 0, so a missing amount never makes the whole sum
                // null.
                model.TotalIGST = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // This adds the four amounts row by row, with nulls as 0. For example, IGST 18,
                // CGST null, SGST null and Cess 2 give 20 for that row.
                model.TotalTax = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt??0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // A row with a null ActionFlag passes this check, so only rows flagged exactly "R"
                // or "D" are left out.
                model.NoOfRecords = gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count().ToString();
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Sum(t => t.TotalValue)).ToString();
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                model.TotalIGST = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                model.TotalTax = Convert.ToInt64(gstr1?.HsnSac?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // NoOfSupplier is always "NA" for this section, whichever branch ran.
            return model;
        }
    }
}
