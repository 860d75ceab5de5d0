/*
 * Builds the B2BA summary panel for a GSTR6 return. It counts distinct suppliers and records, and
 * totals the invoice value, taxable value and each tax, returning every figure as a string. A row
 * counts only if it has a CTIN, an invoice value or an invoice number. Unless the flag is set,
 * rows whose ActionFlag is "R" or "D" are also skipped. Each figure re-runs that filter over the
 * list.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {
        public static GSTRSummaryPanelModel GetB2baSummary(Gstr6 gstr6, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel ms = new GSTRSummaryPanelModel();
            ms.SectionTitle = "B2BA";
            ms.ViewMode = gstr6?.ViewMode;
            // When gstr6 or its list is null, the two counts come out null. The totals come out
            // "0", because Convert.ToInt64 turns a null object into 0.
            if (IncludeRejectedDeletedRecord)
            {
                // A null CTIN counts as one supplier of its own, so CTINs A, A and null give "2".
                ms.NoOfSupplier = gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Select(x => x.CTIN)?.Distinct().Count().ToString();
                // Rows are matched on CTIN, number, date, value and place of supply, so rows that
                // differ only in tax amounts count as one record.
                ms.NoOfRecords = gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS})?.Distinct().Count().ToString();
                // The match leaves out place of supply, so one invoice of 500 listed under two
                // places counts as two records but adds only 500. Convert.ToInt64 rounds to the
                // nearest whole number, with halves going to the even number, so 1234.5 becomes
                // 1234.
                ms.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // Taxable value is summed per row without removing duplicates, unlike the invoice
                // value above.
                ms.TotalTaxableValue = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t.TaxableValue)).ToString();
                // A missing tax amount counts as zero rather than dropping the row from the sum.
                ms.TotalIGST = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                ms.TotalCGST = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                ms.TotalSGST = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                ms.TotalCess = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Each row's four amounts are added before summing, so this equals the IGST, CGST,
                // SGST and cess totals added together, before rounding.
                ms.TotalTax = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => (t?.IGSTAmt ?? 0) + ((t?.CGSTAmt ?? 0) + ((t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))))).ToString();
            }
            else
            {
                // A null ActionFlag passes both checks, so only the exact strings "R" and "D" are
                // removed.
                ms.NoOfSupplier = gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => x.CTIN)?.Distinct().Count().ToString();
                ms.NoOfRecords = gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS })?.Distinct().Count().ToString();
                ms.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                ms.TotalTaxableValue = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t.TaxableValue)).ToString();
                ms.TotalIGST = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                ms.TotalCGST = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                ms.TotalSGST = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                ms.TotalCess = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                ms.TotalTax = Convert.ToInt64(gstr6?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + ((t?.CGSTAmt ?? 0) + ((t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))))).ToString();
            }
            return ms;
        }
    }
}
