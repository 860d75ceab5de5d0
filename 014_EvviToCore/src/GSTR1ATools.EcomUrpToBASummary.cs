/*
 * Builds the summary panel for the "ECOM - URP2BA" section of a GSTR-1A return from its
 * EcomUrpToBaDetail rows. Rows whose six identifying fields are all null are skipped. The
 * remaining rows give a supplier count, a record count, the invoice value and tax totals, each
 * formatted as a string. Rejected and deleted rows are left out unless the caller asks for them.
 */
using System;
using System.Linq;
using System.Data;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        #region ECOM - URP2BA

        /// <summary>
        /// Each figure is a separate LINQ query over the same filtered rows. If gstr1A or its
        /// detail list is null, the null-conditional chains make both count strings null. In that
        /// case every total becomes "0", because the null result goes to Convert.ToInt64 as an
        /// object, which returns 0 for null.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToBaDetailSummary(Gstr1 gstr1A, Boolean IncludeRejectedDeletedRecord = false, Boolean IncludeReverseChargeRecord = false)
        {
            GSTRSummaryPanelModel panel = new GSTRSummaryPanelModel();
            panel.SectionTitle = "ECOM - URP2BA";
            panel.ViewMode = gstr1A?.ViewMode;

            // True keeps every row, whatever its ActionFlag. False drops rows flagged exactly "R"
            // or "D". The comparison is ordinal and case-sensitive, so a row flagged "r" is kept.
            if (IncludeRejectedDeletedRecord)
            {
                // Counts distinct RTIN values among the kept rows. A null RTIN counts as one
                // supplier of its own.
                panel.NoOfSupplier = gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => x.RTIN).Distinct().Count().ToString();
                // Distinct compares the anonymous type by value across all six fields. Two rows
                // that repeat the same RTIN, invoice number, date, value, POS and type count as
                // one record, as with one invoice split over two tax-rate lines.
                panel.NoOfRecords = gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                // Uses the same de-duplicated key as the record count, so a split invoice adds its
                // SupplierInvoiceVal once. For example, two rows of one invoice worth 1180 give
                // 1180, not 2360. Convert.ToInt64 rounds halves to even, so 2.5 becomes 2 and 3.5
                // becomes 4.
                panel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                // Unlike the invoice value, taxable value and tax amounts sum every kept row
                // without de-duplication. Each line of a split invoice adds its own share.
                panel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t.TaxableValue)).ToString();
                // A null tax amount counts as 0, so rows missing a tax component do not make the
                // sum null.
                panel.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.IGSTAmt ?? 0d)).ToString();
                panel.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.CGSTAmt ?? 0d)).ToString();
                panel.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.SGSTAmt ?? 0d)).ToString();
                panel.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.InvCessAmt ?? 0d)).ToString();
                // The total tax is the sum of IGST, CGST, SGST and cess, worked out row by row.
                // For example, a row with IGST 90, CGST null, SGST null and cess 10 adds 100.
                // Rounding happens once, on the grand total, not per component.
                panel.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => (t?.IGSTAmt ?? 0d) + (t?.CGSTAmt ?? 0d) + (t?.SGSTAmt ?? 0d) + (t?.InvCessAmt ?? 0d))).ToString();
            }
            else
            {
                // Same queries as the branch above, but the kept rows exclude ActionFlag "R" and
                // "D" before the six-field non-null check.
                panel.NoOfSupplier = gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => x.RTIN).Distinct().Count().ToString();
                panel.NoOfRecords = gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                panel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                panel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t.TaxableValue)).ToString();
                panel.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.IGSTAmt ?? 0d)).ToString();
                panel.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.CGSTAmt ?? 0d)).ToString();
                panel.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.SGSTAmt ?? 0d)).ToString();
                panel.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.InvCessAmt ?? 0d)).ToString();
                panel.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToBaDetail?.Where(x => (x.ActionFlag != "R" && x.ActionFlag != "D") && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => (t?.IGSTAmt ?? 0d) + (t?.CGSTAmt ?? 0d) + (t?.SGSTAmt ?? 0d) + (t?.InvCessAmt ?? 0d))).ToString();
            }

            // The panel always has SectionTitle set. ViewMode is copied from the return, or left
            // null when there is no return.
            return panel;
        }

        #endregion
    }
}
