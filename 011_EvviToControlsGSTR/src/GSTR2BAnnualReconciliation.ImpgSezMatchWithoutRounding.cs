/*
 * Pairs ImpgSez records from DataSourceAutoFillImpgSez with SEZ invoices in DataSourcePurchaseReg,
 * comparing every amount for exact equality with no rounding. Passes run in a fixed order: exact,
 * probable, partial, mismatch, then records left without a counterpart on either side. Each pass
 * considers only records no earlier pass has flagged, so a stronger match is never replaced by a
 * weaker one. A match writes one ReconcilationFlag value to the ImpgSez record, to its
 * purchase-register partner and to the matching bill-of-entry rows in dbDocImpgSez, and copies
 * filing and ITC details onto the purchase-register record. Nothing is persisted until both
 * contexts are saved at the end.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation
    {
        #region ImpgSez Reconciliation

        /// <summary>
        /// Flags set here: 1 exact, 3 probable, 2 partial, 4 mismatch, 5 only in the ImpgSez data,
        /// and 6 for purchase-register SEZ invoices with no partner. A purchase-register record is
        /// a candidate in any pass only while its flag is still 6, so flag 6 must already be set on
        /// unmatched SEZ invoices before this runs.
        /// </summary>
        private async Task ReconcilationOfImpgSezDataWithoutRounding()
        {
            // Any exception, including one thrown by ToUpper or Trim on a null GSTIN or document
            // number inside a predicate, jumps to the catch. Both SaveChangesAsync calls are then
            // skipped and all in-memory flag changes stay unsaved.
            try
            {
                int cnt = 0;
                ProgressPanel.progressText = "Processing for ImpgSez Exact Match...";
                // Yields for 20 ms so the new progress text can be shown before the pass starts.
                await Task.Delay(20);
                // ToList takes a snapshot, so flags changed inside the loop do not change the list
                // being walked.
                var RecordForExactMatch = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1).ToList() ?? new List<AnnualPurchaseRegisterInfo>();
                for (cnt = 0; cnt < RecordForExactMatch.Count(); cnt++)
                {
                    // Exact Match Reconciliation
                    var rdImpgSezRecordForExactMatch = RecordForExactMatch[cnt];
                    // Exact match: GSTIN and document number are compared case-insensitively, with
                    // the number trimmed on both sides; type must be "I"; date, taxable value,
                    // total tax, IGST, cess, CGST and SGST must all be equal. FirstOrDefault takes
                    // the first qualifying purchase-register record. Once flagged 1, that record
                    // fails the flag-6 test, so each purchase-register record is paired with at
                    // most one ImpgSez record.
                    var rsPrForExactMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag == 6 && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                        && (x.SupplierGstin.ToUpper() == rdImpgSezRecordForExactMatch.SupplierGstin.ToUpper()) && (x.DocumentType == rdImpgSezRecordForExactMatch.DocumentType) && x.DocumentType == "I"
                        && (x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForExactMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForExactMatch.DocumentDate)
                        && (x.TaxableValue == rdImpgSezRecordForExactMatch.TaxableValue) && ((x.TotalTax) == (rdImpgSezRecordForExactMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForExactMatch.Igst))
                        && ((x.Cess) == (rdImpgSezRecordForExactMatch.Cess)) && ((x.Cgst) == (rdImpgSezRecordForExactMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForExactMatch.Sgst)));
                    if (rsPrForExactMatch != null)
                    {
                        // Database update of ImpgSez File and Purchase Register
                        rdImpgSezRecordForExactMatch.ReconcilationFlag = 1;
                        // Setting this flag is what removes the record from every later candidate
                        // search.
                        rsPrForExactMatch.ReconcilationFlag = 1;
                        // The same five fields are copied from the ImpgSez record in every
                        // matching pass. FilingPeriod lands in FilingPeriodInAnx2.
                        rsPrForExactMatch.FilingPeriodInAnx2 = rdImpgSezRecordForExactMatch.FilingPeriod;
                        rsPrForExactMatch.SupplierFilingDate = rdImpgSezRecordForExactMatch.SupplierFilingDate;
                        rsPrForExactMatch.SupplierFilingPeriod = rdImpgSezRecordForExactMatch.SupplierFilingPeriod;
                        rsPrForExactMatch.ITCAvailability = rdImpgSezRecordForExactMatch.ITCAvailability;
                        rsPrForExactMatch.ReasonItcUnavailability = rdImpgSezRecordForExactMatch.ReasonItcUnavailability;

                        // Runs a database query on each match. Ctin is trimmed and compared
                        // case-insensitively with SupplierGstin. Bill-of-entry number and date are
                        // compared as stored, without the trimming and case folding used for the
                        // purchase-register comparison. Every row found, zero or many, gets the
                        // same flag.
                        List<DocImpgSezData> rsDocImpgSezExactMatch = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezRecordForExactMatch.SupplierGstin.ToUpper().Trim()
                            && x.BillOfEntryNumber == rdImpgSezRecordForExactMatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezRecordForExactMatch.DocumentDate).ToList();
                        if (rsDocImpgSezExactMatch != null)
                        {
                            // The rows come from the context saved at the end by
                            // DatabaseContextAutoFill.SaveChangesAsync, so their flags are
                            // persisted with it.
                            foreach (DocImpgSezData recordForExactMatch in rsDocImpgSezExactMatch)
                            { recordForExactMatch.ReconcilationFlag = 1; }
                        }
                    }
                }

                // Probable Match Reconciliation
                ProgressPanel.progressText = "Processing for ImpgSez Probable Match...";
                await Task.Delay(20);
                // Exact matches now carry flag 1 and are left out, so this list holds only ImpgSez
                // records still open.
                var rsAvlRecordForProbableMatch = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1).ToList() ?? new List<AnnualPurchaseRegisterInfo>();
                cnt = 0;
                for (cnt = 0; cnt < rsAvlRecordForProbableMatch.Count(); cnt++)
                {
                    var rdImpgSezRecordForProbableMatch = rsAvlRecordForProbableMatch[cnt];
                    // Probable match: identical to the exact test except that GSTIN equality OR
                    // document type equality is enough. Because the candidate's type must be "I",
                    // an ImpgSez record of type "I" whose GSTIN differs, for example by one
                    // character, can still pair here and receive flag 3.
                    var rsPrForProbableMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag == 6 && x.DocumentType == "I"
                        && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                        && ((x.SupplierGstin.ToUpper() == rdImpgSezRecordForProbableMatch.SupplierGstin.ToUpper()) || (x.DocumentType == rdImpgSezRecordForProbableMatch.DocumentType))
                        && x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForProbableMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezRecordForProbableMatch.DocumentDate 
                        && x.TaxableValue == rdImpgSezRecordForProbableMatch.TaxableValue && ((x.TotalTax) == (rdImpgSezRecordForProbableMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForProbableMatch.Igst)) 
                        && ((x.Cess) == (rdImpgSezRecordForProbableMatch.Cess)) && ((x.Cgst) == (rdImpgSezRecordForProbableMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForProbableMatch.Sgst)));
                    // Both sides and their bill-of-entry rows get flag 3, and the same detail
                    // fields are copied as in the exact pass.
                    if (rsPrForProbableMatch != null)
                    {
                        // Database update of ImpgSez File and Purchase Register
                        rdImpgSezRecordForProbableMatch.ReconcilationFlag = 3;
                        // Flag 3 keeps this purchase-register record out of the partial, mismatch
                        // and not-in-GSTR-2B steps.
                        rsPrForProbableMatch.ReconcilationFlag = 3;
                        rsPrForProbableMatch.FilingPeriodInAnx2 = rdImpgSezRecordForProbableMatch.FilingPeriod;
                        rsPrForProbableMatch.SupplierFilingDate = rdImpgSezRecordForProbableMatch.SupplierFilingDate;
                        rsPrForProbableMatch.SupplierFilingPeriod = rdImpgSezRecordForProbableMatch.SupplierFilingPeriod;
                        rsPrForProbableMatch.ITCAvailability = rdImpgSezRecordForProbableMatch.ITCAvailability;
                        rsPrForProbableMatch.ReasonItcUnavailability = rdImpgSezRecordForProbableMatch.ReasonItcUnavailability;

                        // Same bill-of-entry lookup as the exact pass, keyed on this ImpgSez
                        // record's supplier, number and date.
                        List<DocImpgSezData> rsDocImpgSezProbable = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezRecordForProbableMatch.SupplierGstin.ToUpper().Trim()
                            && x.BillOfEntryNumber == rdImpgSezRecordForProbableMatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezRecordForProbableMatch.DocumentDate).ToList();
                        if (rsDocImpgSezProbable != null)
                        {
                            foreach (DocImpgSezData recordForProbableMatch in rsDocImpgSezProbable)
                            { recordForProbableMatch.ReconcilationFlag = 3; }
                        }
                    }
                }

                // Partial Match Reconciliation
                ProgressPanel.progressText = "Processing for ImpgSez Partial Match...";
                await Task.Delay(20);
                // Records flagged 1 or 3 are excluded, so only ImpgSez records unmatched by the
                // exact and probable passes take part.
                var rsAvlRecForPartial = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList() ?? new List<AnnualPurchaseRegisterInfo>();
                cnt = 0;
                for (cnt = 0; cnt < rsAvlRecForPartial.Count(); cnt++)
                {
                    var rdImpgSezRecordForPartialMatch = rsAvlRecForPartial[cnt];
                    // Partial match: GSTIN and document type must both agree. Then at least one
                    // alternative must hold, and each alternative lets exactly one field differ:
                    // SGST, CGST, cess, total tax, IGST, taxable value, document date or document
                    // number. Example: number, date, taxable value, total tax, IGST, cess and SGST
                    // equal, but CGST 900 against 901, passes the alternative that omits CGST and
                    // is flagged 2.
                    var rsPrForPartialMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag == 6 && x.DocumentType == "I"
                       && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                       && ((x.SupplierGstin.ToUpper() == rdImpgSezRecordForPartialMatch.SupplierGstin.ToUpper()) && (x.DocumentType == rdImpgSezRecordForPartialMatch.DocumentType))
                       && (((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.TotalTax) == (rdImpgSezRecordForPartialMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst))
                            && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess)) && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)))

                            || ((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.TotalTax) == (rdImpgSezRecordForPartialMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst))
                               && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))

                            || ((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.TotalTax) == (rdImpgSezRecordForPartialMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst))
                                && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))

                            || ((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst)) && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess))
                                && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))

                            || ((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.TotalTax) == (rdImpgSezRecordForPartialMatch.TotalTax))
                            && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess)) && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))

                            || ((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst))
                            && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess)) && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))

                            || ((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && ((x.TotalTax) == (rdImpgSezRecordForPartialMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst))
                            && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess)) && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))

                            || ((x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.TotalTax) == (rdImpgSezRecordForPartialMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst))
                            && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess)) && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))

                            || ((x.DocumentDate == rdImpgSezRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdImpgSezRecordForPartialMatch.TaxableValue) && ((x.TotalTax) == (rdImpgSezRecordForPartialMatch.TotalTax)) && ((x.Igst) == (rdImpgSezRecordForPartialMatch.Igst)) && ((x.Cess) == (rdImpgSezRecordForPartialMatch.Cess))
                                && ((x.Cgst) == (rdImpgSezRecordForPartialMatch.Cgst)) && ((x.Sgst) == (rdImpgSezRecordForPartialMatch.Sgst)))));

                    // A record whose amounts differ in two or more fields finds no candidate here
                    // and falls to the mismatch pass.
                    if (rsPrForPartialMatch != null)
                    {
                        // Database update of ImpgSez File and Purchase Register
                        rdImpgSezRecordForPartialMatch.ReconcilationFlag = 2;
                        // Flag 2 joins 1 and 3 in the exclusion list of the following passes.
                        rsPrForPartialMatch.ReconcilationFlag = 2;
                        rsPrForPartialMatch.FilingPeriodInAnx2 = rdImpgSezRecordForPartialMatch.FilingPeriod;
                        rsPrForPartialMatch.SupplierFilingDate = rdImpgSezRecordForPartialMatch.SupplierFilingDate;
                        rsPrForPartialMatch.SupplierFilingPeriod = rdImpgSezRecordForPartialMatch.SupplierFilingPeriod;
                        rsPrForPartialMatch.ITCAvailability = rdImpgSezRecordForPartialMatch.ITCAvailability;
                        rsPrForPartialMatch.ReasonItcUnavailability = rdImpgSezRecordForPartialMatch.ReasonItcUnavailability;

                        // Bill-of-entry rows are located by the ImpgSez record's own number and
                        // date. When the alternative that ignores number or date was the one that
                        // matched, the purchase-register values can differ from these keys.
                        List<DocImpgSezData> rsDocImpgSezPartialMatch = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezRecordForPartialMatch.SupplierGstin.ToUpper().Trim()
                            && x.BillOfEntryNumber == rdImpgSezRecordForPartialMatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezRecordForPartialMatch.DocumentDate).ToList();
                        if (rsDocImpgSezPartialMatch != null)
                        {
                            foreach (DocImpgSezData recordForPartialMatch in rsDocImpgSezPartialMatch)
                            { recordForPartialMatch.ReconcilationFlag = 2; }
                        }
                    }
                }

                // Mismatch Reconciliation
                ProgressPanel.progressText = "Processing for ImpgSez Mismatch...";
                await Task.Delay(20);
                // Excludes flags 1, 3 and 2, so each ImpgSez record is judged at most once across
                // the matching passes.
                var rsAvlRecForMisMatch = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2).ToList() ?? new List<AnnualPurchaseRegisterInfo>();
                cnt = 0;
                for (cnt = 0; cnt < rsAvlRecForMisMatch.Count(); cnt++)
                {
                    var rdImpgSezRecordForMismatch = rsAvlRecForMisMatch[cnt];
                    // Mismatch: only identity fields are compared: GSTIN, type "I", trimmed
                    // case-insensitive document number, and date. Amounts are ignored, so the same
                    // invoice with any number of differing tax values is paired here with flag 4.
                    var rsPrForMismatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 && x.ReconcilationFlag == 6 && x.DocumentType == "I"
                     && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                     && (x.SupplierGstin.ToUpper() == rdImpgSezRecordForMismatch.SupplierGstin.ToUpper()) && (x.DocumentType == rdImpgSezRecordForMismatch.DocumentType)
                     && (x.DocumentNumber.Trim().ToUpper() == rdImpgSezRecordForMismatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdImpgSezRecordForMismatch.DocumentDate));
                    // A null result means no purchase-register SEZ invoice shares this record's
                    // identity, and the record stays open for the not-in-purchase-register step.
                    if (rsPrForMismatch != null)
                    {
                        // Database update of ImpgSez File and Purchase Register
                        rdImpgSezRecordForMismatch.ReconcilationFlag = 4;
                        // After flag 4, this purchase-register record no longer qualifies for the
                        // not-in-GSTR-2B step.
                        rsPrForMismatch.ReconcilationFlag = 4;
                        rsPrForMismatch.FilingPeriodInAnx2 = rdImpgSezRecordForMismatch.FilingPeriod;
                        rsPrForMismatch.SupplierFilingDate = rdImpgSezRecordForMismatch.SupplierFilingDate;
                        rsPrForMismatch.SupplierFilingPeriod = rdImpgSezRecordForMismatch.SupplierFilingPeriod;
                        rsPrForMismatch.ITCAvailability = rdImpgSezRecordForMismatch.ITCAvailability;
                        rsPrForMismatch.ReasonItcUnavailability = rdImpgSezRecordForMismatch.ReasonItcUnavailability;

                        // Matching bill-of-entry rows are marked 4 so they agree with their
                        // ImpgSez record.
                        List<DocImpgSezData> rsDocImpgSezMismatch = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezRecordForMismatch.SupplierGstin.ToUpper().Trim()
                            && x.BillOfEntryNumber == rdImpgSezRecordForMismatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezRecordForMismatch.DocumentDate).ToList();
                        if (rsDocImpgSezMismatch != null)
                        {
                            foreach (DocImpgSezData recordForMismatchMatch in rsDocImpgSezMismatch)
                            { recordForMismatchMatch.ReconcilationFlag = 4; }
                        }
                    }
                }

                // Not In Purchase Register Reconciliation
                ProgressPanel.progressText = "Processing for ImpgSez Not in Purchase Register...";
                await Task.Delay(20);
                // Whatever is not flagged 1, 3, 2 or 4 had no purchase-register counterpart in any
                // pass.
                var RecordForNotInPR = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3
                    && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 4).ToList() ?? new List<AnnualPurchaseRegisterInfo>();
                if (RecordForNotInPR != null)
                {
                    cnt = 0;
                    cnt = 0;
                    for (cnt = 0; cnt < RecordForNotInPR.Count(); cnt++)
                    {
                        // Only the ImpgSez side and its bill-of-entry rows change here. No
                        // purchase-register record is touched and no filing details are copied.
                        var ItemImpgSezNotInPR = RecordForNotInPR[cnt];
                        // Database update of ImpgSez File and Purchase Register
                        ItemImpgSezNotInPR.ReconcilationFlag = 5;
                        // A record with no bill-of-entry rows still gets flag 5 on its own,
                        // because the loop over an empty list does nothing.
                        var rsDocImpgSezNotInPR = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == ItemImpgSezNotInPR.SupplierGstin.ToUpper().Trim()
                           && x.BillOfEntryNumber == ItemImpgSezNotInPR.DocumentNumber && x.BillOfEntryDate == ItemImpgSezNotInPR.DocumentDate).ToList();
                        if (rsDocImpgSezNotInPR != null)
                        {
                            foreach (DocImpgSezData recordForNotInPR in rsDocImpgSezNotInPR)
                            { recordForNotInPR.ReconcilationFlag = 5; }
                        }
                    }
                }

                // Not In GSTR-2B Reconciliation
                ProgressPanel.progressText = "Processing for ImpgSez Not in GSTR-2B...";
                await Task.Delay(20);
                // Purchase-register SEZ invoices of type "I" that no pass claimed still hold flag
                // 6. Their flag remains 6, which stands for "not in GSTR-2B".
                var RecordForNotInGstr2B = DataSourcePurchaseReg.Where(x => x.DocumentType == "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 4
                    && x.ReconcilationFlag == 6 && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")).ToList();
                if (RecordForNotInGstr2B != null)
                {
                    cnt = 0;
                    cnt = 0;
                    // Assigns 6 to records that already hold 6, so the value stored for them is
                    // unchanged.
                    for (cnt = 0; cnt < RecordForNotInGstr2B.Count(); cnt++)
                    {
                        // Database update
                        RecordForNotInGstr2B[cnt].ReconcilationFlag = 6;
                    }
                }

                // Save the Reconciled data to the database
                ProgressPanel.progressText = "Saving Processed ImpgSez records...";
                // Both contexts are saved only after every pass has finished, so the passes run
                // entirely on in-memory flags.
                await Task.Delay(20);
                // Saved first. If this call throws, the second save is skipped and the error
                // reaches the catch below.
                await DatabaseContextSavedData.SaveChangesAsync();
                // Persists the flags on the dbDocImpgSez rows loaded through this context during
                // the passes.
                await DatabaseContextAutoFill.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                // The error is logged with the progress panel and not rethrown, so the caller
                // continues as though the method finished.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
