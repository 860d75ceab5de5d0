/*
 * Builds the summary panels for two credit and debit note sections of a GSTR-4 return: amended
 * notes (CDNRA) and notes for unregistered parties (CDNUR). Each method filters out rows with no
 * identifying fields, then fills one GSTRSummaryPanelModel with counts and totals as strings.
 * Every total goes through Convert.ToInt64, which rounds to the nearest whole number with halves
 * going to even, so 12.5 becomes 12 and 13.5 becomes 14.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        /// <summary>
        /// Only rows where CTIN, NoteValue or NoteNum is set are counted. The supplier count takes
        /// distinct CTIN values, so a kept row with no CTIN adds one null entry to that count.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnrASummary(Gstr4 gstr4)
        {
            GSTRSummaryPanelModel gSTRSummaryPanelModel;

            // NoOfRecords and the note value total use distinct anonymous-type rows, which compare
            // by their nine fields. The tax totals sum every kept row. For example, two rows that
            // match on all nine fields, each with NoteValue 100 and IGST 18, give 1 record, a note
            // value of 100 and IGST of 36. A null tax part adds 0. If the list is null, the record
            // count falls back to "0" and each total becomes "0", because Convert.ToInt64 turns a
            // null sum into 0.
            gSTRSummaryPanelModel = new GSTRSummaryPanelModel
            {
                SectionTitle = "CDNRA",
                ViewMode = gstr4.ViewMode,
                NoOfSupplier = gstr4.CreditDebitAmedments.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Select(x => x.CTIN).Distinct()?.Count().ToString() ?? "0",
                NoOfRecords = gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct()?.Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct()?.Sum(t => t.NoteValue)).ToString(),
                TotalTaxableValue = Convert.ToInt64(gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Sum(t => t.TaxableValue)).ToString(),
                TotalIGST = Convert.ToInt64(gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Sum(t => t?.IGSTAmt ?? 0)).ToString(),
                TotalCGST = Convert.ToInt64(gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Sum(t => t?.CGSTAmt ?? 0)).ToString(),
                TotalSGST = Convert.ToInt64(gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Sum(t => t?.SGSTAmt ?? 0)).ToString(),
                TotalCess = Convert.ToInt64(gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Sum(t => t?.InvCessAmt ?? 0)).ToString(),
                TotalTax = Convert.ToInt64(gstr4?.CreditDebitAmedments?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString()
            };
            return gSTRSummaryPanelModel;

        }

        public static GSTRSummaryPanelModel GetCdnurSummary(Gstr4 gstr4)
        {
            GSTRSummaryPanelModel gSTRSummaryPanelModel;

            // The supplier count is the fixed text "NA". Rows are kept when NoteNum or NoteValue
            // is set. The record key swaps CTIN for InvoiceType, and the other eight fields are
            // the same as in the CDNRA key. As in the CDNRA panel, the note value total uses the
            // distinct rows, while the tax totals sum every kept row.
            gSTRSummaryPanelModel = new GSTRSummaryPanelModel
            {
                SectionTitle = "CDNUR",
            ViewMode = gstr4.ViewMode,
                NoOfSupplier = "NA", 
                NoOfRecords = gstr4?.CreditDebitsUnregister?.Where(x =>x.NoteNum != null || x.NoteValue != null).Select(x => new { x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue,x.InvoiceType }).Distinct().Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr4?.CreditDebitsUnregister?.Where(x => x.NoteNum != null || x.NoteValue != null).Select(x => new { x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue, x.InvoiceType }).Distinct()?.Sum(t => t.NoteValue)).ToString(),
                TotalTaxableValue = Convert.ToInt64(gstr4?.CreditDebitsUnregister?.Where(x => x.NoteNum != null || x.NoteValue != null).Sum(t =>t?.TaxableValue ?? 0)).ToString(),
                TotalIGST = Convert.ToInt64(gstr4?.CreditDebitsUnregister?.Where(x => x.NoteNum != null || x.NoteValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString(),
                TotalCGST = Convert.ToInt64(gstr4?.CreditDebitsUnregister?.Where(x => x.NoteNum != null || x.NoteValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString(),
                TotalSGST = Convert.ToInt64(gstr4?.CreditDebitsUnregister?.Where(x => x.NoteNum != null || x.NoteValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString(),
                TotalCess = Convert.ToInt64(gstr4?.CreditDebitsUnregister?.Where(x => x.NoteNum != null || x.NoteValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString(),
                TotalTax = Convert.ToInt64(gstr4?.CreditDebitsUnregister?.Where(x => x.NoteNum != null || x.NoteValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString()
            };
            return gSTRSummaryPanelModel;

        }



    }
}
