/*
 * Reconciles B2BA rows from the auto-filled return data (DataSourceAutoFillB2BA) against
 * purchase-register rows (DataSourcePurchaseReg) in five passes that run in a fixed order, and
 * each pass stamps a ReconcilationFlag on both sides. The flag is 1 for an exact or
 * within-tolerance match, 3 for a probable match, 2 for a partial match and 4 where the keys agree
 * but the amounts do not. B2BA rows still unmatched after that get 5. Each pass only looks at B2BA
 * rows that earlier passes left without their flags, so the pass order decides which flag a row
 * ends with. For each matched register row, filing details are copied from the B2BA row and
 * DatabaseContextSavedData is saved. The stored dbB2BA entries with the same GSTIN, invoice number
 * and date then get the same flag and are saved through DatabaseContextAutoFill.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EvviTo.Core;
using AnnualPurchaseRegisterInfo = EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Logic for B2BA comparison
        /// </summary>
        private void ReconcilationOfB2BADataWithRounding()
        {
            // Any exception in any pass ends the whole run at the catch below. Passes that already
            // ran keep what they saved, and the remaining passes are skipped.
            try
            {
                // Tolerance in whole units, used only by the exact-match pass; the later passes
                // use a fixed tolerance of 1 instead. It stays 0 when the box is empty, which
                // turns off the tolerance test so only the rounding and flooring tests apply.
                var AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Convert.ToInt32 throws on text such as "1.5" or "abc", or on values beyond
                    // the int range, and the run goes to the catch before any pass starts. A
                    // negative entry such as "-3" parses but fails the greater-than-zero checks in
                    // the filter, so it behaves like 0.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }

                int tableID = 0;

                int j = 0;

                // Snapshot of B2BA rows not yet flagged exact. Rows carrying 2 to 5 from an
                // earlier run are looked at again and can be raised to 1. ToList copies the set
                // now, so flags set during the loop do not change which rows are visited.
                var AllNonReconciledFromB2ViewModel = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != 1).ToList();

                if (AllNonReconciledFromB2ViewModel == null)
                {
                    AllNonReconciledFromB2ViewModel = new List<AnnualPurchaseRegisterInfo>();
                }

                tableID = 0;
                for (tableID = 0; tableID < AllNonReconciledFromB2ViewModel.Count(); tableID++)
                {

                    #region ExactMatchB2B

                    // A register row matches when all of these hold: the GSTIN agrees ignoring
                    // case, the document type agrees, the document number agrees after trimming
                    // and ignoring case, and the date is equal. Each of TaxableValue, TotalTax,
                    // Igst, Cess, Cgst and Sgst must also pass one of three tests: equal after
                    // Math.Round to 0 decimals, equal after Math.Floor, or, only when the
                    // tolerance is above 0, differing by at most the tolerance. Null amounts count
                    // as 0. Unlike the later passes, register rows are not filtered by their
                    // current flag here.
                    var rdB2baForExactMatch = AllNonReconciledFromB2ViewModel[tableID];
                    // Worked amounts: 99.6 against 100.4 both round to 100 and match. 100.9
                    // against 100.1 fails rounding (101 vs 100) but both floor to 100 and match.
                    // With a tolerance of 2, 100 against 101.8 fails both rounding (100 vs 102)
                    // and flooring (100 vs 101) but differs by 1.8 and matches. The
                    // null-conditional operators mean this filter runs in memory, so a null
                    // SupplierGstin or DocumentNumber on either side throws and ends the run.
                    var list1 = DataSourcePurchaseReg.Where(
                                    x => ((x.SupplierGstin.ToUpper() == rdB2baForExactMatch.SupplierGstin.ToUpper()) && (x.DocumentType == rdB2baForExactMatch.DocumentType) && (x.DocumentNumber.Trim().ToUpper() == rdB2baForExactMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdB2baForExactMatch.DocumentDate) &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdB2baForExactMatch?.TaxableValue ?? 0, 0) ||
                                            Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdB2baForExactMatch?.TaxableValue ?? 0) ||
                                                 (AmountDifferenceAllowed > 0 ? (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed) : false)) &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdB2baForExactMatch?.TotalTax ?? 0, 0) ||
                                            Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdB2baForExactMatch?.TotalTax ?? 0) ||
                                                 (AmountDifferenceAllowed > 0 ? (Math.Abs((x.TotalTax ?? 0) - (rdB2baForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed) : false)) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdB2baForExactMatch?.Igst ?? 0, 0) ||
                                            Math.Floor(x?.Igst ?? 0) == Math.Floor(rdB2baForExactMatch?.Igst ?? 0) ||
                                                 (AmountDifferenceAllowed > 0 ? (Math.Abs((x.Igst ?? 0) - (rdB2baForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed) : false)) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdB2baForExactMatch?.Cess ?? 0, 0) ||
                                            Math.Floor(x?.Cess ?? 0) == Math.Floor(rdB2baForExactMatch?.Cess ?? 0) ||
                                                 (AmountDifferenceAllowed > 0 ? (Math.Abs((x.Cess ?? 0) - (rdB2baForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed) : false)) &&
                                            (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdB2baForExactMatch?.Cgst ?? 0, 0) ||
                                            Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdB2baForExactMatch?.Cgst ?? 0) ||
                                                 (AmountDifferenceAllowed > 0 ? (Math.Abs((x.Cgst ?? 0) - (rdB2baForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed) : false)) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdB2baForExactMatch?.Sgst ?? 0, 0) ||
                                            Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdB2baForExactMatch?.Sgst ?? 0) ||
                                                 (AmountDifferenceAllowed > 0 ? (Math.Abs((x.Sgst ?? 0) - (rdB2baForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed) : false)))
                                    ).ToList();

                    if (list1 != null)
                    {
                        j = 0;
                        // One B2BA row can match several register rows. Each of them is flagged
                        // and gets the copied details, and the B2BA row is simply set to 1 again
                        // on each turn.
                        for (j = 0; j < list1.Count(); j++)
                        {
                            var rdBeForExactMatch = list1[j];

                            // Both sides get 1, and every later pass excludes 1 on both the B2BA
                            // and register side, so these pairs are settled for this run.
                            rdB2baForExactMatch.ReconcilationFlag = 1;
                            rdBeForExactMatch.ReconcilationFlag = 1;
                            // Copies the B2BA row's FilingPeriod into FilingPeriodInAnx2, plus the
                            // supplier filing date, supplier filing period, ITC availability and
                            // the reason ITC is unavailable, overwriting what the register row
                            // held. Passes 2 to 4 copy the same five fields.
                            rdBeForExactMatch.FilingPeriodInAnx2 = rdB2baForExactMatch.FilingPeriod;
                            rdBeForExactMatch.SupplierFilingDate = rdB2baForExactMatch.SupplierFilingDate;
                            rdBeForExactMatch.SupplierFilingPeriod = rdB2baForExactMatch.SupplierFilingPeriod;
                            rdBeForExactMatch.ITCAvailability = rdB2baForExactMatch.ITCAvailability;
                            rdBeForExactMatch.ReasonItcUnavailability = rdB2baForExactMatch.ReasonItcUnavailability;
                            // Saved once per matched register row, so a failure part-way through
                            // leaves the earlier matches already persisted.
                            DatabaseContextSavedData.SaveChanges();

                            // Finds the stored B2BA entries behind this row so the flag can be
                            // copied onto them. Ctin is compared trimmed and ignoring case, but
                            // InvoiceNumber must equal DocumentNumber exactly and InvoiceDate must
                            // equal DocumentDate. A number that matched the register only after
                            // trimming or case folding may therefore find no stored entry. The
                            // lookup repeats for every register row matched by the same B2BA row.
                            var dB2baForExactMatch = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == rdB2baForExactMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2baForExactMatch.DocumentNumber && x.InvoiceDate == rdB2baForExactMatch.DocumentDate).ToList();
                            if (dB2baForExactMatch != null)
                            {
                                foreach (var item in dB2baForExactMatch)
                                {
                                    item.ReconcilationFlag = 1;
                                    DatabaseContextAutoFill.SaveChanges(); // Save updated GSTR data
                                }
                            }
                        }
                    }
                    #endregion

                }

                #region ForProbableMatchB2BA

                // Probable-match pass. The list is rebuilt after the exact pass, so rows just
                // flagged 1 drop out and only rows without an exact match continue.
                var OnlyInB2BAndald = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != 1).ToList();
                if (OnlyInB2BAndald == null)
                {
                    OnlyInB2BAndald = new List<AnnualPurchaseRegisterInfo>();
                }
                tableID = 0;
                for (tableID = 0; tableID < OnlyInB2BAndald.Count(); tableID++)
                {
                    var itemB2BOnly = OnlyInB2BAndald[tableID];

                    // Register rows flagged 1 are skipped, but rows flagged 3 by an earlier B2BA
                    // row in this loop are not, so one register row can be paired more than once.
                    // The rules are looser than in the exact pass: GSTIN or document type must
                    // agree (either alone is enough), the number and date must agree, and the
                    // amount tolerance is fixed at 1 whatever the text box holds. For TaxableValue
                    // the first test compares the register value rounded with the B2BA value
                    // floored. So 100.6 against 100.9 gives 101 vs 100 and fails that test, but
                    // both floor to 100 and match.
                    var list2 = DataSourcePurchaseReg.Where(
                                       x => (x.ReconcilationFlag != 1 &&
                                       (x.SupplierGstin.ToUpper() == itemB2BOnly.SupplierGstin.ToUpper() || x.DocumentType == itemB2BOnly.DocumentType) &&
                                       x.DocumentNumber.Trim().ToUpper() == itemB2BOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2BOnly.DocumentDate &&
                                       ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(itemB2BOnly?.TaxableValue ?? 0)) ||
                                           (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2BOnly?.TaxableValue ?? 0)) ||
                                           (Math.Abs((x.TaxableValue ?? 0) - (itemB2BOnly.TaxableValue ?? 0)) <= 1)) &&
                                        (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2BOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2BOnly?.TotalTax ?? 0) ||
                                           (Math.Abs((x.TotalTax ?? 0) - (itemB2BOnly.TotalTax ?? 0)) <= 1)) &&
                                        (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2BOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2BOnly?.Igst ?? 0) ||
                                           (Math.Abs((x.Igst ?? 0) - (itemB2BOnly.Igst ?? 0)) <= 1)) &&
                                        (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2BOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2BOnly?.Cess ?? 0) ||
                                           (Math.Abs((x.Cess ?? 0) - (itemB2BOnly.Cess ?? 0)) <= 1)) &&
                                        (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2BOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2BOnly?.Cgst ?? 0) ||
                                           (Math.Abs((x.Cgst ?? 0) - (itemB2BOnly.Cgst ?? 0)) <= 1)) &&
                                        (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2BOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2BOnly?.Sgst ?? 0) ||
                                           (Math.Abs((x.Sgst ?? 0) - (itemB2BOnly.Sgst ?? 0)) <= 1))
                                       )
                                    ).ToList();

                    if (list2 != null)
                    {
                        j = 0;
                        j = 0;
                        // Every register row returned is paired with itemB2BOnly, so the B2BA row
                        // is set to 3 once per pair.
                        for (j = 0; j < list2.Count(); j++)
                        {
                            var rdBeForProbableMatch = list2[j];
                            // Flag 3 marks a probable match on both rows. The partial and mismatch
                            // passes exclude 3 on both sides, so these rows are not looked at
                            // again.
                            itemB2BOnly.ReconcilationFlag = 3;
                            rdBeForProbableMatch.ReconcilationFlag = 3;
                            rdBeForProbableMatch.FilingPeriodInAnx2 = itemB2BOnly.FilingPeriod;
                            rdBeForProbableMatch.SupplierFilingDate = itemB2BOnly.SupplierFilingDate;
                            rdBeForProbableMatch.SupplierFilingPeriod = itemB2BOnly.SupplierFilingPeriod;
                            rdBeForProbableMatch.ITCAvailability = itemB2BOnly.ITCAvailability;
                            rdBeForProbableMatch.ReasonItcUnavailability = itemB2BOnly.ReasonItcUnavailability;
                            // The register changes for this pair are saved before the stored
                            // entries are touched. The two contexts are saved separately, not as
                            // one unit.
                            DatabaseContextSavedData.SaveChanges();

                            // Same mirroring of the flag onto the stored entries as in the exact
                            // pass, writing 3, with the same exact-number lookup.
                            var gstrProbable = DatabaseContextAutoFill.dbB2BA.Where(
                                x => x.Ctin.ToUpper().Trim() == itemB2BOnly.SupplierGstin.ToUpper().Trim() &&
                                x.InvoiceNumber == itemB2BOnly.DocumentNumber &&
                                x.InvoiceDate == itemB2BOnly.DocumentDate).ToList();

                            if (gstrProbable != null)
                            {
                                foreach (var item in gstrProbable)
                                {
                                    item.ReconcilationFlag = 3;
                                    DatabaseContextAutoFill.SaveChanges(); // Save updated GSTR data
                                }
                            }
                        }
                    }
                }
                #endregion


                #region ForPartialMatchB2B
                // Partial-match pass takes the B2BA rows still without 1 or 3. The snapshot is
                // taken after the probable pass, so the flags that pass set are respected.
                var onlyInB2CS = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();
                if (onlyInB2CS == null)
                {
                    onlyInB2CS = new List<AnnualPurchaseRegisterInfo>();
                }
                tableID = 0;
                // The register query is rebuilt for each B2BA row. Register rows flagged 2 earlier
                // in this loop therefore stay eligible, while those flagged 1 or 3 do not.
                for (tableID = 0; tableID < onlyInB2CS.Count(); tableID++)
                {
                    var itemB2CSOnly = onlyInB2CS[tableID];

                    // Candidates must not be flagged 1 or 3, and the GSTIN (ignoring case) and the
                    // document type must both agree. Each of the eight OR'd groups leaves out
                    // exactly one of the other checks: Sgst, Cgst, Cess, Igst, TotalTax,
                    // TaxableValue, then the date, then the number. So a row passes when at most
                    // one of the number, the date and the six amounts fails. Each amount test is
                    // round-equal, floor-equal or within 1. Example: with all else equal, Cess
                    // 10.00 against 12.50 fails all three tests (10 vs 12 twice, difference 2.5),
                    // but the group without Cess passes, so the row is a partial match.
                    var list4 = DataSourcePurchaseReg.Where(
                                       x => (x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 &&
                                       x.SupplierGstin.ToUpper() == itemB2CSOnly.SupplierGstin.ToUpper() && x.DocumentType == itemB2CSOnly.DocumentType &&
                                       ((x.DocumentNumber.Trim().ToUpper() == itemB2CSOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2CSOnly.DocumentDate &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(itemB2CSOnly?.TaxableValue ?? 0, 0) ||
                                           Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2CSOnly?.TaxableValue ?? 0) ||
                                           Math.Abs((x.TaxableValue ?? 0) - (itemB2CSOnly.TaxableValue ?? 0)) <= 1) &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2CSOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2CSOnly?.TotalTax ?? 0) ||
                                           Math.Abs((x.TotalTax ?? 0) - (itemB2CSOnly.TotalTax ?? 0)) <= 1) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2CSOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2CSOnly?.Igst ?? 0) ||
                                           Math.Abs((x.Igst ?? 0) - (itemB2CSOnly.Igst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2CSOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2CSOnly?.Cess ?? 0) ||
                                           Math.Abs((x.Cess ?? 0) - (itemB2CSOnly.Cess ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2CSOnly?.Cgst ?? 0) ||
                                           Math.Abs((x.Cgst ?? 0) - (itemB2CSOnly.Cgst ?? 0)) <= 1)) ||
                                           (x.DocumentNumber.Trim().ToUpper() == itemB2CSOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2CSOnly.DocumentDate &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(itemB2CSOnly?.TaxableValue ?? 0, 0) ||
                                           Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2CSOnly?.TaxableValue ?? 0) ||
                                           Math.Abs((x.TaxableValue ?? 0) - (itemB2CSOnly.TaxableValue ?? 0)) <= 1) &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2CSOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2CSOnly?.TotalTax ?? 0) ||
                                           Math.Abs((x.TotalTax ?? 0) - (itemB2CSOnly.TotalTax ?? 0)) <= 1) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2CSOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2CSOnly?.Igst ?? 0) ||
                                           Math.Abs((x.Igst ?? 0) - (itemB2CSOnly.Igst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2CSOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2CSOnly?.Cess ?? 0) ||
                                           Math.Abs((x.Cess ?? 0) - (itemB2CSOnly.Cess ?? 0)) <= 1) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2CSOnly?.Sgst ?? 0) ||
                                           Math.Abs((x.Sgst ?? 0) - (itemB2CSOnly.Sgst ?? 0)) <= 1)) ||
                                           (x.DocumentNumber.Trim().ToUpper() == itemB2CSOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2CSOnly.DocumentDate &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(itemB2CSOnly?.TaxableValue ?? 0, 0) ||
                                           Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2CSOnly?.TaxableValue ?? 0) ||
                                           Math.Abs((x.TaxableValue ?? 0) - (itemB2CSOnly.TaxableValue ?? 0)) <= 1) &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2CSOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2CSOnly?.TotalTax ?? 0) ||
                                           Math.Abs((x.TotalTax ?? 0) - (itemB2CSOnly.TotalTax ?? 0)) <= 1) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2CSOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2CSOnly?.Igst ?? 0) ||
                                           Math.Abs((x.Igst ?? 0) - (itemB2CSOnly.Igst ?? 0)) <= 1) &&
                                             (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2CSOnly?.Cgst ?? 0) ||
                                           Math.Abs((x.Cgst ?? 0) - (itemB2CSOnly.Cgst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2CSOnly?.Sgst ?? 0) ||
                                           Math.Abs((x.Sgst ?? 0) - (itemB2CSOnly.Sgst ?? 0)) <= 1)) ||
                                           (x.DocumentNumber.Trim().ToUpper() == itemB2CSOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2CSOnly.DocumentDate &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(itemB2CSOnly?.TaxableValue ?? 0, 0) ||
                                           Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2CSOnly?.TaxableValue ?? 0) ||
                                           Math.Abs((x.TaxableValue ?? 0) - (itemB2CSOnly.TaxableValue ?? 0)) <= 1) &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2CSOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2CSOnly?.TotalTax ?? 0) ||
                                           Math.Abs((x.TotalTax ?? 0) - (itemB2CSOnly.TotalTax ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2CSOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2CSOnly?.Cess ?? 0) ||
                                           Math.Abs((x.Cess ?? 0) - (itemB2CSOnly.Cess ?? 0)) <= 1) &&
                                             (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2CSOnly?.Cgst ?? 0) ||
                                           Math.Abs((x.Cgst ?? 0) - (itemB2CSOnly.Cgst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2CSOnly?.Sgst ?? 0) ||
                                           Math.Abs((x.Sgst ?? 0) - (itemB2CSOnly.Sgst ?? 0)) <= 1)) ||
                                           (x.DocumentNumber.Trim().ToUpper() == itemB2CSOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2CSOnly.DocumentDate &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(itemB2CSOnly?.TaxableValue ?? 0, 0) ||
                                           Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2CSOnly?.TaxableValue ?? 0) ||
                                           Math.Abs((x.TaxableValue ?? 0) - (itemB2CSOnly.TaxableValue ?? 0)) <= 1) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2CSOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2CSOnly?.Igst ?? 0) ||
                                           Math.Abs((x.Igst ?? 0) - (itemB2CSOnly.Igst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2CSOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2CSOnly?.Cess ?? 0) ||
                                           Math.Abs((x.Cess ?? 0) - (itemB2CSOnly.Cess ?? 0)) <= 1) &&
                                             (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2CSOnly?.Cgst ?? 0) ||
                                           Math.Abs((x.Cgst ?? 0) - (itemB2CSOnly.Cgst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2CSOnly?.Sgst ?? 0) ||
                                           Math.Abs((x.Sgst ?? 0) - (itemB2CSOnly.Sgst ?? 0)) <= 1)) ||
                                           (x.DocumentNumber.Trim().ToUpper() == itemB2CSOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2CSOnly.DocumentDate &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2CSOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2CSOnly?.TotalTax ?? 0) ||
                                           Math.Abs((x.TotalTax ?? 0) - (itemB2CSOnly.TotalTax ?? 0)) <= 1) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2CSOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2CSOnly?.Igst ?? 0) ||
                                           Math.Abs((x.Igst ?? 0) - (itemB2CSOnly.Igst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2CSOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2CSOnly?.Cess ?? 0) ||
                                           Math.Abs((x.Cess ?? 0) - (itemB2CSOnly.Cess ?? 0)) <= 1) &&
                                             (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2CSOnly?.Cgst ?? 0) ||
                                           Math.Abs((x.Cgst ?? 0) - (itemB2CSOnly.Cgst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2CSOnly?.Sgst ?? 0) ||
                                           Math.Abs((x.Sgst ?? 0) - (itemB2CSOnly.Sgst ?? 0)) <= 1)) ||
                                           (x.DocumentNumber.Trim().ToUpper() == itemB2CSOnly.DocumentNumber.Trim().ToUpper() &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(itemB2CSOnly?.TaxableValue ?? 0, 0) ||
                                           Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2CSOnly?.TaxableValue ?? 0) ||
                                           Math.Abs((x.TaxableValue ?? 0) - (itemB2CSOnly.TaxableValue ?? 0)) <= 1) &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2CSOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2CSOnly?.TotalTax ?? 0) ||
                                           Math.Abs((x.TotalTax ?? 0) - (itemB2CSOnly.TotalTax ?? 0)) <= 1) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2CSOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2CSOnly?.Igst ?? 0) ||
                                           Math.Abs((x.Igst ?? 0) - (itemB2CSOnly.Igst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2CSOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2CSOnly?.Cess ?? 0) ||
                                           Math.Abs((x.Cess ?? 0) - (itemB2CSOnly.Cess ?? 0)) <= 1) &&
                                             (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2CSOnly?.Cgst ?? 0) ||
                                           Math.Abs((x.Cgst ?? 0) - (itemB2CSOnly.Cgst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2CSOnly?.Sgst ?? 0) ||
                                           Math.Abs((x.Sgst ?? 0) - (itemB2CSOnly.Sgst ?? 0)) <= 1)) ||
                                           (x.DocumentDate == itemB2CSOnly.DocumentDate &&
                                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(itemB2CSOnly?.TaxableValue ?? 0, 0) ||
                                           Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(itemB2CSOnly?.TaxableValue ?? 0) ||
                                           Math.Abs((x.TaxableValue ?? 0) - (itemB2CSOnly.TaxableValue ?? 0)) <= 1) &&
                                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(itemB2CSOnly?.TotalTax ?? 0, 0) ||
                                           Math.Floor(x?.TotalTax ?? 0) == Math.Floor(itemB2CSOnly?.TotalTax ?? 0) ||
                                           Math.Abs((x.TotalTax ?? 0) - (itemB2CSOnly.TotalTax ?? 0)) <= 1) &&
                                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(itemB2CSOnly?.Igst ?? 0, 0) ||
                                           Math.Floor(x?.Igst ?? 0) == Math.Floor(itemB2CSOnly?.Igst ?? 0) ||
                                           Math.Abs((x.Igst ?? 0) - (itemB2CSOnly.Igst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(itemB2CSOnly?.Cess ?? 0, 0) ||
                                           Math.Floor(x?.Cess ?? 0) == Math.Floor(itemB2CSOnly?.Cess ?? 0) ||
                                           Math.Abs((x.Cess ?? 0) - (itemB2CSOnly.Cess ?? 0)) <= 1) &&
                                             (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Cgst ?? 0, 0) ||
                                           Math.Floor(x?.Cgst ?? 0) == Math.Floor(itemB2CSOnly?.Cgst ?? 0) ||
                                           Math.Abs((x.Cgst ?? 0) - (itemB2CSOnly.Cgst ?? 0)) <= 1) &&
                                            (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(itemB2CSOnly?.Sgst ?? 0, 0) ||
                                           Math.Floor(x?.Sgst ?? 0) == Math.Floor(itemB2CSOnly?.Sgst ?? 0) ||
                                           Math.Abs((x.Sgst ?? 0) - (itemB2CSOnly.Sgst ?? 0)) <= 1))
                                           ))
                                    ).ToList();

                    if (list4 != null)
                    {
                        j = 0;
                        for (j = 0; j < list4.Count(); j++)
                        {
                            var rdBeForPartialMatch = list4[j];

                            // Flag 2 marks a partial match on both rows. The register row gets the
                            // same five filing fields as in the earlier passes, and the save
                            // follows once per pair.
                            itemB2CSOnly.ReconcilationFlag = 2;
                            rdBeForPartialMatch.ReconcilationFlag = 2;
                            rdBeForPartialMatch.FilingPeriodInAnx2 = itemB2CSOnly.FilingPeriod;
                            rdBeForPartialMatch.SupplierFilingDate = itemB2CSOnly.SupplierFilingDate;
                            rdBeForPartialMatch.SupplierFilingPeriod = itemB2CSOnly.SupplierFilingPeriod;
                            rdBeForPartialMatch.ITCAvailability = itemB2CSOnly.ITCAvailability;
                            rdBeForPartialMatch.ReasonItcUnavailability = itemB2CSOnly.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            // Copies flag 2 onto the stored entries, using the same exact-number
                            // lookup as the earlier passes.
                            var gstrPartial = DatabaseContextAutoFill.dbB2BA.Where(
                                x => x.Ctin.ToUpper().Trim() == itemB2CSOnly.SupplierGstin.ToUpper().Trim() &&
                                x.InvoiceNumber == itemB2CSOnly.DocumentNumber &&
                                x.InvoiceDate == itemB2CSOnly.DocumentDate).ToList();

                            if (gstrPartial != null)
                            {
                                foreach (var item in gstrPartial)
                                {
                                    item.ReconcilationFlag = 2;
                                    DatabaseContextAutoFill.SaveChanges(); // Save updated GSTR data
                                }
                            }
                        }
                    }
                }
                #endregion



                #region MismatchForB2BOnly

                // Mismatch pass: B2BA rows left without 1, 2 or 3 by the passes above, in this run
                // or an earlier one.
                var onlyInB2BWithoutReconciliedOrMismatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();
                if (onlyInB2BWithoutReconciliedOrMismatch == null)
                {
                    onlyInB2BWithoutReconciliedOrMismatch = new List<AnnualPurchaseRegisterInfo>();
                }
                tableID = 0;
                // Register rows flagged 4 earlier in this loop stay eligible, since only 1, 2 and
                // 3 are excluded.
                for (tableID = 0; tableID < onlyInB2BWithoutReconciliedOrMismatch.Count(); tableID++)
                {
                    var itemB2BOnly = onlyInB2BWithoutReconciliedOrMismatch[tableID];

                    // Only identity is checked here: GSTIN ignoring case, document type, number
                    // trimmed and compared ignoring case, and an equal date. There is no amount
                    // test, so any amount difference is accepted and recorded as flag 4.
                    var list6 = DataSourcePurchaseReg.Where(
                                       x => (x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 &&
                                        x.SupplierGstin.ToUpper() == itemB2BOnly.SupplierGstin.ToUpper() && x.DocumentType == itemB2BOnly.DocumentType && x.DocumentNumber.Trim().ToUpper() == itemB2BOnly.DocumentNumber.Trim().ToUpper() && x.DocumentDate == itemB2BOnly.DocumentDate)
                                    ).ToList();

                    if (list6 != null)
                    {
                        j = 0;
                        j = 0;
                        for (j = 0; j < list6.Count(); j++)
                        {
                            var item = list6[j];
                            // Flag 4 is written to both rows, and the register row gets the same
                            // five filing fields copied from the B2BA row.
                            itemB2BOnly.ReconcilationFlag = 4;
                            item.ReconcilationFlag = 4;
                            item.FilingPeriodInAnx2 = itemB2BOnly.FilingPeriod;
                            item.SupplierFilingDate = itemB2BOnly.SupplierFilingDate;
                            item.SupplierFilingPeriod = itemB2BOnly.SupplierFilingPeriod;
                            item.ITCAvailability = itemB2BOnly.ITCAvailability;
                            item.ReasonItcUnavailability = itemB2BOnly.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            // Copies flag 4 onto the stored entries with the same exact-number
                            // lookup, saving once per entry.
                            var dB2BAForMisMatch = DatabaseContextAutoFill.dbB2BA.Where(
                                x => x.Ctin.ToUpper().Trim() == itemB2BOnly.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == itemB2BOnly.DocumentNumber && x.InvoiceDate == itemB2BOnly.DocumentDate).ToList();

                            if (dB2BAForMisMatch != null)
                            {
                                foreach (var rec in dB2BAForMisMatch)
                                {
                                    rec.ReconcilationFlag = 4;
                                    DatabaseContextAutoFill.SaveChanges(); // Save updated GSTR data
                                }
                            }
                        }
                    }
                }
                #endregion





                #region NotInAcct

                // All B2BA rows still without flags 1 to 4 are treated as absent from the
                // register. This includes rows carrying 5, or any other value, from an earlier
                // run.
                var itemB2etAndNotInA = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();
                if (itemB2etAndNotInA == null)
                {
                    itemB2etAndNotInA = new List<AnnualPurchaseRegisterInfo>();
                }
                if (itemB2etAndNotInA != null)
                {
                    tableID = 0;
                    for (tableID = 0; tableID < itemB2etAndNotInA.Count(); tableID++)
                    {
                        var ItemB2baNotInPR = itemB2etAndNotInA[tableID];

                        // Only the B2BA side is flagged here. No register row is touched, and
                        // DatabaseContextSavedData is not saved in this pass.
                        ItemB2baNotInPR.ReconcilationFlag = 5;

                        // Stored entries are flagged 5 and saved through DatabaseContextAutoFill,
                        // using the same exact-number lookup as the other passes.
                        var dB2BANotInPR = DatabaseContextAutoFill.dbB2BA.Where(
                            x => x.Ctin.ToUpper().Trim() == ItemB2baNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == ItemB2baNotInPR.DocumentNumber && x.InvoiceDate == ItemB2baNotInPR.DocumentDate).ToList();

                        if (dB2BANotInPR != null)
                        {
                            foreach (var item in dB2BANotInPR)
                            {
                                item.ReconcilationFlag = 5;
                                DatabaseContextAutoFill.SaveChanges(); // Save updated GSTR data
                            }
                        }
                    }
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Errors from any pass, including a bad tolerance entry or a null key field, are
                // passed to Logger.DBError along with ProgressPanel. The exception does not reach
                // the caller.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
