/*
 * Builds two summary panels for a Gstr4 return, one from the advance adjusted amendment rows and
 * one from the TDS rows. Each drops rows that carry no key field or amount, counts distinct keys
 * and sums the tax columns. Sums pass through Convert.ToInt64, so a missing list yields "0" and
 * fractional totals are rounded to whole numbers. Columns a section lacks are set to "NA".
 */
namespace EvviTo.Core
{
    using EvviTo.API;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class GSTR4Tools
    {
        public static GSTRSummaryPanelModel GetAdvAdjustedAmedmentSummary(Gstr4 gstr4)
        {
            // gstr4 must not be null, because ViewMode is read without a null check and the later
            // ?. only guards a missing list. Rows count once per distinct POS and SupplyType pair,
            // so two rows with the same pair give a record count of 1. Sum skips null amounts,
            // while TotalTax treats each null tax as 0 within its row.
            GSTRSummaryPanelModel summaryPanelModel = new GSTRSummaryPanelModel
            {
                SectionTitle = "ATAAdj - Adv. Adjusted Amedment",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = gstr4?.AdvanceAdjustedAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt.HasValue)?.Select(x => new { x.POS, x.SupplyType })?.Distinct()?.Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = Convert.ToInt64(gstr4?.AdvanceAdjustedAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt.HasValue)?.Sum(t => t.AdvanceAdjustedAmt)).ToString(),
                TotalIGST = Convert.ToInt64(gstr4?.AdvanceAdjustedAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt.HasValue)?.Sum(t => t.IGSTAmt)).ToString(),
                TotalCGST = Convert.ToInt64(gstr4?.AdvanceAdjustedAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt.HasValue)?.Sum(t => t.CGSTAmt)).ToString(),
                TotalSGST = Convert.ToInt64(gstr4?.AdvanceAdjustedAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt.HasValue)?.Sum(t => t.SGSTAmt)).ToString(),
                TotalCess = Convert.ToInt64(gstr4?.AdvanceAdjustedAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt.HasValue)?.Sum(t => t.InvCessAmt)).ToString(),
                TotalTax = Convert.ToInt64(gstr4?.AdvanceAdjustedAmedment?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmt.HasValue)?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString()
            };

            return summaryPanelModel;
        }

        public static GSTRSummaryPanelModel GetTDSSummary(Gstr4 gstr4)
        {
            // Suppliers are distinct CTIN values, and rows kept only for their GrossValue share
            // one group for a missing CTIN. Records are distinct CTIN and GrossValue pairs, so a
            // repeated row with equal values counts once. TotalTax adds only CGST and SGST,
            // matching the columns this panel fills.
            GSTRSummaryPanelModel summaryPanelModel = new GSTRSummaryPanelModel
            {
                SectionTitle = "TDS",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = gstr4?.TDSDetails?.Where(x => !string.IsNullOrEmpty(x.CTIN) || x.GrossValue.HasValue)?.Select(x => new { x.CTIN })?.Distinct()?.Count().ToString() ?? "0",
                NoOfRecords = gstr4?.TDSDetails?.Where(x => !string.IsNullOrEmpty(x.CTIN) || x.GrossValue.HasValue)?.Select(x => new { x.CTIN, x.GrossValue })?.Distinct()?.Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = Convert.ToInt64(gstr4?.TDSDetails?.Where(x => !string.IsNullOrEmpty(x.CTIN) || x.GrossValue.HasValue)?.Sum(t => t.GrossValue)).ToString(),
                TotalIGST = "NA",
                TotalCGST = Convert.ToInt64(gstr4?.TDSDetails?.Where(x => !string.IsNullOrEmpty(x.CTIN) || x.GrossValue.HasValue)?.Sum(t => t.CGSTAmt)).ToString(),
                TotalSGST = Convert.ToInt64(gstr4?.TDSDetails?.Where(x => !string.IsNullOrEmpty(x.CTIN) || x.GrossValue.HasValue)?.Sum(t => t.SGSTAmt)).ToString(),
                TotalCess = "NA",
                TotalTax = Convert.ToInt64(gstr4?.TDSDetails?.Where(x => !string.IsNullOrEmpty(x.CTIN) || x.GrossValue.HasValue)?.Sum(t => (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0))).ToString()
            };
            return summaryPanelModel;
        }

        /// <summary>
        /// The list is public and settable, so any caller can replace or edit this one shared list.
        /// Besides the single-letter codes, it also holds an empty string.
        /// </summary>
        public static List<string> ActionFlagAllowedList { get; set; } = new List<string>() { "D", "A", "M", "R", "P", "U", "N", "" };
    }
}
