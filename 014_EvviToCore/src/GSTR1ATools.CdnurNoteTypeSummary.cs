/*
 * Builds a summary of one note type's rows from the gstr1A CreditDebitsUnRegDealer list, with
 * every figure as a string. Rows must match NoteType and carry a note number or a note value. Rows
 * with ActionFlag "R" or "D" are dropped unless the flag asks for them. Record count and total
 * note value use distinct notes, while taxable, IGST and cess totals add every matching row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        public static GSTRSummaryPanelModel GetCdnurSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false, string NoteType = "")
        {
            GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();
            // Only "C", "D" and "R" get a labelled title. The default empty NoteType gets plain
            // "CDNUR", and the filters below then match only rows whose NoteType is itself empty.
            switch (NoteType)
            {
                case "C":
                    summary.SectionTitle = "CDNUR [Credit Note]";
                    break;
                case "D":
                    summary.SectionTitle = "CDNUR [Debit Note]";
                    break;
                case "R":
                    summary.SectionTitle = "CDNUR [Refund Voucher]";
                    break;
                default:
                    summary.SectionTitle = "CDNUR";
                    break;
            }
            summary.ViewMode = gstr1A?.ViewMode;
            // The two branches differ only in whether rows with ActionFlag "R" or "D" are left
            // out.
            if (IncludeRejectedDeletedRecord)
            {
                summary.NoOfSupplier = "NA";
                // Distinct on the anonymous type compares all seven fields, so repeated identical
                // rows count once. If gstr1A or its list is null, the whole chain yields null and
                // the count reads "0".
                summary.NoOfRecords = gstr1A?.CreditDebitsUnRegDealer?
                    .Where(x => x.NoteType == NoteType && (x.NoteNum != null || x.TotalNoteValue != null))
                    .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count().ToString() ?? "0";
                // Adds TotalNoteValue once per distinct note, so two identical rows of 1000 each
                // give 1000, not 2000. Convert.ToInt64 rounds half to even (2.5 gives 2) and turns
                // a null result into 0.
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?
                    .Where(x => x.NoteType == NoteType && (x.NoteNum != null || x.TotalNoteValue != null))
                    .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })
                    .Distinct()
                    .Sum(t => t.TotalNoteValue)).ToString();
                // These totals add every matching row without Distinct, so a note spread over
                // several rows adds each row's amounts.
                summary.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.TaxableValue ?? 0.0d)).ToString();
                summary.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.IGSTAmt ?? 0.0d)).ToString();
                // Only IGST and cess are totalled here, so CGST and SGST read "NA".
                summary.TotalCGST = "NA";
                summary.TotalSGST = "NA";
                summary.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.InvCessAmt ?? 0.0d)).ToString();
                // Adds IGST and cess per row, with nulls as 0: IGST 180 plus cess 12 gives 192.
                summary.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => (t?.IGSTAmt ?? 0.0d) + (t?.InvCessAmt ?? 0.0d))).ToString();
            }
            else
            {
                summary.NoOfSupplier = "NA";
                // Same figures as above, with rows flagged "R" or "D" excluded first. A row with a
                // null ActionFlag still passes.
                summary.NoOfRecords = gstr1A?.CreditDebitsUnRegDealer?
                    .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))
                    .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count().ToString() ?? "0";
                summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?
                    .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))
                    .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })
                    .Distinct()
                    .Sum(t => t.TotalNoteValue)).ToString();
                summary.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.TaxableValue ?? 0.0d)).ToString();
                summary.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.IGSTAmt ?? 0.0d)).ToString();
                summary.TotalCGST = "NA";
                summary.TotalSGST = "NA";
                summary.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.InvCessAmt ?? 0.0d)).ToString();
                summary.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => (t?.IGSTAmt ?? 0.0d) + (t?.InvCessAmt ?? 0.0d))).ToString();
            }
            return summary;
        }
    }
}
