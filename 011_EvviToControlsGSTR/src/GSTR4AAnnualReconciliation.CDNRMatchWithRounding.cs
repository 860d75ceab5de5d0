/*
 * Grades each credit or debit note in DataSourceAutoFillCDNR against the rows of
 * DataSourcePurchaseReg in a fixed sequence of passes: exact, probable, partial, mismatch, and
 * then the leftovers on each side. Each pass picks only records that no earlier grade has claimed,
 * so the grades form a cascade, and moving a pass changes which grade a pair receives. When a pair
 * qualifies, both records get the grade in memory and the register row takes the note's filing
 * details. DatabaseContextSavedData is then saved, and the matching dbCDNR rows in
 * DatabaseContextAutoFill get the same grade. Any exception ends the run and is logged, while
 * saves made before it stay committed.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Animation;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Expects both data sources to be loaded and reads the amount-difference box, which may be
        /// empty. It returns nothing and reports only through the flags it writes. The items are
        /// reference objects (line-level writes through list indexes compile only for classes), so
        /// a flag set on an item also changes what a later filter over the same source returns.
        /// </summary>
        private void ReconcilationOfCDNRDataWithRounding()
        {
            // A single catch covers every pass, so a failure in one pass skips all later passes,
            // including the leftover grading at the end.
            try
            {
                #region Exact Match (     CDNR-VS-PurchaseRegister        )

                // Tolerance in whole currency units, used by the exact pass only; the later passes
                // use a fixed tolerance of 1. It stays 0 when the box is empty. A value of 0 or
                // below turns the tolerance branch off, because each use first checks for a value
                // above 0.
                int AmountDifferenceAllowed = 0;
                // Only null and "" count as empty here. A box holding just spaces falls through
                // and fails conversion, while a number with spaces around it, such as " 5 ",
                // parses.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Convert.ToInt32 throws on text that is not a whole number, such as "1.5" or
                    // "abc". The catch then ends the run before any note is graded.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }

                // ToList never returns null, so the null check below never changes anything. Notes
                // already flagged ExactMatch by an earlier run are skipped here.
                IList<AnnualPurchaseRegisterInfo> CDNRforExectMatchLst = DataSourceAutoFillCDNR.
                     Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch).ToList();
                if (CDNRforExectMatchLst == null)
                {
                    CDNRforExectMatchLst = new List<AnnualPurchaseRegisterInfo>();
                }

                // Each note is compared with the whole register. One note can pair with several
                // register rows, and all of them are graded.
                for (int i = 0; i < CDNRforExectMatchLst.Count(); i++)
                {
                    // This object is shared with DataSourceAutoFillCDNR, so flag changes made
                    // through it show up in every later filter over that source.
                    var rdCdnrForExactMatch = CDNRforExectMatchLst[i];
                    // Register rows are not filtered by their own flag here, so a row already
                    // graded can be matched again. GSTIN compares case-insensitively, document
                    // number after trimming and upper-casing, and type and date exactly. Each of
                    // the six amounts, with null read as 0, must agree after Math.Round to a whole
                    // number, after Math.Floor, or within AmountDifferenceAllowed when that is
                    // above 0. For example, 99.9 and 100.1 both round to 100, and 100.2 and 100.8
                    // share the floor 100. 99.4 and 100.6 fail both tests but pass with a
                    // tolerance of 2, since they differ by 1.2.
                    List<AnnualPurchaseRegisterInfo> ListAnnualPurchaseRegister = DataSourcePurchaseReg.Where(x =>
                    ((x.SupplierGstin.ToUpper() == rdCdnrForExactMatch.SupplierGstin.ToUpper()) &&
                    (x.DocumentType == rdCdnrForExactMatch.DocumentType) && x.DocumentNumber.Trim().ToUpper() == rdCdnrForExactMatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdCdnrForExactMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.TaxableValue ?? 0, 0) ||
                    Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForExactMatch?.TaxableValue ?? 0) ||
                    (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed)) &&
                    ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.TotalTax ?? 0, 0) ||
                    Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForExactMatch?.TotalTax ?? 0)) ||
                    (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdCdnrForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed)) &&
                    ((Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Igst ?? 0, 0) ||
                    Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForExactMatch?.Igst ?? 0)) ||
                    (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdCdnrForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed)) &&
                    ((Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Cess ?? 0, 0) ||
                    Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForExactMatch?.Cess ?? 0)) ||
                    (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdCdnrForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed)) &&
                    ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Cgst ?? 0, 0) ||
                    Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForExactMatch?.Cgst ?? 0)) ||
                    (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdCdnrForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed))
                    && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Sgst ?? 0, 0) ||
                    Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForExactMatch?.Sgst ?? 0)) ||
                    (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdCdnrForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed))
                  )).ToList();
                    // ToList never yields null, so an unmatched note just gives an empty list and
                    // keeps its flag for the next pass.
                    if (ListAnnualPurchaseRegister != null)
                    {
                        // Every register row that passed the filter is graded; none is preferred
                        // over another.
                        for (int i1 = 0; i1 < ListAnnualPurchaseRegister.Count(); i1++)
                        {
                            var datacdnr = ListAnnualPurchaseRegister[i1];
                            // The note is graded only inside this loop, so it receives ExactMatch
                            // only when at least one register row matched. Later iterations write
                            // the same value again.
                            rdCdnrForExactMatch.ReconcilationFlag = (Byte)ReconcilationFlag.ExactMatch;
                            datacdnr.ReconcilationFlag = (Byte)ReconcilationFlag.ExactMatch;

                            // The register row takes the note's filing period, filing date, ITC
                            // availability and reason. If several notes match the same row, the
                            // last note processed decides what the row keeps.
                            datacdnr.FilingPeriodInAnx2 = rdCdnrForExactMatch.FilingPeriod;
                            datacdnr.SupplierFilingDate = rdCdnrForExactMatch.SupplierFilingDate;
                            datacdnr.SupplierFilingPeriod = rdCdnrForExactMatch.SupplierFilingPeriod;
                            datacdnr.ITCAvailability = rdCdnrForExactMatch.ITCAvailability;
                            datacdnr.ReasonItcUnavailability = rdCdnrForExactMatch.ReasonItcUnavailability;
                            // Saves once per matched row. Rows saved before a later exception stay
                            // committed, because the catch does not undo them.
                            DatabaseContextSavedData.SaveChanges();

                            // Finds the stored dbCDNR rows for the note. The counterparty GSTIN is
                            // trimmed and upper-cased on both sides, while note number and date
                            // are compared as given, without the trim and upper-casing used in the
                            // register filter. An empty result leaves the AutoFill store unchanged
                            // for this note.
                            var Cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == (rdCdnrForExactMatch.SupplierGstin.ToUpper().Trim()) && x.NoteNumber == rdCdnrForExactMatch.DocumentNumber && x.NoteDate == rdCdnrForExactMatch.DocumentDate).ToList();
                            if (Cdnr != null)
                            {
                                // Every stored row found for the note receives the grade, so
                                // duplicate dbCDNR rows for one note are all updated.
                                foreach (var item1 in Cdnr)
                                {
                                    item1.ReconcilationFlag = (Byte)ReconcilationFlag.ExactMatch;
                                    // Saves after each dbCDNR row, so a note with several stored
                                    // rows triggers several saves.
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }
                #endregion

                #region Probable Match (CDNR-VS-PurchaseRegister)

                // The filter runs again over the source instead of reusing the first list, so
                // notes the exact pass just graded drop out. Notes with any other flag, including
                // grades left by an earlier run, are tried again.
                IList<AnnualPurchaseRegisterInfo> CDNRforProbableMatchLst = DataSourceAutoFillCDNR.
                     Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch).ToList();
                if (CDNRforProbableMatchLst == null)
                {
                    CDNRforProbableMatchLst = new List<AnnualPurchaseRegisterInfo>();
                }
                // Register rows given ProbableMatch stay eligible for later notes in this pass.
                // Note order therefore does not change which pairs match, only whose filing
                // details a shared register row ends with.
                for (int i = 0; i < CDNRforProbableMatchLst.Count(); i++)
                {
                    var rdCdnrForProbableMatch = CDNRforProbableMatchLst[i];
                    // The key check is looser than in the exact pass: GSTIN or document type may
                    // differ, as long as number and date agree, and register rows already
                    // ExactMatch are skipped. The tolerance is fixed at 1 and ignores the user's
                    // value. For taxable value, the first test compares the rounded register
                    // amount with the floored note amount. With both at 100.6, that gives 101
                    // against 100 and fails, but the floor test passes. Another case: 100.4
                    // against 101.3 fails rounding and flooring, yet passes because the gap is
                    // 0.9.
                    List<AnnualPurchaseRegisterInfo> ListAnnualPurchaseRegister = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch &&
                    (x.SupplierGstin.ToUpper() == rdCdnrForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdCdnrForProbableMatch.DocumentType) &&
                    x.DocumentNumber.Trim().ToUpper() == rdCdnrForProbableMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForProbableMatch.DocumentDate &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(rdCdnrForProbableMatch?.TaxableValue ?? 0) ||
                    (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForProbableMatch?.TaxableValue ?? 0) ||
                    Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForProbableMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.TotalTax ?? 0, 0) ||
                    (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForProbableMatch?.TotalTax ?? 0) ||
                    Math.Abs((x.TotalTax ?? 0) - (rdCdnrForProbableMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Igst ?? 0, 0) ||
                    (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Igst ?? 0) ||
                    Math.Abs((x.Igst ?? 0) - (rdCdnrForProbableMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Cess ?? 0, 0) ||
                    (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Cess ?? 0) ||
                    Math.Abs((x.Cess ?? 0) - (rdCdnrForProbableMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Cgst ?? 0, 0) ||
                    (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Cgst ?? 0) ||
                    Math.Abs((x.Cgst ?? 0) - (rdCdnrForProbableMatch.Cgst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Sgst ?? 0, 0) ||
                    (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Sgst ?? 0) ||
                    Math.Abs((x.Sgst ?? 0) - (rdCdnrForProbableMatch.Sgst ?? 0)) <= 1))
                      ).ToList();
                    if (ListAnnualPurchaseRegister != null)
                    {
                        // A note can grade several register rows here, including rows from a
                        // different supplier GSTIN that share document type, number, date and
                        // amounts.
                        for (int i1 = 0; i1 < ListAnnualPurchaseRegister.Count(); i1++)
                        {
                            var cdn = ListAnnualPurchaseRegister[i1];
                            // The probable grade is stored as ProbableMatch. Later passes
                            // exclude that value to skip notes graded here.
                            rdCdnrForProbableMatch.ReconcilationFlag = (Byte)ReconcilationFlag.ProbableMatch;
                            // The flag excludes the row from later passes but not from later notes
                            // in this pass. A second matching note overwrites the filing fields
                            // copied below.
                            cdn.ReconcilationFlag = (Byte)ReconcilationFlag.ProbableMatch;

                            cdn.FilingPeriodInAnx2 = rdCdnrForProbableMatch.FilingPeriod;
                            cdn.SupplierFilingDate = rdCdnrForProbableMatch.SupplierFilingDate;
                            cdn.SupplierFilingPeriod = rdCdnrForProbableMatch.SupplierFilingPeriod;
                            cdn.ITCAvailability = rdCdnrForProbableMatch.ITCAvailability;
                            cdn.ReasonItcUnavailability = rdCdnrForProbableMatch.ReasonItcUnavailability;
                            // Saved per matched row, as in the exact pass.
                            DatabaseContextSavedData.SaveChanges();

                            // Same lookup as in the exact pass, now writing the probable grade to
                            // the stored note rows.
                            var Cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == (rdCdnrForProbableMatch.SupplierGstin.ToUpper().Trim()) && x.NoteNumber == rdCdnrForProbableMatch.DocumentNumber && x.NoteDate == rdCdnrForProbableMatch.DocumentDate).ToList();
                            if (Cdnr != null)
                            {
                                foreach (var item1 in Cdnr)
                                {
                                    item1.ReconcilationFlag = (Byte)ReconcilationFlag.ProbableMatch;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                #endregion

                #region Partial Match (CDNR-VS-PurchaseRegister)
                // Excludes both earlier grades, so a note graded probable, in this run or a
                // previous one, is never re-graded as partial.
                IList<AnnualPurchaseRegisterInfo> CDNRforPartialMatchLst = DataSourceAutoFillCDNR.
                     Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch).ToList();
                if (CDNRforPartialMatchLst == null)
                {
                    CDNRforPartialMatchLst = new List<AnnualPurchaseRegisterInfo>();
                }
                // As in the probable pass, the register filter ignores PartialMatch. Note order
                // again affects only which note's filing details a shared register row ends with.
                for (int i = 0; i < CDNRforPartialMatchLst.Count(); i++)
                {
                    var rdCdnrForPartialMatch = CDNRforPartialMatchLst[i];
                    // Both sides must share GSTIN and document type and carry neither earlier
                    // grade. The eight alternatives joined by OR each waive one check, in this
                    // order: SGST, CGST, cess, IGST, total tax, taxable value, document date,
                    // document number. Every other check uses rounding, flooring or a gap of at
                    // most 1, so a pair passes when at most one of the eight checks fails. For
                    // example, with the same keys and every amount equal except SGST at 50 against
                    // 55, only the SGST check fails, the first alternative holds, and the pair is
                    // graded partial.
                    List<AnnualPurchaseRegisterInfo> ListAnnualPurchaseRegister = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch &&
                    x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch &&
                    x.SupplierGstin.ToUpper() == rdCdnrForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnrForPartialMatch.DocumentType &&
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForPartialMatch.DocumentDate
                      && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) ||
                      Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0) ||
                      Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                      (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) ||
                      Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0) ||
                      Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1) &&
                      (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) ||
                      Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0) ||
                      Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1) &&
                      (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) ||
                      Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0) ||
                      Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1) &&
                      (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) ||
                      Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0) ||
                      Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1
                      ))
                      || (x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForPartialMatch.DocumentDate
                       && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) ||
                       Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0) ||
                       Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                       (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) ||
                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0) ||
                       Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1) &&
                       (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) ||
                       Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0) ||
                       Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1) &&
                       (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) ||
                       Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0) ||
                       Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1) &&
                       (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) ||
                       Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0) ||
                       Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1
                       ))
                      || (x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForPartialMatch.DocumentDate
                      && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) ||
                      Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0) ||
                      Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                      (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) ||
                      Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0) ||
                      Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1) &&
                      (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) ||
                      Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0) ||
                      Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1) &&
                      (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) ||
                      Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0) ||
                      Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1) &&
                      (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) ||
                      Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0) ||
                      Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1
                      ))
                      || (x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForPartialMatch.DocumentDate
                      &&
                       (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) ||
                       Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0) ||
                       Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                       (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) ||
                       Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0) ||
                       Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1) &&
                       (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) ||
                       Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0) ||
                       Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1) &&
                       (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) ||
                       Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0) ||
                       Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1) &&
                       (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) ||
                       Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0) ||
                       Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1
                       ))
                      || (x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForPartialMatch.DocumentDate &&
                       (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) ||
                       Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0) ||
                       Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                       (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) ||
                       Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0) ||
                       Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1) &&
                       (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) ||
                       Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0) ||
                       Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1) &&
                       (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) ||
                       Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0) ||
                       Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1) &&
                       (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) ||
                       Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0) ||
                       Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1
                       ))
                      || (x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnrForPartialMatch.DocumentDate &&
                      (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0) ||
                      Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1) &&
                      (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0) ||
                      Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1) &&
                      (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0) ||
                      Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1) &&
                      (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0) ||
                      Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1) &&
                      (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0) ||
                      Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)
                      )
                      || (x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                      (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0) ||
                      Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                      (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0) ||
                      Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1) &&
                      (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0) ||
                      Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1) &&
                      (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0) ||
                      Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1) &&
                      (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0) ||
                      Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1) &&
                      (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0) ||
                      Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)
                      )
                      || (x.DocumentDate == rdCdnrForPartialMatch.DocumentDate &&
                      (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0) ||
                      Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1) &&
                      (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0) ||
                      Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1) &&
                      (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0) ||
                      Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1) &&
                      (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0) ||
                      Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1) &&
                      (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0) ||
                      Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1) &&
                      (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0) ||
                      Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)
                      )
                      )).ToList();
                    // Updates follow the same order as in the earlier passes: grade both records,
                    // copy filing details, save, then grade the stored note rows.
                    if (ListAnnualPurchaseRegister != null)
                    {
                        // A note can grade several register rows here. That includes rows reached
                        // through the last alternative, which share GSTIN, type, date and all
                        // amounts but carry a different document number.
                        for (int i1 = 0; i1 < ListAnnualPurchaseRegister.Count(); i1++)
                        {
                            var hsn = ListAnnualPurchaseRegister[i1];
                            rdCdnrForPartialMatch.ReconcilationFlag = (Byte)ReconcilationFlag.PartialMatch;
                            hsn.ReconcilationFlag = (Byte)ReconcilationFlag.PartialMatch;

                            hsn.FilingPeriodInAnx2 = rdCdnrForPartialMatch.FilingPeriod;
                            hsn.SupplierFilingDate = rdCdnrForPartialMatch.SupplierFilingDate;
                            hsn.SupplierFilingPeriod = rdCdnrForPartialMatch.SupplierFilingPeriod;
                            hsn.ITCAvailability = rdCdnrForPartialMatch.ITCAvailability;
                            hsn.ReasonItcUnavailability = rdCdnrForPartialMatch.ReasonItcUnavailability;
                            // Saved per matched row, before the stored note rows are touched.
                            DatabaseContextSavedData.SaveChanges();
                            // Note number and date are compared as stored, so a note reached
                            // through the number-only or date-only alternative still finds its own
                            // dbCDNR rows by its own values.
                            var Cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == (rdCdnrForPartialMatch.SupplierGstin.ToUpper().Trim()) && x.NoteNumber == rdCdnrForPartialMatch.DocumentNumber && x.NoteDate == rdCdnrForPartialMatch.DocumentDate).ToList();
                            if (Cdnr != null)
                            {
                                foreach (var item1 in Cdnr)
                                {
                                    item1.ReconcilationFlag = (Byte)ReconcilationFlag.PartialMatch;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                #endregion Partial Match (CDNR-VS-PurchaseRegister)

                #region Mismatch (CDNR-VS-PurchaseRegister)
                // Notes still without any of the three match grades reach the mismatch pass.
                IList<AnnualPurchaseRegisterInfo> CDNRforMismatchLst = DataSourceAutoFillCDNR.
                     Where(x => x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch &&
                     x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch &&
                     x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch).ToList();
                if (CDNRforMismatchLst == null)
                {
                    CDNRforMismatchLst = new List<AnnualPurchaseRegisterInfo>();
                }
                for (int i = 0; i < CDNRforMismatchLst.Count(); i++)
                {
                    var rdCdnrForMismatch = CDNRforMismatchLst[i];
                    // Only keys are compared: GSTIN, type, trimmed number and date must all agree,
                    // and amounts are ignored. Example: same keys with taxable value 1000 against
                    // 1500 and IGST 180 against 270. Two checks fail, so the pair fails the exact
                    // and probable tolerances and the one-waiver partial rule, and it is graded
                    // Mismatch here.
                    List<AnnualPurchaseRegisterInfo> ListAnnualPurchaseRegister = DataSourcePurchaseReg.Where(x =>
                    x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch &&
                    x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch &&
                    x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch &&
                    x.SupplierGstin.ToUpper() == rdCdnrForMismatch.SupplierGstin.ToUpper() &&
                    x.DocumentType == rdCdnrForMismatch.DocumentType &&
                    x.DocumentNumber.Trim().ToUpper() == rdCdnrForMismatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdCdnrForMismatch.DocumentDate).ToList();

                    if (ListAnnualPurchaseRegister != null)
                    {
                        for (int i1 = 0; i1 < ListAnnualPurchaseRegister.Count; i1++)
                        {
                            var hsn = ListAnnualPurchaseRegister[i1];
                            rdCdnrForMismatch.ReconcilationFlag = (Byte)ReconcilationFlag.Mismatch;
                            // The write goes through the list index. hsn refers to the same
                            // object, so both forms change the same row.
                            ListAnnualPurchaseRegister[i1].ReconcilationFlag = (Byte)ReconcilationFlag.Mismatch;

                            hsn.FilingPeriodInAnx2 = rdCdnrForMismatch.FilingPeriod;
                            hsn.SupplierFilingDate = rdCdnrForMismatch.SupplierFilingDate;
                            hsn.SupplierFilingPeriod = rdCdnrForMismatch.SupplierFilingPeriod;
                            hsn.ITCAvailability = rdCdnrForMismatch.ITCAvailability;
                            hsn.ReasonItcUnavailability = rdCdnrForMismatch.ReasonItcUnavailability;
                            // Saved per row, as in the other passes, before the stored note rows
                            // are graded.
                            DatabaseContextSavedData.SaveChanges();
                            // Same dbCDNR lookup as in the match passes, writing the mismatch
                            // grade.
                            var Cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == (rdCdnrForMismatch.SupplierGstin.ToUpper().Trim()) && x.NoteNumber == rdCdnrForMismatch.DocumentNumber && x.NoteDate == rdCdnrForMismatch.DocumentDate).ToList();
                            if (Cdnr != null)
                            {
                                foreach (var item1 in Cdnr)
                                {
                                    item1.ReconcilationFlag = (Byte)ReconcilationFlag.Mismatch;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }
                #endregion Mismatch (CDNR-VS-PurchaseRegister)

                #region Not in Purchase Register
                // Picks the notes that no pass above graded, whether from this run or an earlier
                // one.
                IList<AnnualPurchaseRegisterInfo> CDNRNotInPR_Lst = DataSourceAutoFillCDNR.Where(x =>
                     x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch &&
                     x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch &&
                     x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch &&
                     x.ReconcilationFlag != (byte)ReconcilationFlag.Mismatch).ToList();

                if (CDNRNotInPR_Lst == null)
                {
                    CDNRNotInPR_Lst = new List<AnnualPurchaseRegisterInfo>();
                }
                // The list cannot be null at this point, so this branch always runs.
                if (CDNRNotInPR_Lst != null)
                {
                    for (int i = 0; i < CDNRNotInPR_Lst.Count(); i++)
                    {
                        // Shared with DataSourceAutoFillCDNR, so the flag set below is visible to
                        // any later read of that source.
                        var ItemCdnrNotInPR = CDNRNotInPR_Lst[i];
                        // The note's flag is set in memory only. Nothing saves
                        // DatabaseContextSavedData for these notes, and only the AutoFill store
                        // receives NotInPurchaseRegister through the rows below.
                        ItemCdnrNotInPR.ReconcilationFlag = (Byte)ReconcilationFlag.NotInPurchaseRegister;

                        // Same dbCDNR lookup as in the match passes. A note without a stored row
                        // gets its grade in memory only.
                        var Cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == (ItemCdnrNotInPR.SupplierGstin.ToUpper().Trim()) && x.NoteNumber == ItemCdnrNotInPR.DocumentNumber && x.NoteDate == ItemCdnrNotInPR.DocumentDate).ToList();
                        if (Cdnr != null)
                        {
                            foreach (var item1 in Cdnr)
                            {
                                item1.ReconcilationFlag = (Byte)ReconcilationFlag.NotInPurchaseRegister;
                                // Saves after each stored row, so every graded note row is
                                // committed even if a later note throws.
                                DatabaseContextAutoFill.SaveChanges();
                            }
                        }
                    }
                }

                // Register rows left with none of the four grades are treated as absent from the
                // supplier data. Rows whose DocumentType is "I" are excluded and keep their
                // current flag. The filter does not look at NotInPurchaseRegister, which only
                // notes receive above.
                IList<AnnualPurchaseRegisterInfo> ItemsNotInCDNRLst = DataSourcePurchaseReg.Where(x =>
                x.DocumentType != "I" &&
                x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch &&
                x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch &&
                x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch &&
                x.ReconcilationFlag != (byte)ReconcilationFlag.Mismatch).ToList();

                if (ItemsNotInCDNRLst == null)
                {
                    ItemsNotInCDNRLst = new List<AnnualPurchaseRegisterInfo>();
                }
                // Never null here, so this branch always runs.
                if (ItemsNotInCDNRLst != null)
                {
                    for (int i = 0; i < ItemsNotInCDNRLst.Count(); i++)
                    {
                        // Each row is saved as soon as it is flagged. These rows get no filing
                        // details, since there is no note to copy them from.
                        ItemsNotInCDNRLst[i].ReconcilationFlag = (Byte)ReconcilationFlag.NotInGstr4A;
                        DatabaseContextSavedData.SaveChanges();
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logs through Logger.DBError with the progress panel, and the method then returns
                // normally. Callers see no exception, and records graded before the failure keep
                // their flags.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
