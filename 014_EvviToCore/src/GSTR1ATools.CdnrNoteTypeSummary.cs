/*
 * Builds the display summary for the registered-dealer credit/debit note section of a GSTR-1A
 * return, optionally narrowed to one note type. The single method reads
 * gstr1A.CreditDebitsRegDealer and picks one of four identical blocks of LINQ queries from two
 * flags. One flag decides whether rows flagged "R" or "D" in ActionFlag are kept, and the other
 * whether rows with ReverseCharge "Y" are kept. Each block fills counts and totals on a new
 * GSTRSummaryPanelModel as strings. Nothing is shared or mutated beyond that returned model, so
 * calls can be made in any order.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// NoteType is both the title selector and an exact, case-sensitive filter on each row's
        /// NoteType. With the default "" only rows whose NoteType is the empty string are counted.
        /// Passing null takes the default title and matches rows whose NoteType is null. When
        /// gstr1A or its collection is null, the count fields come back "0" and the amount fields
        /// "0", but TotalTaxableValue and the other amounts are still assigned.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnrSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false, string NoteType = "")
        {
            GSTRSummaryPanelModel summary = new GSTRSummaryPanelModel();
            // Only the upper-case codes "C", "D" and "R" get a labelled title. Any other value,
            // including lower case, falls through to the plain "CDNR" title.
            switch (NoteType)
            {
                case "C":
                    summary.SectionTitle = "CDNR [Credit Note]";
                    break;
                case "D":
                    summary.SectionTitle = "CDNR [Debit Note]";
                    break;
                case "R":
                    summary.SectionTitle = "CDNR [Refund Voucher]";
                    break;
                default:
                    summary.SectionTitle = "CDNR";
                    break;
            }

            // ViewMode is copied as is and becomes null when gstr1A is null.
            summary.ViewMode = gstr1A?.ViewMode;

            // The four branches below differ only in their Where clause. Any change to a field's
            // calculation must be repeated in all four, or the totals will disagree depending on
            // the flags passed.
            if (IncludeRejectedDeletedRecord)
            {
                // This branch applies no ActionFlag or ReverseCharge test, so every row of the
                // requested note type is kept. A row is skipped only when its CGSTIN, NoteNum and
                // InvoiceValue are all null.
                if (IncludeReverseChargeRecord)
                {
                    // This counts distinct CGSTIN values among the kept rows. Rows that pass only
                    // because NoteNum or InvoiceValue is set may have a null CGSTIN, and all such
                    // nulls together add one to the count. If gstr1A or the collection is null,
                    // the chain yields null and "0" is used.
                    summary.NoOfSupplier = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => x.CGSTIN)
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    // The anonymous type compares by value on all eight listed fields, so Distinct
                    // merges rows that repeat the same note header. For example, one note stored
                    // as two rows that differ only in tax rate or taxable value counts as 1
                    // record. Tax amounts are not part of the key, so such rows still collapse.
                    summary.NoOfRecords = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    // InvoiceValue is summed after the same eight-field Distinct, so a note spread
                    // over several rows contributes its value once. For example, two rows of one
                    // note, each with InvoiceValue 1180, give 1180, not 2360. A null chain reaches
                    // Convert.ToInt64(object) as null and yields 0. A non-null sum is rounded to a
                    // whole number, with halves going to the even neighbour: 1234.5 gives 1234 and
                    // 1235.5 gives 1236. A total beyond the Int64 range throws OverflowException.
                    summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                            .Distinct()
                            .Sum(t => t.InvoiceValue)
                    ).ToString();

                    // Unlike the record count and note value, the taxable value is summed over
                    // every kept row without Distinct. This is because each row carries its own
                    // share of the note. In the two-row example with 500 each, the total is 1000.
                    summary.TotalTaxableValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t.TaxableValue)
                    ).ToString();

                    // Null amounts are treated as 0 through the null-coalescing step, so a row
                    // with no IGST still contributes nothing rather than voiding the sum. The
                    // CGST, SGST and cess totals below follow the same per-row pattern.
                    summary.TotalIGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.IGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.CGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalSGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.SGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCess = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.InvCessAmt ?? 0)
                    ).ToString();

                    // TotalTax adds IGST, CGST, SGST and cess per row, each defaulting to 0, then
                    // sums across the kept rows. For example, two rows with IGST 90 each and no
                    // other tax give 180. It equals the sum of the four separate totals before
                    // each is rounded, so the rounded figures can differ by a unit.
                    summary.TotalTax = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))
                    ).ToString();
                }
                else
                {
                    // From here the rows with ReverseCharge exactly "Y" are dropped. The test is
                    // an ordinal string comparison, so "y", "N" and null all stay in.
                    summary.NoOfSupplier = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => x.CGSTIN)
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    summary.NoOfRecords = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    // Uses the same eight-field Distinct as the record count, so the note value
                    // here also counts each repeated header once.
                    summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                            .Distinct()
                            .Sum(t => t.InvoiceValue)
                    ).ToString();

                    // The taxable value and tax totals in this branch sum every row that survived
                    // the reverse-charge filter, with no de-duplication.
                    summary.TotalTaxableValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t.TaxableValue)
                    ).ToString();

                    summary.TotalIGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.IGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.CGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalSGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.SGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCess = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.InvCessAmt ?? 0)
                    ).ToString();

                    summary.TotalTax = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))
                    ).ToString();
                }
            }
            else
            {
                // In this outer branch, rows whose ActionFlag is exactly "R" or "D" are excluded.
                // Rows with any other value, including null or lower-case letters, are kept.
                if (IncludeReverseChargeRecord)
                {
                    // This branch keeps reverse-charge rows but still drops those flagged "R" or
                    // "D". Supplier and record counts therefore only reflect rows still in effect.
                    summary.NoOfSupplier = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => x.CGSTIN)
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    summary.NoOfRecords = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    // The note value is again taken once per distinct header, after the ActionFlag
                    // filter has removed flagged rows.
                    summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                            .Distinct()
                            .Sum(t => t.InvoiceValue)
                    ).ToString();

                    // Tax-side totals in this branch sum all kept rows individually, with nulls
                    // treated as 0.
                    summary.TotalTaxableValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t.TaxableValue)
                    ).ToString();

                    summary.TotalIGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.IGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.CGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalSGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.SGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCess = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.InvCessAmt ?? 0)
                    ).ToString();

                    summary.TotalTax = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))
                    ).ToString();
                }
                else
                {
                    // This is the narrowest filter, used when both flags are false, which is the
                    // default. It applies the note type, excludes ReverseCharge "Y" and excludes
                    // ActionFlag "R" or "D", so all counts and totals describe non-reverse-charge
                    // rows that are still in effect.
                    summary.NoOfSupplier = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => x.CGSTIN)
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    summary.NoOfRecords = gstr1A?.CreditDebitsRegDealer?
                        .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                        .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                        .Distinct()
                        .Count()
                        .ToString() ?? "0";

                    // A note whose rows differ in any of the eight key fields, such as a differing
                    // InvoiceDate, is treated as two notes. Its InvoiceValue is then counted
                    // twice.
                    summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                            .Distinct()
                            .Sum(t => t.InvoiceValue)
                    ).ToString();

                    summary.TotalTaxableValue = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t.TaxableValue)
                    ).ToString();

                    summary.TotalIGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.IGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.CGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalSGST = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.SGSTAmt ?? 0)
                    ).ToString();

                    summary.TotalCess = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => t?.InvCessAmt ?? 0)
                    ).ToString();

                    // Each per-row sum counts a missing component as 0, so a row that has only
                    // cess still adds its cess to TotalTax.
                    summary.TotalTax = Convert.ToInt64(
                        gstr1A?.CreditDebitsRegDealer?
                            .Where(x => x.NoteType == NoteType && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                            .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))
                    ).ToString();
                }
            }

            // Every numeric field on the returned model is a string, and counts are not formatted.
            // Callers that need arithmetic must parse them back.
            return summary;
        }
    }
}
