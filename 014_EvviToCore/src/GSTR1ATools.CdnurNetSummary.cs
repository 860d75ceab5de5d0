/*
 * Builds the net summary panel for unregistered-dealer credit/debit notes in a GSTR-1A return. It
 * reads gstr1A.CreditDebitsUnRegDealer, filters the rows and fills a GSTRSummaryPanelModel with
 * counts and totals formatted as strings. The flag decides whether rows with ActionFlag "R" or "D"
 * are kept. Rows with neither a note number nor a note value are skipped everywhere. Amount totals
 * also leave out NoteType "C" rows, but the record count keeps them.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        public static GSTRSummaryPanelModel GetCdnurSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel Result = new GSTRSummaryPanelModel();
            Result.SectionTitle = "CDNUR [Net]";
            Result.ViewMode = gstr1A?.ViewMode;

            // When true, ActionFlag is not checked at all.
            if (IncludeRejectedDeletedRecord)
            {
                #region Summary All Include RD

                Result.NoOfSupplier = "NA";
                // Counts distinct notes over seven fields including the value, so repeated rows
                // for one note count once only when all seven match; a null return or list gives
                // "0".
                Result.NoOfRecords = gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteNum != null || x.TotalNoteValue.HasValue)?.Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })?.Distinct()?.Count().ToString() ?? "0";
                // The distinct projection makes a note repeated across rows add its value once.
                // Convert.ToInt64 rounds a fractional total to a whole number.
                Result.TotalInvoiceNoteVoucherValue = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })?.Distinct())?.Sum(t => t.TotalNoteValue) ?? 0).ToString();
                // Taxable value, IGST and cess are summed over every matching row without
                // de-duplication, unlike the note value.
                Result.TotalTaxableValue = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => t?.TaxableValue ?? 0)) ?? 0).ToString();
                Result.TotalIGST = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => t?.IGSTAmt ?? 0)) ?? 0).ToString();
                // CGST and SGST are not totalled for this section, only IGST and cess.
                Result.TotalCGST = "NA";
                Result.TotalSGST = "NA";
                Result.TotalCess = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => t?.InvCessAmt ?? 0)) ?? 0).ToString();
                // Summed per row before rounding, so it can differ from TotalIGST plus TotalCess.
                // For example, 0.4 and 0.4 each round to 0, while their sum of 0.8 rounds to 1.
                Result.TotalTax = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))) ?? 0).ToString();


                #endregion
            }
            else
            {
                #region Summary Without Rejected and Delete Records

                Result.NoOfSupplier = "NA";
                // Drops rejected and deleted rows; a row with a null ActionFlag is kept because
                // null equals neither flag.
                Result.NoOfRecords = gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate })?.Distinct()?.Count().ToString() ?? "0";
                Result.TotalInvoiceNoteVoucherValue = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Select(x => new { x.NoteNum, x.NoteDate, x.PreGSTRegime, x.OrginalInvoiceNum, x.OrginalInvoiceDate, x.NoteType, x.TotalNoteValue })?.Distinct())?.Sum(t => t.TotalNoteValue) ?? 0).ToString();
                Result.TotalTaxableValue = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => t?.TaxableValue ?? 0)) ?? 0).ToString();
                Result.TotalIGST = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => t?.IGSTAmt ?? 0)) ?? 0).ToString();
                Result.TotalCGST = "NA";
                Result.TotalSGST = "NA";
                Result.TotalCess = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => t?.InvCessAmt ?? 0)) ?? 0).ToString();
                Result.TotalTax = Convert.ToInt64((gstr1A?.CreditDebitsUnRegDealer?.Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NoteNum != null || x.TotalNoteValue.HasValue))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))) ?? 0).ToString();


                #endregion
            }
            // With null input, every count and total is "0" and ViewMode is null.
            return Result;
        }
    }
}
