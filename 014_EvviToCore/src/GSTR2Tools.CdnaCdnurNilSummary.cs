using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        /// <summary>
        /// A CDNA row is kept if CTIN, NoteNum or NoteValue is set. Counts and the note-value total
        /// use Distinct on an anonymous projection, which compares by value, so rows identical in
        /// those nine fields count once. The taxable and tax totals sum every kept row, duplicates
        /// included.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnaSummary(Gstr2 gstr2)
        {

            // NoOfSupplier counts distinct CTIN values, so kept rows with a null CTIN add one to
            // the count. Totals are rounded to two places, then formatted with N2 under the
            // current culture: 1234.567 becomes 1234.57 and shows as "1,234.57" under en-US.
            // TotalTax adds IGST, CGST, SGST and cess for each row, with null taken as 0.
            return new GSTRSummaryPanelModel()
            {
                SectionTitle = "CDNA",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = gstr2?.CreditDebitsAmendment
                ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                ?.Select(x => x.CTIN)
                  ?.Distinct().Count().ToString() ?? "0",
                NoOfRecords = gstr2?.CreditDebitsAmendment
                  ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                    ?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
                   ?.Distinct()?.Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsAmendment
                   ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                    ?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
                    ?.Distinct()
                     ?.Sum(t => t.NoteValue)), 2).ToString("N2"),
                TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsAmendment
                    ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                     ?.Sum(t => t.TaxableValue)), 2).ToString("N2"),
                TotalIGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsAmendment
                    ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                      ?.Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsAmendment
                    ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                       ?.Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2"),
                TotalSGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsAmendment
                  ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                    ?.Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCess = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsAmendment
                   ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                        ?.Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2"),
                TotalTax = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsAmendment
                   ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                    ?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2"),
            };
        }

        /// <summary>
        /// Follows the CDNA pattern, but no supplier count is computed: NoOfSupplier is fixed at
        /// "NA". A row is kept when NoteNum or NoteValue is set.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnURSummary(Gstr2 gstr2)
        {
            // The distinct projection here includes InvoiceType and leaves out CTIN, so two notes
            // that differ only in invoice type count as two records. Every null amount,
            // TaxableValue included, counts as 0 in the sums.
            return new GSTRSummaryPanelModel()
            {
                SectionTitle = "CDNUR",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = gstr2?.CreditDebitsUnregister
                ?.Where(x => x.NoteNum != null || x.NoteValue != null)
                      ?.Select(x => new { x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue, x.InvoiceType })
                     ?.Distinct().Count().ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsUnregister
               ?.Where(x => x.NoteNum != null || x.NoteValue != null)
        ?.Select(x => new { x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue, x.InvoiceType })
                        ?.Distinct()
                         ?.Sum(t => t.NoteValue)), 2).ToString("N2"),
                TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsUnregister
                        ?.Where(x => x.NoteNum != null || x.NoteValue != null)
                     ?.Sum(t => t?.TaxableValue ?? 0)), 2).ToString("N2"),
                TotalIGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsUnregister
                  ?.Where(x => x.NoteNum != null || x.NoteValue != null)
                    ?.Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsUnregister
                 ?.Where(x => x.NoteNum != null || x.NoteValue != null)
                       ?.Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2"),
                TotalSGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsUnregister
                 ?.Where(x => x.NoteNum != null || x.NoteValue != null)
                    ?.Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCess = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsUnregister
               ?.Where(x => x.NoteNum != null || x.NoteValue != null)
                        ?.Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2"),
                TotalTax = Math.Round(Convert.ToDouble(gstr2?.CreditDebitsUnregister
               ?.Where(x => x.NoteNum != null || x.NoteValue != null)
                  ?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2")
            };
        }


        /// <summary>
        /// Reports only how many entries nilData holds, with no filtering or deduplication.
        /// </summary>
        public static GSTRSummaryPanelModel GetNilSummary(Gstr2 gstr2)
        {
            // Every money field is the literal "NA", so this section shows no totals. A null gstr2
            // or nilData gives "0" records.
            return new GSTRSummaryPanelModel()
            {
                SectionTitle = "NIL",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = gstr2?.nilData?.Count.ToString() ?? "0",
                TotalInvoiceNoteVoucherValue = "NA",
                TotalTaxableValue = "NA",
                TotalIGST = "NA",
                TotalCGST = "NA",
                TotalSGST = "NA",
                TotalCess = "NA",
                TotalTax = "NA"
            };
        }
    }
}
