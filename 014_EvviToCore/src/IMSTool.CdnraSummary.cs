/*
 * Builds one summary panel model from the SupCDNRA rows of an IMS model: the number of distinct
 * suppliers and records, counts per action code, and whole-number totals of note value, taxable
 * value and taxes. Every query first drops rows whose CTIN, NoteNum and NoteValue are all null,
 * and the totals also drop rows whose NoteType is "C". Counts and totals are stored as strings,
 * except the four per-action counts, which are ints.
 */
using System;
using System.Linq;
using System.Windows;
using System.Data;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// Returns a filled model even when Ims or its SupCDNRA list is null: the null-conditional
        /// chains then yield null, so counts fall back to "0" or 0 and Convert.ToInt64(null) gives
        /// totals of "0".
        /// </summary>
        public static ImsSupplierSummaryPanelModel GetCdnraSummary(IMSSUPModel Ims)
        {
            ImsSupplierSummaryPanelModel objCdnraSummary = new ImsSupplierSummaryPanelModel();
            objCdnraSummary.SectionTitle = "CDNRA [Net]";
            objCdnraSummary.ViewMode = "";
            // Suppliers are counted by distinct CTIN, so a row kept only for its note number adds
            // null as one extra supplier; CTINs A, A and null give 2.
            objCdnraSummary.NoOfSupplier = Ims?.SupCDNRA
                ?.Where(x => x.CTIN != null || x.NoteValue != null || x.NoteNum != null)
                .Select(x => x.CTIN)
                .Distinct()
                ?.Count().ToString() ?? "0";
            // Anonymous types compare by value, so rows that match on all eight fields count once.
            objCdnraSummary.NoOfRecords = Ims?.SupCDNRA
                ?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                .Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
                .Distinct()
                ?.Count().ToString() ?? "0";

            objCdnraSummary.AcceptedCount = Ims?.SupCDNRA
               ?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.ImsAction == "A")
               ?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
               ?.Distinct()
               ?.Count() ?? 0;

            objCdnraSummary.RejectedCount = Ims?.SupCDNRA
                ?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.ImsAction == "R")
                ?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
                ?.Distinct()
                ?.Count() ?? 0;
            objCdnraSummary.PendingCount = Ims?.SupCDNRA
                ?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.ImsAction == "P")
                ?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
                ?.Distinct()
                ?.Count() ?? 0;
            // A null or empty ImsAction counts as no action, like "N". A code other than A, R, P
            // or N falls in none of the four counts, so their sum can be below NoOfRecords.
            objCdnraSummary.NoActionCount = Ims?.SupCDNRA
                ?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && (x.ImsAction == "N" || string.IsNullOrEmpty(x.ImsAction)))
                ?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
                ?.Distinct()
                ?.Count() ?? 0;
            // This total sums deduplicated rows, but the totals below sum raw rows, so a repeated
            // row counts once here and twice there. A fractional sum is rounded to the nearest
            // whole number, with halves going to even, so 10.5 becomes 10.
            objCdnraSummary.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(Ims?.SupCDNRA?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })
                .Distinct()?.Sum(t => t.NoteValue))).ToString();
            objCdnraSummary.TotalTaxableValue = (Convert.ToInt64(Ims?.SupCDNRA?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t.TaxableValue))).ToString();
            objCdnraSummary.TotalIGST = (Convert.ToInt64(Ims?.SupCDNRA?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null))
            .Sum(t => (t?.IGSTAmt ?? 0)))).ToString();
            objCdnraSummary.TotalCGST = (Convert.ToInt64(Ims?.SupCDNRA?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null))
            .Sum(t => (t?.CGSTAmt ?? 0)))).ToString();
            objCdnraSummary.TotalSGST = (Convert.ToInt64(Ims?.SupCDNRA?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null))
            .Sum(t => (t?.SGSTAmt ?? 0)))).ToString();
            objCdnraSummary.TotalCess = (Convert.ToInt64(Ims?.SupCDNRA?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null))
            .Sum(t => (t?.InvCessAmt ?? 0)))).ToString();
            // Each row adds its four tax parts, with a missing part counted as 0, and rounding
            // happens only once at the end. The four totals above are each rounded on their own,
            // so they may not add up to this figure: IGST 0.4 and CGST 0.4 each show 0, while this
            // total shows 1.
            objCdnraSummary.TotalTax = (Convert.ToInt64(Ims?.SupCDNRA?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null))
            .Sum(t => ((t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))))).ToString();
            return objCdnraSummary;
        }
    }
}
