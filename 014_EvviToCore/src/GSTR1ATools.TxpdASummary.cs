/*
 * Builds the summary panel for amended tax-paid advance-adjusted records on a Gstr1, so the caller
 * gets one row of display strings rather than the raw list. Each figure filters the records and
 * then counts or sums them on its own. The flag decides whether records marked "R" or "D" are
 * dropped. When the return or its list is null, every figure becomes "0".
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// IncludeRejectedDeletedRecord defaults to false, which leaves out records whose
        /// ActionFlag is "R" or "D". Only true keeps every record.
        /// </summary>
        public static GSTRSummaryPanelModel GetTxpdASummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            var gstr1ASummaryModel = new GSTRSummaryPanelModel();
            gstr1ASummaryModel.SectionTitle = "Tax Paid - Adv. AdjustedA";
            // The null-conditional lets a null gstr1A still return a model. That model has a null
            // ViewMode and zeroed totals.
            gstr1ASummaryModel.ViewMode = gstr1A?.ViewMode;

            // Both branches keep a record only if it has a POS, a SupplyType or a non-null
            // AdvanceAdjustedAmount. Rows with none of these are treated as empty and ignored.
            if (IncludeRejectedDeletedRecord)
            {
                gstr1ASummaryModel.NoOfSupplier = "NA";
                // Counts distinct POS and SupplyType pairs, not raw rows. Records ("07","INTER"),
                // ("07","INTER") and ("29","INTRA") give "2". The ?? "0" covers a null return or
                // list.
                gstr1ASummaryModel.NoOfRecords = gstr1A?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Select(x => new { x.POS, x.SupplyType }).Distinct().Count().ToString() ?? "0";
                gstr1ASummaryModel.TotalInvoiceNoteVoucherValue = "NA";
                // The advance adjusted amount is shown as the taxable value. Convert.ToInt64 turns
                // a null sum into 0 and rounds any fraction to the nearest whole number.
                gstr1ASummaryModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.AdvanceAdjustedAmount)).ToString();
                gstr1ASummaryModel.TotalIGST = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.IGSTAmt)).ToString();
                gstr1ASummaryModel.TotalCGST = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.CGSTAmt)).ToString();
                gstr1ASummaryModel.TotalSGST = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.SGSTAmt)).ToString();
                gstr1ASummaryModel.TotalCess = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.InvCessAmt)).ToString();
                // TotalTax adds IGST, CGST, SGST and cess per record, treating each null part as
                // 0. A record with IGST 18 and cess null adds 18.
                gstr1ASummaryModel.TotalTax = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                gstr1ASummaryModel.NoOfSupplier = "NA";
                // A null ActionFlag passes this test, so only the exact values "R" and "D" are
                // excluded.
                gstr1ASummaryModel.NoOfRecords = gstr1A?.taxPaidAmedment?.Where(x => x.ActionFlag != "R" & x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Select(x => new { x.POS, x.SupplyType }).Distinct().Count().ToString() ?? "0";
                gstr1ASummaryModel.TotalInvoiceNoteVoucherValue = "NA";
                // The remaining totals repeat the include-all branch with the same action-flag
                // filter. This keeps the count and the sums over the same set of records.
                gstr1ASummaryModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => x.ActionFlag != "R" & x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.AdvanceAdjustedAmount)).ToString();
                gstr1ASummaryModel.TotalIGST = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => x.ActionFlag != "R" & x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.IGSTAmt)).ToString();
                gstr1ASummaryModel.TotalCGST = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => x.ActionFlag != "R" & x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.CGSTAmt)).ToString();
                gstr1ASummaryModel.TotalSGST = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => x.ActionFlag != "R" & x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.SGSTAmt)).ToString();
                gstr1ASummaryModel.TotalCess = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => x.ActionFlag != "R" & x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.InvCessAmt)).ToString();
                gstr1ASummaryModel.TotalTax = Convert.ToInt64(gstr1A?.taxPaidAmedment?.Where(x => x.ActionFlag != "R" & x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            return gstr1ASummaryModel;
        }
    }
}
