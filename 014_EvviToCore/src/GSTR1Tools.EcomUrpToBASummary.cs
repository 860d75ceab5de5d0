/*
 * Builds the summary panel for the ECOM URP2BA section of a Gstr1 return by filtering its
 * EcomUrpToBaDetail rows and turning counts and amount totals into strings on a
 * GSTRSummaryPanelModel. Each figure runs its own LINQ query over the same list. The two branches
 * differ only in whether rows flagged "R" or "D" are kept.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows;
namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Callers choose whether rejected or deleted rows count. IncludeReverseChargeRecord is
        /// never read here, so it changes nothing.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToBaDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            var summarypanelmodel = new GSTRSummaryPanelModel();
            summarypanelmodel.SectionTitle = "ECOM - URP2BA";
            // ViewMode is copied as it stands, and is null when gstr1 is null.
            summarypanelmodel.ViewMode = gstr1?.ViewMode;
            // When true, only the "has some data" filter applies. A row passes it if any one of
            // six fields is non-null. A row with all six null is treated as an empty line and
            // skipped.
            if (IncludeRejectedDeletedRecord == true)
            {
                // Counts distinct RTIN values among the kept rows. All rows with a null RTIN count
                // together as a single supplier. If gstr1 or its list is null, the
                // null-conditional chain stops early and the string is null, not "0".
                summarypanelmodel.NoOfSupplier = gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => x.RTIN).Distinct().Count().ToString();
                // Anonymous types compare by value, so rows that repeat all six listed fields
                // count as one record. Two rows for the same invoice that differ only in rate or
                // taxable value are counted once.
                summarypanelmodel.NoOfRecords = gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                // The invoice value is summed over the deduplicated tuples, not the raw rows. This
                // keeps an invoice split into several rows from being counted more than once. For
                // example, two rows for invoice A worth 1000 give 1000 here, not 2000.
                summarypanelmodel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                // Taxable value is summed per row with no deduplication, because each row carries
                // its own share. In the two-row example, rows of 400 and 600 give 1000.
                summarypanelmodel.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t.TaxableValue)).ToString();
                // A missing tax amount counts as 0. Each total is passed through Convert.ToInt64
                // before ToString, so the panel shows a whole number.
                summarypanelmodel.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summarypanelmodel.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summarypanelmodel.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summarypanelmodel.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Total tax adds IGST, CGST, SGST and cess for each row, with missing parts taken
                // as 0. It should therefore match the sum of the four totals above, apart from
                // differences from converting each total to a whole number.
                summarypanelmodel.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // This branch also drops rows whose ActionFlag is exactly "R" or "D". A null or
                // any other flag still passes. The same six-field filter then applies.
                summarypanelmodel.NoOfSupplier = gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => x.RTIN).Distinct().Count().ToString();
                summarypanelmodel.NoOfRecords = gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                // As in the other branch, invoice value is deduplicated by the six-field tuple,
                // while the tax figures below are summed per row.
                summarypanelmodel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                summarypanelmodel.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t.TaxableValue)).ToString();
                summarypanelmodel.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summarypanelmodel.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summarypanelmodel.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summarypanelmodel.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                summarypanelmodel.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToBaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.OriginalRTIN != null || x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // The model is returned even when there is no data. In that case ViewMode and the
            // count strings may be null.
            return summarypanelmodel;
        }
    }

}
