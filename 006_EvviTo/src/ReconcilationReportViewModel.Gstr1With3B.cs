/*
 * Computes both sides of the GSTR-1 against GSTR-3B comparison for the selected year or month
 * range. ViewGstr1ReconcilationWithGSTR3B narrows the year's periods and loads the saved returns
 * of both forms into dsGSTR1 and dsGSTR3B through fresh contexts. It then passes them to
 * CalculateGstr1AndGstr3BTotals, which writes the GSTR1* and GSTR3B* properties. Every amount
 * treats a null value or a null collection as zero, so a missing section lowers a total instead of
 * failing it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo
{
    /// <summary>
    /// The GSTR-1 against GSTR-3B reconciliation the preview (PreviewGstr1ReconcilationWithGSTR3B)
    /// prints: the outward supplies of the selected year as GSTR-1 reports them and as GSTR-3B
    /// table 3.1 declares them. Notes and advances are matched to their side by ReportSelectors.
    /// </summary>
    public partial class ReconcilationReportViewModel
    {
        /// <summary>
        /// Reads the saved GSTR-1 and GSTR-3B of the year (or of the Month..ToMonth range) in the
        /// selected view mode into dsGSTR1 / dsGSTR3B and fills the GSTR1* / GSTR3B* totals.
        /// </summary>
        public void ViewGstr1ReconcilationWithGSTR3B()
        {
            try
            {
                List<string> FilingPeriodList = FinancialYearPeriods();
                // A Month or ToMonth of "00" keeps the whole year.
                if (Month != "00" && ToMonth != "00")
                {
                    // Periods begin with their two-digit month code, so FindIndex finds each
                    // bound's position in the year list: with Month "06" at index 2 and ToMonth
                    // "08" at index 4, GetRange(2, 3) keeps the three periods from June to August.
                    int from = FilingPeriodList.FindIndex(x => x.StartsWith(Month)), to = FilingPeriodList.FindIndex(x => x.StartsWith(ToMonth));
                    // A bound that is not found, or a range that runs backwards, leaves the full
                    // year in place.
                    if (from >= 0 && to >= from)
                        FilingPeriodList = FilingPeriodList.GetRange(from, to - from + 1);
                }
                Gstr1Context = new GSTR1Context(Shared.GetCnStrFor(SelectedFY));
                // Every section that the totals read is included here, because
                // CalculateGstr1AndGstr3BTotals only walks the collections loaded with the
                // returns.
                dsGSTR1 = Gstr1Context.dbGstr1.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == SelectedViewMode)
                    .Include(x => x.B2BInvs).Include(x => x.B2CLInvs).Include(x => x.B2CS).Include(x => x.Nil).Include(x => x.Export)
                    .Include(x => x.TaxLiabilities).Include(x => x.taxPaid).Include(x => x.CreditDebitsRegDealer).Include(x => x.CreditDebitsUnRegDealer).ToList();
                Gstr3bContext = new GSTR3BContext(Shared.GetCnStrFor(SelectedFY));
                dsGSTR3B = Gstr3bContext.dbGstr3B.Where(x => x.ClientId == FormInfo.TaxPayerID && FilingPeriodList.Contains(x.FilingPeriod) && x.ViewMode == SelectedViewMode).ToList();
                CalculateGstr1AndGstr3BTotals(dsGSTR1, dsGSTR3B);
            }
            catch (Exception ex)
            {
                // A failure is only logged; if it happens before the calculation, the totals keep
                // their earlier values.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// GSTR-1 side: taxable outward supplies are B2B (without the SEZ supplies when those are
        /// shown as zero rated), B2CL and B2CS, plus domestic debit notes less domestic credit notes
        /// (registered and unregistered), plus domestic advances received less those adjusted.
        /// Zero rated are exports (and SEZ supplies when chosen) plus export debit notes less
        /// export credit notes. Nil rated takes nil rated and exempted supplies, non-GST the rest.
        /// GSTR-3B side: the 3.1 rows of the returns.
        /// </summary>
        internal void CalculateGstr1AndGstr3BTotals(IEnumerable<Gstr1> gstr1List, IEnumerable<GSTR3B> gstr3BList)
        {
            // ReportSelectors supplies the predicates that place each note and advance on the
            // domestic or export side, and the accessors that read their amounts.
            var s = new ReportSelectors();
            var gstr1s = gstr1List.ToList();
            // Invoices of type SEWP or SEWOP are the SEZ supplies.
            Func<IEnumerable<B2BInv>, IEnumerable<B2BInv>> zeroRatedSez = b2b => b2b.Where(x => x.InvoiceType == "SEWP" || x.InvoiceType == "SEWOP");
            var b2bAll = gstr1s.SelectMany(x => x.B2BInvs ?? Enumerable.Empty<B2BInv>()).ToList();
            // With blnShowSezTransactionInZeroRated set, SEZ invoices leave the taxable B2B list
            // and go to b2bZero; otherwise all B2B stays taxable and b2bZero is empty, so no
            // invoice is counted on both sides.
            var b2bOut = blnShowSezTransactionInZeroRated ? b2bAll.Except(zeroRatedSez(b2bAll)).ToList() : b2bAll;
            var b2bZero = blnShowSezTransactionInZeroRated ? zeroRatedSez(b2bAll).ToList() : new List<B2BInv>();
            var b2cl = gstr1s.SelectMany(x => x.B2CLInvs ?? Enumerable.Empty<B2CLInv>()).ToList();
            var b2cs = gstr1s.SelectMany(x => x.B2CS ?? Enumerable.Empty<B2CSInv>()).ToList();
            var exports = gstr1s.SelectMany(x => x.Export ?? Enumerable.Empty<ExportInv>()).ToList();
            var nil = gstr1s.SelectMany(x => x.Nil ?? Enumerable.Empty<NilSupply>()).ToList();
            var notes = gstr1s.SelectMany(x => x.CreditDebitsRegDealer ?? Enumerable.Empty<CreditDebitRegistredDealer>()).ToList();
            var urNotes = gstr1s.SelectMany(x => x.CreditDebitsUnRegDealer ?? Enumerable.Empty<CreditDebitUnRegistredDealer>()).ToList();
            var advances = gstr1s.SelectMany(x => x.TaxLiabilities ?? Enumerable.Empty<TaxLiability>()).ToList();
            var adjusted = gstr1s.SelectMany(x => x.taxPaid ?? Enumerable.Empty<TaxPaid>()).ToList();

            // If the selectors read these values, then B2B 1000, B2CL 500, B2CS 200, a domestic
            // debit note 100, a domestic credit note 50, and advances received 300 with 100
            // adjusted give 1000 + 500 + 200 + 100 - 50 + 300 - 100 = 1950.
            GSTR1OutTaxableValue = b2bOut.Sum(x => x.TaxableValue ?? 0) + b2cl.Sum(x => x.TaxableValue ?? 0) + b2cs.Sum(x => x.TaxableValue ?? 0)
                + notes.Where(s.IsDomesticDebitNote).Sum(x => s.DomesticDebitNoteTaxableValue(x) ?? 0) - notes.Where(s.IsDomesticCreditNote).Sum(x => s.DomesticCreditNoteTaxableValue(x) ?? 0)
                + urNotes.Where(s.IsUnregisteredDebitNote).Sum(x => s.UnregisteredDebitNoteTaxableValue(x) ?? 0) - urNotes.Where(s.IsUnregisteredCreditNote).Sum(x => s.UnregisteredCreditNoteTaxableValue(x) ?? 0)
                + advances.Where(s.IsDomesticAdvanceReceived).Sum(s.DomesticAdvanceReceivedAmtOrZero) - adjusted.Where(s.IsDomesticAdvanceAdjusted).Sum(s.DomesticAdvanceAdjustedAmountOrZero);
            GSTR1OutIGSTAmt = b2bOut.Sum(x => x.IGSTAmt ?? 0) + b2cl.Sum(x => x.IGSTAmt ?? 0) + b2cs.Sum(x => x.IGSTAmt ?? 0)
                + notes.Where(s.IsDomesticDebitNote2).Sum(s.DomesticDebitNoteIgstOrZero) - notes.Where(s.IsDomesticCreditNote2).Sum(s.DomesticCreditNoteIgstOrZero)
                + urNotes.Where(s.IsUnregisteredDebitNote2).Sum(s.UnregisteredDebitNoteIgstOrZero) - urNotes.Where(s.IsUnregisteredCreditNote2).Sum(s.UnregisteredCreditNoteIgstOrZero)
                + advances.Where(s.IsDomesticAdvanceReceived2).Sum(s.DomesticAdvanceReceivedIgstOrZero) - adjusted.Where(s.IsDomesticAdvanceAdjusted2).Sum(s.DomesticAdvanceAdjustedIgstOrZero);
            // CGST and SGST include no B2CL invoices and no unregistered-dealer notes; only the
            // IGST and cess totals take those in.
            GSTR1OutCGSTAmt = b2bOut.Sum(x => x.CGSTAmt ?? 0) + b2cs.Sum(x => x.CGSTAmt ?? 0)
                + notes.Where(s.IsDomesticDebitNote3).Sum(s.DomesticDebitNoteCgstOrZero) - notes.Where(s.IsDomesticCreditNote3).Sum(s.DomesticCreditNoteCgstOrZero)
                + advances.Where(s.IsDomesticAdvanceReceived3).Sum(s.DomesticAdvanceReceivedCgstOrZero) - adjusted.Where(s.IsDomesticAdvanceAdjusted3).Sum(s.DomesticAdvanceAdjustedCgstOrZero);
            GSTR1OutSGSTAmt = b2bOut.Sum(x => x.SGSTAmt ?? 0) + b2cs.Sum(x => x.SGSTAmt ?? 0)
                + notes.Where(s.IsDomesticDebitNote4).Sum(s.DomesticDebitNoteSgstOrZero) - notes.Where(s.IsDomesticCreditNote4).Sum(s.DomesticCreditNoteSgstOrZero)
                + advances.Where(s.IsDomesticAdvanceReceived4).Sum(s.DomesticAdvanceReceivedSgstOrZero) - adjusted.Where(s.IsDomesticAdvanceAdjusted4).Sum(s.DomesticAdvanceAdjustedSgstOrZero);
            // For adjusted advances the cess is read straight from each entry's InvCessAmt rather
            // than through a ReportSelectors accessor.
            GSTR1OutInvCessAmt = b2bOut.Sum(x => x.InvCessAmt ?? 0) + b2cl.Sum(x => x.InvCessAmt ?? 0) + b2cs.Sum(x => x.InvCessAmt ?? 0)
                + notes.Where(s.IsDomesticDebitNote5).Sum(s.DomesticDebitNoteCessOrZero) - notes.Where(s.IsDomesticCreditNote5).Sum(s.DomesticCreditNoteCessOrZero)
                + urNotes.Where(s.IsUnregisteredDebitNote3).Sum(s.UnregisteredDebitNoteCessOrZero) - urNotes.Where(s.IsUnregisteredCreditNote3).Sum(s.UnregisteredCreditNoteCessOrZero)
                + advances.Where(s.IsDomesticAdvanceReceived5).Sum(s.DomesticAdvanceReceivedCessOrZero) - adjusted.Where(s.IsDomesticAdvanceAdjusted5).Sum(x => x.InvCessAmt ?? 0);

            // The zero-rated side adds export advances received but subtracts no adjusted
            // advances, and it has no CGST or SGST totals.
            GSTR1ZeroTaxableValue = exports.Sum(x => x.TaxableValue ?? 0) + b2bZero.Sum(x => x.TaxableValue ?? 0)
                + notes.Where(s.IsExportDebitNote).Sum(x => s.ExportDebitNoteTaxableValue(x) ?? 0) - notes.Where(s.IsExportCreditNote).Sum(x => s.ExportCreditNoteTaxableValue(x) ?? 0)
                + advances.Where(s.IsExportAdvanceReceived).Sum(s.ExportAdvanceReceivedAmtOrZero);
            GSTR1ZeroIGSTAmt = exports.Sum(x => x.IGSTAmt ?? 0) + b2bZero.Sum(x => x.IGSTAmt ?? 0)
                + notes.Where(s.IsExportDebitNote2).Sum(s.ExportDebitNoteIgstOrZero) - notes.Where(s.IsExportCreditNote2).Sum(s.ExportCreditNoteIgstOrZero)
                + advances.Where(s.IsExportAdvanceReceived2).Sum(s.ExportAdvanceReceivedIgstOrZero);
            GSTR1ZeroInvCessAmt = exports.Sum(x => x.InvCessAmt ?? 0) + b2bZero.Sum(x => x.InvCessAmt ?? 0)
                + notes.Where(s.IsExportDebitNote5).Sum(s.ExportDebitNoteCessOrZero) - notes.Where(s.IsExportCreditNote5).Sum(s.ExportCreditNoteCessOrZero)
                + advances.Where(s.IsExportAdvanceReceived5).Sum(s.ExportAdvanceReceivedCessOrZero);
            // Nil-rated and exempted supplies form one nil total, while non-GST supplies are kept
            // apart.
            GSTR1NilTaxableValue = nil.Sum(x => (x.NilRatedOutSuppAmount ?? 0) + (x.ExemptedOutSuppAmount ?? 0));
            GSTR1NonGSTTaxableValue = nil.Sum(x => x.NonGstOutSuppAmount ?? 0);

            // The GSTR-3B side is a plain sum of each return's table 3.1 fields, with a null field
            // counting as zero.
            var gstr3Bs = gstr3BList.ToList();
            GSTR3BOutTaxableValue = gstr3Bs.Sum(x => x.OutTaxableValue ?? 0);
            GSTR3BOutIGSTAmt = gstr3Bs.Sum(x => x.OutIGSTAmt ?? 0);
            GSTR3BOutCGSTAmt = gstr3Bs.Sum(x => x.OutCGSTAmt ?? 0);
            GSTR3BOutSGSTAmt = gstr3Bs.Sum(x => x.OutSGSTAmt ?? 0);
            GSTR3BOutInvCessAmt = gstr3Bs.Sum(x => x.OutInvCessAmt ?? 0);
            GSTR3BZeroTaxableValue = gstr3Bs.Sum(x => x.ZeroTaxableValue ?? 0);
            GSTR3BZeroIGSTAmt = gstr3Bs.Sum(x => x.ZeroIGSTAmt ?? 0);
            GSTR3BZeroInvCessAmt = gstr3Bs.Sum(x => x.ZeroInvCessAmt ?? 0);
            GSTR3BNilTaxableValue = gstr3Bs.Sum(x => x.NilTaxableValue ?? 0);
            GSTR3BNonGSTTaxableValue = gstr3Bs.Sum(x => x.NonGstOutTaxableValue ?? 0);
        }
    }
}
