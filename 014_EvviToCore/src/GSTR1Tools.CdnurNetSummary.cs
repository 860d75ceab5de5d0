/*
 * Builds the net summary panel for the CDNUR notes in a GSTR-1 return from
 * gstr1.CreditDebitsUnRegDealer. The flag decides whether rows whose ActionFlag is "R" or "D" are
 * dropped. Apart from that, the two branches run the same queries. Record counts and note values
 * first deduplicate rows on their note header fields, while taxable value, IGST and cess are
 * summed over every matching row. Each figure is stored as a string, and a null return or null
 * list gives "0" for every computed figure.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// With IncludeRejectedDeletedRecord false, only rows whose ActionFlag is neither "R" nor
        /// "D" are summarised, so rows with a null flag are kept. A panel is returned even when
        /// gstr1 is null.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnurSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();
            {
                summary.SectionTitle = "CDNUR [Net]";
                // The null-conditional lets a null return still yield a panel, with ViewMode left
                // null.
                summary.ViewMode = gstr1?.ViewMode;

                if (IncludeRejectedDeletedRecord)
                {
                    summary.NoOfSupplier = "NA";

                    // Counts both note types, unlike the totals below, which skip NoteType "C".
                    // Rows with neither NoteNum nor TotalNoteValue are ignored. Distinct compares
                    // the anonymous objects on all seven fields, so repeated lines of one note
                    // count once. If the list is absent, the whole chain is null and ?? yields
                    // "0".
                    summary.NoOfRecords = gstr1?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum != null || x.TotalNoteValue != null)
                                                                        .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })
                                                                        .ToList().Distinct().Count().ToString() ?? "0";

                    // Only notes whose NoteType is not "C" contribute, deduplicated on the same
                    // fields so each note's value is added once. Example: one note stored as two
                    // lines, taxable 100 and 200, with TotalNoteValue 330, adds 330 here but 300
                    // to TotalTaxableValue. A null chain passes null to Convert.ToInt64, which
                    // gives 0.
                    summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C"
                                                                                    && (x.NoteNum != null || x.TotalNoteValue != null))
                                                                .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.TotalNoteValue })
                                                                .ToList().Distinct().Sum(x => x.TotalNoteValue)).ToString();

                    // There is no Distinct here, so every matching line adds its TaxableValue,
                    // with null counted as 0.
                    summary.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                                   .Where(x => x.NoteType != "C"
                                                                   && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => t.TaxableValue ?? 0)).ToString();



                    summary.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                                   .Where(x => x.NoteType != "C"
                                                                   && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => t.IGSTAmt ?? 0)).ToString();

                    // CGST and SGST are not summed for this section. Only IGST and cess are.
                    summary.TotalCGST = "NA";
                    summary.TotalSGST = "NA";

                    summary.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                            .Where(x => x.NoteType != "C"
                                                            && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => t.InvCessAmt ?? 0)).ToString();

                    // Adds IGST and cess per row, over the same rows that TotalIGST and TotalCess
                    // use.
                    summary.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                            .Where(x => x.NoteType != "C"
                                                            && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => (t.IGSTAmt ?? 0) + (t.InvCessAmt ?? 0))).ToString();
                }
                else
                {
                    summary.NoOfSupplier = "NA";

                    // Same count as the other branch, with rejected and deleted rows removed
                    // before projection. A note with one live line and one deleted line still
                    // counts once.
                    summary.NoOfRecords = gstr1?.CreditDebitsUnRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                                    && (x.NoteNum != null || x.TotalNoteValue != null))
                                                                        .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })
                                                                        .ToList().Distinct().Count().ToString() ?? "0";

                    // Same deduplicated note value as above, limited to rows not flagged "R" or
                    // "D".
                    summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                                    && (x.NoteNum != null || x.TotalNoteValue != null))
                                                                .Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.TotalNoteValue })
                                                                .ToList().Distinct().Sum(x => x.TotalNoteValue)).ToString();

                    // Summed per line as in the branch above, but excluding rejected and deleted
                    // rows.
                    summary.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                                   .Where(x => x.NoteType != "C"
                                                                   && x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                   && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => t.TaxableValue ?? 0)).ToString();



                    summary.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                                   .Where(x => x.NoteType != "C"
                                                                   && x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                   && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => t.IGSTAmt ?? 0)).ToString();

                    summary.TotalCGST = "NA";
                    summary.TotalSGST = "NA";

                    summary.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                            .Where(x => x.NoteType != "C"
                                                            && x.ActionFlag != "R" && x.ActionFlag != "D"
                                                            && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => t.InvCessAmt ?? 0)).ToString();

                    // Per-row IGST plus cess over the same filtered rows, so it combines the two
                    // totals above.
                    summary.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealer?
                                                            .Where(x => x.NoteType != "C"
                                                            && x.ActionFlag != "R" && x.ActionFlag != "D"
                                                            && (x.NoteNum != null || x.TotalNoteValue != null)).ToList().Sum(t => (t.IGSTAmt ?? 0) + (t.InvCessAmt ?? 0))).ToString();
                }
            }

            return summary;
        }
    }
}
