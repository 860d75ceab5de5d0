/*
 * Reconciles auto-filled CDNRA records (DataSourceAutoFillCDNRA) against the purchase register
 * (DataSourcePurchaseReg) in five passes of decreasing strictness: exact, probable, partial,
 * mismatch and finally not-in-register. Each pass takes the records that do not carry a flag
 * written by an earlier pass and looks for register rows with the same supplier GSTIN, document
 * number and date. The first three passes also compare six amounts using rounding, flooring or a
 * tolerance. The mismatch pass needs only the document key, and the last pass flags whatever is
 * left. For each pair, the flag is stamped on both sides, filing and ITC details are copied onto
 * the register row, and DatabaseContextSavedData is saved. Auto-fill rows with the same key are
 * then loaded from DatabaseContextAutoFill, given the same flag and saved, so the pass order
 * matters because each later filter reads these flags.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.GSTR4A;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Windows.Media.Animation;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Candidate lists are built with ToList at the start of each pass, so flags set while a
        /// pass runs never remove entries from the list being walked. Each pass re-queries after
        /// the previous one, and that is how a record flagged in one pass drops out of the next.
        /// </summary>
        private void ReconcilationOfCDNRADataWithRounding()
        {
            try
            {
                // i walks the CDNRA candidates of the current pass, and j walks the register rows
                // matched to one candidate. Both counters are reset and reused by every pass.
                int i = 0, j = 0;
                // This value is read only by the exact pass. An empty box leaves it at 0, which
                // adds no extra tolerance there. The later passes use a fixed tolerance of 1
                // instead of this value.
                int AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Convert.ToInt32 throws on text that is not a whole number, such as "1.5".
                    // The exception goes to the catch below, so no pass runs at all. Negative
                    // values behave like 0, because the tolerance test requires
                    // AmountDifferenceAllowed > 0.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                #region For exact match
                // Records flagged ExactMatch are left out. Records carrying any other flag, for
                // example one left over from an earlier run, are tried again here.
                var docsCDNRANotReconciled = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch).ToList();
                if (docsCDNRANotReconciled == null)
                {
                    docsCDNRANotReconciled = new List<AnnualPurchaseRegisterInfo>();
                }
                for (i = 0; i < docsCDNRANotReconciled?.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo rdCdnraForExactMatch = docsCDNRANotReconciled[i];
                    // A register row matches when the GSTIN (case-insensitive), document type,
                    // trimmed case-insensitive document number and date are equal, and each of the
                    // six amounts agrees, with null counting as 0. Two amounts agree when
                    // Math.Round gives the same whole number (banker's rounding, so 100.5 becomes
                    // 100), when Math.Floor does, or when a positive tolerance covers the gap.
                    // Example: 100.4 and 100.6 round to 100 and 101 but both floor to 100, so they
                    // agree. 99.4 and 100.6 fail both tests and agree only when the tolerance is 2
                    // or more.
                    var docsInAnx1 = DataSourcePurchaseReg.Where(x => x.SupplierGstin.ToUpper() == rdCdnraForExactMatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnraForExactMatch.DocumentType && x.DocumentNumber.Trim().ToUpper() == rdCdnraForExactMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForExactMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForExactMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForExactMatch?.TaxableValue ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForExactMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForExactMatch?.TotalTax ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdCdnraForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForExactMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForExactMatch?.Igst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdCdnraForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForExactMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForExactMatch?.Cess ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdCdnraForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForExactMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForExactMatch?.Cgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdCdnraForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForExactMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForExactMatch?.Sgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdCdnraForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed))).ToList();
                    if (docsInAnx1 != null)
                    {
                        // Every register row returned is paired with this record, so one record
                        // can flag several register rows. This filter does not check the register
                        // row's own flag, so a row already flagged can be paired again with
                        // another CDNRA record in this pass.
                        for (j = 0; j < docsInAnx1.Count(); j++)
                        {
                            AnnualPurchaseRegisterInfo rdCdnraItemSelected = docsInAnx1[j];
                            // The literal 1 is used here where later passes use ReconcilationFlag. The
                            // pass filters later compare against (byte)ReconcilationFlag.ExactMatch, so
                            // the two values must stay equal.
                            rdCdnraForExactMatch.ReconcilationFlag = 1;
                            rdCdnraItemSelected.ReconcilationFlag = 1;
                            // The five assignments copy filing and ITC details from the CDNRA
                            // record onto the register row. FilingPeriodInAnx2 takes the record's
                            // FilingPeriod, while SupplierFilingPeriod is copied into its own
                            // field separately.
                            rdCdnraItemSelected.FilingPeriodInAnx2 = rdCdnraForExactMatch.FilingPeriod;
                            rdCdnraItemSelected.SupplierFilingDate = rdCdnraForExactMatch.SupplierFilingDate;
                            rdCdnraItemSelected.SupplierFilingPeriod = rdCdnraForExactMatch.SupplierFilingPeriod;
                            rdCdnraItemSelected.ITCAvailability = rdCdnraForExactMatch.ITCAvailability;
                            rdCdnraItemSelected.ReasonItcUnavailability = rdCdnraForExactMatch.ReasonItcUnavailability;
                            // The register side is saved for each pair before the auto-fill rows
                            // are touched. If a later step throws, this save has already happened
                            // while the auto-fill flags may not have been written.
                            DatabaseContextSavedData.SaveChanges();

                            // Auto-fill rows are found by Ctin against the supplier GSTIN, trimmed
                            // and case-insensitive, plus note number and note date. Unlike the
                            // register comparison, the note number must match exactly, with no
                            // trimming or case folding. The lookup runs once per matched register
                            // row, so the same rows are flagged and saved again for every pair.
                            var docsInAnx2 = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraForExactMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraForExactMatch.DocumentNumber && x.NoteDate == rdCdnraForExactMatch.DocumentDate).ToList();
                            if (docsInAnx2 != null)
                            {
                                foreach (Cdnra rec in docsInAnx2)
                                {
                                    rec.ReconcilationFlag = 1;
                                    // SaveChanges is called once per row as soon as its flag is
                                    // set. It writes all pending changes of
                                    // DatabaseContextAutoFill, not only this row.
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }

                }

                #endregion For exact match End
                #region For Probable match 
                // Re-queried after the exact pass, so records flagged ExactMatch just above are
                // left out of this pass.
                var docsB2BNotReconciled1 = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch).ToList();
                if (docsB2BNotReconciled1 == null)
                {
                    docsB2BNotReconciled1 = new List<AnnualPurchaseRegisterInfo>();
                }
                for (i = 0; i < docsB2BNotReconciled1?.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo rdCdnraForProbableMatch = docsB2BNotReconciled1[i];
                    // This test is looser than the exact pass. Register rows already flagged
                    // ExactMatch are skipped, and the GSTIN or the document type must agree, but
                    // not necessarily both. Every amount uses a fixed tolerance of 1, whatever the
                    // amount-difference box holds. Taxable value compares the register's rounded
                    // value with the record's floored value. Example with no tolerance set: 99.4
                    // against 100.3 fails both round (99 vs 100) and floor (99 vs 100), but the
                    // difference of 0.9 is within 1, so the pair becomes a probable match.
                    var docsInAnx1 = DataSourcePurchaseReg.Where(x =>
                    x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch
                    && ((x.SupplierGstin.ToUpper() == rdCdnraForProbableMatch.SupplierGstin.ToUpper())
                    || (x.DocumentType == rdCdnraForProbableMatch.DocumentType))
                    && (x.DocumentNumber.Trim().ToUpper() == rdCdnraForProbableMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == rdCdnraForProbableMatch.DocumentDate)
                    && ((Math.Round(x?.TaxableValue ?? 0) == (Math.Floor(rdCdnraForProbableMatch?.TaxableValue ?? 0)))
                    || (Math.Floor(x?.TaxableValue ?? 0) == (Math.Floor(rdCdnraForProbableMatch?.TaxableValue ?? 0)))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForProbableMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForProbableMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForProbableMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForProbableMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForProbableMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForProbableMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForProbableMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForProbableMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForProbableMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForProbableMatch.Cgst ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForProbableMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForProbableMatch.Sgst ?? 0)) <= 1)))
                    .ToList();

                    if (docsInAnx1 != null)
                    {
                        // Register rows flagged ProbableMatch are not excluded by the filter
                        // above. As in the exact pass, one register row can therefore be paired
                        // with several records here.
                        for (j = 0; j < docsInAnx1.Count(); j++)
                        {
                            AnnualPurchaseRegisterInfo rdCdnrItemSelected = docsInAnx1[j];
                            // A record matching several register rows receives the same flag once
                            // per row. This flag is what keeps the record out of the partial and
                            // mismatch candidate lists.
                            rdCdnraForProbableMatch.ReconcilationFlag = (byte)(ReconcilationFlag.ProbableMatch);
                            rdCdnrItemSelected.ReconcilationFlag = (byte)(ReconcilationFlag.ProbableMatch);
                            rdCdnrItemSelected.FilingPeriodInAnx2 = rdCdnraForProbableMatch.FilingPeriod;
                            rdCdnrItemSelected.SupplierFilingDate = rdCdnraForProbableMatch.SupplierFilingDate;
                            rdCdnrItemSelected.SupplierFilingPeriod = rdCdnraForProbableMatch.SupplierFilingPeriod;
                            rdCdnrItemSelected.ITCAvailability = rdCdnraForProbableMatch.ITCAvailability;
                            rdCdnrItemSelected.ReasonItcUnavailability = rdCdnraForProbableMatch.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            // This is the same key lookup as in the exact pass, now writing
                            // ProbableMatch onto the stored auto-fill rows.
                            var docsInAnx2 = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraForProbableMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraForProbableMatch.DocumentNumber && x.NoteDate == rdCdnraForProbableMatch.DocumentDate).ToList();
                            if (docsInAnx2 != null)
                            {
                                foreach (Cdnra rec in docsInAnx2)
                                {
                                    rec.ReconcilationFlag = (byte)(ReconcilationFlag.ProbableMatch);
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }

                }
                #endregion For Probable match End
                #region For Partial Match
                // Both ExactMatch and ProbableMatch records are excluded, so a record paired in
                // either earlier pass of this run never reaches the partial test.
                var docsCDNNotReconciled = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch).ToList();
                if (docsCDNNotReconciled == null)
                {
                    docsCDNNotReconciled = new List<AnnualPurchaseRegisterInfo>();
                }
                for (i = 0; i < docsCDNNotReconciled?.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo rdCdnraForPartialMatch = docsCDNNotReconciled[i];
                    // Register rows must share both the GSTIN and the document type, and must not
                    // be exact or probable. After that, any one of eight alternatives is enough.
                    // Six alternatives need number and date equal with five of the six amounts
                    // agreeing, each one leaving out a different amount. The last two need all six
                    // amounts agreeing, with either the number equal and any date, or the date
                    // equal and any number. Each amount uses the tolerance of 1. Example: same
                    // number and date, with cess off by 50, passes the alternative without cess,
                    // while two differing amounts pass none.
                    var docsInAnx1 = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch
                    && (x.SupplierGstin.ToUpper() == rdCdnraForPartialMatch.SupplierGstin.ToUpper())
                    && (x.DocumentType == rdCdnraForPartialMatch.DocumentType)
                    && (
                    // every amount except SGST
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == rdCdnraForPartialMatch.DocumentDate)
                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0)
                    || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1)))
                    ||
                    // every amount except CGST
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == rdCdnraForPartialMatch.DocumentDate)
                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0)
                    || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    // every amount except cess
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == rdCdnraForPartialMatch.DocumentDate)
                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0)
                    || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    // every amount except IGST
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == rdCdnraForPartialMatch.DocumentDate)
                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0)
                    || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    // every amount except total tax
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == rdCdnraForPartialMatch.DocumentDate)
                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0)
                    || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    // every amount except taxable value
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == rdCdnraForPartialMatch.DocumentDate)
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    // all amounts, document date differs
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper())
                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0)
                    || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    // all amounts, document number differs
                    ((x.DocumentDate == rdCdnraForPartialMatch.DocumentDate)
                    && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0)
                    || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0))
                    || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1))
                    && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0)
                    || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0))
                    || (Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1))
                    && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0)
                    || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0))
                    || (Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1))
                    && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0)
                    || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0))
                    || (Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1))
                    && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0)
                    || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0))
                    || (Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1))
                    && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0)
                    || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0))
                    || (Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)))
                    )).ToList();
                    if (docsInAnx1 != null)
                    {
                        // Register rows already flagged PartialMatch stay eligible, so one
                        // register row can be paired with several records in this pass.
                        for (j = 0; j < docsInAnx1.Count(); j++)
                        {
                            AnnualPurchaseRegisterInfo rdCdnrItemSelected = docsInAnx1[j];
                            rdCdnraForPartialMatch.ReconcilationFlag = (byte)(ReconcilationFlag.PartialMatch);
                            rdCdnrItemSelected.ReconcilationFlag = (byte)(ReconcilationFlag.PartialMatch);
                            rdCdnrItemSelected.FilingPeriodInAnx2 = rdCdnraForPartialMatch.FilingPeriod;
                            rdCdnrItemSelected.SupplierFilingDate = rdCdnraForPartialMatch.SupplierFilingDate;
                            rdCdnrItemSelected.SupplierFilingPeriod = rdCdnraForPartialMatch.SupplierFilingPeriod;
                            rdCdnrItemSelected.ITCAvailability = rdCdnraForPartialMatch.ITCAvailability;
                            rdCdnrItemSelected.ReasonItcUnavailability = rdCdnraForPartialMatch.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            var docsInAnx2 = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraForPartialMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraForPartialMatch.DocumentNumber && x.NoteDate == rdCdnraForPartialMatch.DocumentDate).ToList();
                            if (docsInAnx2 != null)
                            {
                                foreach (Cdnra rec in docsInAnx2)
                                {
                                    rec.ReconcilationFlag = (byte)(ReconcilationFlag.PartialMatch);
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }
                #endregion For Partial Match End
                #region For Mismatch
                // Only records that none of the first three passes paired remain as candidates
                // here.
                var docsCDNRNotReconciled = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch && x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch).ToList();
                if (docsCDNRNotReconciled == null)
                {
                    docsCDNRNotReconciled = new List<AnnualPurchaseRegisterInfo>();
                }
                for (i = 0; i < docsCDNRNotReconciled?.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo rdCdnrForMismatch = docsCDNRNotReconciled[i];
                    // Only the document key is compared here: GSTIN, type, trimmed
                    // case-insensitive number and date must all be equal, with no amount check. A
                    // record arriving with such a row has missed every earlier test, for example
                    // because two amounts differ by more than 1 each.
                    var docsInAnx1 = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch
            && x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch
            && x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch
            && x.SupplierGstin.ToUpper() == rdCdnrForMismatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnrForMismatch.DocumentType && x.DocumentNumber.Trim().ToUpper() == rdCdnrForMismatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForMismatch.DocumentDate).ToList();
                    if (docsInAnx1 != null)
                    {
                        // Register rows flagged Mismatch are not excluded, matching the behaviour
                        // of the earlier passes.
                        for (j = 0; j < docsInAnx1.Count(); j++)
                        {
                            AnnualPurchaseRegisterInfo rdCdnrItemSelected = docsInAnx1[j];
                            rdCdnrForMismatch.ReconcilationFlag = (byte)(ReconcilationFlag.Mismatch);
                            rdCdnrItemSelected.ReconcilationFlag = (byte)(ReconcilationFlag.Mismatch);
                            // Mismatched register rows still receive the record's filing and ITC
                            // details, even though their amounts differ.
                            rdCdnrItemSelected.FilingPeriodInAnx2 = rdCdnrForMismatch.FilingPeriod;
                            rdCdnrItemSelected.SupplierFilingDate = rdCdnrForMismatch.SupplierFilingDate;
                            rdCdnrItemSelected.SupplierFilingPeriod = rdCdnrForMismatch.SupplierFilingPeriod;
                            rdCdnrItemSelected.ITCAvailability = rdCdnrForMismatch.ITCAvailability;
                            rdCdnrItemSelected.ReasonItcUnavailability = rdCdnrForMismatch.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            var docsInAnx2 = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrForMismatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnrForMismatch.DocumentNumber && x.NoteDate == rdCdnrForMismatch.DocumentDate).ToList();
                            if (docsInAnx2 != null)
                            {
                                foreach (Cdnra rec in docsInAnx2)
                                {
                                    rec.ReconcilationFlag = (byte)(ReconcilationFlag.Mismatch);
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }

                }
                #endregion For Mismatch End
                #region For Mismatch
                // These are the records that carry none of the four flags after the mismatch pass,
                // meaning no eligible register row shared their key.
                var docsInAnx2CNotInAnx1 = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch
                && x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch
                && x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch
                && x.ReconcilationFlag != (byte)ReconcilationFlag.Mismatch).ToList();
                if (docsInAnx2CNotInAnx1 == null)
                {
                    docsInAnx2CNotInAnx1 = new List<AnnualPurchaseRegisterInfo>();
                }
                if (docsInAnx2CNotInAnx1 != null)
                {
                    for (i = 0; i < docsInAnx2CNotInAnx1?.Count(); i++)
                    {
                        AnnualPurchaseRegisterInfo ItemCdnraNotInPR = docsInAnx2CNotInAnx1[i];
                        // Only the record's flag changes in this pass. No register row is touched,
                        // and DatabaseContextSavedData is not saved here.
                        ItemCdnraNotInPR.ReconcilationFlag = (byte)(ReconcilationFlag.NotInPurchaseRegister);
                        // The same GSTIN, note number and note date lookup as in the other passes
                        // carries the NotInPurchaseRegister flag onto the stored auto-fill rows.
                        var docsInAnx2 = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == ItemCdnraNotInPR.SupplierGstin.ToUpper().Trim() && x.NoteNumber == ItemCdnraNotInPR.DocumentNumber && x.NoteDate == ItemCdnraNotInPR.DocumentDate).ToList();
                        if (docsInAnx2 != null)
                        {
                            foreach (Cdnra rec in docsInAnx2)
                            {
                                rec.ReconcilationFlag = (byte)(ReconcilationFlag.NotInPurchaseRegister);
                                DatabaseContextAutoFill.SaveChanges();
                            }
                        }
                    }
                }
                #endregion For Mismatch Eend
            }
            catch (Exception ex)
            {
                // Any exception ends the method here and skips the remaining passes. This includes
                // a bad amount-difference text, or a null GSTIN or document number reaching
                // ToUpper or Trim. Flags already set in memory and changes already saved stay as
                // they are, so a run can stop with only part of the records reconciled.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
