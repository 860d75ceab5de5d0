/*
 * Builds the ECOM URP2B summary panel for a GSTR-1A return from its EcomUrpToBDetail rows, giving
 * counts of suppliers and records plus rounded money totals as strings. One flag picks the row
 * set. When it is false, rows whose ActionFlag is "R" or "D" are left out. In both branches a row
 * counts only if at least one of RTIN, SupplierInvoiceVal, InvNo or InvoiceType is set, so fully
 * blank rows are ignored.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
      
        /// <summary>
        /// If gstr1A or its detail list is null, the ?. chains short-circuit. The two counts then
        /// stay null, while each Convert.ToInt64 total receives null and becomes "0".
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToBDetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            var EcomUrp2BSummary = new GSTRSummaryPanelModel();
            EcomUrp2BSummary.SectionTitle = "ECOM - URP2B";
            // ViewMode is copied as is, so a null return gives a null ViewMode rather than an
            // error.
            EcomUrp2BSummary.ViewMode = gstr1A?.ViewMode;
            // True means every non-blank row is summarised, whatever its ActionFlag.
            if (IncludeRejectedDeletedRecord)
            {
                // Distinct RTIN values are counted, and rows with a null RTIN add one more
                // distinct value if any exist.
                EcomUrp2BSummary.NoOfSupplier = gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => x.RTIN).Distinct().Count().ToString();
                // Anonymous-type instances compare by their six fields, so several rows of the
                // same invoice count as one record. For example, two rows sharing RTIN, InvNo,
                // date, value, POS and type give a count of 1.
                EcomUrp2BSummary.NoOfRecords = gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                // The sum runs over the distinct invoices, not the raw rows, so an invoice value
                // of 1000 split across two rows adds 1000, not 2000. Convert.ToInt64 rounds to the
                // nearest whole number, with halves going to the even neighbour.
                EcomUrp2BSummary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                // Taxable value and the tax totals below are summed over every matching row,
                // because they belong to the individual lines, not to the invoice.
                EcomUrp2BSummary.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t.TaxableValue)).ToString();
                EcomUrp2BSummary.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                EcomUrp2BSummary.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                EcomUrp2BSummary.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                EcomUrp2BSummary.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Total tax adds IGST, CGST, SGST and cess for each row, counting a missing amount
                // as 0. For example, 18 + 0 + 0 + 1 gives 19.
                EcomUrp2BSummary.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // An ActionFlag of null or any value other than "R" and "D" keeps the row. The
                // remaining filter and aggregates match the branch above.
                EcomUrp2BSummary.NoOfSupplier = gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => x.RTIN).Distinct().Count().ToString();
                EcomUrp2BSummary.NoOfRecords = gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                EcomUrp2BSummary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                EcomUrp2BSummary.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t.TaxableValue)).ToString();
                EcomUrp2BSummary.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                EcomUrp2BSummary.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                EcomUrp2BSummary.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                EcomUrp2BSummary.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                EcomUrp2BSummary.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }


            // Fields that were never assigned, such as the counts when there are no detail rows,
            // keep whatever defaults the model gives them.
            return EcomUrp2BSummary;
        }
    }
    
}
