/*
 * Reconciles the B2BA records held in DataSourceAutoFillB2BA against the purchase register rows in
 * DataSourcePurchaseReg in five passes that get looser in turn: exact, probable, partial,
 * mismatch, and finally not in the purchase register. The ReconcilationFlag on both sides is the
 * state the passes share. Each later pass skips any record an earlier pass has already flagged, so
 * the passes must run in this order. When a pair matches, the register row takes the flag and the
 * supplier filing details and is saved through DatabaseContextSavedData. The dbB2BA rows in
 * DatabaseContextAutoFill with the same supplier, invoice number and date get the same flag.
 * Amounts are compared with plain equality and no tolerance, and an exception in any pass ends the
 * whole run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.Controls;
using System.Data.Entity;
using static EvviTo.Core.GSTR4A;
using EvviTo.Core;
using System.Windows.Threading;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Runs all five passes in one call and returns nothing. Results live only in the flags and
        /// copied fields of the in-memory records and in the saved database rows. A B2BA record
        /// that no register row matches keeps its old flag until a later pass picks it up, and the
        /// last pass flags every record still left.
        /// </summary>
        private void ReconcilationOfB2BADataWithoutRounding()
        {
            try
            {
                // Both counters are reused by every pass, and each for loop resets them. They
                // carry no meaning from one pass to the next.
                int idxUnMatchedB2BA = 0, i = 0;

                // Pass 1 candidates are every B2BA record not yet ExactMatch, which includes
                // records flagged by an earlier run of this method. ToList takes a snapshot, so
                // flags changed inside the loop do not shrink this list, but the next pass's query
                // does see them.
                List<AnnualPurchaseRegisterInfo> lstMatchedB2BARecords = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch).ToList();

                if (lstMatchedB2BARecords == null)
                    lstMatchedB2BARecords = new List<AnnualPurchaseRegisterInfo>();

                // Visits each candidate once, in list order. An earlier candidate can therefore
                // claim a register row before a later one sees it.
                for (idxUnMatchedB2BA = 0; idxUnMatchedB2BA < lstMatchedB2BARecords.Count(); idxUnMatchedB2BA++)
                {
                    AnnualPurchaseRegisterInfo rdB2baRecordForExactMatch = lstMatchedB2BARecords[idxUnMatchedB2BA];

                    // An exact match needs all ten fields to agree. GSTIN is compared
                    // case-insensitively and the document number is trimmed and case-folded, while
                    // date, type and every amount must be equal. For example, "ab12 " and "AB12"
                    // match as document numbers, but a taxable value of 1000.00 against 1000.01
                    // does not. The register rows are not filtered on their current flag here.
                    List<AnnualPurchaseRegisterInfo> lstDataForMatch = DataSourcePurchaseReg.Where(x => 
                        x.SupplierGstin.ToUpper() == rdB2baRecordForExactMatch.SupplierGstin.ToUpper() && 
                        x.DocumentType == rdB2baRecordForExactMatch.DocumentType && 
                        x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForExactMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForExactMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForExactMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForExactMatch.TotalTax && 
                        x.Igst == rdB2baRecordForExactMatch.Igst && 
                        x.Cess == rdB2baRecordForExactMatch.Cess && 
                        x.Cgst == rdB2baRecordForExactMatch.Cgst && 
                        x.Sgst == rdB2baRecordForExactMatch.Sgst).ToList();

                    if (lstDataForMatch != null)
                    {
                        i = 0;
                        // With no matching register row the loop body never runs, so the B2BA
                        // record keeps its flag and stays a candidate for pass 2.
                        for (i = 0; i < lstDataForMatch.Count(); i++)
                        {
                            //update entry in uppr table as avbl
                            AnnualPurchaseRegisterInfo rdPRDataToFlagAvbl = lstDataForMatch[i];
                            // The B2BA record is flagged only from inside this loop, so it becomes
                            // ExactMatch only when at least one register row matched. If several
                            // rows match, all of them are flagged.
                            rdB2baRecordForExactMatch.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            rdPRDataToFlagAvbl.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            // Copies the supplier-side filing details from the B2BA record onto
                            // the register row, so the register shows when and in which period the
                            // supplier reported it and whether ITC is available.
                            rdPRDataToFlagAvbl.FilingPeriodInAnx2 = rdB2baRecordForExactMatch.FilingPeriod;
                            rdPRDataToFlagAvbl.SupplierFilingDate = rdB2baRecordForExactMatch.SupplierFilingDate; 
                            rdPRDataToFlagAvbl.SupplierFilingPeriod = rdB2baRecordForExactMatch.SupplierFilingPeriod;
                            rdPRDataToFlagAvbl.ITCAvailability = rdB2baRecordForExactMatch.ITCAvailability;
                            rdPRDataToFlagAvbl.ReasonItcUnavailability = rdB2baRecordForExactMatch.ReasonItcUnavailability;

                            // Saves once per matched row, not once per pass. Changes saved before
                            // a later exception are already written.
                            DatabaseContextSavedData.SaveChanges();

                            // Finds the stored B2BA rows for the same supplier, invoice number and
                            // date. Ctin is trimmed and case-folded, but InvoiceNumber is compared
                            // exactly, unlike the register comparison above. This query runs again
                            // for each register row that matched the same B2BA record.
                            List<B2ba> B2BADataSource = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == rdB2baRecordForExactMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2baRecordForExactMatch.DocumentNumber && x.InvoiceDate == rdB2baRecordForExactMatch.DocumentDate).ToList();

                            if (B2BADataSource != null)
                            {
                                foreach (var Item in B2BADataSource)
                                {
                                    // Every stored row found takes the same flag as the in-memory
                                    // pair, and each one is saved on its own.
                                    Item.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                                    DatabaseContextAutoFill.SaveChanges();
                                }

                            }
                        }
                    }
                }
                // Pass 2 candidates are recomputed after pass 1, so any B2BA record flagged
                // ExactMatch just now is excluded.
                List<AnnualPurchaseRegisterInfo> lstProbableMatchedB2BARecords = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch).ToList();

                if (lstProbableMatchedB2BARecords == null)
                    lstProbableMatchedB2BARecords = new List<AnnualPurchaseRegisterInfo>();

                for (idxUnMatchedB2BA = 0; idxUnMatchedB2BA < lstProbableMatchedB2BARecords.Count(); idxUnMatchedB2BA++)
                {
                    AnnualPurchaseRegisterInfo rdB2baRecordForProbableMatch = lstProbableMatchedB2BARecords[idxUnMatchedB2BA];
                    // The parentheses make the GSTIN and the document type an either-or, so one of
                    // the two may differ as long as document number, date and all amounts are
                    // equal. For example, the same GSTIN, number, date and amounts with a
                    // different document type is accepted here. A register row already flagged
                    // ProbableMatch earlier in this pass is still eligible for a later B2BA
                    // record.
                    List<AnnualPurchaseRegisterInfo> lstDataForMatch = DataSourcePurchaseReg.Where(x => 
                        x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && (x.SupplierGstin.ToUpper() == rdB2baRecordForProbableMatch.SupplierGstin.ToUpper() || 
                        x.DocumentType == rdB2baRecordForProbableMatch.DocumentType) && 
                        x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForProbableMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForProbableMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForProbableMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForProbableMatch.TotalTax && 
                        x.Igst == rdB2baRecordForProbableMatch.Igst && 
                        x.Cess == rdB2baRecordForProbableMatch.Cess && 
                        x.Cgst == rdB2baRecordForProbableMatch.Cgst && 
                        x.Sgst == rdB2baRecordForProbableMatch.Sgst).ToList();

                    if (lstDataForMatch != null)
                    {
                        i = 0;
                        i = 0;
                        // Each register row found is handled like pass 1, but it takes the
                        // ProbableMatch flag.
                        for (i = 0; i < lstDataForMatch.Count(); i++)
                        {
                            //update entry in uppr table as avbl
                            AnnualPurchaseRegisterInfo rdPRDataToFlagAvbl = lstDataForMatch[i];
                            // Status is ProbableMatch, so the later passes skip this
                            // row.
                            rdB2baRecordForProbableMatch.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                            // Flags the register row as well, so passes 3 to 5 exclude it from
                            // their register queries.
                            rdPRDataToFlagAvbl.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                            rdPRDataToFlagAvbl.FilingPeriodInAnx2 = rdB2baRecordForProbableMatch.FilingPeriod;
                            rdPRDataToFlagAvbl.SupplierFilingDate = rdB2baRecordForProbableMatch.SupplierFilingDate;
                            rdPRDataToFlagAvbl.SupplierFilingPeriod = rdB2baRecordForProbableMatch.SupplierFilingPeriod;
                            rdPRDataToFlagAvbl.ITCAvailability = rdB2baRecordForProbableMatch.ITCAvailability;
                            rdPRDataToFlagAvbl.ReasonItcUnavailability = rdB2baRecordForProbableMatch.ReasonItcUnavailability;

                            // Saves the register row's new flag and filing details right away, as
                            // in pass 1.
                            DatabaseContextSavedData.SaveChanges();

                            // Uses the same supplier, invoice number and date lookup as pass 1.
                            // The stored rows move to ProbableMatch even when pass 1 had not
                            // touched them.
                            List<B2ba> B2BADataSource = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == rdB2baRecordForProbableMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2baRecordForProbableMatch.DocumentNumber && x.InvoiceDate == rdB2baRecordForProbableMatch.DocumentDate).ToList();

                            if (B2BADataSource != null)
                            {
                                foreach (var rec in B2BADataSource)
                                {
                                    rec.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                                    DatabaseContextAutoFill.SaveChanges();
                                }

                            }
                        }
                    }
                }

                // Pass 3 skips B2BA records flagged by either earlier pass. Records left with any
                // other flag, or none, are candidates.
                List<AnnualPurchaseRegisterInfo> lstPartialMatchedB2BARecords = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch).ToList();

                if (lstPartialMatchedB2BARecords == null)
                    lstPartialMatchedB2BARecords = new List<AnnualPurchaseRegisterInfo>();

                for (idxUnMatchedB2BA = 0; idxUnMatchedB2BA < lstPartialMatchedB2BARecords.Count(); idxUnMatchedB2BA++)
                {
                    AnnualPurchaseRegisterInfo rdB2baRecordForPartialMatch = lstPartialMatchedB2BARecords[idxUnMatchedB2BA];
                    // GSTIN and document type must agree, and then any one of eight groups must
                    // hold. Each group leaves out exactly one of Sgst, Cgst, Cess, Igst, TotalTax,
                    // TaxableValue, DocumentDate and DocumentNumber. So a pair passes when at most
                    // one of those eight fields differs. For example, Cess of 10 against 12 with
                    // all else equal passes the third group, but if Cess and Igst both differ no
                    // group holds.
                    List<AnnualPurchaseRegisterInfo> lstDataForMatch = DataSourcePurchaseReg.Where(x => 
                        x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && 
                        x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch && 
                        x.SupplierGstin.ToUpper() == rdB2baRecordForPartialMatch.SupplierGstin.ToUpper() &&
                        x.DocumentType == rdB2baRecordForPartialMatch.DocumentType && 
                        (
                        (x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForPartialMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForPartialMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForPartialMatch.TotalTax && 
                        x.Igst == rdB2baRecordForPartialMatch.Igst && 
                        x.Cess == rdB2baRecordForPartialMatch.Cess && 
                        x.Cgst == rdB2baRecordForPartialMatch.Cgst) || 
                        (x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForPartialMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForPartialMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForPartialMatch.TotalTax && 
                        x.Igst == rdB2baRecordForPartialMatch.Igst && 
                        x.Cess == rdB2baRecordForPartialMatch.Cess && 
                        x.Sgst == rdB2baRecordForPartialMatch.Sgst) || 
                        (x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForPartialMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForPartialMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForPartialMatch.TotalTax && 
                        x.Igst == rdB2baRecordForPartialMatch.Igst && 
                        x.Cgst == rdB2baRecordForPartialMatch.Cgst && 
                        x.Sgst == rdB2baRecordForPartialMatch.Sgst) || 
                        (x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForPartialMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForPartialMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForPartialMatch.TotalTax && 
                        x.Cess == rdB2baRecordForPartialMatch.Cess && 
                        x.Cgst == rdB2baRecordForPartialMatch.Cgst && 
                        x.Sgst == rdB2baRecordForPartialMatch.Sgst) || 
                        (x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForPartialMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForPartialMatch.TaxableValue && 
                        x.Igst == rdB2baRecordForPartialMatch.Igst && 
                        x.Cess == rdB2baRecordForPartialMatch.Cess && 
                        x.Cgst == rdB2baRecordForPartialMatch.Cgst && 
                        x.Sgst == rdB2baRecordForPartialMatch.Sgst) || 
                        (x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && 
                        x.DocumentDate == rdB2baRecordForPartialMatch.DocumentDate && 
                        x.TotalTax == rdB2baRecordForPartialMatch.TotalTax && 
                        x.Igst == rdB2baRecordForPartialMatch.Igst && 
                        x.Cess == rdB2baRecordForPartialMatch.Cess && 
                        x.Cgst == rdB2baRecordForPartialMatch.Cgst && 
                        x.Sgst == rdB2baRecordForPartialMatch.Sgst) || 
                        (x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && 
                        x.TaxableValue == rdB2baRecordForPartialMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForPartialMatch.TotalTax && 
                        x.Igst == rdB2baRecordForPartialMatch.Igst && 
                        x.Cess == rdB2baRecordForPartialMatch.Cess && 
                        x.Cgst == rdB2baRecordForPartialMatch.Cgst && 
                        x.Sgst == rdB2baRecordForPartialMatch.Sgst) || 
                        (x.DocumentDate == rdB2baRecordForPartialMatch.DocumentDate && 
                        x.TaxableValue == rdB2baRecordForPartialMatch.TaxableValue && 
                        x.TotalTax == rdB2baRecordForPartialMatch.TotalTax && 
                        x.Igst == rdB2baRecordForPartialMatch.Igst && 
                        x.Cess == rdB2baRecordForPartialMatch.Cess && 
                        x.Cgst == rdB2baRecordForPartialMatch.Cgst && 
                        x.Sgst == rdB2baRecordForPartialMatch.Sgst))).ToList();

                    if (lstDataForMatch != null)
                    {
                        i = 0;
                        i = 0;
                        // Every register row meeting the rule is flagged. A row already flagged
                        // PartialMatch earlier in this pass is not excluded by the query.
                        for (i = 0; i < lstDataForMatch.Count(); i++)
                        {
                            //update entry in uppr table as avbl
                            AnnualPurchaseRegisterInfo rdPRDataToFlagAvbl = lstDataForMatch[i];
                            // Status is PartialMatch, so the mismatch and
                            // not-in-register passes skip this row.
                            rdB2baRecordForPartialMatch.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                            // Flags the register row PartialMatch, so the mismatch pass leaves it
                            // out.
                            rdPRDataToFlagAvbl.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                            rdPRDataToFlagAvbl.FilingPeriodInAnx2 = rdB2baRecordForPartialMatch.FilingPeriod;
                            rdPRDataToFlagAvbl.SupplierFilingDate = rdB2baRecordForPartialMatch.SupplierFilingDate;
                            rdPRDataToFlagAvbl.SupplierFilingPeriod = rdB2baRecordForPartialMatch.SupplierFilingPeriod;
                            rdPRDataToFlagAvbl.ITCAvailability = rdB2baRecordForPartialMatch.ITCAvailability;
                            rdPRDataToFlagAvbl.ReasonItcUnavailability = rdB2baRecordForPartialMatch.ReasonItcUnavailability;

                            DatabaseContextSavedData.SaveChanges();

                            // Uses the same supplier, invoice number and date lookup, so the
                            // stored rows follow the in-memory flag.
                            List<B2ba> B2BADataSource = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == rdB2baRecordForPartialMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2baRecordForPartialMatch.DocumentNumber && x.InvoiceDate == rdB2baRecordForPartialMatch.DocumentDate).ToList();

                            if (B2BADataSource != null)
                            {
                                foreach (var rec in B2BADataSource)
                                {
                                    rec.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                                    DatabaseContextAutoFill.SaveChanges();
                                }

                            }
                        }
                    }
                }
                // Pass 4 candidates are B2BA records flagged by none of the three match passes so
                // far.
                List<AnnualPurchaseRegisterInfo> lstMismatchMatchedB2BARecords = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch && x.ReconcilationFlag != (int)ReconcilationFlag.PartialMatch).ToList();

                if (lstMismatchMatchedB2BARecords == null)
                    lstMismatchMatchedB2BARecords = new List<AnnualPurchaseRegisterInfo>();

                for (idxUnMatchedB2BA = 0; idxUnMatchedB2BA < lstMismatchMatchedB2BARecords.Count(); idxUnMatchedB2BA++)
                {
                    AnnualPurchaseRegisterInfo rdB2baRecordForMismatch = lstMismatchMatchedB2BARecords[idxUnMatchedB2BA];

                    // Only the identity fields must agree: GSTIN, document type, trimmed and
                    // case-folded number, and date. All amounts are ignored. For example, the same
                    // invoice with taxable values of 1000 and 1500 is flagged Mismatch, which
                    // tells it apart from a document missing from the register altogether.
                    List<AnnualPurchaseRegisterInfo> lstDataForMatch = DataSourcePurchaseReg.Where(x => 
                        x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch && x.ReconcilationFlag != (int)ReconcilationFlag.PartialMatch && x.SupplierGstin.ToUpper() == rdB2baRecordForMismatch.SupplierGstin.ToUpper() && x.DocumentType == rdB2baRecordForMismatch.DocumentType && 
                        x.DocumentNumber.Trim().ToUpper() == rdB2baRecordForMismatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2baRecordForMismatch.DocumentDate).ToList();

                    if (lstDataForMatch != null)
                    {
                        i = 0;
                        i = 0;
                        for (i = 0; i < lstDataForMatch.Count(); i++)
                        {
                            //update entry in uppr table as avbl
                            AnnualPurchaseRegisterInfo rdPRDataToFlagAvbl = lstDataForMatch[i];
                            // Both sides are flagged Mismatch, and the supplier filing details are
                            // copied just as in the match passes.
                            rdB2baRecordForMismatch.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                            rdPRDataToFlagAvbl.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                            rdPRDataToFlagAvbl.FilingPeriodInAnx2 = rdB2baRecordForMismatch.FilingPeriod;
                            rdPRDataToFlagAvbl.SupplierFilingDate = rdB2baRecordForMismatch.SupplierFilingDate;
                            rdPRDataToFlagAvbl.SupplierFilingPeriod = rdB2baRecordForMismatch.SupplierFilingPeriod;
                            rdPRDataToFlagAvbl.ITCAvailability = rdB2baRecordForMismatch.ITCAvailability;
                            rdPRDataToFlagAvbl.ReasonItcUnavailability = rdB2baRecordForMismatch.ReasonItcUnavailability;

                            DatabaseContextSavedData.SaveChanges();

                            // Stored rows for the same supplier, invoice number and date are set
                            // to Mismatch and saved one by one.
                            List<B2ba> B2BADataSource = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == rdB2baRecordForMismatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == rdB2baRecordForMismatch.DocumentNumber && x.InvoiceDate == rdB2baRecordForMismatch.DocumentDate).ToList();

                            if (B2BADataSource != null)
                            {
                                foreach (var Item in B2BADataSource)
                                {
                                    Item.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                                    DatabaseContextAutoFill.SaveChanges();
                                }

                            }
                        }
                    }
                }
                // Whatever B2BA records are left after the four passes had no register row with
                // the same GSTIN, type, number and date under any rule, so all of them are treated
                // as absent from the register.
                List<AnnualPurchaseRegisterInfo> lstB2BARecordNoPRRecords = DataSourceAutoFillB2BA.Where(x => 
                    x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch && x.ReconcilationFlag != (int)ReconcilationFlag.PartialMatch && x.ReconcilationFlag != (int)ReconcilationFlag.Mismatch).ToList();

                if (lstB2BARecordNoPRRecords == null)
                    lstB2BARecordNoPRRecords = new List<AnnualPurchaseRegisterInfo>();

                if (lstB2BARecordNoPRRecords != null)
                {
                    idxUnMatchedB2BA = 0;
                    idxUnMatchedB2BA = 0;
                    for (idxUnMatchedB2BA = 0; idxUnMatchedB2BA < lstB2BARecordNoPRRecords.Count(); idxUnMatchedB2BA++)
                    {
                        AnnualPurchaseRegisterInfo ItemB2baNotInPR = lstB2BARecordNoPRRecords[idxUnMatchedB2BA];

                        // Only the B2BA side is flagged. No register row is changed and
                        // DatabaseContextSavedData is not saved in this pass.
                        ItemB2baNotInPR.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;
                       
                        // Uses the same supplier, invoice number and date lookup as the earlier
                        // passes, so the stored rows get NotInPurchaseRegister too.
                        List<B2ba> B2BADataSource = DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == ItemB2baNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == ItemB2baNotInPR.DocumentNumber && x.InvoiceDate == ItemB2baNotInPR.DocumentDate).ToList();

                        if (B2BADataSource != null)
                        {
                            foreach (var Item in B2BADataSource)
                            {
                                Item.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;
                                // Saves each stored row as soon as its flag is set.
                                DatabaseContextAutoFill.SaveChanges();
                            }

                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // An exception in any pass stops all remaining work and is logged against the
                // progress panel. Flags already saved stay in the database, and the in-memory
                // records keep whatever flags were set before the failure.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
