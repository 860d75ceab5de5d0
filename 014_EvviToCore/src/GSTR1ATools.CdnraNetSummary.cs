/*
 * Builds a "CDNRA [Net]" summary panel from the CreditDebitsRegDealerAmedment rows of a Gstr1
 * object. It filters those rows, counts suppliers and records, and totals values and taxes,
 * storing each figure as a string on a new GSTRSummaryPanelModel. The two flags pick one of four
 * branches that differ only in their row filter. Every branch drops rows whose CGSTIN, NoteNum and
 * InvoiceValue are all null. It also drops ActionFlag "R" and "D" unless rejected or deleted
 * records are included, and ReverseCharge "Y" unless reverse-charge records are included. Counts
 * keep NoteType "C" rows, while every amount excludes them; each figure runs its own query over
 * the collection.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{

    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Never throws for a null gstr1A or a null collection. Each chain short-circuits to null
        /// and ends either in ?? "0" or in Convert.ToInt64(null), which is 0, so every figure
        /// becomes "0". With both flags left at their default of false, the last, narrowest branch
        /// runs.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnraSummary(Gstr1 gstr1A,
            bool IncludeRejectedDeletedRecord = false,
            bool IncludeReverseChargeRecord = false)
        {
            GSTRSummaryPanelModel oGSTRSummaryPanelModel = new GSTRSummaryPanelModel();
            // The title is fixed, whichever branch runs below.
            oGSTRSummaryPanelModel.SectionTitle = "CDNRA [Net]";
            // Copied through unchanged, or null when gstr1A is null.
            oGSTRSummaryPanelModel.ViewMode = gstr1A?.ViewMode;

            // The flags give four filters: both true keeps only the non-blank test;
            // rejected/deleted alone adds ReverseCharge != "Y"; reverse charge alone adds the
            // ActionFlag "R"/"D" exclusion; neither adds both exclusions.
            if (IncludeRejectedDeletedRecord)
            {
                if (IncludeReverseChargeRecord)
                {
                    // Counts distinct CGSTIN strings using ordinal, case-sensitive equality. A row
                    // that passes through NoteNum or InvoiceValue but has a null CGSTIN adds null
                    // as one more distinct value. For example, CGSTINs A, A, B, null give "3".
                    oGSTRSummaryPanelModel.NoOfSupplier = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null)
                                    .Select(x => x.CGSTIN)
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                    // Anonymous types compare all eight listed properties by value, so rows that
                    // repeat one note with different tax amounts collapse into one record. For
                    // example, a note with two rate lines sharing these eight fields counts as 1.
                    // A difference in any one field, such as NoteType, counts as 2.
                    oGSTRSummaryPanelModel.NoOfRecords = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null)
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                    // Deduplicating before summing adds a note's InvoiceValue once even when it
                    // repeats on several rate lines. For example, InvoiceValue 1180 on two lines
                    // adds 1180, not 2360. Convert.ToInt64 rounds to the nearest whole number,
                    // with halves going to the even neighbour: 1180.5 becomes 1180 and 1181.5
                    // becomes 1182.
                    oGSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct()
                                    .Sum(t => t?.InvoiceValue)).ToString();
                    // No deduplication here: each filtered row's TaxableValue is added. For
                    // example, rate lines of 1000 and 500 on the same note give 1500, while the
                    // invoice value above counts that note once.
                    oGSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.TaxableValue)).ToString();
                    // A missing IGST amount counts as 0.0, so one null row does not blank the
                    // total. The double sum is rounded only once, at the end.
                    oGSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.IGSTAmt ?? 0.0)).ToString();
                    // Same filter and null handling as IGST, applied to CGSTAmt.
                    oGSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.CGSTAmt ?? 0.0)).ToString();
                    oGSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.SGSTAmt ?? 0.0)).ToString();
                    // The cess total reads InvCessAmt, the same field that feeds TotalTax below.
                    oGSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.InvCessAmt ?? 0.0)).ToString();
                    // Adds the four components per row and rounds once, so the result can differ
                    // from the sum of the four rounded totals. For example, IGST 10.4 and CGST
                    // 10.4 each show 10, but TotalTax shows 21 (20.8 rounded).
                    oGSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
                }
                else
                {
                    // Reverse-charge rows are removed only on an exact, case-sensitive "Y". A null
                    // or any other ReverseCharge value stays in, while rejected and deleted rows
                    // are still counted.
                    oGSTRSummaryPanelModel.NoOfSupplier = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => x.CGSTIN)
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                    // The ReverseCharge filter runs before Distinct, so a dropped row cannot merge
                    // with, or add to, the records that remain.
                    oGSTRSummaryPanelModel.NoOfRecords = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                    // Combines the credit-note exclusion, the reverse-charge exclusion and the
                    // non-blank test before deduplicating, in the same pattern as the first
                    // branch.
                    oGSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct()
                                    .Sum(t => t?.InvoiceValue)).ToString();
                    // Summed over every remaining row, as in the first branch, but without
                    // reverse-charge rows.
                    oGSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.TaxableValue)).ToString();
                    oGSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.IGSTAmt ?? 0.0)).ToString();
                    oGSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.CGSTAmt ?? 0.0)).ToString();
                    oGSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.SGSTAmt ?? 0.0)).ToString();
                    oGSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.InvCessAmt ?? 0.0)).ToString();
                    // Rounded once over the per-row sum of the four amounts, as in the first
                    // branch.
                    oGSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
                }
            }
            else if (IncludeReverseChargeRecord)
            {
                // Reverse-charge rows stay in, but rows with ActionFlag exactly "R" or "D" are
                // removed. A null or any other flag value passes.
                oGSTRSummaryPanelModel.NoOfSupplier = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => x.CGSTIN)
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                // Distinct applies only to rows that survive the ActionFlag test, so a deleted
                // copy of a note is not counted.
                oGSTRSummaryPanelModel.NoOfRecords = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                // All three conditions must hold before deduplication. A credit note that was also
                // rejected is excluded for either reason.
                oGSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct()
                                    .Sum(t => t?.InvoiceValue)).ToString();
                // Summed over rows, like the other branches, so each rate line contributes its own
                // part.
                oGSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.TaxableValue)).ToString();
                oGSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.IGSTAmt ?? 0.0)).ToString();
                oGSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.CGSTAmt ?? 0.0)).ToString();
                oGSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.SGSTAmt ?? 0.0)).ToString();
                oGSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.InvCessAmt ?? 0.0)).ToString();
                // Same once-only rounding over the per-row tax sum as the other branches.
                oGSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
            }
            else
            {
                // The default branch applies every exclusion: reverse charge, rejected, deleted
                // and all-blank rows. The supplier and record counts still include NoteType "C".
                oGSTRSummaryPanelModel.NoOfSupplier = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => x.CGSTIN)
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                // Records are counted after the four conditions. Two rows that differ only in tax
                // amounts still count as one.
                oGSTRSummaryPanelModel.NoOfRecords = (gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct())?
                                    .Count().ToString() ?? "0";
                // The narrowest filter: NoteType not "C", ReverseCharge not "Y", ActionFlag
                // neither "R" nor "D", and at least one of the three key fields present.
                // Deduplication then keeps one InvoiceValue per note.
                oGSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue })
                                    .Distinct()
                                    .Sum(t => t?.InvoiceValue)).ToString();
                // TaxableValue is not deduplicated, matching the other branches. Changing this to
                // Distinct would make it disagree with the tax totals.
                oGSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.TaxableValue)).ToString();
                oGSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.IGSTAmt ?? 0.0)).ToString();
                oGSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.CGSTAmt ?? 0.0)).ToString();
                oGSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.SGSTAmt ?? 0.0)).ToString();
                oGSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => t?.InvCessAmt ?? 0.0)).ToString();
                // The last total. Every tax figure, like TotalTaxableValue, leaves credit notes
                // out rather than subtracting them.
                oGSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.CreditDebitsRegDealerAmedment?
                                    .Where(x => x.NoteType != "C" && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null))
                                    .Sum(t => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
            }

            // The caller receives string figures only. The counts and the amounts come from
            // different row sets, because only the amounts exclude NoteType "C".
            return oGSTRSummaryPanelModel;
        }
    }
}
