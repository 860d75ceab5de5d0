/*
 * Matches supplier-side B2B rows (DataSourceAutoFillB2B) against purchase-register rows
 * (DataSourcePurchaseReg) in a fixed series of passes, and writes a ReconcilationFlag code to both
 * sides. The codes are 1 when identity and all six amounts agree, 3 for a looser amount match, 2
 * for a partial match, 4 when identity agrees whatever the amounts, 5 for B2B rows left over, and
 * 7 for leftover register rows of type "I". Each pass takes only rows whose flags the earlier
 * passes have not set, so the order of the passes decides which code a pair receives. Each matched
 * register row takes filing details from its B2B row and is saved through
 * DatabaseContextSavedData. Stored rows in DatabaseContextAutoFill.dbB2B with the same supplier,
 * invoice number and date receive the same code.
 */
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Runs the whole reconciliation with no parameters and no return value. It reads the
        /// tolerance box, changes flags on both in-memory sources, and calls SaveChanges after each
        /// row change rather than once at the end. Rows saved before a failure therefore stay
        /// saved.
        /// </summary>
        private void ReconcilationOfB2BDataWithRounding()
        {
            try
            {
                // k indexes the current B2B snapshot and p indexes the candidate register rows for
                // that B2B row. Every pass reuses both counters.
                int k;
                int p;
                // Whole-unit tolerance used only by the full-match pass. It stays 0 when the box
                // is empty, and 0 turns off the difference test there, so only rounding or
                // flooring can make amounts agree. The later passes use a fixed tolerance of 1.
                int AmountDifferenceAllowed = 0;
                if (!String.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Convert.ToInt32 throws on text that is not a whole number, such as "1.5".
                    // The catch at the end then logs the error and no pass runs.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }

                #region Full Match
                // Snapshot of B2B rows whose flag is not 1. Rows left at 2, 3, 4 or 5 by an
                // earlier run are tried again. Because the list is copied, flags set inside the
                // loop do not shrink it.
                var tNotReconciledDataFullMatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1).ToList();
                if (tNotReconciledDataFullMatch == null)
                    tNotReconciledDataFullMatch = new List<AnnualPurchaseRegisterInfo>();

                for (k = 0; k < tNotReconciledDataFullMatch.Count(); k++)
                {
                    var rdB2bForExactMatch = tNotReconciledDataFullMatch[k];

                    // Identity must agree on GSTIN (upper-cased), document type, document number
                    // (trimmed and upper-cased) and date. Each of the six amounts, with null read
                    // as 0, then passes if the rounded values match, the floored values match, or
                    // the gap is within the tolerance. With tolerance 0, 999.9 and 1000.1 both
                    // round to 1000 and pass. 1000.6 and 1000.4 round to 1001 and 1000 but both
                    // floor to 1000, so they pass. 999.4 and 1000.6 fail both tests but pass with
                    // tolerance 2, since the gap is 1.2.
                    var r6SDataExact = DataSourcePurchaseReg.Where(x =>
                        (x.SupplierGstin.ToUpper() == rdB2bForExactMatch.SupplierGstin.ToUpper() &&
                        x.DocumentType == rdB2bForExactMatch.DocumentType &&
                        x.DocumentNumber.Trim().ToUpper() == rdB2bForExactMatch.DocumentNumber.Trim().ToUpper() &&
                        x.DocumentDate == rdB2bForExactMatch.DocumentDate &&
                        (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForExactMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForExactMatch?.TaxableValue ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdB2bForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed)) &&
                        (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForExactMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForExactMatch?.TotalTax ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdB2bForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed)) &&
                        (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForExactMatch?.Igst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdB2bForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed)) &&
                        (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForExactMatch?.Cess ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdB2bForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed)) &&
                        (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForExactMatch?.Cgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdB2bForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed)) &&
                        (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForExactMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForExactMatch?.Sgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdB2bForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed)))).ToList();

                    // A B2B row with no candidates keeps its flag and goes on to the probable
                    // pass. A B2B row with several candidates flags every one of them, and each
                    // receives the same copied fields. Unlike the later passes, this query does
                    // not look at the register row's own flag.
                    if (r6SDataExact != null)
                    {
                        for (p = 0; p < r6SDataExact.Count(); p++)
                        {
                            var rdA5SaveDataExact = r6SDataExact[p];

                            // The B2B row becomes 1 only inside this loop, so having at least one
                            // candidate is what marks it as matched. The same value is written
                            // again for each further candidate.
                            rdB2bForExactMatch.ReconcilationFlag = 1;
                            rdA5SaveDataExact.ReconcilationFlag = 1;

                            // FilingPeriod from the B2B row is stored in FilingPeriodInAnx2. The
                            // other four copied fields keep the same names on both sides.
                            rdA5SaveDataExact.FilingPeriodInAnx2 = rdB2bForExactMatch.FilingPeriod;
                            rdA5SaveDataExact.SupplierFilingDate = rdB2bForExactMatch.SupplierFilingDate;
                            rdA5SaveDataExact.SupplierFilingPeriod = rdB2bForExactMatch.SupplierFilingPeriod;
                            rdA5SaveDataExact.ITCAvailability = rdB2bForExactMatch.ITCAvailability;
                            rdA5SaveDataExact.ReasonItcUnavailability = rdB2bForExactMatch.ReasonItcUnavailability;

                            // The register change is saved before the stored B2B rows are looked
                            // up. An exception in that lookup therefore still leaves this register
                            // row saved.
                            DatabaseContextSavedData.SaveChanges();


                            // Finds stored B2B rows by Ctin (trimmed and upper-cased, like the
                            // GSTIN it is compared with), invoice number and invoice date. The
                            // number and date are compared as they are, without trimming or case
                            // folding. Document type is not part of this lookup, so every stored
                            // row with that supplier, number and date takes the flag.
                            var b2bDataRecon = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForExactMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForExactMatch.DocumentNumber && x.InvoiceDate == rdB2bForExactMatch.DocumentDate).ToList();

                            if (b2bDataRecon != null)
                            {
                                foreach (var data in b2bDataRecon)
                                {
                                    // Each stored row is saved by its own SaveChanges call. When
                                    // the lookup returns no rows, the loop does nothing.
                                    data.ReconcilationFlag = 1;
                                    DatabaseContextAutoFill.SaveChanges();

                                }
                            }
                        }
                    }
                }
                #endregion

                #region Probable Match
                // Takes a fresh snapshot after the full pass. Only flag 1 is excluded, so B2B rows
                // at 2, 3, 4 or 5 from a previous run are considered here too.
                tNotReconciledDataFullMatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1).ToList();
                if (tNotReconciledDataFullMatch == null)
                    tNotReconciledDataFullMatch = new List<AnnualPurchaseRegisterInfo>();
                for (k = 0; k < tNotReconciledDataFullMatch.Count(); k++)
                {
                    var rdB2bForProbableMatch = tNotReconciledDataFullMatch[k];

                    // Looser than the full pass. Register rows at 1 are skipped, and either GSTIN
                    // or document type is enough, but number and date must still agree. Every
                    // amount uses a fixed tolerance of 1 instead of the box value. For
                    // TaxableValue, the first test compares the register's rounded value with the
                    // B2B floored value: 1000.6 rounds to 1001 and 1001.2 floors to 1001, so they
                    // pass. Math.Round uses the default midpoint-to-even rule here, so 100.5 gives
                    // 100 and 101.5 gives 102.
                    var r6SDataExact1 = DataSourcePurchaseReg.Where(x =>
                    (x.ReconcilationFlag != 1 &&
                    (x.SupplierGstin.ToUpper() == rdB2bForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdB2bForProbableMatch.DocumentType) &&
                    x.DocumentNumber.Trim().ToUpper() == rdB2bForProbableMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForProbableMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(rdB2bForProbableMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForProbableMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdB2bForProbableMatch.TaxableValue ?? 0)) <= 1) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForProbableMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdB2bForProbableMatch.TotalTax ?? 0)) <= 1) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForProbableMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdB2bForProbableMatch.Igst ?? 0)) <= 1) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForProbableMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdB2bForProbableMatch.Cess ?? 0)) <= 1) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForProbableMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdB2bForProbableMatch.Cgst ?? 0)) <= 1) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForProbableMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForProbableMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdB2bForProbableMatch.Sgst ?? 0)) <= 1))).ToList();

                    // The candidate filter excludes only 1, so a register row set to 3 for one B2B
                    // row remains a candidate for later B2B rows. Its copied filing fields are
                    // then replaced by those of the later row.
                    if (r6SDataExact1 != null)
                    {
                        for (p = 0; p < r6SDataExact1.Count(); p++)
                        {
                            var rdA5SaveDataReverseCalculation = r6SDataExact1[p];

                            // Code 3 is set in the second pass even though the next pass sets 2,
                            // so the codes do not follow pass order. The later filters therefore
                            // list each code explicitly.
                            rdB2bForProbableMatch.ReconcilationFlag = 3;
                            rdA5SaveDataReverseCalculation.ReconcilationFlag = 3;

                            rdA5SaveDataReverseCalculation.FilingPeriodInAnx2 = rdB2bForProbableMatch.FilingPeriod;
                            rdA5SaveDataReverseCalculation.SupplierFilingDate = rdB2bForProbableMatch.SupplierFilingDate;
                            rdA5SaveDataReverseCalculation.SupplierFilingPeriod = rdB2bForProbableMatch.SupplierFilingPeriod;
                            rdA5SaveDataReverseCalculation.ITCAvailability = rdB2bForProbableMatch.ITCAvailability;
                            rdA5SaveDataReverseCalculation.ReasonItcUnavailability = rdB2bForProbableMatch.ReasonItcUnavailability;

                            // Same order per pair as the full pass: the register row is saved
                            // first, then the stored B2B rows for that supplier, number and date
                            // are updated.
                            DatabaseContextSavedData.SaveChanges();
                            // Same lookup rule as the full pass: the number and date are not
                            // trimmed or case-folded, and document type is ignored.
                            var b2bDataRecon = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForProbableMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForProbableMatch.DocumentNumber && x.InvoiceDate == rdB2bForProbableMatch.DocumentDate).ToList();

                            if (b2bDataRecon != null)
                            {
                                foreach (var data in b2bDataRecon)
                                {
                                    data.ReconcilationFlag = 3;
                                    // Each stored row is saved as soon as it takes 3.
                                    DatabaseContextAutoFill.SaveChanges();

                                }
                            }
                        }
                    }
                }
                #endregion

                #region partial Match
                // Excludes both codes set so far. A B2B row still at 2, 4 or 5 from an earlier run
                // is retried.
                tNotReconciledDataFullMatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();
                if (tNotReconciledDataFullMatch == null)
                    tNotReconciledDataFullMatch = new List<AnnualPurchaseRegisterInfo>();
                for (k = 0; k < tNotReconciledDataFullMatch.Count(); k++)
                {
                    // The query below depends on && binding tighter than ||. Its first alternative
                    // has no parentheses of its own, so a term added before the first || joins
                    // only that alternative.
                    var rdB2bForPartialMatch = tNotReconciledDataFullMatch[k];

                    // Needs a register flag other than 1 or 3 and agreement on both GSTIN and
                    // document type, then accepts any of eight alternatives. The first six keep
                    // number and date and each drops one amount, within 1: Sgst, Cgst, Cess, Igst,
                    // TotalTax, then TaxableValue. The seventh drops the date and uses only
                    // rounding and flooring tests, with no tolerance. The eighth drops the number
                    // but needs all six amounts within 1. Same number and date with only Igst far
                    // off passes through the fourth alternative.
                    var r6SDataExact2 = DataSourcePurchaseReg.Where(x =>
                    (x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 &&
                    x.SupplierGstin.ToUpper() == rdB2bForPartialMatch.SupplierGstin.ToUpper() &&
                     x.DocumentType == rdB2bForPartialMatch.DocumentType &&
                    (x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdB2bForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdB2bForPartialMatch.TotalTax ?? 0)) <= 1) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdB2bForPartialMatch.Igst ?? 0)) <= 1) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdB2bForPartialMatch.Cess ?? 0)) <= 1) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdB2bForPartialMatch.Cgst ?? 0)) <= 1) ||
                    (x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdB2bForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdB2bForPartialMatch.TotalTax ?? 0)) <= 1) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdB2bForPartialMatch.Igst ?? 0)) <= 1) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdB2bForPartialMatch.Cess ?? 0)) <= 1) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdB2bForPartialMatch.Sgst ?? 0)) <= 1)) ||
                      (x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdB2bForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdB2bForPartialMatch.TotalTax ?? 0)) <= 1) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdB2bForPartialMatch.Igst ?? 0)) <= 1) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdB2bForPartialMatch.Cgst ?? 0)) <= 1) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdB2bForPartialMatch.Sgst ?? 0)) <= 1)) ||
                    (x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdB2bForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdB2bForPartialMatch.TotalTax ?? 0)) <= 1) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdB2bForPartialMatch.Cess ?? 0)) <= 1) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdB2bForPartialMatch.Cgst ?? 0)) <= 1) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdB2bForPartialMatch.Sgst ?? 0)) <= 1)) ||
                      (x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdB2bForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdB2bForPartialMatch.Igst ?? 0)) <= 1) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdB2bForPartialMatch.Cess ?? 0)) <= 1) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdB2bForPartialMatch.Cgst ?? 0)) <= 1) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdB2bForPartialMatch.Sgst ?? 0)) <= 1)) ||
                      (x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdB2bForPartialMatch.TotalTax ?? 0)) <= 1) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdB2bForPartialMatch.Igst ?? 0)) <= 1) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdB2bForPartialMatch.Cess ?? 0)) <= 1) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdB2bForPartialMatch.Cgst ?? 0)) <= 1) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdB2bForPartialMatch.Sgst ?? 0)) <= 1)) ||
                      (x.DocumentNumber.Trim().ToUpper() == rdB2bForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) || Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0))) ||
                      (x.DocumentDate == rdB2bForPartialMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2bForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdB2bForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2bForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdB2bForPartialMatch.TotalTax ?? 0)) <= 1) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdB2bForPartialMatch.Igst ?? 0)) <= 1) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdB2bForPartialMatch.Cess ?? 0)) <= 1) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdB2bForPartialMatch.Cgst ?? 0)) <= 1) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2bForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2bForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdB2bForPartialMatch.Sgst ?? 0)) <= 1))))).ToList();

                    // The filter excludes only 1 and 3, so a register row already set to 2 here
                    // stays a candidate for later B2B rows, and their filing fields replace the
                    // earlier ones.
                    if (r6SDataExact2 != null)
                    {
                        for (p = 0; p < r6SDataExact2.Count(); p++)
                        {
                            var rdA5SaveDataPartial = r6SDataExact2[p];

                            rdB2bForPartialMatch.ReconcilationFlag = 2;
                            // Code 2 on both sides, with the same field copy and per-pair save
                            // order as the earlier passes.
                            rdA5SaveDataPartial.ReconcilationFlag = 2;

                            rdA5SaveDataPartial.FilingPeriodInAnx2 = rdB2bForPartialMatch.FilingPeriod;
                            rdA5SaveDataPartial.SupplierFilingDate = rdB2bForPartialMatch.SupplierFilingDate;
                            rdA5SaveDataPartial.SupplierFilingPeriod = rdB2bForPartialMatch.SupplierFilingPeriod;
                            rdA5SaveDataPartial.ITCAvailability = rdB2bForPartialMatch.ITCAvailability;
                            rdA5SaveDataPartial.ReasonItcUnavailability = rdB2bForPartialMatch.ReasonItcUnavailability;

                            DatabaseContextSavedData.SaveChanges();
                            // Same stored-row lookup as the earlier passes, keyed on the B2B row's
                            // own supplier, number and date.
                            var b2bDataRecon = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForPartialMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForPartialMatch.DocumentNumber && x.InvoiceDate == rdB2bForPartialMatch.DocumentDate).ToList();

                            if (b2bDataRecon != null)
                            {
                                foreach (var data in b2bDataRecon)
                                {
                                    data.ReconcilationFlag = 2;
                                    // Each stored row is saved as soon as it takes 2.
                                    DatabaseContextAutoFill.SaveChanges();

                                }
                            }
                        }
                    }
                }
                #endregion

                #region Mismatch
                // From here on, a B2B row counts as handled at 1, 2 or 3. Rows at 4 or 5 from an
                // earlier run come back in.
                var tNotReconciledData = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();
                if (tNotReconciledData == null)
                    tNotReconciledData = new List<AnnualPurchaseRegisterInfo>();

                for (k = 0; k < tNotReconciledData.Count(); k++)
                {
                    var rdB2bForMismatch = tNotReconciledData[k];

                    // Compares identity only: the register flag must not be 1, 2 or 3, and GSTIN,
                    // document type, trimmed upper-cased number and date must agree. No amount is
                    // compared in this pass.
                    var r6SDataMisMatch = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.SupplierGstin.ToUpper() == rdB2bForMismatch.SupplierGstin.ToUpper() &&
                    x.DocumentType == rdB2bForMismatch.DocumentType &&
                    x.DocumentNumber.Trim().ToUpper() == rdB2bForMismatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bForMismatch.DocumentDate).ToList();
                    if (r6SDataMisMatch != null)
                    {
                        for (p = 0; p < r6SDataMisMatch.Count(); p++)
                        {
                            var rdA5SaveDataMismatch = r6SDataMisMatch[p];

                            // Code 4 on both sides, followed by the same field copy and save order
                            // as the earlier passes.
                            rdB2bForMismatch.ReconcilationFlag = 4;
                            rdA5SaveDataMismatch.ReconcilationFlag = 4;

                            rdA5SaveDataMismatch.FilingPeriodInAnx2 = rdB2bForMismatch.FilingPeriod;
                            rdA5SaveDataMismatch.SupplierFilingDate = rdB2bForMismatch.SupplierFilingDate;
                            rdA5SaveDataMismatch.SupplierFilingPeriod = rdB2bForMismatch.SupplierFilingPeriod;
                            rdA5SaveDataMismatch.ITCAvailability = rdB2bForMismatch.ITCAvailability;
                            rdA5SaveDataMismatch.ReasonItcUnavailability = rdB2bForMismatch.ReasonItcUnavailability;

                            // The register row is saved before its stored B2B rows are updated, as
                            // in the earlier passes.
                            DatabaseContextSavedData.SaveChanges();

                            // Stored rows are found by supplier, untrimmed number and date,
                            // ignoring document type, as before.
                            var b2bDataRecon = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bForMismatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2bForMismatch.DocumentNumber && x.InvoiceDate == rdB2bForMismatch.DocumentDate).ToList();

                            if (b2bDataRecon != null)
                            {
                                foreach (var data in b2bDataRecon)
                                {
                                    data.ReconcilationFlag = 4;
                                    // Each stored row is saved as soon as it takes 4.
                                    DatabaseContextAutoFill.SaveChanges();

                                }
                            }
                        }
                    }
                }
                #endregion

                #region B2B Data Not Exists
                // Any B2B row whose flag is not 1 through 4 after the earlier passes is selected
                // here. This includes rows left at 5 by a previous run.
                var tNotReconciledPRData = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();
                if (tNotReconciledPRData == null)
                    tNotReconciledPRData = new List<AnnualPurchaseRegisterInfo>();

                if (tNotReconciledPRData != null)
                {
                    for (k = 0; k < tNotReconciledPRData.Count(); k++)
                    {
                        var ItemB2bNotInPR = tNotReconciledPRData[k];
                        // Only the in-memory B2B row and the stored dbB2B rows change here. No
                        // register row is involved, and DatabaseContextSavedData.SaveChanges is
                        // not called in this pass.
                        ItemB2bNotInPR.ReconcilationFlag = 5;

                        // The stored rows for the leftover invoice are found by the same supplier,
                        // number and date lookup used in the matching passes.
                        var b2bDataRecon = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == ItemB2bNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == ItemB2bNotInPR.DocumentNumber && x.InvoiceDate == ItemB2bNotInPR.DocumentDate).ToList();

                        if (b2bDataRecon != null)
                        {
                            foreach (var data in b2bDataRecon)
                            {
                                data.ReconcilationFlag = 5;
                                // Each stored row is saved as soon as it takes 5.
                                DatabaseContextAutoFill.SaveChanges();

                            }
                        }
                    }
                }
                #endregion

                #region B2B Advance Data
                // Register rows of type "I" that no pass flagged 1 to 4 are selected, including
                // rows at 5 or 7 from before. Unmatched register rows of any other type keep the
                // flag they already had.
                var lSaveDataB2BAdvance = DataSourcePurchaseReg.Where(x => x.DocumentType == "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();
                if (lSaveDataB2BAdvance == null)
                    lSaveDataB2BAdvance = new List<AnnualPurchaseRegisterInfo>();
                if (lSaveDataB2BAdvance != null)
                {
                    for (k = 0; k < lSaveDataB2BAdvance.Count(); k++)
                    {
                        lSaveDataB2BAdvance[k].ReconcilationFlag = 7;
                        // Each register row is saved as soon as it changes to 7.
                        DatabaseContextSavedData.SaveChanges();
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception, including the format error from the tolerance box, ends all
                // remaining passes and is logged with ProgressPanel. Nothing saved by the earlier
                // SaveChanges calls is undone here.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
