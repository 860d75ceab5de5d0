/*
 * Builds the summary panel for advance-paid tax liability rows by filtering the TaxLiabilities
 * list, counting distinct POS and SupplyType pairs, and summing the advance and tax amounts into
 * whole-number strings. A flag chooses whether rows with ActionFlag "R" or "D" are counted; each
 * total re-runs the same filter over the list.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// A row counts only if it has a non-empty POS, a non-empty SupplyType or a non-null
        /// AdvanceReceivedAmt. The "R" and "D" checks are exact, case-sensitive string comparisons.
        /// </summary>
        public static GSTRSummaryPanelModel GetAtSummary(Gstr1 gstr1A,bool IncludeRejectedDeletedRecord=false)
        {
            GSTRSummaryPanelModel Gstr1Model = new GSTRSummaryPanelModel();
            Gstr1Model.SectionTitle = "AT - Adv. Paid";
            // ViewMode is null when gstr1A is null; the count and totals then fall back to "0".
            Gstr1Model.ViewMode = gstr1A?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                Gstr1Model.NoOfSupplier = "NA";
                // Counts distinct POS and SupplyType pairs, not rows. For example, three rows (POS
                // 27, Inter), (POS 27, Inter) and (POS 29, Inter) give "2". A null gstr1A or
                // TaxLiabilities stops the whole ?. chain, so "0" is used.
                Gstr1Model.NoOfRecords = gstr1A?.TaxLiabilities
                ?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)
                ?.Select(x => new { x.POS, x.SupplyType }).Distinct().Count().ToString() ?? "0";
                Gstr1Model.TotalInvoiceNoteVoucherValue = "NA";
                // A null source list makes Sum yield null, and Convert.ToInt64(null) returns 0.
                // Null row amounts are skipped by Sum, and the total is rounded to a whole number
                // rather than truncated.
                Gstr1Model.TotalTaxableValue = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.AdvanceReceivedAmt)).ToString();
                Gstr1Model.TotalIGST = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.IGSTAmt)).ToString();
                Gstr1Model.TotalCGST = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.CGSTAmt)).ToString();
                Gstr1Model.TotalSGST = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.SGSTAmt)).ToString();
                Gstr1Model.TotalCess = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.InvCessAmt)).ToString();
                // Null parts count as 0 per row, and rounding happens once after summing. So
                // TotalTax need not equal the sum of the rounded parts: IGST 0.4 and CGST 0.4 give
                // component totals of 0 and 0 but a TotalTax of 1.
                Gstr1Model.TotalTax = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                Gstr1Model.NoOfSupplier = "NA";
                // Same pair count as the other branch, but rows flagged "R" or "D" are dropped
                // before the pairs are taken.
                Gstr1Model.NoOfRecords = gstr1A?.TaxLiabilities
                ?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null))
                ?.Select(x => new { x.POS, x.SupplyType }).Distinct().Count().ToString() ?? "0";
                Gstr1Model.TotalInvoiceNoteVoucherValue = "NA";
                Gstr1Model.TotalTaxableValue = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x=> !(x.ActionFlag == "R" || x.ActionFlag == "D") && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null) ).Sum(t => t.AdvanceReceivedAmt)).ToString();
                Gstr1Model.TotalIGST = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t.IGSTAmt)).ToString();
                Gstr1Model.TotalCGST = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t.CGSTAmt)).ToString();
                Gstr1Model.TotalSGST = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t.SGSTAmt)).ToString();
                Gstr1Model.TotalCess = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => t.InvCessAmt)).ToString();
                Gstr1Model.TotalTax = Convert.ToInt64(gstr1A?.TaxLiabilities?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return Gstr1Model;
        }
    }
}
