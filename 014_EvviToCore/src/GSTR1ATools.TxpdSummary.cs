/*
 * Builds the summary panel figures for the tax-paid, advance-adjusted section from gstr1A.taxPaid.
 * A row counts only if it has a POS, a SupplyType or an AdvanceAdjustedAmount. When
 * IncludeRejectedDeletedRecord is false, rows whose ActionFlag is "R" or "D" are also left out;
 * that filter is the only difference between the two branches.
 */
using System;
using System.Linq;
using EvviTo.API;

#region Amendment Tools

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Every figure is returned as a string. The supplier count and the invoice value are fixed
        /// to NA because this section has neither.
        /// </summary>
        public static GSTRSummaryPanelModel GetTxpdSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            // txpd
            var TxpdSummaryPanelModel = new GSTRSummaryPanelModel();
            TxpdSummaryPanelModel.SectionTitle = "Tax Paid - Adv. Adjusted";
            TxpdSummaryPanelModel.ViewMode = gstr1A?.ViewMode;

            if (IncludeRejectedDeletedRecord)
            {
                TxpdSummaryPanelModel.NoOfSupplier = "NA";
                // NoOfRecords counts distinct (POS, SupplyType) pairs, not rows. Two rows for the
                // same POS and supply type at different rates count as one.
                TxpdSummaryPanelModel.NoOfRecords = gstr1A?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Select(x => new { P = x.POS, S = x.SupplyType }).Distinct().Count().ToString();
                // A null gstr1A or taxPaid makes the chain yield null, so the count falls back to
                // "0".
                if (TxpdSummaryPanelModel.NoOfRecords == null) TxpdSummaryPanelModel.NoOfRecords = "0";
                TxpdSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
                // TotalTaxableValue holds the sum of AdvanceAdjustedAmount. Sum skips null
                // amounts, and a null list gives null, which Convert.ToInt64 turns into 0.
                // Fractions round to the nearest whole number with halves to even, so 10.5 becomes
                // 10 and 11.5 becomes 12.
                TxpdSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.AdvanceAdjustedAmount)).ToString();
                TxpdSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.IGSTAmt)).ToString();
                TxpdSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.CGSTAmt)).ToString();
                TxpdSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.SGSTAmt)).ToString();
                TxpdSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => t.InvCessAmt)).ToString();
                // TotalTax adds the four amounts per row, counting nulls as 0, and rounds the
                // whole sum once. It can therefore differ from the rounded totals above: IGST 0.5
                // and CGST 0.5 each round to 0, yet TotalTax is 1.
                TxpdSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                TxpdSummaryPanelModel.NoOfSupplier = "NA";
                // Only an exact "R" or "D" is dropped; a row with a null ActionFlag passes.
                TxpdSummaryPanelModel.NoOfRecords = gstr1A?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Select(x => new { P = x.POS, S = x.SupplyType }).Distinct().Count().ToString();
                if (TxpdSummaryPanelModel.NoOfRecords == null) TxpdSummaryPanelModel.NoOfRecords = "0";
                TxpdSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
                TxpdSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.AdvanceAdjustedAmount)).ToString();
                TxpdSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.IGSTAmt)).ToString();
                TxpdSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.CGSTAmt)).ToString();
                TxpdSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.SGSTAmt)).ToString();
                TxpdSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => t.InvCessAmt)).ToString();
                TxpdSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            return TxpdSummaryPanelModel;
        }
    }
}

#endregion
