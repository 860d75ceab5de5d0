/*
 * Builds the summary-panel figures for three sections: advance paid, its amendment and advance
 * adjusted. Each section reads its own list on the Gstr4 model with the same logic; only the list
 * and the amount field used for the presence test differ. Every figure filters the list again, so
 * the record count and six totals come from seven separate passes over the same rows. The record
 * count is the number of distinct POS and supply-type pairs, not the number of rows. Amounts are
 * summed with nulls skipped, turned into whole numbers by Convert.ToInt64 and stored as strings. A
 * null list gives "0" everywhere, because the null-conditional chain yields null and
 * Convert.ToInt64 turns a null object into 0.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        #region Advance Paid
        #region Methods
        /// <summary>
        /// gstr4 must not be null, because ViewMode is read from it directly even though the other
        /// reads use null-conditional access. Rows are counted only if at least one of POS,
        /// SupplyType or AdvanceReceivedAmt is present, so fully blank rows never affect the
        /// figures.
        /// </summary>
        public static GSTRSummaryPanelModel GetAdvPaidSummary(Gstr4 gstr4)
        {
            // NoOfSupplier and TotalInvoiceNoteVoucherValue are fixed to "NA" because these
            // sections do not report them.
            var summaryData = new GSTRSummaryPanelModel
            {
                SectionTitle = "AT - Adv. Paid",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = (gstr4?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Select(x => new
                {
                    x.POS,
                    x.SupplyType,
                }).Distinct().Count() ?? default(int)).ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.AdvanceReceivedAmt)).ToString(),
                TotalIGST = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.IGSTAmt)).ToString(),
                TotalCGST = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.CGSTAmt)).ToString(),
                TotalSGST = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.SGSTAmt)).ToString(),
                TotalCess = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.InvCessAmt)).ToString(),
                TotalTax = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseCharge?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString()
            };

            // Convert.ToInt64 rounds to the nearest whole number, and halves go to the even
            // neighbour, so 1250.5 becomes 1250 and 1251.5 becomes 1252. TotalTax adds each row's
            // unrounded IGST, CGST, SGST and cess, with nulls as 0, and rounds once. It can
            // therefore differ from the sum of the rounded totals: a single row with IGST 0.4 and
            // CGST 0.4 gives TotalIGST "0" and TotalCGST "0" but TotalTax "1".
            return summaryData;
        }
        #endregion
        #endregion

        #region Advance Paid Tax Amedment

        #region Methods
        /// <summary>
        /// This uses the same filter, distinct-pair count and rounding rules as the advance paid
        /// summary, applied to the amendment list. gstr4 must not be null.
        /// </summary>
        public static GSTRSummaryPanelModel GetAdvPaidAmedmentSummary(Gstr4 gstr4)
        {
            // The record key here is still only POS and SupplyType, with no original period. Two
            // amendment rows with the same POS and supply type therefore count as one record
            // however many other fields they differ in, while both still add to every total.
            var summaryData = new GSTRSummaryPanelModel
            {
                SectionTitle = "ATA - Adv. Paid Amedment",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = (gstr4?.AdvTaxPaidForReverseChargeAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Select(x => new
                {
                    x.POS,
                    x.SupplyType,
                }).Distinct().Count() ?? default(int)).ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseChargeAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.AdvanceReceivedAmt)).ToString(),
                TotalIGST = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseChargeAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.IGSTAmt)).ToString(),
                TotalCGST = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseChargeAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.CGSTAmt)).ToString(),
                TotalSGST = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseChargeAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.SGSTAmt)).ToString(),
                TotalCess = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseChargeAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => t.InvCessAmt)).ToString(),
                TotalTax = Convert.ToInt64(gstr4?.AdvTaxPaidForReverseChargeAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceReceivedAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString()
            };

            // A new panel object is built on every call and nothing is kept between calls, so
            // changes to the amendment list show up the next time this runs.
            return summaryData;
        }
        #endregion
        #endregion

        #region Advance Adjusted
        #region Methods
        /// <summary>
        /// The adjusted advances use the same counting and rounding rules as the other two
        /// sections, with the adjusted amount as the presence test and the taxable total.
        /// </summary>
        public static GSTRSummaryPanelModel GetAdvAdjustedSummary(Gstr4 gstr4)
        {
            // The presence test uses AdvanceAdjustedAmt. A row with no POS, no supply type and no
            // adjusted amount is dropped from every total, TotalTax included, even if it holds
            // IGST, CGST, SGST or cess amounts.
            var summaryData = new GSTRSummaryPanelModel
            {
                SectionTitle = "ATAdj - Adv. Adjusted",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = (gstr4?.AdvanceAdjusted?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt != null).Select(x => new
                {
                    x.POS,
                    x.SupplyType,
                }).Distinct().Count() ?? default(int)).ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = Convert.ToInt64(gstr4?.AdvanceAdjusted?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt != null).Sum(t => t.AdvanceAdjustedAmt)).ToString(),
                TotalIGST = Convert.ToInt64(gstr4?.AdvanceAdjusted?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt != null).Sum(t => t.IGSTAmt)).ToString(),
                TotalCGST = Convert.ToInt64(gstr4?.AdvanceAdjusted?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt != null).Sum(t => t.CGSTAmt)).ToString(),
                TotalSGST = Convert.ToInt64(gstr4?.AdvanceAdjusted?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt != null).Sum(t => t.SGSTAmt)).ToString(),
                TotalCess = Convert.ToInt64(gstr4?.AdvanceAdjusted?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt != null).Sum(t => t.InvCessAmt)).ToString(),
                TotalTax = Convert.ToInt64(gstr4?.AdvanceAdjusted?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString()
            };

            // Worked count: rows (P1, S1, rate 5), (P1, S1, rate 12) and (P2, S1) give NoOfRecords
            // "2", yet all three rows feed the totals.
            return summaryData;
        }
        #endregion
        #endregion
    }

}
