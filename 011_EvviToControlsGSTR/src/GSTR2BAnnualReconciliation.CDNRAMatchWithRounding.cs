/*
 * Reconciles CDNRA rows in DataSourceAutoFillCDNRA against purchase register rows in
 * DataSourcePurchaseReg in five passes that run in fixed order: exact, probable, partial, mismatch
 * and not in purchase register. Each pass rebuilds its candidate list from the current flags, so a
 * note flagged by an earlier pass drops out of later passes only if its new flag is one of the
 * values that pass excludes. When a register row is paired, both rows get the pass's
 * ReconcilationFlag, the register row takes the supplier filing fields from the note, and every
 * matching dbDocCdnra entity in DatabaseContextAutoFill is flagged the same way. Nothing is saved
 * until the end, where DatabaseContextSavedData and then DatabaseContextAutoFill are saved. Any
 * exception along the way is logged through Logger.DBError, and both saves are then skipped.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// For Rounding of 0.5 for CDN and CDNA
        /// </summary>
        /// <returns></returns>
        private async Task ReconcilationOfCDNRADataWithRounding()
        {
            // Everything below runs inside one try. An exception at any point, such as a parse
            // failure or a null GSTIN or document number reaching ToUpper or Trim, abandons the
            // remaining passes and both saves. Flags already set in memory keep their new values.
            try
            {

                int i = 0;
                // Tolerance in whole currency units. Only the exact-match pass uses it; the later
                // passes use a fixed tolerance of 1.
                int AmountDifferenceAllowed = 0;

                // Empty text falls back to 1. Non-numeric text makes Convert.ToInt32 throw
                // FormatException, which reaches the catch before any row is touched. A value of 0
                // or below turns off the absolute-difference test in the exact pass, leaving only
                // the rounding and floor comparisons.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                else
                {
                    AmountDifferenceAllowed = 1;
                }

                #region Exact Match
                //Exact match
                ProgressPanel.progressText = "Processing for CDNRA Exact Match...";

                // Awaiting a short delay frees the calling thread so the new progress text can be
                // shown before the synchronous matching loop starts. The same pattern comes before
                // every pass.
                await Task.Delay(20);

                // Candidate notes are all rows whose flag is not 1. ToList takes a snapshot, so
                // flags changed inside the loop do not shrink this list while it is being walked.
                List<AnnualPurchaseRegisterInfo> PendingCDNRAReconciliationTableForExactMatch = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1).ToList();

                if (PendingCDNRAReconciliationTableForExactMatch == null)
                {
                    PendingCDNRAReconciliationTableForExactMatch = new List<AnnualPurchaseRegisterInfo>();
                }
                i = 0;

                // Each note is paired with at most one register row: the first one in
                // DataSourcePurchaseReg order that passes the filter. The order of the register
                // therefore decides which of several equal rows gets paired.
                for (i = 0; i < PendingCDNRAReconciliationTableForExactMatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo? rdCdnraForExactMatch = PendingCDNRAReconciliationTableForExactMatch[i];

                    // A register row matches when its flag is not 1, its type is not "I", the
                    // GSTIN matches ignoring case, the type matches exactly, the number matches
                    // after trimming and ignoring case, and the date is equal. Each of taxable
                    // value, total tax, IGST, cess, CGST and SGST must also pass one of three
                    // tests: equal after Math.Round, equal after Math.Floor, or within
                    // AmountDifferenceAllowed. Null amounts count as 0. For example, with a
                    // tolerance of 0, 999.99 and 1000.01 both round to 1000; 1000.49 and 1000.51
                    // round apart but both floor to 1000, so both pairs pass.
                    AnnualPurchaseRegisterInfo? rdCDNAForExactMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.SupplierGstin.ToUpper() == rdCdnraForExactMatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnraForExactMatch.DocumentType && x.DocumentType != "I" && x.DocumentNumber.Trim().ToUpper() == rdCdnraForExactMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForExactMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForExactMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForExactMatch?.TaxableValue ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForExactMatch.TaxableValue ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForExactMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForExactMatch?.TotalTax ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.TotalTax ?? 0) - (rdCdnraForExactMatch.TotalTax ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForExactMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForExactMatch?.Igst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Igst ?? 0) - (rdCdnraForExactMatch.Igst ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForExactMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForExactMatch?.Cess ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cess ?? 0) - (rdCdnraForExactMatch.Cess ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForExactMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForExactMatch?.Cgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Cgst ?? 0) - (rdCdnraForExactMatch.Cgst ?? 0)) <= AmountDifferenceAllowed)) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForExactMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForExactMatch?.Sgst ?? 0) || (AmountDifferenceAllowed > 0 && Math.Abs((x.Sgst ?? 0) - (rdCdnraForExactMatch.Sgst ?? 0)) <= AmountDifferenceAllowed)));

                    // The register filter excludes only flag 1. Whether a row paired here can be
                    // paired again by a later note in this pass therefore depends on the numeric
                    // value of ReconcilationFlag.ExactMatch.
                    if (rdCDNAForExactMatch != null)
                    {
                        // Both sides carry the same flag, so later filters see the pair. The next
                        // five assignments copy the supplier's filing details from the auto-filled
                        // note onto the register row, with the note's FilingPeriod going into
                        // FilingPeriodInAnx2.
                        rdCdnraForExactMatch.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                        rdCDNAForExactMatch.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                        rdCDNAForExactMatch.FilingPeriodInAnx2 = rdCdnraForExactMatch.FilingPeriod;
                        rdCDNAForExactMatch.SupplierFilingDate = rdCdnraForExactMatch.SupplierFilingDate;
                        rdCDNAForExactMatch.SupplierFilingPeriod = rdCdnraForExactMatch.SupplierFilingPeriod;
                        rdCDNAForExactMatch.ITCAvailability = rdCdnraForExactMatch.ITCAvailability;
                        rdCDNAForExactMatch.ReasonItcUnavailability = rdCdnraForExactMatch.ReasonItcUnavailability;
                        // Updating in Save CDNR A Table
                        List<DocCdnraData> Cdnradbdata = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraForExactMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraForExactMatch.DocumentNumber && x.NoteDate == rdCdnraForExactMatch.DocumentDate).ToList();
                        // The query above runs against dbDocCdnra once per paired note. Ctin is
                        // compared trimmed and upper-cased, but NoteNumber and NoteDate are
                        // compared with DocumentNumber and DocumentDate without that trimming or
                        // case change.
                        if (Cdnradbdata != null)
                        {
                            // Every stored row found gets the flag, not just the first. The change
                            // is only tracked by DatabaseContextAutoFill and is written by the
                            // SaveChangesAsync at the end of the method.
                            foreach (DocCdnraData item in Cdnradbdata)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            }
                        }
                    }
                }
                #endregion

                #region Probable Match
                //Probable match
                ProgressPanel.progressText = "Processing for CDNRA Probable Match...";

                await Task.Delay(20);

                // This list again excludes only flag 1, so notes flagged in the exact pass stay
                // candidates unless ExactMatch equals 1.
                List<AnnualPurchaseRegisterInfo> PendingCDNRAReconciliationTableForProbableMatch = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1).ToList();

                if (PendingCDNRAReconciliationTableForProbableMatch == null)
                {
                    PendingCDNRAReconciliationTableForProbableMatch = new List<AnnualPurchaseRegisterInfo>();
                }
                i = 0;

                // Same shape as the exact loop: each note takes the first qualifying register row
                // and stops there.
                for (i = 0; i < PendingCDNRAReconciliationTableForProbableMatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo? rdCdnraForProbableMatch = PendingCDNRAReconciliationTableForProbableMatch[i];

                    // Looser than the exact pass. The register row's flag must be neither 1 nor 3,
                    // and either the GSTIN or the document type may differ as long as the other
                    // agrees; number and date must still match. The tolerance is fixed at 1
                    // whatever the text box holds. Math.Round uses the default midpoint-to-even
                    // rule, so 100.5 rounds to 100 and 101.5 rounds to 102. For the tax amounts,
                    // 100.5 against 101.4 differ after rounding and after flooring but are 0.9
                    // apart, so they pass.
                    AnnualPurchaseRegisterInfo? rdCDNAForProbableMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.DocumentType != "I" && (x.SupplierGstin.ToUpper() == rdCdnraForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdCdnraForProbableMatch.DocumentType) && x.DocumentNumber.Trim().ToUpper() == rdCdnraForProbableMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForProbableMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForProbableMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForProbableMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForProbableMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForProbableMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForProbableMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForProbableMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForProbableMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForProbableMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForProbableMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForProbableMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForProbableMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForProbableMatch.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForProbableMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForProbableMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForProbableMatch.Sgst ?? 0)) <= 1));

                    if (rdCDNAForProbableMatch != null)
                    {
                        // Same bookkeeping as the exact pass, with ProbableMatch set on both rows
                        // and on the stored dbDocCdnra rows.
                        rdCdnraForProbableMatch.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                        rdCDNAForProbableMatch.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                        rdCDNAForProbableMatch.FilingPeriodInAnx2 = rdCdnraForProbableMatch.FilingPeriod;
                        rdCDNAForProbableMatch.SupplierFilingDate = rdCdnraForProbableMatch.SupplierFilingDate;
                        rdCDNAForProbableMatch.SupplierFilingPeriod = rdCdnraForProbableMatch.SupplierFilingPeriod;
                        rdCDNAForProbableMatch.ITCAvailability = rdCdnraForProbableMatch.ITCAvailability;
                        rdCDNAForProbableMatch.ReasonItcUnavailability = rdCdnraForProbableMatch.ReasonItcUnavailability;
                        // Updating in Save CDNR A Table
                        List<DocCdnraData> Cdnradbdata = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraForProbableMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraForProbableMatch.DocumentNumber && x.NoteDate == rdCdnraForProbableMatch.DocumentDate).ToList();
                        if (Cdnradbdata != null)
                        {
                            // The stored rows are selected by Ctin, number and date only. A
                            // register row matched through its document type despite a different
                            // GSTIN still flags the stored rows of the note's own GSTIN.
                            foreach (DocCdnraData item in Cdnradbdata)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                            }
                        }
                    }
                }
                #endregion

                #region Partial Match
                //Partial match
                ProgressPanel.progressText = "Processing for CDNRA Partial Match...";

                await Task.Delay(20);

                // Notes already flagged 1 or 3 are skipped. Notes flagged in the probable pass
                // stay candidates unless ProbableMatch is one of those values.
                List<AnnualPurchaseRegisterInfo> PendingCDNRAReconciliationTableForPartialMatch = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();

                if (PendingCDNRAReconciliationTableForPartialMatch == null)
                {
                    PendingCDNRAReconciliationTableForPartialMatch = new List<AnnualPurchaseRegisterInfo>();
                }
                i = 0;

                for (i = 0; i < PendingCDNRAReconciliationTableForPartialMatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo? rdCdnraForPartialMatch = PendingCDNRAReconciliationTableForPartialMatch[i];

                    // Here GSTIN and type must both match, and the register row's flag must not be
                    // 1, 2 or 3. The row then qualifies through any one of eight alternatives,
                    // each dropping one test from the full set. The first six keep number and date
                    // but ignore, in turn, SGST, CGST, cess, IGST, total tax and taxable value.
                    // The seventh ignores the date and the eighth ignores the number. Each amount
                    // still checked uses the round, floor or within-1 test. For example, a row
                    // with the same number, date and amounts except for CGST off by 5 qualifies
                    // through the second alternative.
                    AnnualPurchaseRegisterInfo? rdCDNAForPartialMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 && x.SupplierGstin.ToUpper() == rdCdnraForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnraForPartialMatch.DocumentType && x.DocumentType != "I" && ((x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForPartialMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1)) ||

                                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForPartialMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)) ||

                                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForPartialMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)) ||

                                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForPartialMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)) ||

                                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForPartialMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)) ||

                                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForPartialMatch.DocumentDate && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)) ||

                                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdCdnraForPartialMatch.DocumentNumber.Trim().ToUpper() && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1)) ||

                                                                                                                  (x.DocumentDate == rdCdnraForPartialMatch.DocumentDate && (Math.Round(x?.TaxableValue ?? 0) == Math.Round(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Floor(x?.TaxableValue ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TaxableValue ?? 0) || Math.Abs((x.TaxableValue ?? 0) - (rdCdnraForPartialMatch.TaxableValue ?? 0)) <= 1) && (Math.Round(x?.TotalTax ?? 0) == Math.Round(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Floor(x?.TotalTax ?? 0) == Math.Floor(rdCdnraForPartialMatch?.TotalTax ?? 0) || Math.Abs((x.TotalTax ?? 0) - (rdCdnraForPartialMatch.TotalTax ?? 0)) <= 1) && (Math.Round(x?.Igst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Floor(x?.Igst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Igst ?? 0) || Math.Abs((x.Igst ?? 0) - (rdCdnraForPartialMatch.Igst ?? 0)) <= 1) && (Math.Round(x?.Cess ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Floor(x?.Cess ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cess ?? 0) || Math.Abs((x.Cess ?? 0) - (rdCdnraForPartialMatch.Cess ?? 0)) <= 1) && (Math.Round(x?.Cgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Floor(x?.Cgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Cgst ?? 0) || Math.Abs((x.Cgst ?? 0) - (rdCdnraForPartialMatch.Cgst ?? 0)) <= 1) && (Math.Round(x?.Sgst ?? 0) == Math.Round(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Floor(x?.Sgst ?? 0) == Math.Floor(rdCdnraForPartialMatch?.Sgst ?? 0) || Math.Abs((x.Sgst ?? 0) - (rdCdnraForPartialMatch.Sgst ?? 0)) <= 1))));

                    // Only one register row is taken, even if different rows satisfy different
                    // alternatives; the first qualifying row in list order wins.
                    if (rdCDNAForPartialMatch != null)
                    {
                        // Partial pairs get the same field copy and stored-row flagging as in the
                        // earlier passes.
                        rdCdnraForPartialMatch.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                        rdCDNAForPartialMatch.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                        rdCDNAForPartialMatch.FilingPeriodInAnx2 = rdCdnraForPartialMatch.FilingPeriod;
                        rdCDNAForPartialMatch.SupplierFilingDate = rdCdnraForPartialMatch.SupplierFilingDate;
                        rdCDNAForPartialMatch.SupplierFilingPeriod = rdCdnraForPartialMatch.SupplierFilingPeriod;
                        rdCDNAForPartialMatch.ITCAvailability = rdCdnraForPartialMatch.ITCAvailability;
                        rdCDNAForPartialMatch.ReasonItcUnavailability = rdCdnraForPartialMatch.ReasonItcUnavailability;
                        // Updating in Save CDNR A Table
                        List<DocCdnraData> Cdnradbdata = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraForPartialMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraForPartialMatch.DocumentNumber && x.NoteDate == rdCdnraForPartialMatch.DocumentDate).ToList();
                        if (Cdnradbdata != null)
                        {
                            foreach (DocCdnraData item in Cdnradbdata)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                            }
                        }
                    }
                }
                #endregion

                #region Mismatch
                //Mismatch match
                ProgressPanel.progressText = "Processing for CDNRA Mismatch...";

                await Task.Delay(20);

                // Notes flagged 1, 2 or 3 are skipped. What remains is what the mismatch pass
                // tries to place.
                List<AnnualPurchaseRegisterInfo> PendingCDNRAReconciliationTableForMisMatch = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();

                if (PendingCDNRAReconciliationTableForMisMatch == null)
                {
                    PendingCDNRAReconciliationTableForMisMatch = new List<AnnualPurchaseRegisterInfo>();
                }
                i = 0;

                for (i = 0; i < PendingCDNRAReconciliationTableForMisMatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo? rdCdnraForMismatch = PendingCDNRAReconciliationTableForMisMatch[i];

                    // Only identity is checked here. The register row needs a matching GSTIN
                    // ignoring case, the same type, the same trimmed case-insensitive number and
                    // an equal date, with a flag outside 1 to 4 and a type other than "I". No
                    // amount is compared, so any remaining pair whose identity agrees gets the
                    // Mismatch flag.
                    AnnualPurchaseRegisterInfo? row2 = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4 && x.DocumentType != "I" && x.SupplierGstin.ToUpper() == rdCdnraForMismatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnraForMismatch.DocumentType && x.DocumentNumber.Trim().ToUpper() == rdCdnraForMismatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraForMismatch.DocumentDate).FirstOrDefault();

                    if (row2 != null)
                    {
                        // Same field copy and stored-row update as in the other passes, with the
                        // Mismatch flag.
                        rdCdnraForMismatch.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                        row2.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                        row2.FilingPeriodInAnx2 = rdCdnraForMismatch.FilingPeriod;
                        row2.SupplierFilingDate = rdCdnraForMismatch.SupplierFilingDate;
                        row2.SupplierFilingPeriod = rdCdnraForMismatch.SupplierFilingPeriod;
                        row2.ITCAvailability = rdCdnraForMismatch.ITCAvailability;
                        row2.ReasonItcUnavailability = rdCdnraForMismatch.ReasonItcUnavailability;
                        // Updating in Save CDNR A Table
                        List<DocCdnraData> Cdnradbdata = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraForMismatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraForMismatch.DocumentNumber && x.NoteDate == rdCdnraForMismatch.DocumentDate).ToList();
                        if (Cdnradbdata != null)
                        {
                            foreach (DocCdnraData item in Cdnradbdata)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                            }
                        }
                    }
                }
                #endregion

                #region Not in PR
                //Not in purchase register

                ProgressPanel.progressText = "Processing for CDNRA Not in Purchase Register...";

                await Task.Delay(20);

                // Any note whose flag is still outside 1 to 4 after the four passes is treated as
                // absent from the purchase register. No register row is involved, so only the note
                // and its stored dbDocCdnra rows are flagged.
                List<AnnualPurchaseRegisterInfo> ItemNotInPr = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();

                if (ItemNotInPr == null)
                {
                    ItemNotInPr = new List<AnnualPurchaseRegisterInfo>();
                }
                if (ItemNotInPr != null)
                {
                    i = 0;

                    for (i = 0; i < ItemNotInPr.Count(); i++)
                    {
                        // Every note in this remaining list is flagged, with one stored-row query
                        // per note, so a large remainder means as many database queries.
                        AnnualPurchaseRegisterInfo ItemCdnraNotInPR = ItemNotInPr[i];

                        ItemCdnraNotInPR.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;
                        // Updating in Save CDNR A Table
                        List<DocCdnraData> Cdnradbdata = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == ItemCdnraNotInPR.SupplierGstin.ToUpper().Trim() && x.NoteNumber == ItemCdnraNotInPR.DocumentNumber && x.NoteDate == ItemCdnraNotInPR.DocumentDate).ToList();
                        if (Cdnradbdata != null)
                        {
                            foreach (DocCdnraData item in Cdnradbdata)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;
                            }
                        }
                    }
                }

                ProgressPanel.progressText = "Processing for CDNRA Not in GSTR-2B...";

                await Task.Delay(20);


                //not in pr end

                #endregion

                #region Saving data

                ProgressPanel.progressText = "Saving Processed result for CDNRA records...";

                await Task.Delay(20);

                // DatabaseContextSavedData is saved first. DatabaseContextAutoFill, which tracks
                // the dbDocCdnra flag changes, is saved second, so if the first save throws, the
                // catch runs and the stored note flags are not written.
                await DatabaseContextSavedData.SaveChangesAsync();

                await DatabaseContextAutoFill.SaveChangesAsync();
                #endregion
            }

            catch (Exception ex)
            {
                // The error is logged, with the progress panel passed along, instead of being
                // rethrown. Callers awaiting this method therefore see normal completion after a
                // failure, and the in-memory flags are left as far as they got.
                Logger.DBError(ex, ProgressPanel);
            }

        }
    }
}
