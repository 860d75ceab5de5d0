/*
 * Builds a summary panel from the rows in gstr1A.CreditDebitsUnRegDealerAmedment. It keeps rows
 * whose NoteType is not "C" and that carry a note number or a note value, then counts distinct
 * notes and sums value, IGST and cess into whole-number strings. The flag chooses whether rows
 * with ActionFlag "R" or "D" are also dropped. Each total re-runs the same filter, so a filter
 * change must be made in every line of both branches. CGST, SGST and supplier count are reported
 * as "NA".
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    /// <summary>
    /// This class should contain all the tool required to process GSTR1A and its item
    /// </summary>
    public static partial class GSTR1ATools
    {
        public static GSTRSummaryPanelModel GetCdnuraSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel summaryCDNURAPanelModel = new GSTRSummaryPanelModel();
            summaryCDNURAPanelModel.SectionTitle = "CDNURA [Net]";
            // ViewMode is null when gstr1A is null, and every count and total then falls back to
            // "0".
            summaryCDNURAPanelModel.ViewMode = gstr1A?.ViewMode;

            // Credit notes (NoteType "C") are always left out of the count and the totals. The
            // flag only decides whether rejected and deleted records are left out too.
            if (IncludeRejectedDeletedRecord)
            {
                summaryCDNURAPanelModel.NoOfSupplier = "NA";
                // Rows are projected to their note-level fields and deduplicated, so several item
                // rows of one note count once. If gstr1A or the collection is null, the whole
                // chain yields null and the count becomes "0".
                summaryCDNURAPanelModel.NoOfRecords = gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null)).Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count().ToString() ?? "0";
                // Note value is summed over distinct notes because it repeats on every item row of
                // a note. Convert.ToInt64 turns a null chain into 0 and rounds to the nearest even
                // number, so 10.5 becomes 10 and 11.5 becomes 12.
                summaryCDNURAPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null)).Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue }).Distinct().Sum(t => t.TotalNoteValue)).ToString();
                // Taxable value, IGST and cess are summed over every row, without deduplication.
                // For one note with two item rows of taxable value 100 and 50 and a note value of
                // 180, the results are 1 record, a note value of 180 and a taxable value of 150.
                summaryCDNURAPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.TaxableValue ?? 0)).ToString();

                summaryCDNURAPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summaryCDNURAPanelModel.TotalCGST = "NA";
                summaryCDNURAPanelModel.TotalSGST = "NA";
                summaryCDNURAPanelModel.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Total tax is only IGST plus cess, which matches CGST and SGST being "NA". A
                // missing amount adds 0.
                summaryCDNURAPanelModel.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => ((t?.IGSTAmt ?? 0d) + ((t?.InvCessAmt ?? 0d))))).ToString();
            }
            else
            {
                summaryCDNURAPanelModel.NoOfSupplier = "NA";
                // These are the same calculations as above, but every count and total also
                // excludes rows whose ActionFlag is "R" or "D".
                summaryCDNURAPanelModel.NoOfRecords = gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count().ToString() ?? "0";
                summaryCDNURAPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue }).Distinct().Sum(t => t.TotalNoteValue)).ToString();

                summaryCDNURAPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.TaxableValue ?? 0)).ToString();
                summaryCDNURAPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summaryCDNURAPanelModel.TotalCGST = "NA";
                summaryCDNURAPanelModel.TotalSGST = "NA";
                summaryCDNURAPanelModel.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                summaryCDNURAPanelModel.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null)).Sum(t => ((t?.IGSTAmt ?? 0d) + ((t?.InvCessAmt ?? 0d))))).ToString();
            }
            return summaryCDNURAPanelModel;
        }


    }
}
