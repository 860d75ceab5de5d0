/*
 * Builds the display summary for the amended tax-paid, advance-adjusted section of a Gstr1 from
 * its taxPaidAmedment list. A row counts only if it has a POS, a supply type or an adjusted
 * amount. By default, rows flagged R or D are also left out. Each total is a separate LINQ pass
 * over the same filtered rows, converted to a whole number and returned as text.
 */
using System;
using System.Linq;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// A null gstr1 or a null list gives "0" for the record count. Because Convert.ToInt64 of
        /// null is 0, it also gives "0" for every total, and ViewMode is null.
        /// </summary>
        public static GSTRSummaryPanelModel GetTxpdASummary(Gstr1 gstr1,bool IncludeRejectedDeletedRecord=false)
        {
            GSTRSummaryPanelModel obj = new GSTRSummaryPanelModel();
            obj.SectionTitle = "Tax Paid - Adv. AdjustedA";
            obj.ViewMode = gstr1?.ViewMode;

            // When true, rows are kept whatever their ActionFlag; the filter that drops rows with
            // no POS, supply type or amount still applies.
            if (IncludeRejectedDeletedRecord)
            { 
                obj.NoOfSupplier = "NA";

                // Counts distinct POS and SupplyType pairs, not rows. Anonymous types compare by
                // value, so rows (A, X), (A, X), (B, Y) give "2".
                obj.NoOfRecords = gstr1?.taxPaidAmedment?
                .Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)?
                .Select(x => new { x.POS, x.SupplyType }).Distinct().Count().ToString()
                ?? "0";

                obj.TotalInvoiceNoteVoucherValue = "NA";

                // Convert.ToInt64 rounds half to even on a fractional sum, so 10.5 shows as 10 and
                // 11.5 as 12.
                obj.TotalTaxableValue = Convert.ToInt64(gstr1?.taxPaidAmedment?
                .Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)
                .Sum(t => t.AdvanceAdjustedAmount)).ToString();

                obj.TotalIGST = Convert.ToInt64(gstr1?.taxPaidAmedment?.
               Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.IGSTAmt)).ToString();

                obj.TotalCGST = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.CGSTAmt)).ToString();

                obj.TotalSGST = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.SGSTAmt)).ToString();

                obj.TotalCess = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.InvCessAmt)).ToString();

                // Adds the four tax parts for each row, counting a missing part as 0, then
                // converts once. So TotalTax can differ from the separately converted totals
                // above: IGST 0.6 and CGST 0.6 show as 1 each, yet the tax total of 1.2 shows as
                // 1.
                obj.TotalTax = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }
            else {
                // NoOfSupplier and TotalInvoiceNoteVoucherValue are the fixed text "NA" in both
                // branches.
                obj.NoOfSupplier = "NA";

                // Same as the other branch, but rows whose ActionFlag is exactly "R" or "D" are
                // dropped; a null ActionFlag passes the test.
                obj.NoOfRecords = gstr1?.taxPaidAmedment?
                .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null))?
                .Select(x => new { x.POS,x.SupplyType }).Distinct().Count().ToString()
                ?? "0";

                obj.TotalInvoiceNoteVoucherValue = "NA";

                obj.TotalTaxableValue = Convert.ToInt64(gstr1?.taxPaidAmedment?
                .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null))
                .Sum(t => t.AdvanceAdjustedAmount)).ToString();

                obj.TotalIGST = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.IGSTAmt)).ToString();

                obj.TotalCGST = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.CGSTAmt)).ToString();

                obj.TotalSGST = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.SGSTAmt)).ToString();

                obj.TotalCess = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.InvCessAmt)).ToString();

                obj.TotalTax = Convert.ToInt64(gstr1?.taxPaidAmedment?.
                Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0)+ (t?.SGSTAmt ?? 0)+ (t?.InvCessAmt ?? 0))).ToString();
            }

            return obj;
        }
    }
}
