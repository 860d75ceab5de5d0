/*
 * Builds the net credit/debit note summary panel from the supplier CDNR rows of an IMS model.
 * Every query first keeps only rows with at least one of CTIN, NoteNum or NoteValue set, then
 * either counts rows or sums amounts per note type. Record counts and note values work on rows
 * deduplicated by an eight-field key, while taxable and tax totals sum every kept row. Each net
 * figure is the non-"C" total minus the "C" total, each side rounded to a whole number before
 * subtracting, and all totals are stored as strings.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        public static ImsSupplierSummaryPanelModel GetCdnrSummary(IMSSUPModel Ims)
        {
            ImsSupplierSummaryPanelModel supplierSummaryPanel = new ImsSupplierSummaryPanelModel();

            supplierSummaryPanel.SectionTitle = "CDNR [Net]";
            supplierSummaryPanel.ViewMode = "";

            // These stay null when Ims or its SupCDNR list is null, and the "0" fallbacks at the
            // end turn that into zero counts.
            string noOfSupplier = null;
            string noOfRecords = null;
            int acceptedActionCount = 0;
            int rejectedActionCount = 0;
            int pendingActionCount = 0;
            int noctionCount = 0;

            // Counts distinct CTIN values; a row kept only for its NoteNum or NoteValue
            // contributes a null CTIN, which Distinct counts as one more supplier.
            noOfSupplier = Ims?.SupCDNR?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => x.CTIN).Distinct().Count().ToString();
            // Anonymous types compare by value, so rows matching on all eight fields count once;
            // rows that differ only outside the key, such as in ImsAction or a tax amount, also
            // collapse into one.
            noOfRecords = Ims?.SupCDNR?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null).Select(x => new {
                x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue
            }).Distinct().Count().ToString();
            // The action counts use the same eight-field key, so each note is counted once per
            // status it carries; a note that appears with both "A" and "R" is counted in both.
            acceptedActionCount = Ims?.SupCDNR?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.ImsAction == "A").Select(x => new {
                x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue
            }).Distinct().Count() ?? 0;
            rejectedActionCount = Ims?.SupCDNR?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.ImsAction == "R").Select(x => new {
                x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue
            }).Distinct().Count() ?? 0;
            pendingActionCount = Ims?.SupCDNR?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) && x.ImsAction == "P").Select(x => new {
                x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue
            }).Distinct().Count() ?? 0;
            // A null or empty ImsAction is grouped with "N" as no action taken.
            noctionCount = Ims?.SupCDNR?.Where(x => (x.CTIN != null || x.NoteNum != null || x.NoteValue != null) 
                && (x.ImsAction == "N" || string.IsNullOrEmpty(x.ImsAction))).Select(x => new {
                x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue
            }).Distinct().Count() ?? 0;

            // Rows with any NoteType other than "C", including a null NoteType, land on this side;
            // only "C" rows are subtracted.
            double totalInvoiceNoteVoucherValue = Ims?.SupCDNR?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x => new {
                x.CTIN, x.NoteNum, x.NoteDate, x.PreGST, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue
            }).Distinct().Sum(t => t.NoteValue) ?? 0;
            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // neighbour, and each side is rounded before subtraction: 100.5 becomes 100 and 40.5
            // becomes 40, giving a net of 60.
            long totalInvoiceValue = Convert.ToInt64(totalInvoiceNoteVoucherValue);
            double totalCreditVoucherValue = Ims?.SupCDNR?.Where(x => x.NoteType == "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Select(x => new {
                x.CTIN,
                x.NoteNum,
                x.NoteDate,
                x.PreGST,
                x.InvoiceNum,
                x.InvoiceDate,
                x.NoteType,
                x.NoteValue
            }).Distinct().Sum(t => t.NoteValue) ?? 0;
            long totalCreditValue = Convert.ToInt64(totalCreditVoucherValue);

            // A result below zero means the "C" notes outweigh the others, and it is kept as a
            // negative string.
            supplierSummaryPanel.TotalInvoiceNoteVoucherValue = (totalInvoiceValue - totalCreditValue).ToString();

            // Unlike the note value, taxable value is summed over every kept row without
            // deduplication, so a repeated note row adds its taxable value again.
            double totalInvoiceTaxableValue = Ims?.SupCDNR?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t.TaxableValue) ?? 0;
            long taxableTaxValue = Convert.ToInt64(totalInvoiceTaxableValue);
            double creditTaxableValue = Ims?.SupCDNR?.Where(x => x.NoteType == "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t.TaxableValue) ?? 0;
            long creditCrTaxableValue = Convert.ToInt64(creditTaxableValue);

            supplierSummaryPanel.TotalTaxableValue = (taxableTaxValue - creditCrTaxableValue).ToString();

            // Missing tax amounts count as zero on both sides.
            double totalInvoiceIGSTValue = Ims?.SupCDNR?.Where(x=> x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.IGSTAmt ?? 0) ?? 0;
            long invoiceIGSTValue = Convert.ToInt64(totalInvoiceIGSTValue);
            double creditIGSTValue = Ims?.SupCDNR?.Where(x => x.NoteType == "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.IGSTAmt ?? 0) ?? 0;
            long creditCrIGSTValue = Convert.ToInt64(creditIGSTValue);

            supplierSummaryPanel.TotalIGST = (invoiceIGSTValue - creditCrIGSTValue).ToString();

            double totalInvoicecGSTValue = Ims?.SupCDNR?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.CGSTAmt ?? 0) ?? 0;
            long invoicecGSTValue = Convert.ToInt64(totalInvoicecGSTValue);
            double creditcGSTValue = Ims?.SupCDNR?.Where(x => x.NoteType == "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.CGSTAmt ?? 0) ?? 0;
            long creditCrcGSTValue = Convert.ToInt64(creditcGSTValue);

            supplierSummaryPanel.TotalCGST = (invoicecGSTValue - creditCrcGSTValue).ToString();

            double totalInvoicesGSTValue = Ims?.SupCDNR?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.SGSTAmt ?? 0) ?? 0;
            long invoicesGSTValue = Convert.ToInt64(totalInvoicesGSTValue);
            double creditsGSTValue = Ims?.SupCDNR?.Where(x => x.NoteType == "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.SGSTAmt ?? 0) ?? 0;
            long creditCrsGSTValue = Convert.ToInt64(creditsGSTValue);

            supplierSummaryPanel.TotalSGST = (invoicesGSTValue - creditCrsGSTValue).ToString();

            double totalInvoiceCESSValue = Ims?.SupCDNR?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.InvCessAmt ?? 0) ?? 0;
            long InvoiceCESSValue = Convert.ToInt64(totalInvoiceCESSValue);
            double creditCESSValue = Ims?.SupCDNR?.Where(x => x.NoteType == "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t => t?.InvCessAmt ?? 0) ?? 0;
            long creditCrCESSValue = Convert.ToInt64(creditCESSValue);

            supplierSummaryPanel.TotalCess = (InvoiceCESSValue - creditCrCESSValue).ToString();

            // Components are added per row and rounded once per side, so TotalTax can differ by a
            // unit or two from the sum of the rounded IGST, CGST, SGST and Cess figures.
            double totalInvoiceTaxValue = Ims?.SupCDNR?.Where(x => x.NoteType != "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t =>
                (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0;
            long invoiceTaxValue = Convert.ToInt64(totalInvoiceTaxValue);
            double totalCreditTaxValue = Ims?.SupCDNR?.Where(x => x.NoteType == "C" && (x.CTIN != null || x.NoteNum != null || x.NoteValue != null)).Sum(t =>
                (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0;
            long creditTaxValue = Convert.ToInt64(totalCreditTaxValue);

            supplierSummaryPanel.TotalTax = (invoiceTaxValue - creditTaxValue).ToString();


            // The "0" fallback covers a null Ims or SupCDNR, where the queries above yield null
            // instead of a count.
            supplierSummaryPanel.NoOfSupplier = noOfSupplier ?? "0";
            supplierSummaryPanel.NoOfRecords = noOfRecords ?? "0";
            supplierSummaryPanel.AcceptedCount = acceptedActionCount;
            supplierSummaryPanel.RejectedCount = rejectedActionCount;
            supplierSummaryPanel.PendingCount = pendingActionCount;
            supplierSummaryPanel.NoActionCount = noctionCount;

            return supplierSummaryPanel;
        }
    }
}
