/*
 * Condenses the amendment credit/debit note rows of a GSTR-1A return into one summary panel. The
 * panel holds a title, a supplier count, a record count and rounded money totals, each stored as a
 * string. The method picks the title from the note type, then takes one of four branches decided
 * by the two include flags. Each branch applies the same base filter plus optional exclusions, and
 * re-runs that filter for every figure. If the return or its list is missing, every count and
 * total comes out as "0" and no exception is thrown.
 */
using System;
using System.Linq;
using EvviTo.API;
namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// NoteType is matched exactly against each row's NoteType in every branch. It is not a
        /// wildcard, so only rows carrying the same value are summarised.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnraSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false, string NoteType = "")
        {
            GSTRSummaryPanelModel result = new GSTRSummaryPanelModel();
            // Only "C", "D" and "R" get a labelled title. Any other value, including the default,
            // falls back to plain "CDNRA", while the row filters below still demand an exact
            // match.
            if (NoteType == "C")
            {
                result.SectionTitle = "CDNRA [Credit Note]";
            }
            else if (NoteType == "D")
            {
                result.SectionTitle = "CDNRA [Debit Note]";
            }
            else if (NoteType == "R")
            {
                result.SectionTitle = "CDNRA [Refund Voucher]";
            }
            else
            {
                result.SectionTitle = "CDNRA";
            }
            // ViewMode is copied from the return, or left null when no return is passed.
            result.ViewMode = gstr1A?.ViewMode;
            // The two flags pick one of four filters. With both true, only the note-type and
            // non-blank tests apply. Clearing IncludeReverseChargeRecord drops rows whose
            // ReverseCharge is "Y", and clearing IncludeRejectedDeletedRecord drops rows whose
            // ActionFlag is "R" or "D". Rows with a null flag pass both exclusions.
            if (IncludeRejectedDeletedRecord == true)
            {
                if (IncludeReverseChargeRecord == true)
                {
                    // A row counts only if at least one of CGSTIN, InvoiceValue or NoteNum is set,
                    // which screens out blank rows. Suppliers are distinct CGSTIN values, and
                    // Distinct keeps null as one value, so qualifying rows without a CGSTIN add
                    // one to the count. When the return or its list is null, the whole chain
                    // yields null and "0" is used.
                    result.NoOfSupplier = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                    // Rows are collapsed on an anonymous key of eight header fields, which
                    // compares by value. Several rows of one note that differ only in taxable
                    // value or tax amounts therefore count as one record. Example: a note split
                    // across two tax rows gives 1, not 2.
                    result.NoOfRecords = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";
                    // Invoice value is summed over the same distinct headers, so a note repeated
                    // across rows adds its value once: two rows of one note worth 1180 total 1180,
                    // not 2360. Convert.ToInt64 rounds to the nearest whole number with halves
                    // going to the even neighbour (2.5 becomes 2), and it turns a null sum from a
                    // missing list into 0.
                    result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    // Taxable value and the tax totals below are summed over every qualifying row
                    // without Distinct. Rows sharing a note header each contribute their own
                    // amount; in the example above, both rows' taxable values are added.
                    result.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t.TaxableValue)).ToString();
                    // A missing IGST amount counts as zero. CGST, SGST and cess follow the same
                    // pattern on the next three lines, each rounded on its own.
                    result.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    result.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    result.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    result.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    // Total tax adds the four components row by row, each defaulting to zero, and
                    // rounds only the grand sum. It can therefore differ by a unit from adding the
                    // separately rounded totals. Example: IGST 10.6 and cess 0.6 show as 11 and 1,
                    // but the total of 11.2 shows as 11.
                    result.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => ((t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
                }
                else
                {
                    // Same figures as the branch above, but rows whose ReverseCharge is "Y" are
                    // left out, and any other value, including null, is kept. Every expression in
                    // this branch repeats the full predicate, so a change to the filter must be
                    // made on each line.
                    result.NoOfSupplier = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                    result.NoOfRecords = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";
                    result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    result.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t.TaxableValue)).ToString();
                    result.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    result.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    result.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    result.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    result.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => ((t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
                }
            }
            else if (IncludeReverseChargeRecord == true)
            {
                // Reverse-charge rows stay, but rows whose ActionFlag is "R" or "D" are removed
                // before counting. Other flag values and null pass.
                result.NoOfSupplier = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                result.NoOfRecords = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";
                result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                result.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t.TaxableValue)).ToString();
                result.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                result.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                result.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                result.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                result.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => ((t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
            }
            else
            {
                // The most restrictive case, used when both flags keep their default false:
                // reverse-charge rows and rows flagged "R" or "D" are both excluded.
                result.NoOfSupplier = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null))).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                result.NoOfRecords = gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";
                // As in the other branches, invoice value uses the deduplicated header set while
                // taxable and tax totals use raw rows. Both sets of figures share one filter but
                // not one row set.
                result.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                result.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t.TaxableValue)).ToString();
                result.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                result.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                result.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                result.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                result.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?.Where(x => (x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))).Sum(t => ((t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
            }
            // Every count and total is already a string, so the caller receives display-ready
            // text. When no rows match, the counts and totals are all "0".
            return result;
        }
    }
}
