using System;
using System.Xml.Serialization;
using EvviTo.API.Models;
using EvviTo.API.Response;
using static EvviTo.API.Models.RegisterUser;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Runtime.Remoting.Contexts;

namespace EvviTo.Core
{
    public static class GSTR1Tools
    {
        /// <summary>
        /// Four branches cover each combination of the two flags and differ only in their Where
        /// filters: rejected or deleted rows are dropped by ActionFlag "R" or "D" unless
        /// IncludeRejectedDeletedRecord is set, and reverse-charge rows are dropped by
        /// ReverseCharge "Y" unless IncludeReverseChargeRecord is set. Any change to a formula must
        /// be made in all four branches to keep them in step.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnrSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            GSTRSummaryPanelModel item = new GSTRSummaryPanelModel();
            item.SectionTitle = "CDNR [Net]";
            // ViewMode is copied as is and is null when gstr1 is null; SectionTitle is fixed for
            // this net CDNR panel.
            item.ViewMode = gstr1?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                if (IncludeReverseChargeRecord)
                {
                    // Rows whose CGSTIN, InvoiceValue and NoteNum are all null are skipped in
                    // every figure, so blank placeholder rows never add suppliers, records or
                    // amounts. A row with a null CGSTIN but some other value still passes and adds
                    // one null supplier to the distinct count.
                    item.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                    // A record is the distinct tuple of supplier GSTIN, note number and date,
                    // pre-GST flag, invoice number and date, note type and note value; rows equal
                    // in all of these count as one record.
                    item.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                    // Only the note value sums over distinct note keys; two identical rows count
                    // once here, while taxable value and the taxes below sum every row, so
                    // duplicated rows raise those but not this total.
                    item.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0)).ToString();
                    // Every total is debit-side minus credit-side: rows with NoteType other than
                    // "C" add and rows with NoteType "C" subtract. A null or unrecognised NoteType
                    // falls on the adding side. For example, debit taxable 5000 and credit taxable
                    // 8000 give "-3000", so the totals can be negative.
                    item.TotalTaxableValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0)).ToString();
                    // The null-conditional t?.IGSTAmt ?? 0 lets a null row or a null amount count
                    // as zero instead of throwing, and the same guard is used for CGST, SGST and
                    // cess.
                    item.TotalIGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0)).ToString();
                    item.TotalCGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0)).ToString();
                    item.TotalSGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0)).ToString();
                    item.TotalCess = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0)).ToString();
                    // TotalTax adds IGST, CGST, SGST and cess for each row before netting; it is
                    // rounded on its own, so it may not equal the sum of the four rounded totals
                    // shown above it. For example, IGST 0.5 and CGST 0.5 round to 0 each, while
                    // TotalTax rounds 1.0 to 1.
                    item.TotalTax = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0)).ToString();
                }
                else
                {
                    // Comparing against "Y" keeps rows whose ReverseCharge is null or any other
                    // value, so only rows marked exactly "Y" are excluded from reverse-charge
                    // counting.
                    item.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                    item.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                    item.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0)).ToString();
                    item.TotalTaxableValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0)).ToString();
                    item.TotalIGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0)).ToString();
                    item.TotalCGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0)).ToString();
                    item.TotalSGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0)).ToString();
                    item.TotalCess = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0)).ToString();
                    item.TotalTax = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0)).ToString();
                }
            }
            else if (IncludeReverseChargeRecord)
            {
                // ActionFlag is compared with != against "R" and "D", so a null flag, or a flag in
                // different case, keeps the row in the summary.
                item.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                item.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                item.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0)).ToString();
                item.TotalTaxableValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0)).ToString();
                item.TotalIGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0)).ToString();
                item.TotalCGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0)).ToString();
                item.TotalSGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0)).ToString();
                item.TotalCess = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0)).ToString();
                item.TotalTax = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0)).ToString();
            }
            else
            {
                item.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                item.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                item.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue) ?? 0)).ToString();
                item.TotalTaxableValue = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t.TaxableValue) ?? 0)).ToString();
                item.TotalIGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.IGSTAmt ?? 0) ?? 0)).ToString();
                item.TotalCGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.CGSTAmt ?? 0) ?? 0)).ToString();
                item.TotalSGST = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.SGSTAmt ?? 0) ?? 0)).ToString();
                item.TotalCess = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => t?.InvCessAmt ?? 0) ?? 0)).ToString();
                item.TotalTax = (Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0) - Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)) ?? 0)).ToString();
            }
            // Every figure on the panel is returned as a string, already formatted for display.
            return item;
        }
    }
}
