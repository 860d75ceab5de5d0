/*
 * Reconciles amended supplier invoices in the statement list against the purchase register list by
 * setting a reconciliation flag on both, one pass at a time, from the strictest rule to the
 * loosest. Each pass takes a fresh snapshot of the statement rows still open to it and looks up,
 * in memory, the first register row that is not excluded by its flag and satisfies the pass's
 * rule. On a hit it flags both rows and copies the statement's filing and ITC details onto the
 * register row. For every flagged statement row, the matching stored rows are loaded through the
 * AutoFill context and given the same flag. Only the two saves at the end write to the database,
 * and the progress panel text changes before every pass and before saving.
 */
using Microsoft.Win32;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvviTo.Core;
using DataTable = System.Data.DataTable;
using System.Data.SqlClient;
using System.Windows.Forms;
using Syncfusion.Licensing;
using System.IO.Compression;
using GenerateUDIN;
using Newtonsoft.Json;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using System.Data.Entity;
using Syncfusion.Windows.Tools.Controls;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Media.Animation;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Matches amended supplier invoices from the statement (DataSourceAutoFillB2BA) against
        /// the purchase register (DataSourcePurchaseReg) in five passes: exact, probable, partial,
        /// mismatch, then not in register. Pass order matters: each pass skips statement rows and
        /// register rows already flagged by an earlier pass, so a looser rule never overrides a
        /// stricter one. Moving a pass earlier would let its looser rule claim rows that a stricter
        /// pass should have flagged. Any exception is logged and ends the run. Flags already set in
        /// memory stay set, but nothing is saved.
        /// </summary>
        private async Task ReconcilationOfB2BADataWithRounding()
        {
            // Reading the tolerance, all five passes and both saves sit in this one try block. An
            // exception in any pass therefore skips every pass after it and both saves.
            try
            {
                // Tolerance in whole currency units. It applies only in the exact pass. The
                // probable and partial passes use a fixed tolerance of 1.
                int AmountDifferenceAllowed = 0;
                // Only a null or empty string takes the else branch. Text made only of spaces
                // reaches Convert.ToInt32 and throws FormatException, and so does a decimal such
                // as 1.5. A negative entry such as -3 parses, but the greater-than-zero test in
                // the exact rule then turns the difference test off, so it acts like 0.
                if (!String.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Non-numeric text makes Convert.ToInt32 throw. The catch below then logs it
                    // and the method returns before any pass runs.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                else
                {
                    // An empty box means a tolerance of 1, which is the same value the later
                    // passes use.
                    AmountDifferenceAllowed = 1;
                }
                // One counter serves all five loops. Each loop resets it to 0 before it starts, so
                // no pass depends on where the previous one stopped.
                int index = 0;
                // Each await Task.Delay gives the UI thread a moment to redraw the progress text
                // before the next long synchronous pass.
                ProgressPanel.progressText = "Processing for B2BA Exact Match...";
                // There is no ConfigureAwait call, so the code after each pause resumes on the
                // context that called this method, and the shared lists are changed there.
                await Task.Delay(20);

                // ToList takes a snapshot of the statement rows, so flags set inside the loop do
                // not change which rows this pass visits. The next pass re-filters and sees them.
                var filterForReconcilationB2BAExactMatch = DataSourceAutoFillB2BA
               .Where(x => x.ReconcilationFlag != 1).ToList();
                // ToList returns a list, which is empty when every statement row is already
                // flagged 1. An empty snapshot skips the loop, so the pass has no effect.
                if (filterForReconcilationB2BAExactMatch == null)
                {
                    filterForReconcilationB2BAExactMatch = new List<AnnualPurchaseRegisterInfo>();
                }
                index = 0;
                // Flags set inside the loop change fields on the listed objects, not the
                // snapshot's length or order. Indexing by position therefore stays valid for the
                // whole loop.
                for (index = 0; index < filterForReconcilationB2BAExactMatch.Count(); index++)
                {
                    // AnnualPurchaseRegisterInfo is a class, as the null-conditional access on it
                    // shows, so this element is the same object that DataSourceAutoFillB2BA holds.
                    // Setting its flag below changes what the later passes' filters see, with no
                    // copying back.
                    AnnualPurchaseRegisterInfo rdB2baForExactMatch = filterForReconcilationB2BAExactMatch[index];
                    // Exact rule: same supplier GSTIN (case-insensitive), document type "I" on
                    // both sides, same trimmed case-insensitive number, same date, and all six
                    // amounts agree. An amount agrees if either side's value, with null read as 0,
                    // passes any of three tests. First, Math.Round to whole units gives equal
                    // results; this is banker's rounding, so 100.5 becomes 100 and 101.5 becomes
                    // 102. Second, Math.Floor gives equal results, so 100.1 and 100.9 both give
                    // 100. Third, the absolute difference is within the tolerance, so 99.9 and
                    // 101.2 differ by 1.3 and need a tolerance of 2. A tolerance of 0 turns off
                    // only the third test. FirstOrDefault takes the first qualifying register row
                    // in list order.
                    var itemB2ba = DataSourcePurchaseReg.FirstOrDefault(x => (x.ReconcilationFlag != 1)
                    && (x.SupplierGstin.ToUpper() == rdB2baForExactMatch.SupplierGstin.ToUpper())
                    && (x.DocumentType == rdB2baForExactMatch.DocumentType) && (x.DocumentType == "I") && (x.DocumentNumber.Trim().ToUpper() == rdB2baForExactMatch.DocumentNumber.Trim().ToUpper())
                    && (x.DocumentDate == (rdB2baForExactMatch.DocumentDate))
                    && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForExactMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForExactMatch?.TaxableValue ?? 0))) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdB2baForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed))
                    && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForExactMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForExactMatch?.TotalTax ?? 0))) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdB2baForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed))
                    && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForExactMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForExactMatch?.Igst ?? 0))) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdB2baForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed))
                    && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForExactMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForExactMatch?.Cess ?? 0))) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdB2baForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed))
                    && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForExactMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForExactMatch?.Cgst ?? 0))) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdB2baForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed))
                    && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForExactMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForExactMatch?.Sgst ?? 0))) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdB2baForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed)));

                    // A null result means no register row passed every test at this point in the
                    // loop. The statement row then keeps its current flag and is offered to the
                    // probable pass next. A hit claims only the first qualifying register row,
                    // even when several would qualify.
                    if (itemB2ba != null)
                    {
                        // Both sides get the same flag. This drops the register row from later
                        // lookups and the statement row from later passes.
                        rdB2baForExactMatch.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                        // The register flag is set in the same step as the statement flag, because
                        // the register lookups for the rows still to come in this loop test the
                        // register row's own flag.
                        itemB2ba.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                        // The statement's filing period, supplier filing date and period, and ITC
                        // availability with its reason are copied onto the register row, so it
                        // carries them once it is saved.
                        itemB2ba.FilingPeriodInAnx2 = rdB2baForExactMatch.FilingPeriod;
                        // The supplier filing date and period are copied as they stand, so a null
                        // on the statement row overwrites whatever value the register row held.
                        itemB2ba.SupplierFilingDate = rdB2baForExactMatch.SupplierFilingDate;
                        itemB2ba.SupplierFilingPeriod = rdB2baForExactMatch.SupplierFilingPeriod;
                        itemB2ba.ITCAvailability = rdB2baForExactMatch.ITCAvailability;
                        itemB2ba.ReasonItcUnavailability = rdB2baForExactMatch.ReasonItcUnavailability;

                        // The stored statement rows are found by GSTIN, trimmed and
                        // case-insensitive, but by the exact invoice number and date. A number
                        // that matched above only after trimming or case folding finds no stored
                        // rows here, and those stay unflagged. This query runs against the
                        // database once per matched row.
                        var b2baDocData = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == rdB2baForExactMatch.SupplierGstin.ToUpper().Trim()
                        && x.InvoiceNumber == rdB2baForExactMatch.DocumentNumber
                        && x.InvoiceDate == (rdB2baForExactMatch.DocumentDate)).ToList();
                        // When no stored row has the same exact number and date, the query gives
                        // an empty list and the loop below does nothing. Only the two in-memory
                        // rows then carry the new flag.
                        if (b2baDocData != null)
                        {
                            foreach (var item in b2baDocData)
                            {
                                // Entities returned by this query are tracked by the AutoFill
                                // context, so assigning the flag only marks them modified. The
                                // AutoFill save at the end of the method writes them, or nothing
                                // is written if an exception stops the run first.
                                item.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            }
                        }
                    }
                }

                // The remaining passes follow the same outline as the exact pass: filter the
                // statement rows again, look up one register row, then flag both sides and the
                // stored rows. They differ in their filters, their rules and the flag they set.
                ProgressPanel.progressText = "Processing for B2BA Probable Match...";
                await Task.Delay(20);

                // Only rows not flagged 1 are excluded here, so a statement row flagged by any
                // other value is tried again.
                var FilterForReconcilationB2BAProbableMatch = DataSourceAutoFillB2BA
                .Where(x => x.ReconcilationFlag != 1).ToList();
                // The probable snapshot is taken after the exact loop has finished, so it reflects
                // every flag that loop set.
                if (FilterForReconcilationB2BAProbableMatch == null)
                {
                    FilterForReconcilationB2BAProbableMatch = new List<AnnualPurchaseRegisterInfo>();
                }
                // This pass builds a new snapshot instead of reusing the exact pass's list, whose
                // rows may now carry new flags.
                index = 0;
                // The probable rule still needs the same trimmed, case-insensitive number and the
                // same date. It accepts only register rows of type I, but when the GSTINs agree
                // the statement row may be of any type.
                for (index = 0; index < FilterForReconcilationB2BAProbableMatch.Count(); index++)
                {
                    // For taxable value, the first test compares the register's rounded value with
                    // the statement's floored value, unlike the other five amounts. A register
                    // value of 100.6 rounds to 101 and a statement value of 101.9 floors to 101,
                    // so the two agree even though their floors, 100 and 101, differ and the gap
                    // of 1.3 is more than 1.
                    AnnualPurchaseRegisterInfo rdB2baForProbableMatch = FilterForReconcilationB2BAProbableMatch[index];
                    // Register rows flagged 1 or 3 are excluded. Supplier and type are joined by
                    // OR, so a row with the same number, date and amounts but a different GSTIN
                    // still qualifies when the document types match. The tolerance is fixed at 1,
                    // whatever the user entered.
                    var itemPurchaseReg = DataSourcePurchaseReg.FirstOrDefault(x => (x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.DocumentType == "I")
                        && (x.SupplierGstin.ToUpper() == rdB2baForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdB2baForProbableMatch.DocumentType)
                        && x.DocumentNumber.Trim().ToUpper() == rdB2baForProbableMatch.DocumentNumber.Trim().ToUpper()
                        && (x.DocumentDate == (rdB2baForProbableMatch.DocumentDate))
                        && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor((rdB2baForProbableMatch?.TaxableValue ?? 0))) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForProbableMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForProbableMatch.TaxableValue ?? 0)) <= 1))
                        && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForProbableMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForProbableMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForProbableMatch.TotalTax ?? 0)) <= 1))
                        && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForProbableMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForProbableMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForProbableMatch.Igst ?? 0)) <= 1))
                        && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForProbableMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForProbableMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForProbableMatch.Cess ?? 0)) <= 1))
                        && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForProbableMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForProbableMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForProbableMatch.Cgst ?? 0)) <= 1))
                        && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForProbableMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForProbableMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForProbableMatch.Sgst ?? 0)) <= 1)));

                    // On a hit, the same steps as in the exact pass follow, with ProbableMatch set
                    // on the statement row, the register row and the stored rows.
                    if (itemPurchaseReg != null)
                    {
                        rdB2baForProbableMatch.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                        itemPurchaseReg.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                        // In every pass, the register's FilingPeriodInAnx2 takes the statement
                        // row's FilingPeriod, not a field of the same name.
                        itemPurchaseReg.FilingPeriodInAnx2 = rdB2baForProbableMatch.FilingPeriod;
                        itemPurchaseReg.SupplierFilingDate = rdB2baForProbableMatch.SupplierFilingDate;
                        itemPurchaseReg.SupplierFilingPeriod = rdB2baForProbableMatch.SupplierFilingPeriod;
                        itemPurchaseReg.ITCAvailability = rdB2baForProbableMatch.ITCAvailability;
                        itemPurchaseReg.ReasonItcUnavailability = rdB2baForProbableMatch.ReasonItcUnavailability;
                        // The stored rows are found by the statement row's GSTIN. Because this
                        // pass can pair rows whose GSTINs differ, that GSTIN may not be the one
                        // held on the register row just flagged.
                        var b2baDocData = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == rdB2baForProbableMatch.SupplierGstin.ToUpper().Trim()
                        && x.InvoiceNumber == rdB2baForProbableMatch.DocumentNumber
                        && x.InvoiceDate == (rdB2baForProbableMatch.DocumentDate)).ToList();
                        if (b2baDocData != null)
                        {
                            foreach (var item in b2baDocData)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                            }
                        }
                    }
                }

                // Partial runs after probable so that rows meeting the all-amounts rule are taken
                // first. The partial rule accepts one differing field.
                ProgressPanel.progressText = "Processing for B2BA Partial Match...";
                await Task.Delay(20);

                // Statement rows already flagged 1 or ProbableMatch are left out of the partial
                // pass.
                var filterForReconcilationB2BAPartialMatch = DataSourceAutoFillB2BA
                .Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != ((byte)ReconcilationFlag.ProbableMatch)).ToList();

                // With an empty snapshot the partial pass has nothing to try, and the mismatch
                // pass starts right after the next progress update.
                if (filterForReconcilationB2BAPartialMatch == null)
                {
                    filterForReconcilationB2BAPartialMatch = new List<AnnualPurchaseRegisterInfo>();
                }
                index = 0;
                // For example, take a register row with the same GSTIN, type, number and date
                // whose amounts all agree except SGST, which is 5 higher. It fails the exact and
                // probable passes, but it matches here through the alternative that leaves SGST
                // out.
                for (index = 0; index < filterForReconcilationB2BAPartialMatch.Count(); index++)
                {
                    // Six of the eight alternatives need the same number and date and each leave
                    // out one amount, in this order: SGST, CGST, CESS, IGST, total tax, taxable
                    // value. The seventh needs the number and all six amounts but not the date.
                    // The eighth needs the date and all six amounts but not the number. Each
                    // alternative therefore tolerates exactly one differing field.
                    AnnualPurchaseRegisterInfo rdB2baForPartialMatch = filterForReconcilationB2BAPartialMatch[index];
                    // Register rows flagged 1, 2 or 3 are skipped. GSTIN, document type and type
                    // "I" must all hold. After that, any one of eight alternatives is enough, each
                    // using the tolerance of 1.
                    var itemPurchaseReg = DataSourcePurchaseReg.FirstOrDefault(x => (x.ReconcilationFlag != 1) &&
                      (x.ReconcilationFlag != 3) &&
                      (x.ReconcilationFlag != 2) &&
                      (x.SupplierGstin.ToUpper() == rdB2baForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == rdB2baForPartialMatch.DocumentType) && (x.DocumentType == "I")
                      && (((x.DocumentNumber.Trim().ToUpper() == rdB2baForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                      (x.DocumentDate == (rdB2baForPartialMatch.DocumentDate))
                      && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForPartialMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForPartialMatch.TaxableValue ?? 0)) <= 1))
                      && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForPartialMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForPartialMatch.TotalTax ?? 0)) <= 1))
                      && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForPartialMatch.Igst ?? 0)) <= 1))
                      && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForPartialMatch.Cess ?? 0)) <= 1))
                      && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForPartialMatch.Cgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == rdB2baForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                      (x.DocumentDate == (rdB2baForPartialMatch.DocumentDate))
                      && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForPartialMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForPartialMatch.TaxableValue ?? 0)) <= 1))
                      && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForPartialMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForPartialMatch.TotalTax ?? 0)) <= 1))
                      && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForPartialMatch.Igst ?? 0)) <= 1))
                      && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForPartialMatch.Cess ?? 0)) <= 1))
                      && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForPartialMatch.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == rdB2baForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                      (x.DocumentDate == (rdB2baForPartialMatch.DocumentDate))
                      && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForPartialMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForPartialMatch.TaxableValue ?? 0)) <= 1))
                      && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForPartialMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForPartialMatch.TotalTax ?? 0)) <= 1))
                      && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForPartialMatch.Igst ?? 0)) <= 1))
                      && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForPartialMatch.Cgst ?? 0)) <= 1))
                      && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForPartialMatch.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == rdB2baForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                      (x.DocumentDate == (rdB2baForPartialMatch.DocumentDate))
                      && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForPartialMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForPartialMatch.TaxableValue ?? 0)) <= 1))
                      && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForPartialMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForPartialMatch.TotalTax ?? 0)) <= 1))
                      && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForPartialMatch.Cess ?? 0)) <= 1))
                      && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForPartialMatch.Cgst ?? 0)) <= 1))
                      && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForPartialMatch.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == rdB2baForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                      (x.DocumentDate == (rdB2baForPartialMatch.DocumentDate))
                      && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForPartialMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForPartialMatch.TaxableValue ?? 0)) <= 1))
                      && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForPartialMatch.Igst ?? 0)) <= 1))
                      && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForPartialMatch.Cess ?? 0)) <= 1))
                      && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForPartialMatch.Cgst ?? 0)) <= 1))
                      && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForPartialMatch.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == rdB2baForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                      (x.DocumentDate == (rdB2baForPartialMatch.DocumentDate))
                      && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForPartialMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForPartialMatch.TotalTax ?? 0)) <= 1))
                      && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForPartialMatch.Igst ?? 0)) <= 1))
                      && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForPartialMatch.Cess ?? 0)) <= 1))
                      && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForPartialMatch.Cgst ?? 0)) <= 1))
                      && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForPartialMatch.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentNumber.Trim().ToUpper() == rdB2baForPartialMatch.DocumentNumber.Trim().ToUpper())
                      && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForPartialMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForPartialMatch.TaxableValue ?? 0)) <= 1))
                      && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForPartialMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForPartialMatch.TotalTax ?? 0)) <= 1))
                      && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForPartialMatch.Igst ?? 0)) <= 1))
                      && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForPartialMatch.Cess ?? 0)) <= 1))
                      && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForPartialMatch.Cgst ?? 0)) <= 1))
                      && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForPartialMatch.Sgst ?? 0)) <= 1)))
                      || ((x.DocumentDate == (rdB2baForPartialMatch.DocumentDate))
                      && ((Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TaxableValue ?? 0), 0)) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor((rdB2baForPartialMatch?.TaxableValue ?? 0))) || (Math.Abs((x.TaxableValue ?? 0) - (rdB2baForPartialMatch.TaxableValue ?? 0)) <= 1))
                      && ((Math.Round(x?.TotalTax ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.TotalTax ?? 0), 0)) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor((rdB2baForPartialMatch?.TotalTax ?? 0))) || (Math.Abs((x.TotalTax ?? 0) - (rdB2baForPartialMatch.TotalTax ?? 0)) <= 1))
                      && ((Math.Round(x?.Igst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Igst ?? 0), 0)) || (Math.Floor(x?.Igst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Igst ?? 0))) || (Math.Abs((x.Igst ?? 0) - (rdB2baForPartialMatch.Igst ?? 0)) <= 1))
                      && ((Math.Round(x?.Cess ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cess ?? 0), 0)) || (Math.Floor(x?.Cess ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cess ?? 0))) || (Math.Abs((x.Cess ?? 0) - (rdB2baForPartialMatch.Cess ?? 0)) <= 1))
                      && ((Math.Round(x?.Cgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Cgst ?? 0), 0)) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Cgst ?? 0))) || (Math.Abs((x.Cgst ?? 0) - (rdB2baForPartialMatch.Cgst ?? 0)) <= 1))
                      && ((Math.Round(x?.Sgst ?? 0, 0) == Math.Round((rdB2baForPartialMatch?.Sgst ?? 0), 0)) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor((rdB2baForPartialMatch?.Sgst ?? 0))) || (Math.Abs((x.Sgst ?? 0) - (rdB2baForPartialMatch.Sgst ?? 0)) <= 1)))));

                    // A null result leaves the statement row for the mismatch pass, which no
                    // longer checks amounts.
                    if (itemPurchaseReg != null)
                    {
                        // A register row flagged PartialMatch is skipped by the register lookup in
                        // the mismatch pass.
                        rdB2baForPartialMatch.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                        itemPurchaseReg.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                        itemPurchaseReg.FilingPeriodInAnx2 = rdB2baForPartialMatch.FilingPeriod;
                        itemPurchaseReg.SupplierFilingDate = rdB2baForPartialMatch.SupplierFilingDate;
                        itemPurchaseReg.SupplierFilingPeriod = rdB2baForPartialMatch.SupplierFilingPeriod;
                        itemPurchaseReg.ITCAvailability = rdB2baForPartialMatch.ITCAvailability;
                        itemPurchaseReg.ReasonItcUnavailability = rdB2baForPartialMatch.ReasonItcUnavailability;
                        // This lookup uses the statement row's own number and date. When the
                        // seventh or eighth alternative paired it with a register row of a
                        // different date or number, the stored rows found still belong to the
                        // statement row.
                        var b2baDocData = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == rdB2baForPartialMatch.SupplierGstin.ToUpper().Trim()
                        && x.InvoiceNumber == rdB2baForPartialMatch.DocumentNumber
                        && x.InvoiceDate == (rdB2baForPartialMatch.DocumentDate)).ToList();
                        if (b2baDocData != null)
                        {
                            foreach (var item in b2baDocData)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                            }
                        }
                    }
                }

                ProgressPanel.progressText = "Processing for B2BA Mismatch...";
                await Task.Delay(20);

                // Statement rows already flagged 1, 2, 3 or ProbableMatch are left out of the
                // mismatch pass.
                var filterForReconcilationB2BAMismatch = DataSourceAutoFillB2BA
                .Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != ((byte)ReconcilationFlag.ProbableMatch) && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2).ToList();

                if (filterForReconcilationB2BAMismatch == null)
                {
                    filterForReconcilationB2BAMismatch = new List<AnnualPurchaseRegisterInfo>();
                }
                index = 0;
                // Take a statement invoice with taxable value 1000 and IGST 180, and a register
                // entry with the same GSTIN, type, number and date but 1200 and 216. They fail
                // every earlier pass, because each partial alternative allows only one differing
                // field and here two differ. This pass pairs them.
                for (index = 0; index < filterForReconcilationB2BAMismatch.Count(); index++)
                {
                    // Unlike the probable lookup, this one needs both the same GSTIN and the same
                    // document type, so a register row with a different GSTIN is never paired
                    // here.
                    AnnualPurchaseRegisterInfo rdB2baForMismatch = filterForReconcilationB2BAMismatch[index];
                    // Mismatch ignores amounts. It only needs the same GSTIN, type "I", number and
                    // date on a register row that is not yet flagged 1, 2, 3 or 4. This is how an
                    // invoice that both sides record, but with different values, gets labelled.
                    var itemPurchaseReg = DataSourcePurchaseReg.FirstOrDefault(x => (x.ReconcilationFlag != 1 &&
                    (x.ReconcilationFlag != 3) &&
                    (x.ReconcilationFlag != 2) &&
                     x.DocumentType == "I" && x.ReconcilationFlag != 4) && (((x.SupplierGstin.ToUpper() == rdB2baForMismatch.SupplierGstin.ToUpper()) && (x.DocumentType == rdB2baForMismatch.DocumentType))
                    && (x.DocumentNumber.Trim().ToUpper() == rdB2baForMismatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == (rdB2baForMismatch.DocumentDate))
                    ));

                    // A hit flags both sides Mismatch and copies the statement's filing and ITC
                    // details, so the register row carries the supplier's filing details even
                    // though its amounts differ.
                    if (itemPurchaseReg != null)
                    {
                        rdB2baForMismatch.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                        itemPurchaseReg.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                        itemPurchaseReg.FilingPeriodInAnx2 = rdB2baForMismatch.FilingPeriod;
                        itemPurchaseReg.SupplierFilingDate = rdB2baForMismatch.SupplierFilingDate;
                        itemPurchaseReg.SupplierFilingPeriod = rdB2baForMismatch.SupplierFilingPeriod;
                        itemPurchaseReg.ITCAvailability = rdB2baForMismatch.ITCAvailability;
                        itemPurchaseReg.ReasonItcUnavailability = rdB2baForMismatch.ReasonItcUnavailability;
                        var b2baDocData = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == rdB2baForMismatch.SupplierGstin.ToUpper().Trim()
                        && x.InvoiceNumber == rdB2baForMismatch.DocumentNumber
                        && x.InvoiceDate == (rdB2baForMismatch.DocumentDate)).ToList();
                        if (b2baDocData != null)
                        {
                            foreach (var item in b2baDocData)
                            {
                                // As in the earlier passes, this only marks the stored rows. The
                                // final AutoFill save writes the Mismatch flag.
                                item.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                            }
                        }
                    }

                }
                ProgressPanel.progressText = "Processing for B2BA Not in Purchase Register...";
                await Task.Delay(20);
                // Every statement row still not flagged 1, 2, 3 or 4 is flagged
                // NotInPurchaseRegister without any register lookup. The same happens to a row
                // that matched earlier but whose register counterpart was already taken by another
                // statement row.
                var filterForReconcilationB2BANotInPR = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != 1
                 && x.ReconcilationFlag != 3
                 && x.ReconcilationFlag != 2
                 && x.ReconcilationFlag != 4).ToList();

                if (filterForReconcilationB2BANotInPR == null)
                {
                    filterForReconcilationB2BANotInPR = new List<AnnualPurchaseRegisterInfo>();
                }

                if (filterForReconcilationB2BANotInPR != null)
                {
                    // The loop runs one database query per remaining statement row, so its cost
                    // grows with the number of rows the four passes above left unpaired.
                    index = 0;
                    for (index = 0; index < filterForReconcilationB2BANotInPR.Count(); index++)
                    {
                        AnnualPurchaseRegisterInfo ItemB2baNotInPR = filterForReconcilationB2BANotInPR[index];
                        // Only the statement side is flagged here. No register row is touched.
                        ItemB2baNotInPR.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;
                        var b2baDocData = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == ItemB2baNotInPR.SupplierGstin.ToUpper().Trim()
                            && x.InvoiceNumber == ItemB2baNotInPR.DocumentNumber
                            && x.InvoiceDate == (ItemB2baNotInPR.DocumentDate)).ToList();
                        if (b2baDocData != null)
                        {
                            foreach (var item in b2baDocData)
                            {
                                // The stored rows get the same NotInPurchaseRegister flag, which
                                // the final AutoFill save writes.
                                item.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;
                            }
                        }
                    }
                }

                // The text is set before the saves so that the panel names the step the method is
                // waiting on while the flagged rows are written.
                ProgressPanel.progressText = "Saving Processed result for B2BA records...";
                await Task.Delay(20);
                // The two contexts are saved one after the other, not in one transaction. If the
                // second save throws, the first save is already committed and the error goes to
                // the logger.
                await DatabaseContextSavedData.SaveChangesAsync();
                // This one call writes every stored-row flag set by the five passes. Until it
                // runs, those changes exist only in the AutoFill context.
                await DatabaseContextAutoFill.SaveChangesAsync();
            }
            catch (Exception Ex)
            {
                // The exception is logged and not rethrown, so the task completes normally and the
                // awaiting caller cannot tell from it that the run stopped partway.
                Logger.DBError(Ex, ProgressPanel);
            }
        }
    }
}
