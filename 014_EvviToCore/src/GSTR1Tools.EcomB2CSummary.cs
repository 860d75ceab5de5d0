/*
 * Builds the ECOM B2C summary panel for a GSTR-1 return from its EcomB2cDetail rows, giving each
 * count and tax total as a string. A flag chooses whether rows flagged "R" or "D" are kept, and
 * every figure then reruns the same row filter; the supplier and invoice-value figures are fixed
 * to "NA".
 */
using System;
using System.Linq;


namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        #region Summary Tab for Ecom Sales B2C
        /// <summary>
        /// When IncludeRejectedDeletedRecord is false, rows whose ActionFlag is "R" or "D" are
        /// dropped, while a null ActionFlag is kept. If gstr1 or its EcomB2cDetail is null,
        /// NoOfRecords comes back null but each total becomes "0", since Convert.ToInt64 of a null
        /// object gives zero.
        /// </summary>
        public static Core.GSTRSummaryPanelModel GetEcomB2cDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            Core.GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();

            summary.SectionTitle = "ECOM - B2C";
            summary.ViewMode = gstr1?.ViewMode;

            if (IncludeRejectedDeletedRecord)
            {
                summary.NoOfSupplier = "NA";
                // A row counts only if at least one of STIN, POS, SupplyType or TaxableValue is
                // set, so fully blank rows are skipped. Anonymous types compare by value, so rows
                // that match on STIN, POS, SupplyType, Rate and TaxableValue count once: two
                // identical rows give a count of 1, yet the totals below add both.
                summary.NoOfRecords = gstr1?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Select(x => new { x.STIN, x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();


                summary.TotalInvoiceNoteVoucherValue = "NA";

                // Each total is summed as a double and then passed to Convert.ToInt64, which
                // rounds to the nearest whole number with ties going to the even one, so 2.5
                // becomes 2 and 3.5 becomes 4.
                summary.TotalTaxableValue = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t.TaxableValue))).ToString();


                // A missing tax amount counts as zero through the null-coalescing default.
                summary.TotalIGST = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt) ?? default(double)))).ToString();


                summary.TotalCGST = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => (t?.CGSTAmt) ?? default(double)))).ToString();


                summary.TotalSGST = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => (t?.SGSTAmt) ?? default(double)))).ToString();


                summary.TotalCess = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => (t?.InvCessAmt) ?? default(double)))).ToString();

                // The four amounts are added per row before rounding, so TotalTax can differ from
                // the sum of the four rounded totals above: IGST 0.4 plus CGST 0.4 gives 1 here
                // but 0 and 0 above.
                summary.TotalTax = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => ((t?.IGSTAmt) ?? default(double)) + ((t?.CGSTAmt) ?? default(double)) + ((t?.SGSTAmt) ?? default(double)) + ((t?.InvCessAmt) ?? default(double))))).ToString();

            }
            else
            {
                summary.NoOfSupplier = "NA";
                // Same count and distinct rule as the other branch, with the ActionFlag check
                // applied before the blank-row test.
                summary.NoOfRecords = gstr1?.EcomB2cDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Select(x => new { x.STIN, x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();


                summary.TotalInvoiceNoteVoucherValue = "NA";

                summary.TotalTaxableValue = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t.TaxableValue))).ToString();


                summary.TotalIGST = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt) ?? default(double)))).ToString();


                summary.TotalCGST = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => (t?.CGSTAmt) ?? default(double)))).ToString();


                summary.TotalSGST = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => (t?.SGSTAmt) ?? default(double)))).ToString();


                summary.TotalCess = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => (t?.InvCessAmt) ?? default(double)))).ToString();

                summary.TotalTax = (Convert.ToInt64(gstr1?.EcomB2cDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => ((t?.IGSTAmt) ?? default(double)) + ((t?.CGSTAmt) ?? default(double)) + ((t?.SGSTAmt) ?? default(double)) + ((t?.InvCessAmt) ?? default(double))))).ToString();

            }

            return summary;
        }
        #endregion
    }
}
