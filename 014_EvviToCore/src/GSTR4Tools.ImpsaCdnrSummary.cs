/*
 * Builds the summary-panel models for the IMPSA and CDNR sections of a Gstr4 return, each from its
 * own row collection. Each method first drops rows that have none of the section's identifying
 * fields set. It then counts records and totals invoice or note values over distinct header
 * tuples, while taxable and tax amounts are summed over every remaining row. Tax and taxable
 * totals pass through Convert.ToInt64, so they come out as whole-number strings, and null tax
 * amounts count as zero.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace EvviTo.Core
{
    public static partial class GSTR4Tools
    {
        #region Summary
        public static GSTRSummaryPanelModel GetIMPSASummary(Gstr4 gstr4)
        {
            GSTRSummaryPanelModel sectionModel = new GSTRSummaryPanelModel { SectionTitle = "IMPSA", ViewMode=gstr4.ViewMode, NoOfSupplier = "NA" };
            // Rows of one invoice repeat the same POS, number, date and value, and anonymous types
            // compare by value, so Distinct counts each invoice once; two rows of the same invoice
            // give NoOfRecords 1.
            sectionModel.NoOfRecords = gstr4.ImportServiceAmedments.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).
                                Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();

            // Invoice value is summed over the distinct tuples, so a value repeated on several
            // rows of one invoice is added once: two rows of a 1000 invoice total 1000, not 2000.
            sectionModel.TotalInvoiceNoteVoucherValue = gstr4.ImportServiceAmedments.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).
                              Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue).ToString();
            // Taxable value belongs to each row, so it is summed over all kept rows without
            // Distinct; rows of 500 and 300 give 800.
            sectionModel.TotalTaxableValue = (Convert.ToInt64(gstr4?.ImportServiceAmedments?.Where(x=>x.InvoiceValue!=null || x.InvoiceNum!=null ).Sum(t => t.TaxableValue))).ToString();
            sectionModel.TotalIGST = (Convert.ToInt64(gstr4?.ImportServiceAmedments?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt == null ? 0 : t.IGSTAmt))).ToString();
            // This section's tax is only IGST plus cess, as TotalTax below shows, so the central
            // and state columns show NA.
            sectionModel.TotalCGST = "NA";
            sectionModel.TotalSGST = "NA";
            sectionModel.TotalCess = (Convert.ToInt64(gstr4?.ImportServiceAmedments?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt == null ? 0 : t.InvCessAmt))).ToString();
            // A null IGST or cess counts as zero, so a row with IGST 90 and no cess adds 90.
            sectionModel.TotalTax = (Convert.ToInt64(gstr4?.ImportServiceAmedments?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
            return sectionModel;
        }
        /// <summary>
        /// CDNR keeps a row when its CTIN, note number or note value is set.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnrSummary(Gstr4 gstr4)
        {
            GSTRSummaryPanelModel sectionModel = new GSTRSummaryPanelModel { SectionTitle = "CDNR", ViewMode=gstr4.ViewMode };
            // Suppliers are counted by distinct CTIN among the kept rows, and a kept row with a
            // null CTIN adds one more distinct value.
            sectionModel.NoOfSupplier = gstr4.CreditDebits.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => x.CTIN).Distinct()?.Count().ToString()??"0";
            // A note is identified by all nine header fields, so rows that differ only in their
            // tax columns count as one note.
            sectionModel.NoOfRecords = gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct()?.Count().ToString()??"0";
            // Note value is summed once per distinct note, so a value repeated across rows of one
            // note is not added twice.
            sectionModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct()?.Sum(t => t.NoteValue)).ToString();
            sectionModel.TotalTaxableValue = Convert.ToInt64(gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Sum(t => t.TaxableValue)).ToString();
            sectionModel.TotalIGST = Convert.ToInt64(gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Sum(t => t?.IGSTAmt == null ? 0 : t.IGSTAmt)).ToString();

            sectionModel.TotalCGST = Convert.ToInt64(gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Sum(t => t?.CGSTAmt == null ? 0 : t.CGSTAmt)).ToString();
            sectionModel.TotalSGST = Convert.ToInt64(gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Sum(t => t?.SGSTAmt == null ? 0 : t.SGSTAmt)).ToString();
            sectionModel.TotalCess = Convert.ToInt64(gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Sum(t => t?.InvCessAmt == null ? 0 : t.InvCessAmt)).ToString();
            // Total tax adds IGST, CGST, SGST and cess for each row, treating each null as zero.
            sectionModel.TotalTax = Convert.ToInt64(gstr4?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            return sectionModel;
        }
        #endregion
    }
}
