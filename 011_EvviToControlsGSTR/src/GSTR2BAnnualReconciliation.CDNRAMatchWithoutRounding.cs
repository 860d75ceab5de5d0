/*
 * Reconciles supplier-reported CDNRA note records against the purchase register in five passes
 * that run one after another. Each pass sets a numeric ReconcilationFlag: 1 for an exact match, 3
 * for a probable match, 2 for a partial match, 4 for a mismatch on amounts and 5 for notes with no
 * register counterpart. Each pass only looks at auto-fill records that the earlier passes left
 * unflagged, so the passes must keep this order. When a pair is found, filing and ITC details are
 * copied from the auto-fill record onto the register record, and the matching dbDocCdnra rows get
 * the same flag. All amounts are compared with plain equality, so no rounding tolerance applies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Syncfusion.UI.Xaml.Grid;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Works in place on DataSourceAutoFillCDNRA, DataSourcePurchaseReg and
        /// DatabaseContextAutoFill.dbDocCdnra, so those must be loaded before the call. It reports
        /// progress only through ProgressPanel.progressText and saves both database contexts at the
        /// end.
        /// </summary>
        private async Task ReconcilationOfCDNRADataWithoutRounding()
        {
            try
            {
                // Serves as the loop index in every pass and is reset to zero by each for
                // statement, so it never holds a running total.
                int ReconciledDocumentCount = 0;

                #region                   Exact Match  for CDNRA
                ProgressPanel.progressText = "Processing for CDNRA Exact Match...";
                // Awaiting a short delay after setting the progress text gives control back, so
                // the UI can show the new text before the synchronous matching loop starts.
                await Task.Delay(20);
                // ToList takes a snapshot of the auto-fill records that are not yet exactly
                // matched, so flags set inside the loop do not change the set being walked.
                var dataSourceAutoFilterString = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1).ToList();
                if (dataSourceAutoFilterString == null) { dataSourceAutoFilterString = new List<AnnualPurchaseRegisterInfo>(); }

                for (ReconciledDocumentCount = 0; ReconciledDocumentCount < dataSourceAutoFilterString.Count(); ReconciledDocumentCount++)
                {
                    AnnualPurchaseRegisterInfo rdCdnraRecordForExactMatch = dataSourceAutoFilterString[ReconciledDocumentCount];
                    // An exact match needs the same GSTIN (upper-cased but not trimmed), the same
                    // document type other than "I", the same trimmed, upper-cased document number,
                    // the same date, and equal taxable value, total tax, IGST, CESS, CGST and
                    // SGST. FirstOrDefault takes the first qualifying register entry in list
                    // order. A null GSTIN or document number on either side throws here and ends
                    // the whole run in the catch block.
                    var structRdDocExactMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.SupplierGstin.ToUpper() == rdCdnraRecordForExactMatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnraRecordForExactMatch.DocumentType && x.DocumentType != "I"
                                                    && x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForExactMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForExactMatch.DocumentDate
                                                    && x.TaxableValue == rdCdnraRecordForExactMatch.TaxableValue && x.TotalTax == rdCdnraRecordForExactMatch.TotalTax && x.Igst == rdCdnraRecordForExactMatch.Igst
                                                    && x.Cess == rdCdnraRecordForExactMatch.Cess && x.Cgst == rdCdnraRecordForExactMatch.Cgst && x.Sgst == rdCdnraRecordForExactMatch.Sgst);
                    if (structRdDocExactMatch != null)
                    {
                        // Flagging both the auto-fill record and the register entry keeps each out
                        // of every later pass, so a register entry pairs with at most one note.
                        rdCdnraRecordForExactMatch.ReconcilationFlag = 1;
                        structRdDocExactMatch.ReconcilationFlag = 1;
                        // Copies the supplier-side filing period, filing date, filing period and
                        // ITC availability fields onto the register entry; every matching pass
                        // repeats these same five assignments.
                        structRdDocExactMatch.FilingPeriodInAnx2 = rdCdnraRecordForExactMatch.FilingPeriod;
                        structRdDocExactMatch.SupplierFilingDate = rdCdnraRecordForExactMatch.SupplierFilingDate;
                        structRdDocExactMatch.SupplierFilingPeriod = rdCdnraRecordForExactMatch.SupplierFilingPeriod;
                        structRdDocExactMatch.ITCAvailability = rdCdnraRecordForExactMatch.ITCAvailability;
                        structRdDocExactMatch.ReasonItcUnavailability = rdCdnraRecordForExactMatch.ReasonItcUnavailability;
                        // Finds the stored CDNRA note rows by supplier GSTIN, note number and note
                        // date. The GSTIN is trimmed and upper-cased, but the note number is
                        // compared as it stands, without the trimming and case folding used
                        // against the register.
                        var structRdDocExactMatchCdnra = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraRecordForExactMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraRecordForExactMatch.DocumentNumber && x.NoteDate == rdCdnraRecordForExactMatch.DocumentDate).ToList();
                        if (structRdDocExactMatchCdnra != null)
                        {
                            foreach (DocCdnraData itemStructRdDocExactMatchB2B in structRdDocExactMatchCdnra)
                            {
                                // Every stored row with that key gets the flag, so duplicate note
                                // rows are all marked.
                                itemStructRdDocExactMatchB2B.ReconcilationFlag = 1;

                            }
                        }

                    }

                }

                #endregion Exact Match

                #region Probable Match  for CDNRA
                ProgressPanel.progressText = "Processing for CDNRA Probable Match...";
                await Task.Delay(20);
                // Takes every auto-fill record that the exact pass left unmatched.
                var ProbableMatchB2B = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1).ToList();
                if (ProbableMatchB2B == null)
                { ProbableMatchB2B = new List<AnnualPurchaseRegisterInfo>(); }
                for (ReconciledDocumentCount = 0; ReconciledDocumentCount < ProbableMatchB2B.Count(); ReconciledDocumentCount++)
                {
                    AnnualPurchaseRegisterInfo rdCdnraRecordForProbableMatch = ProbableMatchB2B[ReconciledDocumentCount];
                    // A probable match needs the same document number, date and all six amounts,
                    // but the OR means only one of GSTIN or document type has to agree. Any pair
                    // agreeing on both would already have been taken by the exact pass, so a hit
                    // here differs in either GSTIN or document type. Register entries flagged 1 or
                    // 3 are skipped.
                    var structRdDocProbableMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.DocumentType != "I"
                        && (x.SupplierGstin.ToUpper() == rdCdnraRecordForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdCdnraRecordForProbableMatch.DocumentType)
                        && (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForProbableMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForProbableMatch.DocumentDate
                        && x.TaxableValue == rdCdnraRecordForProbableMatch.TaxableValue && x.TotalTax == rdCdnraRecordForProbableMatch.TotalTax && x.Igst == rdCdnraRecordForProbableMatch.Igst
                        && x.Cess == rdCdnraRecordForProbableMatch.Cess && x.Cgst == rdCdnraRecordForProbableMatch.Cgst && x.Sgst == rdCdnraRecordForProbableMatch.Sgst)
                        );
                    if (structRdDocProbableMatch != null)
                    {

                        // Flag 3 marks a probable match on the note, the register entry and the
                        // stored note rows.
                        rdCdnraRecordForProbableMatch.ReconcilationFlag = 3;
                        structRdDocProbableMatch.ReconcilationFlag = 3;
                        structRdDocProbableMatch.FilingPeriodInAnx2 = rdCdnraRecordForProbableMatch.FilingPeriod;
                        structRdDocProbableMatch.SupplierFilingDate = rdCdnraRecordForProbableMatch.SupplierFilingDate;
                        structRdDocProbableMatch.SupplierFilingPeriod = rdCdnraRecordForProbableMatch.SupplierFilingPeriod;
                        structRdDocProbableMatch.ITCAvailability = rdCdnraRecordForProbableMatch.ITCAvailability;
                        structRdDocProbableMatch.ReasonItcUnavailability = rdCdnraRecordForProbableMatch.ReasonItcUnavailability;
                        var structRdDocProbableMatchB2B = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraRecordForProbableMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraRecordForProbableMatch.DocumentNumber && x.NoteDate == rdCdnraRecordForProbableMatch.DocumentDate).ToList();
                        if (structRdDocProbableMatchB2B != null)
                        {
                            foreach (DocCdnraData itemDocProbableMatchB2B in structRdDocProbableMatchB2B)
                            {
                                itemDocProbableMatchB2B.ReconcilationFlag = 3;

                            }

                        }
                    }

                }

                #endregion Probable Match

                #region Partial Match  for CDNRA
                ProgressPanel.progressText = "Processing for CDNRA Partial Match...";
                await Task.Delay(20);
                // The partial pass only sees auto-fill records that carry neither flag 1 nor flag
                // 3.
                var PartialMatchB2B = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();
                if (PartialMatchB2B == null)
                { PartialMatchB2B = new List<AnnualPurchaseRegisterInfo>(); }
                for (ReconciledDocumentCount = 0; ReconciledDocumentCount < PartialMatchB2B.Count(); ReconciledDocumentCount++)
                {
                    AnnualPurchaseRegisterInfo rdCdnraRecordForPartialMatch = PartialMatchB2B[ReconciledDocumentCount];
                    // A partial match needs the same GSTIN and document type, then accepts any of
                    // eight alternatives. Each alternative leaves out exactly one compared field,
                    // in this order: SGST, CGST, CESS, IGST, total tax, taxable value, document
                    // date and document number. For example, a note equal in everything but SGST
                    // (90.00 against 90.50) passes the first alternative. Register entries flagged
                    // 1, 2 or 3 are excluded.
                    var structRdDocPartialMatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 && x.DocumentType != "I"
                     && x.SupplierGstin.ToUpper() == rdCdnraRecordForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnraRecordForPartialMatch.DocumentType
                     && (
                     (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForPartialMatch.DocumentDate
                     && x.TaxableValue == rdCdnraRecordForPartialMatch.TaxableValue && x.TotalTax == rdCdnraRecordForPartialMatch.TotalTax && x.Igst == rdCdnraRecordForPartialMatch.Igst
                     && x.Cess == rdCdnraRecordForPartialMatch.Cess && x.Cgst == rdCdnraRecordForPartialMatch.Cgst)
                     || (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForPartialMatch.DocumentDate
                     && x.TaxableValue == rdCdnraRecordForPartialMatch.TaxableValue && x.TotalTax == rdCdnraRecordForPartialMatch.TotalTax && x.Igst == rdCdnraRecordForPartialMatch.Igst
                     && x.Cess == rdCdnraRecordForPartialMatch.Cess && x.Sgst == rdCdnraRecordForPartialMatch.Sgst)
                     || (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForPartialMatch.DocumentDate
                     && x.TaxableValue == rdCdnraRecordForPartialMatch.TaxableValue && x.TotalTax == rdCdnraRecordForPartialMatch.TotalTax && x.Igst == rdCdnraRecordForPartialMatch.Igst
                     && x.Cgst == rdCdnraRecordForPartialMatch.Cgst && x.Sgst == rdCdnraRecordForPartialMatch.Sgst)
                     || (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForPartialMatch.DocumentDate
                     && x.TaxableValue == rdCdnraRecordForPartialMatch.TaxableValue && x.TotalTax == rdCdnraRecordForPartialMatch.TotalTax && x.Cess == rdCdnraRecordForPartialMatch.Cess
                     && x.Cgst == rdCdnraRecordForPartialMatch.Cgst && x.Sgst == rdCdnraRecordForPartialMatch.Sgst)
                     || (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForPartialMatch.DocumentDate
                     && x.TaxableValue == rdCdnraRecordForPartialMatch.TaxableValue && x.Igst == rdCdnraRecordForPartialMatch.Igst && x.Cess == rdCdnraRecordForPartialMatch.Cess
                     && x.Cgst == rdCdnraRecordForPartialMatch.Cgst && x.Sgst == rdCdnraRecordForPartialMatch.Sgst)
                     || (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForPartialMatch.DocumentDate
                     && x.TotalTax == rdCdnraRecordForPartialMatch.TotalTax && x.Igst == rdCdnraRecordForPartialMatch.Igst && x.Cess == rdCdnraRecordForPartialMatch.Cess
                     && x.Cgst == rdCdnraRecordForPartialMatch.Cgst && x.Sgst == rdCdnraRecordForPartialMatch.Sgst)
                     || (x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()
                     && x.TaxableValue == rdCdnraRecordForPartialMatch.TaxableValue && x.TotalTax == rdCdnraRecordForPartialMatch.TotalTax && x.Igst == rdCdnraRecordForPartialMatch.Igst
                     && x.Cess == rdCdnraRecordForPartialMatch.Cess && x.Cgst == rdCdnraRecordForPartialMatch.Cgst && x.Sgst == rdCdnraRecordForPartialMatch.Sgst)
                     || (x.DocumentDate == rdCdnraRecordForPartialMatch.DocumentDate
                     && x.TaxableValue == rdCdnraRecordForPartialMatch.TaxableValue && x.TotalTax == rdCdnraRecordForPartialMatch.TotalTax && x.Igst == rdCdnraRecordForPartialMatch.Igst
                     && x.Cess == rdCdnraRecordForPartialMatch.Cess && x.Cgst == rdCdnraRecordForPartialMatch.Cgst && x.Sgst == rdCdnraRecordForPartialMatch.Sgst))
                     );
                    if (structRdDocPartialMatch != null)
                    {
                        // Flag 2 marks a partial match on both sides.
                        rdCdnraRecordForPartialMatch.ReconcilationFlag = 2;
                        structRdDocPartialMatch.ReconcilationFlag = 2;

                        structRdDocPartialMatch.FilingPeriodInAnx2 = rdCdnraRecordForPartialMatch.FilingPeriod;
                        structRdDocPartialMatch.SupplierFilingDate = rdCdnraRecordForPartialMatch.SupplierFilingDate;
                        structRdDocPartialMatch.SupplierFilingPeriod = rdCdnraRecordForPartialMatch.SupplierFilingPeriod;
                        structRdDocPartialMatch.ITCAvailability = rdCdnraRecordForPartialMatch.ITCAvailability;
                        structRdDocPartialMatch.ReasonItcUnavailability = rdCdnraRecordForPartialMatch.ReasonItcUnavailability;
                        // The stored note rows are found by the auto-fill record's own number and
                        // date. A partial match that differs from the register in number or date
                        // therefore still flags the supplier's rows.
                        var structRdDocPartialMatchB2B = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraRecordForPartialMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraRecordForPartialMatch.DocumentNumber && x.NoteDate == rdCdnraRecordForPartialMatch.DocumentDate).ToList();
                        if (structRdDocPartialMatchB2B != null)
                        {
                            foreach (DocCdnraData itemDocProbableMatchB2B in structRdDocPartialMatchB2B)
                            {
                                itemDocProbableMatchB2B.ReconcilationFlag = 2;

                            }


                        }
                    }

                }

                #endregion Partial Match

                #region Mismatch  for CDNRA

                ProgressPanel.progressText = "Processing for CDNRA Mismatch...";
                await Task.Delay(20);
                // These are the records still unflagged after the exact, probable and partial
                // passes.
                var MisMatchB2B = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();
                if (MisMatchB2B == null)
                { MisMatchB2B = new List<AnnualPurchaseRegisterInfo>(); }
                for (ReconciledDocumentCount = 0; ReconciledDocumentCount < MisMatchB2B.Count(); ReconciledDocumentCount++)
                {
                    AnnualPurchaseRegisterInfo rdCdnraRecordForMismatch = MisMatchB2B[ReconciledDocumentCount];
                    // A mismatch pairs on GSTIN, document type, trimmed upper-cased document
                    // number and date only, and ignores all amounts. Any register entry already
                    // holding flag 1, 2, 3 or 4 is skipped.
                    var structRdDocMismatch = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3
                    && x.ReconcilationFlag != 4 && x.DocumentType != "I" && x.SupplierGstin.ToUpper() == rdCdnraRecordForMismatch.SupplierGstin.ToUpper() && x.DocumentType == rdCdnraRecordForMismatch.DocumentType
                     && x.DocumentNumber.Trim().ToUpper() == rdCdnraRecordForMismatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdCdnraRecordForMismatch.DocumentDate);
                    if (structRdDocMismatch != null)
                    {
                        // Pairs with equal keys and at most one differing amount field were taken
                        // by the exact or partial pass. A flag 4 pair therefore has at least two
                        // of the six amount fields different.
                        rdCdnraRecordForMismatch.ReconcilationFlag = 4;
                        structRdDocMismatch.ReconcilationFlag = 4;
                        structRdDocMismatch.FilingPeriodInAnx2 = rdCdnraRecordForMismatch.FilingPeriod;
                        structRdDocMismatch.SupplierFilingDate = rdCdnraRecordForMismatch.SupplierFilingDate;
                        structRdDocMismatch.SupplierFilingPeriod = rdCdnraRecordForMismatch.SupplierFilingPeriod;
                        structRdDocMismatch.ITCAvailability = rdCdnraRecordForMismatch.ITCAvailability;
                        structRdDocMismatch.ReasonItcUnavailability = rdCdnraRecordForMismatch.ReasonItcUnavailability;
                        var structRdDocMismatchB2B = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == rdCdnraRecordForMismatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnraRecordForMismatch.DocumentNumber && x.NoteDate == rdCdnraRecordForMismatch.DocumentDate).ToList();
                        if (structRdDocMismatchB2B != null)
                        {
                            foreach (DocCdnraData itemDocMismatchB2B in structRdDocMismatchB2B)
                            {
                                itemDocMismatchB2B.ReconcilationFlag = 4;
                            }

                        }

                    }


                }

                #region CDNRA Not In Purchase Register
                ProgressPanel.progressText = "Processing for CDNRA Not In Purchase Register...";
                await Task.Delay(20);
                // Records left here found no free register entry with the same GSTIN, type, number
                // and date in any pass.
                var dtDataSet = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3
                && x.ReconcilationFlag != 4).ToList();
                if (dtDataSet == null)
                { dtDataSet = new List<AnnualPurchaseRegisterInfo>(); }
                if (dtDataSet != null)
                {
                    for (ReconciledDocumentCount = 0; ReconciledDocumentCount < dtDataSet.Count(); ReconciledDocumentCount++)
                    {
                        AnnualPurchaseRegisterInfo ItemCdnraNotInPR = dtDataSet[ReconciledDocumentCount];
                        // Only the auto-fill record and its stored note rows get flag 5; no
                        // register entry is changed in this pass.
                        ItemCdnraNotInPR.ReconcilationFlag = 5;
                        var structRdDocMismatchCDNRA = DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == ItemCdnraNotInPR.SupplierGstin.ToUpper().Trim()
                        && x.NoteNumber == ItemCdnraNotInPR.DocumentNumber && x.NoteDate == ItemCdnraNotInPR.DocumentDate).ToList();
                        if (structRdDocMismatchCDNRA != null)
                        {
                            foreach (DocCdnraData itemDocMismatchCDNRA in structRdDocMismatchCDNRA)
                            {
                                itemDocMismatchCDNRA.ReconcilationFlag = 5;


                            }
                        }
                    }
                }
                ProgressPanel.progressText = "Saving Processed CDNRA Records...";
                await Task.Delay(20);
                // The saved-data context is written first. If that save throws, the auto-fill save
                // is not attempted and the error goes to the catch block.
                await DatabaseContextSavedData.SaveChangesAsync();
                await DatabaseContextAutoFill.SaveChangesAsync();
                #endregion CDNRA Not In Purchase Register


                #endregion Mismatch


            }
            catch (Exception ex)
            {
                // Any exception ends up here, including a null GSTIN or document number reaching
                // ToUpper. Passes after the failing point do not run, and if the failure comes
                // before the saves, the flags set so far are not persisted by this call.
                Logger.DBError(ex, ProgressPanel);
            }

        }



    }
}
