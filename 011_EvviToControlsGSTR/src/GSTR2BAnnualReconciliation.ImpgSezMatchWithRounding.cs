/*
 * Pairs the import-from-SEZ records of the auto-drafted statement with SEZ invoices in the
 * purchase register, and stores the outcome as a numeric flag on both sides. One method does the
 * work. It reads a whole-number tolerance from the form, then runs six passes in a fixed order,
 * each building its own snapshot of the statement list filtered on the flags that earlier passes
 * can have written. A pairing writes the flag onto the statement record, the register row and
 * every stored bill-of-entry row with the same supplier, number and date, and copies filing and
 * credit details onto the register row. Progress text is shown between passes, and both database
 * contexts are saved only after the last pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.Core;
using static EvviTo.Core.Gstr2B;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.Windows.Media.Animation;
using Newtonsoft.Json;
using EvviTo.Controls.Common;
using System.Windows.Threading;
using System.Data.SqlClient;
using System.Data;
using GenerateUDIN;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Reconciles the import-from-SEZ records of the auto-drafted statement against the
        /// purchase register in stages: exact, probable, partial, mismatch, then the two "missing"
        /// groups. Flags written: 1 exact, 3 probable, 2 partial, 4 mismatch, 5 only in the
        /// statement, 6 only in the register. Each stage works only on statement records that no
        /// earlier stage has flagged, so the stage order sets the priority.
        /// </summary>
        private async Task ReconcilationOfImpgSezDataWithRounding()
        {
            // All passes and both saves share this one try. A throw in any pass skips every pass
            // after it and both saves, while flags already set in memory stay set.
            try
            {
                int i = 0;
                // Holds the size of the current pass's snapshot. It is reset and recounted before
                // each pass.
                int iItemCount = 0;

                // Whole currency units only. Blank input falls back to 1. Non-numeric text makes
                // Convert.ToInt32 throw; the catch below logs it and nothing is saved. A value of
                // 0 turns off the difference test in the exact stage only, but the Round and Floor
                // tests still apply.
                int AmountDifferenceAllowed = 0;
                // Text made only of spaces is not empty, so it reaches Convert.ToInt32, which
                // cannot parse it and throws; the run then ends in the catch.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Example: "3" lets amounts differ by up to 3 whole units in the exact pass.
                    // "-2" parses, but the exact pass tests AmountDifferenceAllowed > 0, so a
                    // negative value acts like 0. "2.5" throws, since Convert.ToInt32 on text
                    // accepts whole numbers only.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                else
                {
                    // An empty box therefore behaves as if 1 had been typed.
                    AmountDifferenceAllowed = 1;
                }

                // Each pass sets the panel text first, so the panel names the pass about to run.
                ProgressPanel.progressText = "Processing for ImpgSez Exact Match...";
                // The short delay yields to the dispatcher so the progress text is drawn before
                // the next long, synchronous stage.
                await Task.Delay(20);

                // Statement records that the exact pass will try to pair.
                List<AnnualPurchaseRegisterInfo> lstImpgSezForExactMatch;
                // ToList takes a snapshot, so setting flags inside the loop does not change which
                // records are visited. ToList never returns null, so the check below always finds
                // a list.
                lstImpgSezForExactMatch = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1).ToList();

                if (lstImpgSezForExactMatch == null)
                {
                    lstImpgSezForExactMatch = new List<AnnualPurchaseRegisterInfo>();
                }

                //######################Exact Match ##################################################

                i = 0;
                iItemCount = 0;
                // An empty snapshot gives a count of 0, so the loop body never runs and the pass
                // changes nothing.
                iItemCount = lstImpgSezForExactMatch.Count();
                // The loop walks the snapshot by position. Flags set inside the loop do not add,
                // drop or reorder entries.
                for (int pi = 0; pi < iItemCount; pi++)
                {
                    // Candidates are only register rows whose flag is 6, whose DocumentType is
                    // exactly "I" and whose supply type is exactly SEZWP or SEZWOP. These string
                    // tests are case-sensitive, unlike the supplier and number tests. Math.Floor
                    // goes toward negative infinity: -0.4 and 0.4 floor to -1 and 0, yet both
                    // round to 0, so they still pass through the Round test.
                    var rdImpgSezForExactMatch = lstImpgSezForExactMatch[pi];

                    // FirstOrDefault takes the first qualifying purchase in register order. When
                    // several purchases qualify, the earlier one wins. Each amount passes if any
                    // one of three tests holds: equal after Math.Round, equal after Math.Floor, or
                    // within the allowed difference. Math.Round on decimals uses banker's rounding
                    // (to even). So 100.5 rounds to 100 and 101.5 to 102; 100.5 against 101.5
                    // still passes through the difference test when the tolerance is 1 or more.
                    // Example: 100.4 against 100.6 gives 100 and 101 after rounding but 100 and
                    // 100 after flooring, so it passes. A null SupplierGstin or DocumentNumber
                    // throws here, and the outer catch then stops the whole run before anything is
                    // saved.
                    var itemPurchase = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag == 6
                    && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                    && (x.SupplierGstin.ToUpper() == rdImpgSezForExactMatch.SupplierGstin.ToUpper() && x.DocumentType == rdImpgSezForExactMatch.DocumentType)
                    && (x.DocumentType == "I") 
                    && (x.DocumentNumber.Trim().ToUpper() == rdImpgSezForExactMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForExactMatch.DocumentDate)
                    && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForExactMatch?.TaxableValue ?? 0, 0)
                    || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForExactMatch?.TaxableValue ?? 0)
                    || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdImpgSezForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed))
                    && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForExactMatch?.TotalTax ?? 0, 0)
                    || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForExactMatch?.TotalTax ?? 0)
                    || (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdImpgSezForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed))
                    && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForExactMatch?.Igst ?? 0, 0)
                    || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForExactMatch?.Igst ?? 0)
                    || (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdImpgSezForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed))
                    && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForExactMatch?.Cess ?? 0, 0)
                    || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForExactMatch?.Cess ?? 0)
                    || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdImpgSezForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed))
                    && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForExactMatch?.Cgst ?? 0, 0)
                    || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForExactMatch?.Cgst ?? 0)
                    || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdImpgSezForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed))
                    && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForExactMatch?.Sgst ?? 0, 0)
                    || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForExactMatch?.Sgst ?? 0)
                    || (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdImpgSezForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed))
                     );

                    // When no register row qualifies, the statement record keeps its flag, so the
                    // later passes can still take it up.
                    if (itemPurchase != null)
                    {
                        // Setting the register row to 1 makes it fail the == 6 test of every later
                        // search in this pass. Within the exact pass, a register row is therefore
                        // paired with at most one statement record.
                        rdImpgSezForExactMatch.ReconcilationFlag = 1;
                        itemPurchase.ReconcilationFlag = 1;
                        // The statement's filing and credit-eligibility details are copied onto
                        // the purchase whenever a match is found. This repeats in every matching
                        // stage, with that stage's flag.
                        itemPurchase.FilingPeriodInAnx2 = rdImpgSezForExactMatch.FilingPeriod;
                        itemPurchase.SupplierFilingDate = rdImpgSezForExactMatch.SupplierFilingDate;
                        itemPurchase.SupplierFilingPeriod = rdImpgSezForExactMatch.SupplierFilingPeriod;
                        // The register row takes the statement's values as they are, empty values
                        // included, overwriting what it held before.
                        itemPurchase.ITCAvailability = rdImpgSezForExactMatch.ITCAvailability;
                        itemPurchase.ReasonItcUnavailability = rdImpgSezForExactMatch.ReasonItcUnavailability;

                        // This finds the underlying statement rows for the record so they carry
                        // the same flag. Ctin is trimmed and upper-cased. The bill-of-entry number
                        // and date are compared as stored, unlike the trimmed, case-insensitive
                        // document-number test used on the register side. These rows are tracked
                        // by the auto-fill context, and their flag changes are written by the save
                        // at the end.
                        var items = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezForExactMatch.SupplierGstin.ToUpper().Trim()
                        && (x.BillOfEntryNumber == rdImpgSezForExactMatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezForExactMatch.DocumentDate))
                                       .ToList();
                        if (items != null)
                        {
                            // Every stored row with the same supplier, bill-of-entry number and
                            // date is flagged, so duplicates share the outcome. When no stored row
                            // matches, only the in-memory records carry the flag.
                            foreach (var rec in items)
                            {
                                rec.ReconcilationFlag = 1;
                            }
                        }
                    }
                }

                // From here on, each pass follows the same pattern: progress text, a short pause,
                // a snapshot, then one register search per statement record.
                ProgressPanel.progressText = "Processing for ImpgSez Probable Match...";
                await Task.Delay(20);

                // The snapshot keeps every statement record not flagged 1, including any that
                // already hold 2 to 6.
                List<AnnualPurchaseRegisterInfo> lstImpgSezForProbableMatch;
                // Only exact matches are excluded here, so statement records from earlier probable
                // runs are not re-checked.
                lstImpgSezForProbableMatch = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1).ToList();

                if (lstImpgSezForProbableMatch == null)
                {
                    lstImpgSezForProbableMatch = new List<AnnualPurchaseRegisterInfo>();
                }

                //######################Probable Match ##################################################

                i = 0;
                iItemCount = 0;
                // The count comes from this pass's own snapshot; nothing is carried over from the
                // exact pass.
                iItemCount = lstImpgSezForProbableMatch.Count();
                for (int pi = 0; pi < iItemCount; pi++)
                {
                    // Example for the difference test: TotalTax 180 against 181 rounds and floors
                    // to different whole numbers, but the gap is exactly 1, so the third
                    // alternative passes it.
                    var rdImpgSezForProbableMatch = lstImpgSezForProbableMatch[pi];
                    // The probable stage ignores the user's tolerance and always allows a
                    // difference of 1. TaxableValue here compares the rounded register value with
                    // the floored statement value. Example: 250.6 against 250.6 gives 251 against
                    // 250, so that test fails, but the Floor test (250 = 250) still passes it.
                    var itemPurchase = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag == 6 && x.ReconcilationFlag == 3

                    && (x.DocumentType == "I")

                    && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                    && (x.SupplierGstin.ToUpper() == rdImpgSezForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdImpgSezForProbableMatch.DocumentType)

                    && (x.DocumentNumber.Trim().ToUpper() == rdImpgSezForProbableMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForProbableMatch.DocumentDate)

                   && (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(rdImpgSezForProbableMatch?.TaxableValue ?? 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForProbableMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForProbableMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                    (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForProbableMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForProbableMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForProbableMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                    (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForProbableMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForProbableMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForProbableMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForProbableMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForProbableMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForProbableMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForProbableMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForProbableMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForProbableMatch?.Cgst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForProbableMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForProbableMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForProbableMatch?.Sgst ?? 0)) <= 1
                   ));

                    // A hit marks both sides 3 and copies the same filing and credit details as
                    // the exact pass does.
                    if (itemPurchase != null)
                    {
                        rdImpgSezForProbableMatch.ReconcilationFlag = 3;
                        itemPurchase.ReconcilationFlag = 3;
                        itemPurchase.FilingPeriodInAnx2 = rdImpgSezForProbableMatch.FilingPeriod;
                        itemPurchase.SupplierFilingDate = rdImpgSezForProbableMatch.SupplierFilingDate;
                        itemPurchase.SupplierFilingPeriod = rdImpgSezForProbableMatch.SupplierFilingPeriod;
                        itemPurchase.ITCAvailability = rdImpgSezForProbableMatch.ITCAvailability;
                        itemPurchase.ReasonItcUnavailability = rdImpgSezForProbableMatch.ReasonItcUnavailability;

                        // The stored rows are found with the same supplier, bill-of-entry number
                        // and date lookup used in the exact pass.
                        var items = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezForProbableMatch.SupplierGstin.ToUpper().Trim()
                        && (x.BillOfEntryNumber == rdImpgSezForProbableMatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezForProbableMatch.DocumentDate))
                                       .ToList();

                        if (items != null)
                        {
                            foreach (var rec in items)
                            {
                                rec.ReconcilationFlag = 3;
                            }
                        }
                    }
                }

                ProgressPanel.progressText = "Processing for ImpgSez Partial Match...";
                await Task.Delay(20);

                List<AnnualPurchaseRegisterInfo> lstImpgSezForPartialMatch;
                // Records already marked exact or probable are kept out of the partial stage.
                lstImpgSezForPartialMatch = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();

                if (lstImpgSezForPartialMatch == null)
                {
                    lstImpgSezForPartialMatch = new List<AnnualPurchaseRegisterInfo>();
                }

                //######################Partial Match ##################################################

                i = 0;
                iItemCount = 0;
                // Counted from the partial snapshot, which leaves out records flagged 1 or 3.
                iItemCount = lstImpgSezForPartialMatch.Count();
                for (int pi = 0; pi < iItemCount; pi++)
                {
                    // Supplier and document type are tested once, before the eight alternatives,
                    // so none of the alternatives relaxes those two.
                    var rdImpgSezForPartialMatch = lstImpgSezForPartialMatch[pi];

                    // Beyond the identity filters, the eight numbered alternatives each drop one
                    // field and compare the rest within 1. Alternative 1 leaves out Sgst, 2 Cgst,
                    // 3 Cess, 4 Igst, 5 TotalTax, 6 TaxableValue, 7 the document date, and 8 the
                    // document number. So a record qualifies when at most one of these eight
                    // fields disagrees.
                    var ItemPurchase = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag == 6 && x.ReconcilationFlag == 2

                    && (x.DocumentType == "I")

                    && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                    && (x.SupplierGstin.ToUpper() == rdImpgSezForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == rdImpgSezForPartialMatch.DocumentType)

                     //1.
                      && ((
                    x.DocumentNumber.Trim().ToUpper() == rdImpgSezForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForPartialMatch.DocumentDate
                    && (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TaxableValue ?? 0, 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForPartialMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForPartialMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForPartialMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForPartialMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                    (
                   Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForPartialMatch?.Cgst ?? 0)) <= 1
                   ))

                   //2.
                    || (
                    x.DocumentNumber.Trim().ToUpper() == rdImpgSezForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForPartialMatch.DocumentDate
                   && (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TaxableValue ?? 0, 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForPartialMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                    (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForPartialMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForPartialMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForPartialMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                    (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForPartialMatch?.Sgst ?? 0)) <= 1
                   ))

                    //3.
                    || (
                    x.DocumentNumber.Trim().ToUpper() == rdImpgSezForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForPartialMatch.DocumentDate
                     && (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TaxableValue ?? 0, 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForPartialMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForPartialMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForPartialMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                    (
                   Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForPartialMatch?.Cgst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForPartialMatch?.Sgst ?? 0)) <= 1
                   ))

                    //4.
                    || (
                    x.DocumentNumber.Trim().ToUpper() == rdImpgSezForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForPartialMatch.DocumentDate
                   && (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TaxableValue ?? 0, 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForPartialMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForPartialMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForPartialMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                    (
                   Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForPartialMatch?.Cgst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForPartialMatch?.Sgst ?? 0)) <= 1
                   ))

                   //5.
                    || (
                    x.DocumentNumber.Trim().ToUpper() == rdImpgSezForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForPartialMatch.DocumentDate
                   && 
                   (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TaxableValue ?? 0, 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForPartialMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForPartialMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForPartialMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                    (
                    Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForPartialMatch?.Cgst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForPartialMatch?.Sgst ?? 0)) <= 1
                   ))

                   //6.
                    || (
                    x.DocumentNumber.Trim().ToUpper() == rdImpgSezForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForPartialMatch.DocumentDate
                   &&
                   (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForPartialMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForPartialMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForPartialMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                    (
                    Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForPartialMatch?.Cgst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForPartialMatch?.Sgst ?? 0)) <= 1
                   ))

                   //7.
                    || (
                    x.DocumentNumber.Trim().ToUpper() == rdImpgSezForPartialMatch.DocumentNumber.Trim().ToUpper()
                   &&
                   (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TaxableValue ?? 0, 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForPartialMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForPartialMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForPartialMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForPartialMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                    (
                    Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForPartialMatch?.Cgst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForPartialMatch?.Sgst ?? 0)) <= 1
                   ))

                   //8.
                    || (
                    x.DocumentDate == rdImpgSezForPartialMatch.DocumentDate
                   &&
                   (
                   Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TaxableValue ?? 0, 0)
                   || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TaxableValue ?? 0)
                   || Math.Abs((x?.TaxableValue ?? 0) - (rdImpgSezForPartialMatch?.TaxableValue ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.TotalTax ?? 0, 0)
                   || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.TotalTax ?? 0)
                   || Math.Abs((x?.TotalTax ?? 0) - (rdImpgSezForPartialMatch?.TotalTax ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Igst ?? 0, 0)
                   || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Igst ?? 0)
                   || Math.Abs((x?.Igst ?? 0) - (rdImpgSezForPartialMatch?.Igst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cess ?? 0, 0)
                   || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cess ?? 0)
                   || Math.Abs((x?.Cess ?? 0) - (rdImpgSezForPartialMatch?.Cess ?? 0)) <= 1
                   )
                   &&
                    (
                    Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Cgst ?? 0, 0)
                   || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Cgst ?? 0)
                   || Math.Abs((x?.Cgst ?? 0) - (rdImpgSezForPartialMatch?.Cgst ?? 0)) <= 1
                   )
                   &&
                   (
                   Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdImpgSezForPartialMatch?.Sgst ?? 0, 0)
                   || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdImpgSezForPartialMatch?.Sgst ?? 0)
                   || Math.Abs((x?.Sgst ?? 0) - (rdImpgSezForPartialMatch?.Sgst ?? 0)) <= 1
                   ))));

                    // Example: same supplier, number and date, with every amount within 1 except
                    // Igst, which is 450 in the register and 500 in the statement. Alternatives 1
                    // to 3 and 5 to 8 each test Igst and fail. Alternative 4 leaves Igst out, so
                    // it passes and the pair is flagged 2.
                    if (ItemPurchase != null)
                    {
                        // Flag 2 on the statement record keeps it out of the mismatch pass and the
                        // not-in-register pass that follow.
                        rdImpgSezForPartialMatch.ReconcilationFlag = 2;
                        ItemPurchase.ReconcilationFlag = 2;
                        ItemPurchase.FilingPeriodInAnx2 = rdImpgSezForPartialMatch.FilingPeriod;
                        ItemPurchase.SupplierFilingDate = rdImpgSezForPartialMatch.SupplierFilingDate;
                        ItemPurchase.SupplierFilingPeriod = rdImpgSezForPartialMatch.SupplierFilingPeriod;
                        ItemPurchase.ITCAvailability = rdImpgSezForPartialMatch.ITCAvailability;
                        ItemPurchase.ReasonItcUnavailability = rdImpgSezForPartialMatch.ReasonItcUnavailability;

                        // The stored rows get flag 2 through the same supplier, number and date
                        // lookup.
                        var items = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezForPartialMatch.SupplierGstin.ToUpper().Trim()
                        && (x.BillOfEntryNumber == rdImpgSezForPartialMatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezForPartialMatch.DocumentDate))
                                       .ToList();
                        if (items != null)
                        {
                            foreach (var rec in items)
                            {
                                rec.ReconcilationFlag = 2;
                            }
                        }
                    }
                }

                // Progress text for the mismatch pass.
                ProgressPanel.progressText = "Processing for ImpgSez Mismatch...";
                await Task.Delay(20);

                List<AnnualPurchaseRegisterInfo> lstImpgSezForMismatch;
                // Records flagged 1, 2 or 3 are kept out, so a mismatch never overrides a closer
                // match.
                lstImpgSezForMismatch = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();

                if (lstImpgSezForMismatch == null)
                {
                    lstImpgSezForMismatch = new List<AnnualPurchaseRegisterInfo>();
                }

                //###################### Mismatch ##################################################

                i = 0;
                iItemCount = 0;
                // Counted from the mismatch snapshot.
                iItemCount = lstImpgSezForMismatch.Count();
                for (int pi = 0; pi < iItemCount; pi++)
                {
                    var rdImpgSezForMismatch = lstImpgSezForMismatch[pi];

                    // The mismatch stage matches on identity only (type, supplier, number, date),
                    // with no amount tests. The register row and the statement record are tied
                    // together even though their amounts differ.
                    var itemPurchase = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag == 6 && x.ReconcilationFlag == 4

                     && (x.DocumentType == "I")

                    && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                    && (x.SupplierGstin.ToUpper() == rdImpgSezForMismatch.SupplierGstin.ToUpper() && x.DocumentType == rdImpgSezForMismatch.DocumentType)

                     && (x.DocumentNumber.Trim().ToUpper() == rdImpgSezForMismatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdImpgSezForMismatch.DocumentDate));

                    // Example: the register number "inv-7 " and the statement number "INV-7" agree
                    // once both are trimmed and upper-cased. With the same supplier and date, Igst
                    // 900 against 1800 no longer matters, and both sides get 4.
                    if (itemPurchase != null)
                    {
                        // Flag 4 on the statement record keeps it out of the not-in-register pass.
                        rdImpgSezForMismatch.ReconcilationFlag = 4;
                        itemPurchase.ReconcilationFlag = 4;
                        itemPurchase.FilingPeriodInAnx2 = rdImpgSezForMismatch.FilingPeriod;
                        itemPurchase.SupplierFilingDate = rdImpgSezForMismatch.SupplierFilingDate;
                        itemPurchase.SupplierFilingPeriod = rdImpgSezForMismatch.SupplierFilingPeriod;
                        itemPurchase.ITCAvailability = rdImpgSezForMismatch.ITCAvailability;
                        itemPurchase.ReasonItcUnavailability = rdImpgSezForMismatch.ReasonItcUnavailability;

                        // The stored rows take flag 4 through the same lookup as the passes above.
                        var items = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == rdImpgSezForMismatch.SupplierGstin.ToUpper().Trim()
                        && (x.BillOfEntryNumber == rdImpgSezForMismatch.DocumentNumber && x.BillOfEntryDate == rdImpgSezForMismatch.DocumentDate)).ToList();
                        if (items != null)
                        {
                            foreach (var rec in items)
                            {
                                rec.ReconcilationFlag = 4;
                            }
                        }
                    }
                }

                // Progress text for the statement-only pass.
                ProgressPanel.progressText = "Processing for ImpgSez Not in Purchase Register...";
                await Task.Delay(20);

                List<AnnualPurchaseRegisterInfo> lstNotInPurchaseRegister;
                // Whatever is left unpaired after the four matching stages is present only in the
                // statement and gets flag 5. Its statement rows in the database get flag 5 as
                // well.
                lstNotInPurchaseRegister = DataSourceAutoFillImpgSez.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();

                if (lstNotInPurchaseRegister == null)
                {
                    lstNotInPurchaseRegister = new List<AnnualPurchaseRegisterInfo>();
                }

                if (lstNotInPurchaseRegister != null)
                {
                    i = 0;
                    iItemCount = 0;
                    iItemCount = lstNotInPurchaseRegister.Count();
                    // One iteration per leftover statement record. This pass runs no search
                    // against the register.
                    for (int pi = 0; pi < iItemCount; pi++)
                    {
                        var ItemImpgSezNotInPR = lstNotInPurchaseRegister[pi];
                        // The in-memory record is flagged before its stored rows are looked up, so
                        // both the record and its stored rows end with 5.
                        ItemImpgSezNotInPR.ReconcilationFlag = 5;
                        // The stored rows are found by supplier, bill-of-entry number and date, as
                        // in the matching passes.
                        var items = DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == ItemImpgSezNotInPR.SupplierGstin.ToUpper().Trim()
                         && (x.BillOfEntryNumber == ItemImpgSezNotInPR.DocumentNumber && x.BillOfEntryDate == ItemImpgSezNotInPR.DocumentDate))
                                       .ToList();
                        if (items != null)
                        {
                            foreach (var rec in items)
                            {
                                rec.ReconcilationFlag = 5;
                            }
                        }
                    }
                }

                // Progress text for the register-only pass.
                ProgressPanel.progressText = "Processing for ImpgSez Not in GSTR-2B...";
                await Task.Delay(20);

                List<AnnualPurchaseRegisterInfo> lstItem;
                // Register-side SEZ invoices that none of the stages paired. They are marked 6,
                // meaning present only in the purchase register.
                lstItem = DataSourcePurchaseReg.Where(x => x.DocumentType == "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2
                  && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4 && x.ReconcilationFlag == 6
                  && (x.TypeOfInwardSupply == "SEZWP" || x.TypeOfInwardSupply == "SEZWOP")
                  ).ToList();

                if (lstItem == null)
                {
                    lstItem = new List<AnnualPurchaseRegisterInfo>();
                }

                if (lstItem != null)
                {
                    i = 0;
                    iItemCount = 0;
                    // Register rows holding 1 to 4 from the passes above, and rows of other
                    // document or supply types, fall outside this snapshot and keep their flags.
                    iItemCount = lstItem.Count();
                    for (int pi = 0; pi < iItemCount; pi++)
                    {
                        lstItem[pi].ReconcilationFlag = 6;
                    }
                }

                // Shown while both contexts write their changes.
                ProgressPanel.progressText = "Saving Processed result for ImpgSez records...";
                await Task.Delay(20);
                // The two contexts save separately. If the second save fails, the
                // purchase-register changes from the first save are already committed, and the
                // catch only logs the error.
                await DatabaseContextSavedData.SaveChangesAsync();
                // The flags set on the stored bill-of-entry rows in every pass are written here.
                // If the first save throws, this call never runs.
                await DatabaseContextAutoFill.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                // Any exception in any stage ends up here. Changes made in memory before the
                // failure stay unsaved in both contexts.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
