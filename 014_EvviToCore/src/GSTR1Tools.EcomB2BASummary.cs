/*
 * Builds the summary panel figures for the ECOM - B2BA section of a Gstr1 return from its
 * EcomB2baDetail rows. Rows whose six identifying fields are all null are ignored. Rows flagged
 * "R" or "D" are also dropped unless the caller asks to include them. Record counts and invoice
 * values are taken over distinct invoice keys, while taxable value and tax amounts are summed over
 * every remaining row, and each figure is stored on the model as a string.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Concurrent;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// When gstr1 or its EcomB2baDetail list is null, the null-conditional chains leave
        /// NoOfSupplier and NoOfRecords null, while every total comes out as "0" because
        /// Convert.ToInt64 turns a null argument into 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomB2baDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel model=new GSTRSummaryPanelModel();
            model.SectionTitle = "ECOM - B2BA";
            model.ViewMode = gstr1?.ViewMode;
            // Both branches run the same calculations; the only difference is the ActionFlag test
            // that excludes "R" and "D" rows here.
            if (!IncludeRejectedDeletedRecord)
            {
                // Counts distinct RTIN values; filtered rows with a null RTIN together add one
                // extra distinct entry.
                model.NoOfSupplier = gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => x.RTIN).Distinct().Count().ToString();
                // The anonymous-type key compares its seven fields by value, so rows that repeat
                // the same RTIN, STIN, InvNo, date, value, POS and type count as a single record.
                model.NoOfRecords = gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                // SupplierInvoiceVal is summed over distinct keys, not rows, so an invoice spread
                // across several rows adds its value once. Example: two rows sharing a key, each
                // with value 1000 and TaxableValue 500, give NoOfRecords 1 and invoice value 1000,
                // yet taxable value 1000 on the next line.
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct()?.Sum(t => t.SupplierInvoiceVal)).ToString();
                // Unlike the invoice value, this sums every row with no de-duplication, and
                // TaxableValue is read without a null fallback.
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t.TaxableValue)).ToString();
                // Each tax sum treats a null amount as 0 through ?? 0, so one missing amount never
                // blanks the whole total.
                model.TotalIGST = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Adds IGST, CGST, SGST and cess per row, so it equals the sum of the four
                // unconverted totals above, before the single conversion to Int64.
                model.TotalTax = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // Same counts and totals as the first branch, but rows keep whatever ActionFlag
                // they carry, including "R" and "D".
                model.NoOfSupplier = gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => x.RTIN).Distinct().Count().ToString();
                model.NoOfRecords = gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct()?.Sum(t => t.SupplierInvoiceVal)).ToString();
                model.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t.TaxableValue)).ToString();
                model.TotalIGST = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                model.TotalTax = Convert.ToInt64(gstr1?.EcomB2baDetail?.Where(x => (x.OriginalInvNo != null || x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // The model is returned even when gstr1 is null, carrying the section title and null
            // view mode.
            return model;
        }
    }
}
