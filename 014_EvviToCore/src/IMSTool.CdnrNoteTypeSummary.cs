/*
 * Builds one summary panel for the supplier's CDNR records of a single note type, filtered by
 * exact match on NoteType. A record counts only if at least one of CTIN, NoteNum or NoteValue is
 * set. Supplier, record and action counts come from those records, and each money total is rounded
 * to a whole number and returned as a string. If Ims or SupCDNR is null, every count and total
 * comes out as zero.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {

        public static ImsSupplierSummaryPanelModel GetCdnrSummary(IMSSUPModel Ims, string NoteType = "")
        {
            var objCDNR = new ImsSupplierSummaryPanelModel();
            // NoteType sets only the title here. The filters below compare it exactly, so the
            // default "" matches records whose NoteType is the empty string, not null.
            switch (NoteType)
            {
                case ("C"):objCDNR.SectionTitle = "CDNR [Credit Note]";break;
                case ("D"):objCDNR.SectionTitle = "CDNR [Debit Note]";break;
                case ("R"):objCDNR.SectionTitle= "CDNR [Refund Voucher]";break;
                default: objCDNR.SectionTitle = "CDNR";break;
            }
            objCDNR.ViewMode = "";
            // A null CTIN among the matching records counts as one more supplier.
            objCDNR.NoOfSupplier = (Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null ||x.NoteValue!=null)).Select(x => x.CTIN)?.Distinct().Count())?.ToString() ?? "0";
            // Distinct on the anonymous type compares all eight fields by value, so repeated
            // identical rows count once.
            objCDNR.NoOfRecords = (Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue !=null)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue })?.Distinct().Count())?.ToString() ?? "0";
            objCDNR.AcceptedCount = Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null ||x.NoteValue!=null) && x.ImsAction == "A").Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Count() ?? 0;
            objCDNR.RejectedCount = Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null ||x.NoteValue!=null) && x.ImsAction == "R")?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Count() ?? 0;
            objCDNR.PendingCount = Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null ||x.NoteValue!=null) && x.ImsAction == "P")?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Count() ?? 0;
            // A null or empty ImsAction counts as no action, like "N". Rows with any other action
            // fall into none of the four counts, so their sum can be below NoOfRecords.
            objCDNR.NoActionCount = Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null ||x.NoteValue!=null) && (x.ImsAction == "N" || String.IsNullOrEmpty(x.ImsAction)))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Count() ?? 0;
            // Only this total is summed over the deduplicated rows. Convert.ToInt64 rounds halves
            // to even, so 10.5 gives 10 and 11.5 gives 12.
            objCDNR.TotalInvoiceNoteVoucherValue = Convert.ToInt64(Ims?.SupCDNR?.Where(x => x.NoteType == NoteType &&(x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x=>new{ x.CTIN,x.NoteNum,x.NoteDate,x.PreGST,x.InvoiceNum,x.InvoiceDate,x.NoteType,x.NoteValue}).Distinct().Sum(t => t.NoteValue)).ToString();
            // This total and the tax totals below add up every matching row, so duplicates are
            // counted each time they appear.
            objCDNR.TotalTaxableValue = Convert.ToInt64(Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue !=null)).Sum(t => t.TaxableValue)).ToString();
            objCDNR.TotalIGST = Convert.ToInt64(Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue !=null)).Sum(t => (t?.IGSTAmt ?? 0.0))).ToString();
            objCDNR.TotalCGST = Convert.ToInt64(Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue !=null)).Sum(t => (t?.CGSTAmt ?? 0.0))).ToString();
            objCDNR.TotalSGST = Convert.ToInt64(Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => (t?.SGSTAmt ?? 0.0))).ToString();
            objCDNR.TotalCess = Convert.ToInt64(Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => (t?.InvCessAmt ?? 0.0))).ToString();
            // The four amounts are added per row and the sum is rounded once. With IGST 0.4 and
            // CGST 0.4, TotalTax is 1 while both single totals are 0.
            objCDNR.TotalTax = Convert.ToInt64(Ims?.SupCDNR?.Where(x => x.NoteType == NoteType && (x.CTIN != null ||x.NoteNum != null || x.NoteValue != null)).Sum(t => ((t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0)))).ToString();
            return objCDNR;
        }


    }
}
