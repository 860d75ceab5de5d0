/*
 * Builds the summary panel for amended advances received from the return's TaxLiabilitiesAmedment
 * rows. One method filters those rows, counts distinct POS/SupplyType pairs and sums each tax
 * column into whole-number strings. The IncludeRejectedDeletedRecord flag decides whether rows
 * whose ActionFlag is "R" or "D" are kept.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Never throws on a null gstr1 or null row list: every count and total then falls back to
        /// "0", and ViewMode stays null.
        /// </summary>
        public static GSTRSummaryPanelModel GetAtASummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel gst = new GSTRSummaryPanelModel();

            gst.SectionTitle = "AT - Adv. ReceivedA";
            gst.ViewMode = gstr1?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {

                gst.NoOfSupplier = "NA";
                // A row counts only if POS, SupplyType or AdvanceReceivedAmt is present, so fully
                // blank rows are skipped. Duplicate pairs count once: rows ("29","INTER"),
                // ("29","INTER") and ("27","INTRA") give "2".
                gst.NoOfRecords = (gstr1?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue).Select(x => new { x.POS, x.SupplyType }).Distinct().Count())?.ToString() ?? "0";
                gst.TotalInvoiceNoteVoucherValue = "NA";
                // When gstr1 or its list is null, the sum is null and Convert.ToInt64 turns it
                // into 0. A fractional sum is rounded to the nearest whole number, with halves
                // going to even.
                gst.TotalTaxableValue = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue).Sum(t => t.AdvanceReceivedAmt)).ToString();
                gst.TotalIGST = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue).Sum(t => t.IGSTAmt)).ToString();
                gst.TotalCGST = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue).Sum(t => t.CGSTAmt)).ToString();
                gst.TotalSGST = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue).Sum(t => t.SGSTAmt)).ToString();
                gst.TotalCess = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue).Sum(t => t.InvCessAmt)).ToString();
                // Null amounts on a row count as zero, so IGST 100, CGST null, SGST null and cess
                // 5 add 105 to the total.
                gst.TotalTax = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                gst.NoOfSupplier = "NA";
                // The flag test is an exact, case-sensitive match, so rows with a null or
                // lowercase flag are kept. Otherwise the pair counting matches the other branch.
                gst.NoOfRecords = (gstr1?.TaxLiabilitiesAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)).Select(x => new { x.POS, x.SupplyType }).Distinct().Count())?.ToString() ?? "0";
                gst.TotalInvoiceNoteVoucherValue = "NA";
                gst.TotalTaxableValue = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)).Sum(t => t.AdvanceReceivedAmt)).ToString();
                gst.TotalIGST = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)).Sum(t => t.IGSTAmt)).ToString();
                gst.TotalCGST = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)).Sum(t => t.CGSTAmt)).ToString();
                gst.TotalSGST = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)).Sum(t => t.SGSTAmt)).ToString();
                gst.TotalCess = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)).Sum(t => t.InvCessAmt)).ToString();
                // This total is built from the same filtered rows as the per-column totals above,
                // so it equals their sum except where rounding differs.
                gst.TotalTax = Convert.ToInt64(gstr1?.TaxLiabilitiesAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt.HasValue)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return gst;
        }


    }
}
