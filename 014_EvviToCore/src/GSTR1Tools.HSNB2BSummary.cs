/*
 * Builds the HSN-B2B panel of a GSTR-1 summary from the rows in gstr1.HsnB2BSummary, with each
 * count and total stored as a string. The flag picks one of two sets of queries. One keeps every
 * row that has some field set, and the other also drops rows whose ActionFlag is "R" or "D". Each
 * figure comes from its own pass over the list, so the filter is repeated for every total.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    /// <summary>
    /// This class is used to manage GSTR1Tools.
    /// </summary>
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Retrieves the hsnb2b summary.
        /// <param name="IncludeRejectedDeletedRecord">Set to true to include rejected deleted records in filters.</param>
        /// </summary>
        public static GSTRSummaryPanelModel GetHSNB2BSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
            model.SectionTitle = "HSN-B2B";
            // With a null gstr1 the view mode is empty and the null-conditional chains below
            // short-circuit, which leaves NoOfRecords null.
            model.ViewMode = gstr1?.ViewMode ?? "";
            // The supplier count is not computed for this section; it is always the text NA.
            model.NoOfSupplier = "NA";

            // Only the false branch compares ActionFlag. That comparison is case-sensitive, and a
            // null flag passes it.
            if (IncludeRejectedDeletedRecord)
            {
                // Counts rows that are distinct by unit, quantity, code, taxable value and rate,
                // so two rows equal in all five count once. Here a set TotalValue alone does not
                // qualify a row.
                model.NoOfRecords = gstr1?.HsnB2BSummary?.Where(x => x.Quantity != null || !string.IsNullOrEmpty(x.HsnSac) || x.TaxableValue != null).Select(x => new { x.UnitOfMeasure, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate })?.Distinct().Count().ToString();
                // Distinct runs before the sum, so two identical rows with TotalValue 100 add 100,
                // not 200. A null TotalValue adds nothing, and Convert.ToInt64 rounds any
                // fraction.
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue })?.Distinct()?.Sum(t => t.TotalValue)).ToString();
                // This sum and the tax totals below have no Distinct, so the same two rows with
                // taxable value 50 give 100. A row is kept when any of five fields is non-null, so
                // an empty code still qualifies.
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Sum(t => t.TaxableValue)).ToString();
                model.TotalIGST = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Sum(t => (t?.IGSTAmt) ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Sum(t => (t?.CGSTAmt) ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Sum(t => (t?.SGSTAmt) ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Sum(t => (t?.InvCessAmt) ?? 0)).ToString();
                // Adds IGST, CGST, SGST and cess per row, reading each null as 0: a row with IGST
                // 18 and the rest null adds 18.
                model.TotalTax = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)?.Sum(t => ((t?.IGSTAmt) ?? 0) + ((t?.CGSTAmt) ?? 0) + ((t?.SGSTAmt) ?? 0) + ((t?.InvCessAmt) ?? 0))).ToString();
            }
            else
            {
                // Unlike the other branch, a set TotalValue alone qualifies a row for the count.
                model.NoOfRecords = gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || !string.IsNullOrEmpty(x.HsnSac) || x.TaxableValue != null)).Select(x => new { x.UnitOfMeasure, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate })?.Distinct().Count().ToString();
                // Every query here repeats the R/D exclusion and the five-field test, so changing
                // the rule means editing each line to keep the figures consistent.
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue })?.Distinct()?.Sum(t => t.TotalValue)).ToString();
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Sum(t => t.TaxableValue)).ToString();
                model.TotalIGST = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Sum(t => (t?.IGSTAmt) ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Sum(t => (t?.CGSTAmt) ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Sum(t => (t?.SGSTAmt) ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Sum(t => (t?.InvCessAmt) ?? 0)).ToString();
                model.TotalTax = Convert.ToInt64(gstr1?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null))?.Sum(t => ((t?.IGSTAmt) ?? 0) + ((t?.CGSTAmt) ?? 0) + ((t?.SGSTAmt) ?? 0) + ((t?.InvCessAmt) ?? 0))).ToString();
            }

            return model;
        }
    }
}
