/*
 * Reconciles the CDNRA records in DataSourceAutoFillCDNRA against the purchase register in
 * DataSourcePurchaseReg, comparing amounts for exact equality, in five passes run in a fixed
 * order. Each pass re-reads the notes and takes only those not flagged by an earlier pass, then
 * sets ReconcilationFlag on both sides: 1 for an exact match, 3 for a probable match, 2 for a
 * partial match, 4 for a match on identity with differing amounts, and 5 for notes left over. On
 * every match the purchase record receives the note's filing period, supplier filing date and
 * period, ITCAvailability and ReasonItcUnavailability, and DatabaseContextSavedData is saved. The
 * stored dbCDNRA rows in DatabaseContextAutoFill with the same GSTIN, note number and note date
 * then get the same flag and are saved one by one. Any exception ends the run and is logged, and
 * saves already made stay in place.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using EvviTo.Controls.Common;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {

        /// <summary>
        /// Reconcilation Of CDNRA Data Without Rounding
        /// </summary>
        private void ReconcilationOfCDNRADataWithoutRounding()
        {
            // The whole run sits in one try block. An exception in any pass skips every later
            // pass. Rows already committed by earlier SaveChanges calls stay committed, and
            // in-memory flags already set stay set.
            try
            {

                // Every pass reuses both counters, and each for loop resets them, so no value
                // carries over from one pass to the next.
                int ItemCount = 0, InnerItemCount = 0;
                //get list of cdnra with flag <>=1
                List<AnnualPurchaseRegisterInfo> ListCdnraInMemoryFinal = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1)?.ToList();
                // ToList takes a snapshot before the loop, so flags set during this pass don't
                // remove entries from it. Each later pass re-queries DataSourceAutoFillCDNRA to
                // see the new flags.
                if (ListCdnraInMemoryFinal == null) { ListCdnraInMemoryFinal = new List<AnnualPurchaseRegisterInfo>(); }

                //checking for matched recconcilation
                for (ItemCount = 0; ItemCount < ListCdnraInMemoryFinal.Count(); ItemCount++)
                {
                    AnnualPurchaseRegisterInfo RdCdnraRecordForExactMatch = ListCdnraInMemoryFinal[ItemCount];
                    // For an exact match these must all be equal: GSTIN (case-insensitive),
                    // document type, document number (trimmed and case-insensitive), document
                    // date, and all six amounts with no tolerance. A note with TaxableValue 100.00
                    // against 100.01 therefore fails here and falls through to the later passes. A
                    // null SupplierGstin or DocumentNumber on either side throws inside the lambda
                    // and lands in the catch.
                    List<AnnualPurchaseRegisterInfo> ListPurchaseInMemoryFinal = DataSourcePurchaseReg
                        .Where(x => x.SupplierGstin.ToUpper() == RdCdnraRecordForExactMatch.SupplierGstin.ToUpper() &&
                        x.DocumentType == RdCdnraRecordForExactMatch.DocumentType &&
                        x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForExactMatch.DocumentNumber.Trim().ToUpper() &&
                        x.DocumentDate == RdCdnraRecordForExactMatch.DocumentDate &&
                        x.TaxableValue == RdCdnraRecordForExactMatch.TaxableValue &&
                        x.TotalTax == RdCdnraRecordForExactMatch.TotalTax &&
                        x.Igst == RdCdnraRecordForExactMatch.Igst &&
                        x.Cess == RdCdnraRecordForExactMatch.Cess &&
                        x.Cgst == RdCdnraRecordForExactMatch.Cgst &&
                        x.Sgst == RdCdnraRecordForExactMatch.Sgst)?.ToList();

                    if (ListPurchaseInMemoryFinal != null)
                    {
                        //Exact Match found
                        InnerItemCount = 0;

                        // If no purchase record qualifies, the loop body never runs. The note then
                        // keeps its flag and is picked up by the probable pass. If several
                        // qualify, each one is stamped, and the note's stored rows are re-flagged
                        // once per match with the same value.
                        for (InnerItemCount = 0; InnerItemCount < ListPurchaseInMemoryFinal.Count(); InnerItemCount++)
                        {
                            var RdPurchaseRecord = ListPurchaseInMemoryFinal[InnerItemCount];
                            RdCdnraRecordForExactMatch.ReconcilationFlag = 1;
                            RdPurchaseRecord.ReconcilationFlag = 1;
                            // Copies the note's filing details onto the purchase record. The same
                            // five fields are copied in each of the four matching passes.
                            RdPurchaseRecord.FilingPeriodInAnx2 = RdCdnraRecordForExactMatch.FilingPeriod;
                            RdPurchaseRecord.SupplierFilingDate = RdCdnraRecordForExactMatch.SupplierFilingDate;
                            RdPurchaseRecord.SupplierFilingPeriod = RdCdnraRecordForExactMatch.SupplierFilingPeriod;
                            RdPurchaseRecord.ITCAvailability = RdCdnraRecordForExactMatch.ITCAvailability;
                            RdPurchaseRecord.ReasonItcUnavailability = RdCdnraRecordForExactMatch.ReasonItcUnavailability;
                            // Commits the changes pending in DatabaseContextSavedData once per
                            // matched purchase record, not once per pass.
                            DatabaseContextSavedData.SaveChanges();

                            //updating cdnra details
                            var BlCDNRAUiList = DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() ==
                                                RdCdnraRecordForExactMatch.SupplierGstin.ToUpper().Trim()
                                                && x.NoteNumber == RdCdnraRecordForExactMatch.DocumentNumber &&
                                                x.NoteDate == RdCdnraRecordForExactMatch.DocumentDate)?.ToList();
                            // Stored rows are found by Ctin, trimmed and compared
                            // case-insensitively, while NoteNumber and NoteDate are compared as
                            // they are. The in-memory match trims and ignores case in the document
                            // number, so a note whose number differs only in spacing or case
                            // updates no stored row.
                            if (BlCDNRAUiList != null)
                            {
                                foreach (var Item in BlCDNRAUiList)
                                {
                                    Item.ReconcilationFlag = 1;
                                    // SaveChanges runs for each stored row, so every row update is
                                    // committed on its own.
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                //selecting cdnra to match
                var ListCdnraInMemoryMatchReference = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1)?.ToList();
                // Only notes that did not receive flag 1 in the exact pass go on to the probable
                // pass.
                if (ListCdnraInMemoryMatchReference == null) { ListCdnraInMemoryMatchReference = new List<AnnualPurchaseRegisterInfo>(); }

                //checking for probable match
                for (ItemCount = 0; ItemCount < ListCdnraInMemoryMatchReference.Count(); ItemCount++)
                {
                    AnnualPurchaseRegisterInfo RdCdnraRecordForProbableMatch = ListCdnraInMemoryMatchReference[ItemCount];

                    // For a probable match the purchase record must not already carry flag 1, and
                    // only one of GSTIN or document type has to agree. Document number, date and
                    // all six amounts must still be equal. For example, a note with the same GSTIN
                    // and amounts but a different document type qualifies here, although it failed
                    // the exact pass.
                    var ListPurchaseInMemoryFinal = DataSourcePurchaseReg
                        .Where(x => x.ReconcilationFlag != 1 &&
                        (x.SupplierGstin.ToUpper() == RdCdnraRecordForProbableMatch.SupplierGstin.ToUpper() ||
                        x.DocumentType == RdCdnraRecordForProbableMatch.DocumentType) &&
                        x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForProbableMatch.DocumentNumber.Trim().ToUpper() &&
                        x.DocumentDate == RdCdnraRecordForProbableMatch.DocumentDate &&
                        x.TaxableValue == RdCdnraRecordForProbableMatch.TaxableValue &&
                        x.TotalTax == RdCdnraRecordForProbableMatch.TotalTax &&
                        x.Igst == RdCdnraRecordForProbableMatch.Igst &&
                        x.Cess == RdCdnraRecordForProbableMatch.Cess &&
                        x.Cgst == RdCdnraRecordForProbableMatch.Cgst &&
                        x.Sgst == RdCdnraRecordForProbableMatch.Sgst)?.ToList();

                    if (ListPurchaseInMemoryFinal != null)
                    {
                        InnerItemCount = 0;

                        //probable match found
                        for (InnerItemCount = 0; InnerItemCount < ListPurchaseInMemoryFinal.Count(); InnerItemCount++)
                        {
                            var RdPurchaseRecord = ListPurchaseInMemoryFinal[InnerItemCount];
                            // Flag 3 is set on both sides. This pass runs before the partial pass,
                            // so probable matches are settled first even though they carry the
                            // higher number.
                            RdCdnraRecordForProbableMatch.ReconcilationFlag = 3;
                            RdPurchaseRecord.ReconcilationFlag = 3;
                            RdPurchaseRecord.FilingPeriodInAnx2 = RdCdnraRecordForProbableMatch.FilingPeriod;
                            RdPurchaseRecord.SupplierFilingDate = RdCdnraRecordForProbableMatch.SupplierFilingDate;
                            RdPurchaseRecord.SupplierFilingPeriod = RdCdnraRecordForProbableMatch.SupplierFilingPeriod;
                            RdPurchaseRecord.ITCAvailability = RdCdnraRecordForProbableMatch.ITCAvailability;
                            RdPurchaseRecord.ReasonItcUnavailability = RdCdnraRecordForProbableMatch.ReasonItcUnavailability;
                            // Purchase records stamped with flag 3 here are excluded from the
                            // partial and mismatch passes.
                            DatabaseContextSavedData.SaveChanges();

                            //updating cdnra details
                            var BlCDNRAUiList = DatabaseContextAutoFill.dbCDNRA.
                                Where(x => x.Ctin.ToUpper().Trim() == RdCdnraRecordForProbableMatch.SupplierGstin.ToUpper().Trim() &&
                                x.NoteNumber == RdCdnraRecordForProbableMatch.DocumentNumber &&
                                x.NoteDate == RdCdnraRecordForProbableMatch.DocumentDate)?.ToList();
                            if (BlCDNRAUiList != null)
                            {
                                foreach (var Item in BlCDNRAUiList)
                                {
                                    // The stored rows get the same flag 3 as the in-memory note.
                                    Item.ReconcilationFlag = 3;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }

                        }
                    }
                }

                //getting cdnra  with flag <>3 and other purchase register with <>3 and <>1
                var ListCdnraInMemoryFinalPartial = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1
                && x.ReconcilationFlag != 3)?.ToList();
                // Notes flagged 1 or 3 are left out. Every other note enters the partial pass.
                if (ListCdnraInMemoryFinalPartial == null) { ListCdnraInMemoryFinalPartial = new List<AnnualPurchaseRegisterInfo>(); }

                //checking for partial match
                for (ItemCount = 0; ItemCount < ListCdnraInMemoryFinalPartial.Count(); ItemCount++)
                {
                    AnnualPurchaseRegisterInfo RdCdnraRecordForPartialMatch = ListCdnraInMemoryFinalPartial[ItemCount];

                    // For a partial match, GSTIN and document type must both agree, and the
                    // purchase record must not carry flag 1 or 3. Each of the eight OR groups
                    // leaves out exactly one of Sgst, Cgst, Cess, Igst, TotalTax, TaxableValue,
                    // DocumentDate and DocumentNumber, so at most one of these may differ. For
                    // example, Igst 180 against 181 with all else equal passes the fourth group.
                    // If Igst and Cgst both differ, all eight groups fail and the note goes on to
                    // the mismatch pass.
                    var ListPurchaseInMemoryFinal = DataSourcePurchaseReg
                        .Where(x =>
                        x.ReconcilationFlag != 1 &&
                        x.ReconcilationFlag != 3 &&
                        x.SupplierGstin.ToUpper() == RdCdnraRecordForPartialMatch.SupplierGstin.ToUpper() &&
                        x.DocumentType == RdCdnraRecordForPartialMatch.DocumentType &&
                        (((x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                            (x.DocumentDate == RdCdnraRecordForPartialMatch.DocumentDate) &&
                            (x.TaxableValue == RdCdnraRecordForPartialMatch.TaxableValue) &&
                            (x.TotalTax == RdCdnraRecordForPartialMatch.TotalTax) &&
                            (x.Igst == RdCdnraRecordForPartialMatch.Igst) &&
                            (x.Cess == RdCdnraRecordForPartialMatch.Cess) &&
                            (x.Cgst == RdCdnraRecordForPartialMatch.Cgst)) ||
                        ((x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                            (x.DocumentDate == RdCdnraRecordForPartialMatch.DocumentDate) &&
                            (x.TaxableValue == RdCdnraRecordForPartialMatch.TaxableValue) &&
                            (x.TotalTax == RdCdnraRecordForPartialMatch.TotalTax) &&
                            (x.Igst == RdCdnraRecordForPartialMatch.Igst) &&
                            (x.Cess == RdCdnraRecordForPartialMatch.Cess) &&
                            (x.Sgst == RdCdnraRecordForPartialMatch.Sgst)) ||
                        ((x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                            (x.DocumentDate == RdCdnraRecordForPartialMatch.DocumentDate) &&
                            (x.TaxableValue == RdCdnraRecordForPartialMatch.TaxableValue) &&
                            (x.TotalTax == RdCdnraRecordForPartialMatch.TotalTax) &&
                            (x.Igst == RdCdnraRecordForPartialMatch.Igst) &&
                            (x.Cgst == RdCdnraRecordForPartialMatch.Cgst) &&
                            (x.Sgst == RdCdnraRecordForPartialMatch.Sgst)) ||
                        ((x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                            (x.DocumentDate == RdCdnraRecordForPartialMatch.DocumentDate) &&
                            (x.TaxableValue == RdCdnraRecordForPartialMatch.TaxableValue) &&
                            (x.TotalTax == RdCdnraRecordForPartialMatch.TotalTax) &&
                            (x.Cess == RdCdnraRecordForPartialMatch.Cess) &&
                            (x.Cgst == RdCdnraRecordForPartialMatch.Cgst) &&
                            (x.Sgst == RdCdnraRecordForPartialMatch.Sgst)) ||
                        ((x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                            (x.DocumentDate == RdCdnraRecordForPartialMatch.DocumentDate) &&
                            (x.TaxableValue == RdCdnraRecordForPartialMatch.TaxableValue) &&
                            (x.Igst == RdCdnraRecordForPartialMatch.Igst) &&
                            (x.Cess == RdCdnraRecordForPartialMatch.Cess) &&
                            (x.Cgst == RdCdnraRecordForPartialMatch.Cgst) &&
                            (x.Sgst == RdCdnraRecordForPartialMatch.Sgst)) ||
                        ((x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                            (x.DocumentDate == RdCdnraRecordForPartialMatch.DocumentDate) &&
                            (x.TotalTax == RdCdnraRecordForPartialMatch.TotalTax) &&
                            (x.Igst == RdCdnraRecordForPartialMatch.Igst) &&
                            (x.Cess == RdCdnraRecordForPartialMatch.Cess) &&
                            (x.Cgst == RdCdnraRecordForPartialMatch.Cgst) &&
                            (x.Sgst == RdCdnraRecordForPartialMatch.Sgst)) ||
                        ((x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) &&
                            (x.TaxableValue == RdCdnraRecordForPartialMatch.TaxableValue) &&
                            (x.TotalTax == RdCdnraRecordForPartialMatch.TotalTax) &&
                            (x.Igst == RdCdnraRecordForPartialMatch.Igst) &&
                            (x.Cess == RdCdnraRecordForPartialMatch.Cess) &&
                            (x.Cgst == RdCdnraRecordForPartialMatch.Cgst) &&
                            (x.Sgst == RdCdnraRecordForPartialMatch.Sgst)) ||
                        ((x.DocumentDate == RdCdnraRecordForPartialMatch.DocumentDate) &&
                            (x.TaxableValue == RdCdnraRecordForPartialMatch.TaxableValue) &&
                            (x.TotalTax == RdCdnraRecordForPartialMatch.TotalTax) &&
                            (x.Igst == RdCdnraRecordForPartialMatch.Igst) &&
                            (x.Cess == RdCdnraRecordForPartialMatch.Cess) &&
                            (x.Cgst == RdCdnraRecordForPartialMatch.Cgst) &&
                            (x.Sgst == RdCdnraRecordForPartialMatch.Sgst))))?.ToList();

                    if (ListPurchaseInMemoryFinal != null)
                    {
                        InnerItemCount = 0;

                        //partial match found
                        for (InnerItemCount = 0; InnerItemCount < ListPurchaseInMemoryFinal.Count(); InnerItemCount++)
                        {
                            var RdPurchaseRecord = ListPurchaseInMemoryFinal[InnerItemCount];
                            // Flag 2 on the note keeps it out of the mismatch pass and out of the
                            // final leftover step.
                            RdCdnraRecordForPartialMatch.ReconcilationFlag = 2;
                            RdPurchaseRecord.ReconcilationFlag = 2;
                            RdPurchaseRecord.FilingPeriodInAnx2 = RdCdnraRecordForPartialMatch.FilingPeriod;
                            RdPurchaseRecord.SupplierFilingDate = RdCdnraRecordForPartialMatch.SupplierFilingDate;
                            RdPurchaseRecord.SupplierFilingPeriod = RdCdnraRecordForPartialMatch.SupplierFilingPeriod;
                            RdPurchaseRecord.ITCAvailability = RdCdnraRecordForPartialMatch.ITCAvailability;
                            RdPurchaseRecord.ReasonItcUnavailability = RdCdnraRecordForPartialMatch.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            //updating cdnra details
                            var BlCDNRAUiList = DatabaseContextAutoFill.dbCDNRA.
                                Where(x => x.Ctin.ToUpper().Trim() ==
                                RdCdnraRecordForPartialMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber ==
                                RdCdnraRecordForPartialMatch.DocumentNumber &&
                                x.NoteDate == RdCdnraRecordForPartialMatch.DocumentDate)?.ToList();
                            if (BlCDNRAUiList != null)
                            {
                                foreach (var Item in BlCDNRAUiList)
                                {
                                    Item.ReconcilationFlag = 2;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }

                        }
                    }
                }

                //selecting Cdnra with <> 1 and <> 2 and <> 3

                var ListCdnraInMemoryFinalMismatch = DataSourceAutoFillCDNRA.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3)?.ToList();
                // Only notes carrying none of flags 1, 2 or 3 are checked for a mismatch.
                if (ListCdnraInMemoryFinalMismatch == null) { ListCdnraInMemoryFinalMismatch = new List<AnnualPurchaseRegisterInfo>(); }

                //checking for missmatch
                for (ItemCount = 0; ItemCount < ListCdnraInMemoryFinalMismatch.Count(); ItemCount++)
                {
                    AnnualPurchaseRegisterInfo RdCdnraRecordForMismatch = ListCdnraInMemoryFinalMismatch[ItemCount];
                    // For a mismatch, GSTIN, document type, document number (trimmed and
                    // case-insensitive) and date must agree, but amounts are not compared. A note
                    // whose Igst and Cgst both differ from the register copy therefore gets flag 4
                    // here. Purchase records flagged 1, 2 or 3 are skipped.
                    var ListPurchaseInMemoryFinal = DataSourcePurchaseReg
                        .Where(x => x.ReconcilationFlag != 1 &&
                        x.ReconcilationFlag != 2 &&
                        x.ReconcilationFlag != 3 &&
                        x.SupplierGstin.ToUpper() == RdCdnraRecordForMismatch.SupplierGstin.ToUpper() &&
                        x.DocumentType == RdCdnraRecordForMismatch.DocumentType &&
                        x.DocumentNumber.Trim().ToUpper() == RdCdnraRecordForMismatch.DocumentNumber.Trim().ToUpper() &&
                        x.DocumentDate == RdCdnraRecordForMismatch.DocumentDate)?.ToList();

                    if (ListPurchaseInMemoryFinal != null)
                    {
                        //missmatch found
                        InnerItemCount = 0;

                        for (InnerItemCount = 0; InnerItemCount < ListPurchaseInMemoryFinal.Count(); InnerItemCount++)
                        {
                            var RdPurchaseRecord = ListPurchaseInMemoryFinal[InnerItemCount];
                            // Flag 4 is set on both sides. The purchase record still receives the
                            // note's filing details, as in the earlier passes.
                            RdCdnraRecordForMismatch.ReconcilationFlag = 4;
                            RdPurchaseRecord.ReconcilationFlag = 4;
                            RdPurchaseRecord.FilingPeriodInAnx2 = RdCdnraRecordForMismatch.FilingPeriod;
                            RdPurchaseRecord.SupplierFilingDate = RdCdnraRecordForMismatch.SupplierFilingDate;
                            RdPurchaseRecord.SupplierFilingPeriod = RdCdnraRecordForMismatch.SupplierFilingPeriod;
                            RdPurchaseRecord.ITCAvailability = RdCdnraRecordForMismatch.ITCAvailability;
                            RdPurchaseRecord.ReasonItcUnavailability = RdCdnraRecordForMismatch.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            //updating cdnra details
                            var BlCDNRAUiList = DatabaseContextAutoFill.dbCDNRA.
                                Where(x => x.Ctin.ToUpper().Trim() ==
                                RdCdnraRecordForMismatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber ==
                                RdCdnraRecordForMismatch.DocumentNumber &&
                                x.NoteDate == RdCdnraRecordForMismatch.DocumentDate)?.ToList();
                            if (BlCDNRAUiList != null)
                            {
                                foreach (var Item in BlCDNRAUiList)
                                {
                                    Item.ReconcilationFlag = 4;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                //cdnra not in pr
                var ListCdnraNotInPurchaseReg = DataSourceAutoFillCDNRA
                    .Where(x => x.ReconcilationFlag != 1 &&
                    x.ReconcilationFlag != 2 &&
                    x.ReconcilationFlag != 3 &&
                    x.ReconcilationFlag != 4)?.ToList();
                // The notes remaining here found no purchase record outside flags 1, 2 and 3 that
                // agrees with them on GSTIN, type, number and date.
                if (ListCdnraNotInPurchaseReg == null) { ListCdnraNotInPurchaseReg = new List<AnnualPurchaseRegisterInfo>(); }

                if (ListCdnraNotInPurchaseReg != null)
                {

                    for (ItemCount = 0; ItemCount < ListCdnraNotInPurchaseReg.Count(); ItemCount++)
                    {
                        AnnualPurchaseRegisterInfo ItemCdnraNotInPR = ListCdnraNotInPurchaseReg[ItemCount];
                        // Only the note and its stored rows get flag 5. No purchase record is
                        // changed, and DatabaseContextSavedData is not saved in this step.
                        ItemCdnraNotInPR.ReconcilationFlag = 5;

                        //updating cdnra details
                        var BlCDNRAUiList = DatabaseContextAutoFill.dbCDNRA.
                            Where(x => x.Ctin.ToUpper().Trim() ==
                            ItemCdnraNotInPR.SupplierGstin.ToUpper().Trim() && x.NoteNumber == ItemCdnraNotInPR.DocumentNumber &&
                            x.NoteDate == ItemCdnraNotInPR.DocumentDate)?.ToList();

                        if (BlCDNRAUiList != null)
                        {
                            foreach (var Item in BlCDNRAUiList)
                            {
                                // Each stored row is saved as soon as its flag is set.
                                Item.ReconcilationFlag = 5;
                                DatabaseContextAutoFill.SaveChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception through Logger.DBError, passing ProgressPanel, and the method
                // returns normally, so the caller sees no exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
