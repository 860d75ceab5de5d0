/*
 * Condenses the CreditDebitsRegDealer rows of a Gstr1 into a GSTRSummaryPanelModel for one note
 * type. The model holds a section title, the view mode, a supplier count, a record count and
 * rounded money totals, all stored as strings. Two flags pick one of four filters, which differ
 * only in whether rows with ActionFlag R or D and rows with ReverseCharge Y are kept. Every branch
 * then fills the same nine fields the same way, each re-running its filter over the whole list, so
 * the list is read nine times per call and nothing is shared between fields. A null return or a
 * null list yields "0" counts and zero totals instead of an exception.
 */
using System;
using System.Linq;
using System.Security;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// NoteType is compared to each row's NoteType by plain string equality, so "C", "D" and
        /// "R" select only rows carrying that exact code, and the default empty string selects only
        /// rows whose NoteType is also empty, under the plain CDNR title. The two flags only widen
        /// the filter; leaving both false gives the narrowest set of rows.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnrSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false, string NoteType = "")
        {
            GSTRSummaryPanelModel result = new GSTRSummaryPanelModel();
            // The switch only sets the title; any other code, including null, falls to the plain
            // title but still filters rows by that same code below.
            switch (NoteType)
            {
                case "C":
                    result.SectionTitle = "CDNR [Credit Note]";
                    break;
                case "D":
                    result.SectionTitle = "CDNR [Debit Note]";
                    break;
                case "R":
                    result.SectionTitle = "CDNR [Refund Voucher]";
                    break;
                default:
                    result.SectionTitle = "CDNR";
                    break;
            }
            // Copied before any filtering and left null when gstr1 is null; no branch below
            // changes it.
            result.ViewMode = gstr1?.ViewMode;
            // Rows with ActionFlag R or D are kept only when this flag is true; the outer else
            // adds both ActionFlag tests to every filter.
            if (IncludeRejectedDeletedRecord == true)
            {
                // With both flags true, the filter keeps every row of the requested type that has
                // at least one of CGSTIN, NoteNum or InvoiceValue set, which drops only entirely
                // blank rows.
                if (IncludeReverseChargeRecord == true)
                {
                    // Counts distinct CGSTIN values; a row with no CGSTIN but with a NoteNum or
                    // value still passes the filter, and its null counts as one more supplier, so
                    // CGSTINs A, A, B and null give 3.
                    result.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                    // Rows are compared on eight header fields through anonymous-type value
                    // equality, so rows repeating the same note header, such as one row per tax
                    // rate, count once: two such rows of one note give 1, not 2.
                    result.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                    // InvoiceValue is summed over the deduplicated headers, so a repeated note
                    // adds its value once. Convert.ToInt64 rounds to the nearest whole number with
                    // ties to even (1234.5 gives 1234, 1235.5 gives 1236), and a null result from
                    // a missing list becomes 0.
                    result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    // Unlike the two lines above, taxable value and the tax columns below sum
                    // every filtered row without deduplication, so a note split over two rows of
                    // 100 and 50 adds 150 here while its InvoiceValue was added only once.
                    result.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t.TaxableValue)).ToString();
                    // A missing IGST, CGST, SGST or cess amount counts as zero through the ?? 0
                    // fallback, so one empty amount does not blank the total.
                    result.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    result.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    result.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    result.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    // The four amounts are added per row and rounded once, so TotalTax can differ
                    // from the sum of the four rounded totals: IGST, CGST and SGST of 0.4 each
                    // round to 0 apiece, yet TotalTax is 1.2, which rounds to 1.
                    result.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
                else
                {
                    // Reverse-charge rows are dropped by the exact test ReverseCharge != "Y"; any
                    // other value, including null or a lowercase y, keeps the row. The nine fields
                    // are then built exactly as in the branch above.
                    result.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                    result.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                    result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    result.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t.TaxableValue)).ToString();
                    result.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    result.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    result.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    result.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    result.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
            }
            else
            {
                // On this side rows whose ActionFlag is R or D are excluded in both inner
                // branches; the inner test again decides only on reverse-charge rows.
                if (IncludeReverseChargeRecord == true)
                {
                    // Only the exact strings R and D are dropped, so rows with a null or any other
                    // ActionFlag pass. Counts, deduplication and rounding follow the same rules as
                    // the first branch.
                    result.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                    result.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                    result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    result.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t.TaxableValue)).ToString();
                    result.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    result.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    result.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    result.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    result.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
                else
                {
                    // Narrowest filter: requested type, not reverse charge, not rejected or
                    // deleted, and not blank. This is what a caller gets by passing only a
                    // NoteType and keeping both default flag values.
                    result.NoOfSupplier = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => x.CGSTIN)?.Distinct()?.Count().ToString() ?? "0";
                    result.NoOfRecords = gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })?.Distinct()?.Count().ToString() ?? "0";
                    result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    result.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t.TaxableValue)).ToString();
                    result.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    result.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    result.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    result.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    result.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealer?.Where(x => (x.NoteType == NoteType) && (x.ReverseCharge != "Y") && (x.ActionFlag != "R") && (x.ActionFlag != "D") && ((x.CGSTIN != null) || (x.NoteNum != null) || (x.InvoiceValue != null)))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
            }
            // The model is returned even when no row matched: Count and Sum over an empty sequence
            // give 0, so counts read "0" and totals read "0", the same as for a null gstr1.
            return result;
        }
    }
}
