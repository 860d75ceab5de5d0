/*
 * Builds the B2B summary panel for a GSTR-6 return from its B2B invoice rows, counting suppliers
 * and invoices and totalling values and taxes. Each figure is produced by its own LINQ query over
 * the same filtered rows, then stored as a string. Rows with no CTIN, invoice value or invoice
 * number are skipped, and rows flagged "R" or "D" are dropped unless the caller asks for them.
 */
using System;
using System.Linq;
using static EvviTo.Core.Gstr6;
using System.Data.Entity;
using System.Data;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {

        /// <summary>
        /// When gstr6 or its B2BInvs is null, the null-conditional chains make both counts null
        /// strings, while each total becomes "0" because Convert.ToInt64 turns a null into 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2bSummary(Gstr6 gstr6, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();
            summary.SectionTitle = "B2B";
            // ViewMode stays null when no return is passed.
            summary.ViewMode = gstr6?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                // Distinct keeps a null CTIN as one value, so rows with an invoice number but no
                // CTIN add one supplier to the count.
                summary.NoOfSupplier = gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => x.CTIN).Distinct().Count().ToString();
                // Anonymous types compare by value, so two rate lines of one invoice that share
                // CTIN, number, date, value and POS count as a single record.
                summary.NoOfRecords = gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                // POS is left out of this key, so the invoice value is added once per invoice even
                // when it repeats on every line. Rows differing only in POS count as two records
                // above but add their value once here.
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new {  x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // Taxable value is summed per row, not per invoice, since each rate line carries
                // its own share.
                summary.TotalTaxableValue = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue)).ToString();


                // Null tax amounts count as zero. Convert.ToInt64 rounds a fractional total to the
                // nearest whole number, with ties going to the even value, so 10.5 gives 10 and
                // 11.5 gives 12.
                summary.TotalIGST = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summary.TotalCGST = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summary.TotalSGST = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summary.TotalCess = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // The combined tax is added row by row before rounding, so it can differ by one
                // from the sum of the four rounded totals.
                summary.TotalTax = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t =>
                (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
        
            }
            else
            {
                // A row with a null ActionFlag passes this test and is counted.
                summary.NoOfSupplier = gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                &&( x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                summary.NoOfRecords = gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                // The same per-invoice rule as the other branch applies, now only over rows not
                // flagged "R" or "D".
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new {  x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                summary.TotalTaxableValue = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();

                summary.TotalIGST = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summary.TotalCGST = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summary.TotalSGST = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summary.TotalCess = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                summary.TotalTax = Convert.ToInt64(gstr6?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t =>
                (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // Every field holds a string, ready for display without further formatting.
            return summary;
        }
      
       

    }
}
