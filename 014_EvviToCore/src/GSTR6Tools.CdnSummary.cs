/*
 * Builds the CDN summary panel for a GSTR6 return by filtering its CreditDebit rows and turning
 * counts and rounded money totals into strings. One method holds two branches with the same nine
 * queries, which differ only in whether rows whose ActionFlag is R or D are dropped. Each figure
 * re-runs its own filter over the list, so a change to one branch must be repeated in the other.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {

        /// <summary>
        /// A null gstr6 or a null CreditDebit list still yields a panel. The counts fall back to
        /// "0" through the null-coalescing operator, and the totals become "0" because
        /// Convert.ToInt64 turns a null argument into 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnSummary(Gstr6 gstr6, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();
            summary.SectionTitle = "CDN";
            summary.ViewMode = gstr6?.ViewMode;
            // In both branches a row counts only when at least one of CTIN, NoteNum or
            // InvoiceValue is set, so blank rows are skipped.
            if (IncludeRejectedDeletedRecord)
            {
                // Distinct treats a null CTIN as one value, so all rows that carry only a note
                // number or a value add one supplier between them.
                summary.NoOfSupplier = gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => x.CTIN)?.Distinct()?.Count().ToString() ?? "0";
                // Anonymous types compare by value, so rows that repeat all eight fields collapse
                // into one record. Three rows where two match give a count of 2.
                summary.NoOfRecords = gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Select(x => new
                {
                    x.CTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue,
                })?.Distinct().Count().ToString() ?? "0";
                // Invoice value is summed after that de-duplication, while the tax columns below
                // add every row. Two identical rows with InvoiceValue 1000 and IGST 90 each give
                // 1000 here but 180 for IGST. A fractional total is rounded to the nearest whole
                // number, with halves going to the even neighbour, so 2.5 becomes 2.
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Select(t => new
                {
                    t.CTIN,
                    t.NoteNum,
                    t.NoteDate,
                    t.PreGSTRegime,
                    t.InvoiceNum,
                    t.InvoiceDate,
                    t.NoteType,
                    t.InvoiceValue,
                })?.Distinct().Sum(t => t.InvoiceValue)).ToString();
                // TaxableValue is summed over every surviving row, with no de-duplication.
                summary.TotalTaxableValue = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t.TaxableValue)).ToString();
                // A missing tax amount counts as zero before it is added.
                summary.TotalIGST = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summary.TotalCGST = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summary.TotalSGST = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summary.TotalCess = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Each row adds its IGST, CGST, SGST and cess, with nulls taken as zero, and the
                // total is rounded once. The four totals above are rounded one by one, so their
                // sum can differ from this figure by a unit.
                summary.TotalTax = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // These are the same queries as above, except that rows flagged R or D are left
                // out. A row with a null ActionFlag passes this filter.
                summary.NoOfSupplier = gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => x.CTIN)?.Distinct()?.Count().ToString() ?? "0";
                summary.NoOfRecords = gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Select(x => new
                {
                    x.CTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue,
                })?.Distinct().Count().ToString() ?? "0";
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Select(t => new
                {
                    t.CTIN,
                    t.NoteNum,
                    t.NoteDate,
                    t.PreGSTRegime,
                    t.InvoiceNum,
                    t.InvoiceDate,
                    t.NoteType,
                    t.InvoiceValue,
                })?.Distinct().Sum(t => t.InvoiceValue)).ToString();
                summary.TotalTaxableValue = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t.TaxableValue)).ToString();
                summary.TotalIGST = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summary.TotalCGST = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summary.TotalSGST = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summary.TotalCess = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                summary.TotalTax = Convert.ToInt64(gstr6?.CreditDebit?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && (x.CTIN != null || x.NoteNum != null || x.InvoiceValue != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return summary;
        }
    }
}
