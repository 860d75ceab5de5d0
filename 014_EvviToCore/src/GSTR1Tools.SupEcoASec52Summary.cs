/*
 * Builds the summary panel for the SUPECOA-Sec52 detail rows of a GSTR-1 return: a count of
 * distinct ETIN values, a row count and rounded totals of supplier value, IGST, CGST, SGST, cess
 * and total tax. One method filters the same rows again for each figure and turns every result
 * into a string.
 */
using System;
using System.Linq;
using EvviTo.API;
using static EvviTo.Core.GSTR1Tools;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// When IncludeRejectedDeletedRecord is false, rows whose ActionFlag is "R" or "D" are left
        /// out. A row with a null ActionFlag is still counted. In both modes a row counts only if
        /// at least one of ETIN, OrginalEtin, SupplierVal, IGSTAmt, CGSTAmt or SGSTAmt is non-null.
        /// </summary>
        public static GSTRSummaryPanelModel GetSupEcoASec52DetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel dataDictionary = new GSTRSummaryPanelModel();

            dataDictionary.SectionTitle = "SUPECOA-Sec52";
            // A null gstr1 leaves ViewMode null and makes each aggregate chain below return null.
            dataDictionary.ViewMode = gstr1?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                // Distinct counts null as a value of its own. Two rows with ETIN "A" plus one row
                // with a null ETIN give "2".
                dataDictionary.NoOfSupplier = gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Select(x => x.ETIN)?.Distinct()?.Count().ToString();
                // The chain returns null when gstr1 or its detail list is null, so the supplier
                // count falls back to "0".
                if (dataDictionary.NoOfSupplier == null) dataDictionary.NoOfSupplier = "0";
                dataDictionary.NoOfRecords = gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count().ToString();

                // Sum skips null SupplierVal entries. Convert.ToInt64 turns a null sum into 0 and
                // rounds a fractional sum to the nearest whole number, halves to even, so 10.5
                // becomes 10 and 11.5 becomes 12.
                dataDictionary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.SupplierVal)).ToString();
                // This section has no taxable value figure, so the panel shows the text "NA"
                // instead of a number.
                dataDictionary.TotalTaxableValue = "NA";
                dataDictionary.TotalIGST = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.IGSTAmt)).ToString();
                dataDictionary.TotalCGST = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.CGSTAmt)).ToString();
                dataDictionary.TotalSGST = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.SGSTAmt)).ToString();
                dataDictionary.TotalCess = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.InvCessAmt)).ToString();
                // Each row's tax is IGST + CGST + SGST + cess, with any null part taken as 0. IGST
                // 18, CGST null, SGST null and cess 2 give 20 for that row. The rows are summed
                // first and rounded once at the end.
                dataDictionary.TotalTax = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // This branch uses the same non-empty-row test as above, with the "R" and "D"
                // exclusion added in front of it.
                dataDictionary.NoOfSupplier = gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Select(x => x.ETIN)?.Distinct()?.Count().ToString();
                if (dataDictionary.NoOfSupplier == null) dataDictionary.NoOfSupplier = "0";
                dataDictionary.NoOfRecords = gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Count().ToString();

                // This branch converts and rounds its sums the same way as the first branch, so a
                // null sum again becomes 0.
                dataDictionary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SupplierVal)).ToString();
                dataDictionary.TotalTaxableValue = "NA";
                dataDictionary.TotalIGST = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.IGSTAmt)).ToString();
                dataDictionary.TotalCGST = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.CGSTAmt)).ToString();
                dataDictionary.TotalSGST = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SGSTAmt)).ToString();
                dataDictionary.TotalCess = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.InvCessAmt)).ToString();
                dataDictionary.TotalTax = Convert.ToInt64(gstr1?.SupEcoASec52Detail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // Every figure on the panel is returned as a string, not as a number.
            return dataDictionary;
        }
    }
}
