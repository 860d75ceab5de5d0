/*
 * Builds the net summary panel for the amended unregistered-dealer note records of a return. It
 * uses the return's CreditDebitsUnRegDealerAmedment list and keeps only rows whose NoteType is not
 * "C" and that have a NoteNum or a TotalNoteValue. It counts those rows, sums their amounts into
 * the panel's text fields, and returns the panel. Supplier, CGST and SGST fields are always "NA".
 */
using System;
using System.Linq;
using EvviTo.Core;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
            /// <summary>
            /// Passing true keeps rows whose ActionFlag is "R" or "D". The default false leaves
            /// them out. A row with a null ActionFlag is kept in both modes.
            /// </summary>
            public static GSTRSummaryPanelModel GetCdnuraSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
            {
                GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
                model.SectionTitle = "CDNURA [Net]";
                // A null gstr1 leaves ViewMode null. Every total then becomes "0", because the
                // null-conditional chains yield null and Convert.ToInt64 maps null to 0.
                model.ViewMode = gstr1?.ViewMode;

                if (IncludeRejectedDeletedRecord == true)
                {
                    model.NoOfSupplier = "NA";
                    // Rows that match on all seven projected fields count once. Two identical rows
                    // give a count of 1. A missing list gives "0".
                    model.NoOfRecords = gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null))?.Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })?.Distinct()?.Count().ToString() ?? "0";
                    // The note value is summed over the same distinct projection, so duplicate
                    // notes add once. Two identical rows of 100 each give 100.
                    model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null))?.Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })?.Distinct()?.Sum(t => t.TotalNoteValue)).ToString();
                    // Taxable, IGST and cess are summed over every filtered row with no
                    // de-duplication. Two identical rows of 80 taxable each give 160. Null amounts
                    // add as 0.
                    model.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => t?.TaxableValue ?? 0)).ToString();
                    model.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    model.TotalCGST = "NA";
                    model.TotalSGST = "NA";
                    model.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    // Total tax is IGST plus cess per row. Convert.ToInt64 rounds each total to
                    // the nearest whole number, with ties going to even: 10.5 becomes 10 and 11.5
                    // becomes 12.
                    model.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                   
                }
                else
                {
                    model.NoOfSupplier = "NA";
                    // This branch uses the same counting and sums as the one above, with the added
                    // ActionFlag exclusions.
                    model.NoOfRecords = gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x=> x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))?.Select(x => new { x.NoteNum, x.NoteDate,x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })?.Distinct()?.Count().ToString()??"0";
                    model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))?.Select(x => new { x.NoteNum, x.NoteDate,x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })?.Distinct()?.Sum(t => t.TotalNoteValue)).ToString();
                    model.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => t?.TaxableValue ?? 0)).ToString();
                    model.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    model.TotalCGST = "NA";
                    model.TotalSGST = "NA";
                    model.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    model.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }

                return model;
            }
    }
}
