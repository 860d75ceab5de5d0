/*
 * Builds a summary panel for amended credit/debit note records (CreditDebitsRegDealerAmedment) of
 * one note type in a Gstr1 return. The method sets a title from the note type, then picks one of
 * four row filters from two flags: one keeps rows whose ActionFlag is "R" or "D", the other keeps
 * rows whose ReverseCharge is "Y". Each figure is computed from the same filtered rows and stored
 * as a string. Every property re-runs its own query, so a change to a filter has to be made to
 * every line in that branch.
 */
using System;
using System.Linq;
namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// NoteType has two roles: it picks the title, and every query keeps only rows whose
        /// NoteType equals it exactly. A value other than "C", "D" or "R" still filters by that
        /// value. A null gstr1 or a null record list gives "0" for every count and total.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnraSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false, string NoteType = "")
        {
            GSTRSummaryPanelModel _summaryModel = new GSTRSummaryPanelModel();
            // Only the exact upper-case codes match a case. A lower-case "c" falls to the default
            // title, but the queries below still compare it literally against each row's NoteType.
            switch (NoteType)
            {
                case "C":
                    _summaryModel.SectionTitle = "CDNRA [Credit Note]";
                    break;
                case "D":
                    _summaryModel.SectionTitle = "CDNRA [Debit Note]";
                    break;
                case "R":
                    _summaryModel.SectionTitle = "CDNRA [Refund Voucher]";
                    break;

                default:
                    _summaryModel.SectionTitle = "CDNRA";
                    break;
            }
            // The null-conditional leaves ViewMode null when gstr1 is null, instead of throwing.
            _summaryModel.ViewMode = gstr1?.ViewMode;
            // The flag pair selects the filter. Both true: no ActionFlag or ReverseCharge test.
            // Only IncludeRejectedDeletedRecord: rows with ReverseCharge "Y" are dropped. Only
            // IncludeReverseChargeRecord: rows with ActionFlag "R" or "D" are dropped. Neither:
            // both tests apply. Every branch also keeps only rows where at least one of CGSTIN,
            // InvoiceValue or NoteNum is non-null, which excludes rows with all three empty.
            if (IncludeRejectedDeletedRecord == true && IncludeReverseChargeRecord == true)
            {
                // Counts distinct CGSTIN values among the filtered rows. If some kept rows have a
                // null CGSTIN (kept because InvoiceValue or NoteNum is set), that null is counted
                // as one more supplier. The ?? "0" applies when gstr1 or the list is null.
                _summaryModel.NoOfSupplier = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                // Records are deduplicated by value over these eight fields, because anonymous
                // types compare by their members. Two rows with the same note, invoice and value
                // count once even if their taxable or tax amounts differ. For example, three rows
                // where two match on all eight fields give "2".
                _summaryModel.NoOfRecords = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Count().ToString() ?? "0";
                // Sums InvoiceValue over the same deduplicated set used for NoOfRecords, so a
                // repeated row adds its value once. When the list or gstr1 is null, the chain
                // yields null and Convert.ToInt64 gives 0. A fractional sum is rounded to the
                // nearest whole number with halves going to even: 1234.5 becomes "1234", 1235.5
                // becomes "1236".
                _summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // Unlike the invoice total, the taxable value and the tax totals below are summed
                // over every filtered row, with no deduplication. A row repeated twice therefore
                // adds its amounts twice.
                _summaryModel.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t.TaxableValue)).ToString();
                // The ?. on the row and the ?? 0 count a missing IGST amount as zero, so one empty
                // amount does not affect the others. CGST, SGST and cess below follow the same
                // pattern.
                _summaryModel.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                _summaryModel.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Adds all four tax heads per row before summing, each null treated as zero. For
                // example, a row with IGST 180, CGST null, SGST null and cess 20 adds 200. The sum
                // is rounded once, after all rows are added, so it can differ by a unit from the
                // sum of the four separately rounded totals above.
                _summaryModel.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else if (IncludeRejectedDeletedRecord == true)
            {
                // This branch keeps rejected and deleted rows (ActionFlag "R" or "D") but drops
                // rows with ReverseCharge "Y". A null or any other ReverseCharge value passes the
                // != test and is kept.
                _summaryModel.NoOfSupplier = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                _summaryModel.NoOfRecords = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Count().ToString() ?? "0";
                // The deduplicated invoice value uses the same eight-field key as the record count
                // above, so the two figures describe the same set of rows.
                _summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // Summed over all filtered rows, without deduplication, as in the other branches.
                _summaryModel.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t.TaxableValue)).ToString();
                _summaryModel.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                _summaryModel.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                _summaryModel.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }
            else if (IncludeReverseChargeRecord == true)
            {
                // This branch keeps reverse-charge rows but drops rows whose ActionFlag is "R" or
                // "D". A row with a null ActionFlag passes both != tests and is kept.
                _summaryModel.NoOfSupplier = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                _summaryModel.NoOfRecords = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Count().ToString() ?? "0";
                // The invoice value again comes from the deduplicated rows, while the tax figures
                // that follow add every filtered row.
                _summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                _summaryModel.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t.TaxableValue)).ToString();
                _summaryModel.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                _summaryModel.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                _summaryModel.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // The default branch applies both exclusions: a row must not have ReverseCharge
                // "Y" and must not have ActionFlag "R" or "D". Null values in either field still
                // pass, because only the exact strings are excluded.
                _summaryModel.NoOfSupplier = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => x.CGSTIN).Distinct().Count().ToString() ?? "0";
                _summaryModel.NoOfRecords = gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Count().ToString() ?? "0";
                // The same eight-field deduplication as the record count above, so invoice value
                // and record count stay consistent.
                _summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Select(x => new
                {
                    x.CGSTIN,
                    x.NoteNum,
                    x.NoteDate,
                    x.PreGSTRegime,
                    x.InvoiceNum,
                    x.InvoiceDate,
                    x.NoteType,
                    x.InvoiceValue
                }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // The taxable and tax sums here cover every remaining row, so duplicates that were
                // collapsed in the two figures above count in full.
                _summaryModel.TotalTaxableValue = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t.TaxableValue)).ToString();
                _summaryModel.TotalIGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                _summaryModel.TotalSGST = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                _summaryModel.TotalCess = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                _summaryModel.TotalTax = Convert.ToInt64(gstr1?.CreditDebitsRegDealerAmedment?.Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            // The model is always returned, never null. Fields that no branch sets keep whatever
            // GSTRSummaryPanelModel gives them by default.
            return _summaryModel;
        }
    }
}
