/*
 * Builds the summary-panel figures for three GSTR-2 sections: advance tax paid under reverse
 * charge, advances adjusted under reverse charge, and ITC reversal. Each method reads one
 * collection from the given Gstr2 and returns display-ready strings, with "NA" for columns the
 * section does not report. The two advance methods filter their rows the same way, then count and
 * total them. The methods share no state, so they can be called in any order.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        public static GSTRSummaryPanelModel GetAdvTaxPaidSummary(Gstr2 gstr2)
        {
            // Each total is rounded to two places and formatted with "N2" in the current culture,
            // so 1234.567 shows as "1,234.57" where the comma is the group separator. TotalTax
            // adds IGST, CGST, SGST and cess per row, counting a missing component as 0.
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "Tax Liability Under Reverse Charge",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = gstr2?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Select(x => new { POS = x.POS, SupplyType = x.SupplyType }).Distinct().Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.AdvanceReceivedAmt)), 2).ToString("N2"),
                TotalIGST = Math.Round(Convert.ToDouble(gstr2?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.IGSTAmt)), 2).ToString("N2"),
                TotalCGST = Math.Round(Convert.ToDouble(gstr2?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.CGSTAmt)), 2).ToString("N2"),
                TotalSGST = Math.Round(Convert.ToDouble(gstr2?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.SGSTAmt)), 2).ToString("N2"),
                TotalCess = Math.Round(Convert.ToDouble(gstr2?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.InvCessAmt)), 2).ToString("N2"),
                TotalTax = Math.Round(Convert.ToDouble(gstr2?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2"),
            };
        }

        /// <summary>
        /// Applies the same filter, distinct-pair count and rounding rules as the advance-paid
        /// summary, but reads the advance-adjusted list. It also uses AdvanceReceivedAmt as the
        /// taxable value.
        /// </summary>
        public static GSTRSummaryPanelModel GetAdvTaxAdjustedSummary(Gstr2 gstr2)
        {
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "ATAdj - Adv. Adjusted",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords =gstr2?.AdvanceAdjustedForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Select(x => new { POS = x.POS, SupplyType = x.SupplyType }).Distinct().Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.AdvanceAdjustedForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.AdvanceReceivedAmt)), 2).ToString("N2"),
                TotalIGST = Math.Round(Convert.ToDouble(gstr2?.AdvanceAdjustedForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.IGSTAmt)), 2).ToString("N2"),
                TotalCGST = Math.Round(Convert.ToDouble(gstr2?.AdvanceAdjustedForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.CGSTAmt)), 2).ToString("N2"),
                TotalSGST = Math.Round(Convert.ToDouble(gstr2?.AdvanceAdjustedForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.SGSTAmt)), 2).ToString("N2"),
                TotalCess = Math.Round(Convert.ToDouble(gstr2?.AdvanceAdjustedForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.InvCessAmt)), 2).ToString("N2"),
                TotalTax = Math.Round(Convert.ToDouble(gstr2?.AdvanceAdjustedForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2"),
            };
        }

        /// <summary>
        /// NoOfRecords is the raw size of ItcReversal, with no filtering and no de-duplication. A
        /// null gstr2 or a null list gives "0".
        /// </summary>
        public static GSTRSummaryPanelModel GetItcReversalSummarySec14(Gstr2 gstr2)
        {
            // This section reports no money totals, so every amount column is fixed to "NA".
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "ITC Reversal",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = gstr2?.ItcReversal?.Count.ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = "NA",
                TotalIGST = "NA",
                TotalCGST = "NA",
                TotalSGST = "NA",
                TotalCess = "NA",
                TotalTax = "NA",
            };
        }
    }
}
