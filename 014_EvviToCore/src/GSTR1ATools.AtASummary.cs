/*
 * Builds the summary panel for the amended advance-received rows of the gstr1A return. It filters
 * the TaxLiabilitiesAmedment rows, counts distinct place-of-supply and supply-type pairs, and
 * totals the advance amount and each tax head as strings. Both branches use the same filter and
 * the same totals. The default branch first drops rows whose ActionFlag is R or D, and the other
 * branch keeps them. Each total enumerates the list again, and the method keeps no state between
 * calls.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Every lookup goes through null-conditional access, so a null return or a null amendment
        /// list still gives a populated panel instead of throwing.
        /// </summary>
        public static GSTRSummaryPanelModel GetAtASummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {

            var panelModel = new GSTRSummaryPanelModel();
            panelModel.SectionTitle = "AT - Adv. ReceivedA";
            // This stays null when gstr1A is null.
            panelModel.ViewMode = gstr1A?.ViewMode;

            //  R and D should not be display into 7 (Algo 8.1.2 ADVANCE TAX RECEIVED)
            if (!IncludeRejectedDeletedRecord)
            {
                // This section has no supplier count, so the panel shows the literal "NA".
                panelModel.NoOfSupplier = "NA";
                // A row counts only if it has a POS, a SupplyType or an advance amount, so fully
                // blank rows are ignored. Anonymous types compare by value, so Distinct merges
                // rows with the same pair: rows (29, INTER), (29, INTER) and (27, INTRA) count as
                // 2. If the list is null, the whole chain yields null and the ?? turns it into
                // "0".
                panelModel.NoOfRecords = gstr1A?.TaxLiabilitiesAmedment?
                    .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Select(x => new { POS = x.POS, Supply_Type = x.SupplyType })
                    .Distinct()
                    .Count().ToString() ?? "0";

                panelModel.TotalInvoiceNoteVoucherValue = "NA";
                // The taxable value here is the sum of AdvanceReceivedAmt. Convert.ToInt64 turns
                // the sum into a whole number before it becomes a string.
                panelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?
                    .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.AdvanceReceivedAmt)).ToString();

                // The IGST, CGST, SGST and cess totals repeat the same filter and differ only in
                // which amount they sum.
                panelModel.TotalIGST = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?
                    .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.IGSTAmt)).ToString();

                panelModel.TotalCGST = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.CGSTAmt)).ToString();

                panelModel.TotalSGST = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.SGSTAmt)).ToString();

                panelModel.TotalCess = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.InvCessAmt)).ToString();
                // Inside each row, a null amount counts as zero. The four heads are added per row
                // and converted once at the end, so when amounts carry fractions this figure can
                // differ from the sum of the four rounded totals above.
                panelModel.TotalTax = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // This branch keeps rows flagged R or D but otherwise applies the same blank-row
                // filter and the same totals as the default branch.
                panelModel.NoOfSupplier = "NA";
                // The distinct (POS, SupplyType) count here can be higher than in the default
                // branch, because rejected or deleted rows can add pairs.
                panelModel.NoOfRecords = gstr1A?.TaxLiabilitiesAmedment?
                    .Where(x => (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Select(x => new { POS = x.POS, Supply_Type = x.SupplyType })
                    .Distinct()
                    .Count().ToString() ?? "0";

                panelModel.TotalInvoiceNoteVoucherValue = "NA";
                // Each total in this branch matches its counterpart above, only without the
                // ActionFlag condition.
                panelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?
                    .Where(x => (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.AdvanceReceivedAmt)).ToString();

                panelModel.TotalIGST = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?
                    .Where(x => (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.IGSTAmt)).ToString();

                panelModel.TotalCGST = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x =>  (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.CGSTAmt)).ToString();

                panelModel.TotalSGST = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x => (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.SGSTAmt)).ToString();

                panelModel.TotalCess = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x => (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => t.InvCessAmt)).ToString();
                // A null amount inside a row counts as zero, the same as in the default branch.
                panelModel.TotalTax = Convert.ToInt64(gstr1A?.TaxLiabilitiesAmedment?.
                    Where(x => (!string.IsNullOrEmpty(x.POS) ||
                    !string.IsNullOrEmpty(x.SupplyType) ||
                    x.AdvanceReceivedAmt != null))
                    .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // The returned fields are all strings, ready for display, and no numeric values are
            // kept.
            return panelModel;
        }
    }
}
