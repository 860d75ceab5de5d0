/*
 * Builds the summary-panel totals for the "ECOM - URP2C" section of a Gstr1 object from its
 * EcomUrpToCDetail rows. It keeps only rows with POS, SupplyType or TaxableValue set. Rejected and
 * deleted rows are counted only when the caller asks for them. The record count and the rounded
 * monetary totals are stored as strings, and the supplier-count and invoice-value fields are fixed
 * to "NA".
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Each total walks the detail list again with the same filter, so the figures stay
        /// consistent as long as the filter is edited the same way in every line of a branch.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToCDetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            var ParentData = new GSTRSummaryPanelModel();
            ParentData.SectionTitle = "ECOM - URP2C";
            // If gstr1A is null, the null-conditional chains leave ViewMode and NoOfRecords null.
            // Convert.ToInt64 turns the null sums into "0".
            ParentData.ViewMode = gstr1A?.ViewMode;
            // The two branches differ only in the ActionFlag test; the rest of each filter is the
            // same.
            if (IncludeRejectedDeletedRecord)
            {
                ParentData.NoOfSupplier = "NA";
                // Rows that share POS, SupplyType, Rate and TaxableValue collapse into one record.
                // Two identical rows count once here, yet both still add to the totals below.
                ParentData.NoOfRecords = gstr1A?.EcomUrpToCDetail?.Where(x => x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue ).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                ParentData.TotalInvoiceNoteVoucherValue = "NA";
                // Convert.ToInt64 rounds half to even, so a sum of 10.5 becomes 10 and 11.5
                // becomes 12. Null taxable values are skipped by Sum.
                ParentData.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => ((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) ).Sum(invs => invs.TaxableValue)).ToString();
                ParentData.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => ((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) ).Sum(invs => invs.IGSTAmt ?? 0)).ToString();
                ParentData.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => ((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) ).Sum(invs => invs.CGSTAmt ?? 0)).ToString();
                ParentData.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => ((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) ).Sum(invs => invs.SGSTAmt ?? 0)).ToString();
                ParentData.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => ((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) ).Sum(invs => invs.InvCessAmt ?? 0)).ToString();
                // A null tax component counts as 0, so a row with IGST 18 and CGST, SGST and cess
                // all null adds 18.
                ParentData.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => ((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) ).Sum(invs => (invs.IGSTAmt ?? 0) + (invs.CGSTAmt ?? 0) + (invs.SGSTAmt ?? 0) + (invs.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                ParentData.NoOfSupplier = "NA";
                // Only the flags "R" and "D" are excluded; rows with a null or any other
                // ActionFlag are kept.
                ParentData.NoOfRecords = gstr1A?.EcomUrpToCDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue ) ).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                ParentData.TotalInvoiceNoteVoucherValue = "NA";
                ParentData.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => (invs.ActionFlag != "R" && invs.ActionFlag != "D") && (((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) )).Sum(invs => invs.TaxableValue)).ToString();
                ParentData.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => (invs.ActionFlag != "R" && invs.ActionFlag != "D") && (((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) )).Sum(invs => invs.IGSTAmt ?? 0)).ToString();
                ParentData.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => (invs.ActionFlag != "R" && invs.ActionFlag != "D") && (((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) )).Sum(invs => invs.CGSTAmt ?? 0)).ToString();
                ParentData.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => (invs.ActionFlag != "R" && invs.ActionFlag != "D") && (((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) )).Sum(invs => invs.SGSTAmt ?? 0)).ToString();
                ParentData.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => (invs.ActionFlag != "R" && invs.ActionFlag != "D") && (((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) )).Sum(invs => invs.InvCessAmt ?? 0)).ToString();
                ParentData.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToCDetail?.Where(invs => (invs.ActionFlag != "R" && invs.ActionFlag != "D") && (((invs.POS != null)|| (invs.SupplyType != null)) || (invs.TaxableValue.HasValue) )).Sum(invs => (invs.IGSTAmt ?? 0) + (invs.CGSTAmt ?? 0) + (invs.SGSTAmt ?? 0) + (invs.InvCessAmt ?? 0))).ToString();
            }

            // Every field except SectionTitle is a string or pass-through, so callers display
            // these values rather than compute with them.
            return ParentData;
        }
    }
}
