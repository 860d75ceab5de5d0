/*
 * Reconciles CDNR rows in DataSourceAutoFillCDNR against purchase-register rows in
 * DataSourcePurchaseReg in a fixed sequence of stages, stamping a ReconcilationFlag on both sides.
 * The stages set 1 for exact, 3 for probable, 2 for partial and 4 for mismatch; CDNR rows left
 * unpaired get 5, and purchase rows not of type "I" left unpaired get 6. Each later stage skips
 * rows carrying flags that earlier stages set, so the order of stages decides which category a
 * pair lands in. When a pair is found, the purchase row copies filing-period and ITC fields from
 * the CDNR row, and dbDocCdnr rows with the same GSTIN, note number and date get the same flag.
 * Progress text changes before each stage, and both database contexts are saved only after every
 * stage has run.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        #region ReconcilationOfCDNRDataWithRounding Method
        /// <summary>
        /// Returns nothing and reports no counts: results exist only as ReconcilationFlag values on
        /// the in-memory rows and on dbDocCdnr rows. Apart from the short delays and the final
        /// saves, the matching loops run synchronously. Because one try covers everything, a
        /// failure in any stage leaves earlier flag changes in memory but unsaved.
        /// </summary>
        private async Task ReconcilationOfCDNRDataWithRounding()
        {
            // Loop index shared by all six loops; each loop resets it to 0 before use.
            int i = 0;
            try
            {
                //Changes for Amount Mismatch
                int AmountDifferenceAllowed = 0;
                // Sets the tolerance for the exact stage only: the text box value when present,
                // otherwise 1. Non-numeric text makes Convert.ToInt32 throw, which goes to the
                // catch below, so no stage runs and nothing is saved. A value of 0 or less turns
                // off the absolute-difference test, leaving only the rounding and floor tests.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                else
                {
                    AmountDifferenceAllowed = 1;
                }
                //Exact Match
                ProgressPanel.progressText = "Processing for CDNR Exact Match...";
                // Awaiting a 20 ms delay lets the UI show the new progress text before the
                // synchronous loop starts. The same pattern repeats before every stage.
                await Task.Delay(20);
                // ToList takes a snapshot, so setting flags inside the loop does not change which
                // CDNR rows are visited. Only rows not already flagged 1 are taken.
                List<AnnualPurchaseRegisterInfo> checkSrcDataForExactMatch = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1).ToList();
                if (checkSrcDataForExactMatch == null) { checkSrcDataForExactMatch = new List<AnnualPurchaseRegisterInfo>(); }
                for (i = 0; i < checkSrcDataForExactMatch.Count(); i++)
                {
                    // Each CDNR row searches the purchase register once. A later CDNR row cannot
                    // claim a purchase row that an earlier one took, because taken rows are
                    // flagged 1 immediately.
                    AnnualPurchaseRegisterInfo rdCdnrForExactMatch = checkSrcDataForExactMatch[i];
                    // Finds the first purchase row, in list order, that is not flagged 1, is not
                    // of type "I", and matches on case-insensitive GSTIN, document type, trimmed
                    // case-insensitive number and exact date. All six amounts must also pass. An
                    // amount passes when the rounded values are equal, the floors are equal, or
                    // the difference is at most AmountDifferenceAllowed; a null amount counts as
                    // 0. Example with tolerance 1: 1000.40 against 1001.30 fails rounding (1000 vs
                    // 1001) and floor (1000 vs 1001), but passes on a difference of 0.90.
                    AnnualPurchaseRegisterInfo matchPRForExactMatchCdnr = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.SupplierGstin.ToUpper() == rdCdnrForExactMatch.SupplierGstin.ToUpper()
                            && x.DocumentType == rdCdnrForExactMatch.DocumentType && x.DocumentType != "I" && x.DocumentNumber.Trim().ToUpper() == rdCdnrForExactMatch.DocumentNumber.Trim().ToUpper()
                            && (x.DocumentDate == rdCdnrForExactMatch.DocumentDate)
                            && (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.TaxableValue ?? 0, 0) ||
                                (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForExactMatch?.TaxableValue ?? 0)) ||
                                (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed))
                            && (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.TotalTax ?? 0, 0) ||
                                (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForExactMatch?.TotalTax ?? 0)) ||
                                (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdCdnrForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed))
                            && (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Igst ?? 0, 0) ||
                                (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForExactMatch?.Igst ?? 0)) ||
                                (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdCdnrForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed))
                            && (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Cess ?? 0, 0) ||
                                (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForExactMatch?.Cess ?? 0)) ||
                                (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdCdnrForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed))
                            && (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Cgst ?? 0, 0) ||
                                (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForExactMatch?.Cgst ?? 0)) ||
                                (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdCdnrForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed))
                            && (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForExactMatch?.Sgst ?? 0, 0) ||
                                (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForExactMatch?.Sgst ?? 0)) ||
                                (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdCdnrForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed))
                          );
                    // A match gives both rows flag 1. The purchase row takes FilingPeriod into
                    // FilingPeriodInAnx2, plus the supplier filing date and period and the two ITC
                    // fields. When nothing matches, no flag is set, so the CDNR row stays open for
                    // later stages.
                    if (matchPRForExactMatchCdnr != null)
                    {
                        // Flag 1 on the CDNR row keeps it out of every later stage. On the
                        // purchase row, it keeps the row from being paired again anywhere below.
                        rdCdnrForExactMatch.ReconcilationFlag = 1;
                        matchPRForExactMatchCdnr.ReconcilationFlag = 1;
                        matchPRForExactMatchCdnr.FilingPeriodInAnx2 = rdCdnrForExactMatch.FilingPeriod;
                        matchPRForExactMatchCdnr.SupplierFilingDate = rdCdnrForExactMatch.SupplierFilingDate;
                        matchPRForExactMatchCdnr.SupplierFilingPeriod = rdCdnrForExactMatch.SupplierFilingPeriod;
                        matchPRForExactMatchCdnr.ITCAvailability = rdCdnrForExactMatch.ITCAvailability;
                        matchPRForExactMatchCdnr.ReasonItcUnavailability = rdCdnrForExactMatch.ReasonItcUnavailability;
                        // Loads every dbDocCdnr row whose trimmed, upper-cased Ctin equals the
                        // CDNR row's GSTIN and whose note number and date equal its document
                        // number and date. The note number is compared directly, without the Trim
                        // and ToUpper applied to document numbers in the in-memory match. Zero
                        // hits simply update nothing.
                        List<DocCdnrData> matchCDNRDataForExactMatch = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrForExactMatch.SupplierGstin.ToUpper().Trim()
                              && x.NoteNumber == rdCdnrForExactMatch.DocumentNumber && x.NoteDate == rdCdnrForExactMatch.DocumentDate).ToList();
                        if (matchCDNRDataForExactMatch != null)
                        {
                            foreach (DocCdnrData rec2A in matchCDNRDataForExactMatch) { rec2A.ReconcilationFlag = 1; };
                        }
                    }
                }
                //Probable Match
                ProgressPanel.progressText = "Processing for CDNR Probable Match...";
                await Task.Delay(20);
                // New snapshot of CDNR rows not flagged 1, so rows the exact stage just paired
                // drop out here.
                List<AnnualPurchaseRegisterInfo> checkSrcDataForProbableMatch = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1).ToList();
                if (checkSrcDataForProbableMatch == null) { checkSrcDataForProbableMatch = new List<AnnualPurchaseRegisterInfo>(); }
                for (i = 0; i < checkSrcDataForProbableMatch.Count(); i++)
                {
                    // Example of the TaxableValue test used below: a purchase value of 999.60
                    // rounds to 1000 and a CDNR value of 1000.90 floors to 1000, so it passes on
                    // the first comparison.
                    AnnualPurchaseRegisterInfo rdCdnrForProbableMatch = checkSrcDataForProbableMatch[i];
                    // Looser than the exact stage in two ways. The purchase row needs a matching
                    // GSTIN or a matching document type, not both, and the amount tolerance is
                    // fixed at 1 rather than the text box value. For TaxableValue, the first test
                    // compares the rounded purchase value with the floored CDNR value. Document
                    // number and date must still agree, and purchase rows flagged 1 or 3 are
                    // skipped, so each is claimed at most once here.
                    AnnualPurchaseRegisterInfo matchPRForProbableMatchCdnr = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.DocumentType != "I" && (
                            x.SupplierGstin.ToUpper() == rdCdnrForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdCdnrForProbableMatch.DocumentType) && x.DocumentNumber.Trim().ToUpper() == rdCdnrForProbableMatch.DocumentNumber.Trim().ToUpper()
                            && (x.DocumentDate == rdCdnrForProbableMatch.DocumentDate) &&
                            (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Floor(rdCdnrForProbableMatch?.TaxableValue ?? 0) ||
                                (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForProbableMatch?.TaxableValue ?? 0)) ||
                                (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForProbableMatch.TaxableValue ?? 0)) <= 1)) &&
                            (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.TotalTax ?? 0, 0) ||
                                (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForProbableMatch?.TotalTax ?? 0)) ||
                                (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForProbableMatch.TotalTax ?? 0)) <= 1)) &&
                            (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Igst ?? 0, 0) ||
                                (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Igst ?? 0)) ||
                                (Math.Abs((x.Igst ?? 0) - (rdCdnrForProbableMatch.Igst ?? 0)) <= 1)) &&
                            (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Cess ?? 0, 0) ||
                                (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Cess ?? 0)) ||
                                (Math.Abs((x.Cess ?? 0) - (rdCdnrForProbableMatch.Cess ?? 0)) <= 1)) &&
                            (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Cgst ?? 0, 0) ||
                                (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Cgst ?? 0)) ||
                                (Math.Abs((x.Cgst ?? 0) - (rdCdnrForProbableMatch.Cgst ?? 0)) <= 1)) &&
                          (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForProbableMatch?.Sgst ?? 0, 0) ||
                                (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForProbableMatch?.Sgst ?? 0)) ||
                                (Math.Abs((x.Sgst ?? 0) - (rdCdnrForProbableMatch.Sgst ?? 0)) <= 1)));
                    // Applies the same field copying as the exact stage, with flag 3 on both rows
                    // and on the matching dbDocCdnr rows.
                    if (matchPRForProbableMatchCdnr != null)
                    {
                        // Flag 3 keeps the CDNR row out of the partial, mismatch and
                        // not-in-register stages, whose filters exclude 3.
                        rdCdnrForProbableMatch.ReconcilationFlag = 3;
                        matchPRForProbableMatchCdnr.ReconcilationFlag = 3;
                        matchPRForProbableMatchCdnr.FilingPeriodInAnx2 = rdCdnrForProbableMatch.FilingPeriod;
                        matchPRForProbableMatchCdnr.SupplierFilingDate = rdCdnrForProbableMatch.SupplierFilingDate;
                        matchPRForProbableMatchCdnr.SupplierFilingPeriod = rdCdnrForProbableMatch.SupplierFilingPeriod;
                        matchPRForProbableMatchCdnr.ITCAvailability = rdCdnrForProbableMatch.ITCAvailability;
                        matchPRForProbableMatchCdnr.ReasonItcUnavailability = rdCdnrForProbableMatch.ReasonItcUnavailability;
                        List<DocCdnrData> matchCDNRDataForProbableMatch = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrForProbableMatch.SupplierGstin.ToUpper().Trim()
                           && x.NoteNumber == rdCdnrForProbableMatch.DocumentNumber && x.NoteDate == rdCdnrForProbableMatch.DocumentDate).ToList();
                        if (matchCDNRDataForProbableMatch != null)
                        {
                            foreach (DocCdnrData rec2A in matchCDNRDataForProbableMatch)
                            { rec2A.ReconcilationFlag = 3; };
                        }
                    }
                }
                //Partial Match
                ProgressPanel.progressText = "Processing for CDNR Partial Match...";
                await Task.Delay(20);
                // Skips CDNR rows flagged 1 or 3. The snapshot again fixes the set before any
                // flags change.
                List<AnnualPurchaseRegisterInfo> checkSrcDataForPartialMatch = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();
                if (checkSrcDataForPartialMatch == null) { checkSrcDataForPartialMatch = new List<AnnualPurchaseRegisterInfo>(); }
                for (i = 0; i < checkSrcDataForPartialMatch.Count(); i++)
                {
                    // Example: a pair whose dates differ by one day, with all amounts within 1,
                    // fails the exact and probable stages because both require equal dates. It
                    // passes the seventh alternative below and gets flag 2.
                    AnnualPurchaseRegisterInfo rdCdnrForPartialMatch = checkSrcDataForPartialMatch[i];
                    // The purchase row must not be flagged 1, 2 or 3, must not be of type "I", and
                    // must agree on GSTIN and document type; then any one of eight alternatives is
                    // enough. Six keep number and date and each drop one amount, in order Sgst,
                    // Cgst, Cess, Igst, TotalTax and TaxableValue. The seventh keeps number and
                    // all six amounts but ignores the date. The eighth keeps date and all amounts
                    // but ignores the number. Every amount uses the round, floor or within-1 test.
                    AnnualPurchaseRegisterInfo matchPRForPartialMatchCdnr = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 &&
                     x.SupplierGstin.ToUpper() == rdCdnrForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnrForPartialMatch.DocumentType && x.DocumentType != "I"
                    && (
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrForPartialMatch.DocumentDate) &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1)))
                    ||
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrForPartialMatch.DocumentDate) &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrForPartialMatch.DocumentDate) &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrForPartialMatch.DocumentDate) &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrForPartialMatch.DocumentDate) &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrForPartialMatch.DocumentDate) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    ((x.DocumentNumber.Trim().ToUpper() == rdCdnrForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)))
                    ||
                    ((x.DocumentDate == rdCdnrForPartialMatch.DocumentDate) &&
                    (Math.Round(x?.TaxableValue ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TaxableValue ?? 0, 0) || (Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TaxableValue ?? 0)) || (Math.Abs((x.TaxableValue ?? 0) - (rdCdnrForPartialMatch.TaxableValue ?? 0)) <= 1)) &&
                    (Math.Round(x?.TotalTax ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.TotalTax ?? 0, 0) || (Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnrForPartialMatch?.TotalTax ?? 0)) || (Math.Abs((x.TotalTax ?? 0) - (rdCdnrForPartialMatch.TotalTax ?? 0)) <= 1)) &&
                    (Math.Round(x?.Igst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Igst ?? 0, 0) || (Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Igst ?? 0)) || (Math.Abs((x.Igst ?? 0) - (rdCdnrForPartialMatch.Igst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cess ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cess ?? 0, 0) || (Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cess ?? 0)) || (Math.Abs((x.Cess ?? 0) - (rdCdnrForPartialMatch.Cess ?? 0)) <= 1)) &&
                    (Math.Round(x?.Cgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Cgst ?? 0, 0) || (Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Cgst ?? 0)) || (Math.Abs((x.Cgst ?? 0) - (rdCdnrForPartialMatch.Cgst ?? 0)) <= 1)) &&
                    (Math.Round(x?.Sgst ?? 0, 0) == Math.Round(rdCdnrForPartialMatch?.Sgst ?? 0, 0) || (Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnrForPartialMatch?.Sgst ?? 0)) || (Math.Abs((x.Sgst ?? 0) - (rdCdnrForPartialMatch.Sgst ?? 0)) <= 1)))
                        ));
                    // Stamps flag 2 on the CDNR row, the purchase row and the matching dbDocCdnr
                    // rows, with the same field copying as the earlier stages.
                    if (matchPRForPartialMatchCdnr != null)
                    {
                        rdCdnrForPartialMatch.ReconcilationFlag = 2;
                        matchPRForPartialMatchCdnr.ReconcilationFlag = 2;
                        matchPRForPartialMatchCdnr.FilingPeriodInAnx2 = rdCdnrForPartialMatch.FilingPeriod;
                        matchPRForPartialMatchCdnr.SupplierFilingDate = rdCdnrForPartialMatch.SupplierFilingDate;
                        matchPRForPartialMatchCdnr.SupplierFilingPeriod = rdCdnrForPartialMatch.SupplierFilingPeriod;
                        matchPRForPartialMatchCdnr.ITCAvailability = rdCdnrForPartialMatch.ITCAvailability;
                        matchPRForPartialMatchCdnr.ReasonItcUnavailability = rdCdnrForPartialMatch.ReasonItcUnavailability;
                        List<DocCdnrData> matchCDNRDataForPartialMatch = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrForPartialMatch.SupplierGstin.ToUpper().Trim()
                         && x.NoteNumber == rdCdnrForPartialMatch.DocumentNumber && x.NoteDate == rdCdnrForPartialMatch.DocumentDate).ToList();
                        if (matchCDNRDataForPartialMatch != null)
                        {
                            foreach (DocCdnrData rec in matchCDNRDataForPartialMatch)
                            { rec.ReconcilationFlag = 2; };
                        }
                    }
                }
                //Mismatch
                ProgressPanel.progressText = "Processing for CDNR Mismatch...";
                await Task.Delay(20);
                // Keeps only CDNR rows that none of the three amount-based stages claimed.
                List<AnnualPurchaseRegisterInfo> checkSrcDataForMismatch = DataSourceAutoFillCDNR.AsEnumerable().Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();
                if (checkSrcDataForMismatch == null) { checkSrcDataForMismatch = new List<AnnualPurchaseRegisterInfo>(); }
                for (i = 0; i < checkSrcDataForMismatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo rdCdnrForMismatch = checkSrcDataForMismatch[i];
                    // Pairs on identity alone: GSTIN, document type, trimmed case-insensitive
                    // number and exact date, with no amount check, skipping purchase rows flagged
                    // 1 to 4. A pair of rows both still free here had at least two amounts more
                    // than 1 apart, for example taxable 1000 vs 1200 and total tax 180 vs 216. A
                    // single failing amount would have been accepted by a partial alternative.
                    AnnualPurchaseRegisterInfo matchPRForMismatchCdnr = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4 && x.DocumentType != "I" && x.SupplierGstin.ToUpper() == rdCdnrForMismatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnrForMismatch.DocumentType
                     && x.DocumentNumber.Trim().ToUpper() == rdCdnrForMismatch.DocumentNumber.Trim().ToUpper() && (x.DocumentDate == rdCdnrForMismatch.DocumentDate));
                    if (matchPRForMismatchCdnr != null)
                    {
                        // Flag 4 excludes both rows from the last two steps, so neither is
                        // reported as missing from the other side.
                        rdCdnrForMismatch.ReconcilationFlag = 4;
                        matchPRForMismatchCdnr.ReconcilationFlag = 4;
                        matchPRForMismatchCdnr.FilingPeriodInAnx2 = rdCdnrForMismatch.FilingPeriod;
                        matchPRForMismatchCdnr.SupplierFilingDate = rdCdnrForMismatch.SupplierFilingDate;
                        matchPRForMismatchCdnr.SupplierFilingPeriod = rdCdnrForMismatch.SupplierFilingPeriod;
                        matchPRForMismatchCdnr.ITCAvailability = rdCdnrForMismatch.ITCAvailability;
                        matchPRForMismatchCdnr.ReasonItcUnavailability = rdCdnrForMismatch.ReasonItcUnavailability;
                        // Uses the same dbDocCdnr identity lookup as the earlier stages, now
                        // stamping flag 4.
                        List<DocCdnrData> matchCDNRDataForMismatch = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrForMismatch.SupplierGstin.ToUpper().Trim()
                           && x.NoteNumber == rdCdnrForMismatch.DocumentNumber && x.NoteDate == rdCdnrForMismatch.DocumentDate).ToList();
                        if (matchCDNRDataForMismatch != null)
                        {
                            foreach (DocCdnrData rec in matchCDNRDataForMismatch)
                            { rec.ReconcilationFlag = 4; };
                        }
                    }
                }
                //Not In Purchase Register
                ProgressPanel.progressText = "Processing for CDNR Not in Purchase Register...";
                await Task.Delay(20);
                // Every CDNR row still without a flag from 1 to 4 gets 5, with no
                // purchase-register lookup. Rows that already carry 5 or 6 are included and simply
                // set to 5.
                List<AnnualPurchaseRegisterInfo> checkSrcDataForIsCdnrNotInPR = DataSourceAutoFillCDNR.AsEnumerable().Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();
                if (checkSrcDataForIsCdnrNotInPR == null) { checkSrcDataForIsCdnrNotInPR = new List<AnnualPurchaseRegisterInfo>(); }
                if (checkSrcDataForIsCdnrNotInPR != null)
                {
                    for (i = 0; i < checkSrcDataForIsCdnrNotInPR.Count(); i++)
                    {
                        AnnualPurchaseRegisterInfo ItemCdnrNotInPR = checkSrcDataForIsCdnrNotInPR[i];
                        // Set directly: no stage paired this CDNR row with any purchase row.
                        ItemCdnrNotInPR.ReconcilationFlag = 5;
                        // The same identity query as the matching stages carries flag 5 over to
                        // the dbDocCdnr rows.
                        List<DocCdnrData> othersDataForCDNRNotInPR = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == ItemCdnrNotInPR.SupplierGstin.ToUpper().Trim()
                         && x.NoteNumber == ItemCdnrNotInPR.DocumentNumber && x.NoteDate == ItemCdnrNotInPR.DocumentDate).ToList();
                        if (othersDataForCDNRNotInPR != null)
                        {
                            foreach (DocCdnrData rec in othersDataForCDNRNotInPR) { rec.ReconcilationFlag = 5; };
                        }
                    }
                }
                //Not in CDNR2B
                ProgressPanel.progressText = "Processing for CDNR Not in GSTR-2B...";
                await Task.Delay(20);
                // Covers every purchase row not of type "I" that no stage claimed, including rows
                // unrelated to any CDNR row processed above, and sets flag 6. No dbDocCdnr rows
                // are updated in this step.
                List<AnnualPurchaseRegisterInfo> prNotinDataCDNR = DataSourcePurchaseReg.Where(x => x.DocumentType != "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();
                if (prNotinDataCDNR == null) { prNotinDataCDNR = new List<AnnualPurchaseRegisterInfo>(); }
                if (prNotinDataCDNR != null)
                {
                    for (i = 0; i < prNotinDataCDNR.Count(); i++)
                    {
                        prNotinDataCDNR[i].ReconcilationFlag = 6; //PR
                    }
                }
                ProgressPanel.progressText = "Saving Processed Result for CDNR records...";
                await Task.Delay(20);
                // DatabaseContextSavedData is saved first and DatabaseContextAutoFill second. If
                // the first save throws, the second never runs and the catch logs the error. The
                // dbDocCdnr rows come from DatabaseContextAutoFill, so their flag changes depend
                // on the second call.
                await DatabaseContextSavedData.SaveChangesAsync();
                await DatabaseContextAutoFill.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                // Every failure ends here, including bad tolerance text, a null GSTIN or number
                // reaching ToUpper, and save errors. It is logged through Logger.DBError with the
                // progress panel, and the method then returns normally. Flags already set in
                // memory are not rolled back.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
