/*
 * Builds the summary panel for the ECOM URP2C section of a GSTR-1 return from its detail rows. A
 * row counts only if it has a POS, a supply type or a non-default taxable value, so blank rows
 * drop out. The caller's flag decides whether rows flagged "R" or "D" are included. The method
 * derives a distinct row count and whole-number tax totals from the same filtered rows, and
 * returns them as strings.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        #region ECOM URP2C Detail

        /// <summary>
        /// GetEcomUrpToCDetailSummary
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToCDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel result = new GSTRSummaryPanelModel();
            result.SectionTitle = "ECOM - URP2C";
            // A null gstr1 leaves ViewMode null, and every later chain also yields null or zero
            // instead of throwing.
            result.ViewMode = gstr1?.ViewMode;
            // Both branches compute the same figures; the only difference is that the else branch
            // also drops rows whose ActionFlag is "R" or "D".
            if (IncludeRejectedDeletedRecord)
            {
                // This section has no supplier or invoice value figure, so those fields are fixed
                // to "NA".
                result.NoOfSupplier = "NA";
                // Rows are counted by their unique POS, SupplyType, Rate and TaxableValue
                // combination, so duplicates count once. For example, two identical rows give a
                // count of 1, while the totals still add both rows. If the detail list is null,
                // the chain short-circuits and the count stays null.
                result.NoOfRecords = gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                result.TotalInvoiceNoteVoucherValue = "NA";
                // Convert.ToInt64 turns a null sum into 0, and any fractional total is rounded to
                // the nearest whole number (ties to even), not truncated.
                result.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default)).Select(t => t.TaxableValue).Sum()).ToString();
                // A missing tax amount counts as 0, so a partly filled row still adds to the
                // total.
                result.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default)).Select(t => t?.IGSTAmt ?? 0).Sum()).ToString();
                result.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default)).Select(t => t?.CGSTAmt ?? 0).Sum()).ToString();
                result.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default)).Select(t => t?.SGSTAmt ?? 0).Sum()).ToString();
                result.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default)).Select(t => t?.InvCessAmt ?? 0).Sum()).ToString();
                // Each row's IGST, CGST, SGST and cess are added first and then summed, so
                // TotalTax can differ slightly from the sum of the four rounded totals above.
                result.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default)).Select(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)).Sum()).ToString();
            }
            else
            {
                result.NoOfSupplier = "NA";
                // Rejected ("R") and deleted ("D") rows are left out here; a null ActionFlag still
                // passes.
                result.NoOfRecords = gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default) && x.ActionFlag != "R" && x.ActionFlag != "D").Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                result.TotalInvoiceNoteVoucherValue = "NA";
                result.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default) && x.ActionFlag != "R" && x.ActionFlag != "D").Select(t => t.TaxableValue).Sum()).ToString();
                result.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default) && x.ActionFlag != "R" && x.ActionFlag != "D").Select(t => t?.IGSTAmt ?? 0).Sum()).ToString();
                result.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default) && x.ActionFlag != "R" && x.ActionFlag != "D").Select(t => t?.CGSTAmt ?? 0).Sum()).ToString();
                result.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default) && x.ActionFlag != "R" && x.ActionFlag != "D").Select(t => t?.SGSTAmt ?? 0).Sum()).ToString();
                result.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default) && x.ActionFlag != "R" && x.ActionFlag != "D").Select(t => t?.InvCessAmt ?? 0).Sum()).ToString();
                result.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToCDetail?.Where(x => (x.POS != null || x.SupplyType != null || x.TaxableValue != default) && x.ActionFlag != "R" && x.ActionFlag != "D").Select(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)).Sum()).ToString();
            }
            return result;
        }

        #endregion ECOM URP2C Detail
    }
}
