/*
 * Sorts credit/debit note rows from the GSTR-2B auto-fill source against the purchase register,
 * both held in memory, in a fixed run of passes: exact match (flag 1), probable (3), partial (2),
 * mismatch (4), not in purchase register (5) and not in GSTR-2B (6). Each pass only looks at rows
 * that earlier passes left unflagged, so the order of the passes decides which category a row
 * lands in. When a pair is found, both rows get the same flag, supplier filing details are copied
 * onto the register row, and the matching dbDocCdnr entities in DatabaseContextAutoFill get that
 * flag too. Amounts are compared with plain equality and no tolerance. At the end both database
 * contexts are saved, and any exception is logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr2B;
using System.Data.Entity;
using Syncfusion.XlsIO;
using System.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Shared;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Windows.Forms;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase      
    {
        /// <summary>
        /// Runs all six CDNR passes in order and then saves. A caller must have filled
        /// DataSourceAutoFillCDNR and DataSourcePurchaseReg first, because every pass reads and
        /// flags those two lists directly.
        /// </summary>
        private async Task ReconcilationOfCDNRDataWithoutRounding()
        {
            #region Reconcilation Of CDN Data Without Rounding

            try
            {
                int count = 0;


                /// Start Exact Matching
                ProgressPanel.progressText = "Processing for CDNR Exact Match...";
                // Gives the progress text a short pause to show before the synchronous matching
                // loop below starts; the same pause comes before every pass.
                await Task.Delay(20);

                // The exact pass takes every auto-fill row not already flagged 1. Because the list
                // is built once with ToList, flags set inside the loop do not change which rows
                // are visited.
                List<AnnualPurchaseRegisterInfo> per = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1).ToList();

               

                if (per == null)
                {
                    per = new List<AnnualPurchaseRegisterInfo>();
                }
                if (per != null)
                {
                    count = per.Count();
                    count = 0;
                    for (count = 0; count < per.Count(); count++)
                    {
                        var rdCdnrRecordForExactMatch = per[count];

                        // Takes the first register row, in list order, that is not yet flagged 1
                        // and agrees on every key. GSTIN is compared case-insensitively but
                        // untrimmed, and the document number is trimmed and case-folded. Date and
                        // all six amounts must be exactly equal, so 1800.00 against 1800.01 fails
                        // here. Because a register row becomes flag 1 as soon as it is paired,
                        // each register row pairs with at most one note in this pass.
                        var FindAndMatch = DataSourcePurchaseReg.FirstOrDefault(
                            x =>
                           
                                    (x.ReconcilationFlag != 1) &&
                                    (x.SupplierGstin.ToUpper() == rdCdnrRecordForExactMatch.SupplierGstin.ToUpper()) &&
                                    (x.DocumentType == rdCdnrRecordForExactMatch.DocumentType) &&
                                    (x.DocumentType != "I") &&
                                    (x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForExactMatch.DocumentNumber.Trim().ToUpper()) &&
                                    (x.DocumentDate == rdCdnrRecordForExactMatch.DocumentDate) &&
                                    (x.TaxableValue == rdCdnrRecordForExactMatch.TaxableValue) &&
                                    (x.TotalTax == rdCdnrRecordForExactMatch.TotalTax) &&
                                    (x.Igst == rdCdnrRecordForExactMatch.Igst) &&
                                    (x.Cess == rdCdnrRecordForExactMatch.Cess) &&
                                    (x.Cgst == rdCdnrRecordForExactMatch.Cgst) &&
                                    (x.Sgst == rdCdnrRecordForExactMatch.Sgst)
                            );

                        if (FindAndMatch != null)
                        {
                            // Both sides are flagged so that every later pass skips them. Later
                            // passes exclude flag 1 on both the auto-fill list and the register
                            // list.
                            rdCdnrRecordForExactMatch.ReconcilationFlag = 1;
                            FindAndMatch.ReconcilationFlag = 1;
                            // Copies the supplier-side filing period, filing date and ITC
                            // availability details onto the register row, so the register entry
                            // carries the GSTR-2B filing information of its paired note.
                            FindAndMatch.FilingPeriodInAnx2 = rdCdnrRecordForExactMatch.FilingPeriod;
                            FindAndMatch.SupplierFilingDate = rdCdnrRecordForExactMatch.SupplierFilingDate;
                            FindAndMatch.SupplierFilingPeriod = rdCdnrRecordForExactMatch.SupplierFilingPeriod;
                           
                            FindAndMatch.ITCAvailability = rdCdnrRecordForExactMatch.ITCAvailability;
                            FindAndMatch.ReasonItcUnavailability = rdCdnrRecordForExactMatch.ReasonItcUnavailability;

                            // Finds the stored note entities for this row by supplier GSTIN, note
                            // number and note date. Unlike the register comparison, note number
                            // and date are compared as stored, without trimming or case folding.
                            // Every entity returned gets the pass's flag, and these changes are
                            // what the final DatabaseContextAutoFill save writes.
                            var claimData = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrRecordForExactMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnrRecordForExactMatch.DocumentNumber && x.NoteDate == rdCdnrRecordForExactMatch.DocumentDate).ToList();
                            if (claimData != null)
                            {
                                foreach (DocCdnrData rec in claimData)
                                {

                                    rec.ReconcilationFlag = 1;
                                }
                            }
                        }
                    }
                }
                ///End Exact Matching


                /// Start Probable Matching
                ProgressPanel.progressText = "Processing for CDNR Probable Match...";
                // Same pause as above, before the probable-match pass.
                await Task.Delay(20);


                // Rebuilt after the exact pass, so it holds only auto-fill rows that did not get
                // flag 1.
                List<AnnualPurchaseRegisterInfo> Rec = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1).ToList();

                

                if (Rec == null)
                {
                    Rec = new List<AnnualPurchaseRegisterInfo>();
                }
                if (Rec != null)
                {
                    count = Rec.Count();
                    count = 0;
                    count = 0;
                    for (count = 0; count < Rec.Count(); count++)
                    {
                        var rdCdnrRecordForProbableMatch = Rec[count];

                        // Number, date and all amounts must still match exactly, but only one of
                        // GSTIN or document type needs to agree. A candidate that agrees on both
                        // would already have been taken by the exact pass. So this pass in
                        // practice catches notes where the GSTIN or the type differs. For example,
                        // a note whose register entry shows a different GSTIN but the same number,
                        // date and amounts gets flag 3.
                        var FindAndMatch = DataSourcePurchaseReg.FirstOrDefault(
                            x =>
                                (x.ReconcilationFlag != 1) &&
                                (x.ReconcilationFlag != 3) &&
                                (x.DocumentType != "I") &&
                                ((x.SupplierGstin.ToUpper() == rdCdnrRecordForProbableMatch.SupplierGstin.ToUpper()) ||
                                (x.DocumentType == rdCdnrRecordForProbableMatch.DocumentType)) &&
                                (x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForProbableMatch.DocumentNumber.Trim().ToUpper()) &&
                                (x.DocumentDate == rdCdnrRecordForProbableMatch.DocumentDate) &&
                                (x.TaxableValue == rdCdnrRecordForProbableMatch.TaxableValue) &&
                                (x.TotalTax == rdCdnrRecordForProbableMatch.TotalTax) &&
                                (x.Igst == rdCdnrRecordForProbableMatch.Igst) &&
                                (x.Cess == rdCdnrRecordForProbableMatch.Cess) &&
                                (x.Cgst == rdCdnrRecordForProbableMatch.Cgst) &&
                                (x.Sgst == rdCdnrRecordForProbableMatch.Sgst)
                           );

                        if (FindAndMatch != null)
                        {

                            // Flag 3 marks a probable pair on both sides. The following passes
                            // exclude it along with 1.
                            rdCdnrRecordForProbableMatch.ReconcilationFlag = 3;
                            FindAndMatch.ReconcilationFlag = 3;
                            FindAndMatch.FilingPeriodInAnx2 = rdCdnrRecordForProbableMatch.FilingPeriod;
                            FindAndMatch.SupplierFilingDate = rdCdnrRecordForProbableMatch.SupplierFilingDate;
                            FindAndMatch.SupplierFilingPeriod = rdCdnrRecordForProbableMatch.SupplierFilingPeriod;
                            
                            FindAndMatch.ITCAvailability = rdCdnrRecordForProbableMatch.ITCAvailability;
                            FindAndMatch.ReasonItcUnavailability = rdCdnrRecordForProbableMatch.ReasonItcUnavailability;


                            var claimData = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrRecordForProbableMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnrRecordForProbableMatch.DocumentNumber && x.NoteDate == rdCdnrRecordForProbableMatch.DocumentDate).ToList();
                            if (claimData != null)
                            {
                                foreach (DocCdnrData rec in claimData)
                                {
                                    rec.ReconcilationFlag = 3;
                                }
                            }
                        }
                    }
                }
                ///End Probable Matching


                /// Start Partial Matching
                ProgressPanel.progressText = "Processing for CDNR Partial Match...";
                await Task.Delay(20);

                // The partial pass is limited to rows still without flag 1, 2 or 3 and to document
                // types other than "I", matching the register-side filter used in the earlier
                // passes.
                List<AnnualPurchaseRegisterInfo> per1 = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 && x.DocumentType != "I").ToList();


                if (per1 == null)
                {
                    per1 = new List<AnnualPurchaseRegisterInfo>();
                }
                if (per1 != null)
                {
                    count = per1.Count();
                    count = 0;
                    count = 0;
                    for (count = 0; count < per1.Count(); count++)
                    {
                        var rdCdnrRecordForPartialMatch = per1[count];

                        // GSTIN and document type must both agree. Each of the eight alternatives
                        // then drops exactly one of these fields: Sgst, Cgst, Cess, Igst,
                        // TotalTax, TaxableValue, DocumentDate and DocumentNumber, in that order.
                        // So a pair qualifies when at most one of those eight fields differs. For
                        // example, the same note with taxable value 1000.00 in the register and
                        // 1000.50 in GSTR-2B, everything else equal, meets the sixth alternative
                        // and gets flag 2.
                        var FindAndMatch = DataSourcePurchaseReg.FirstOrDefault(
                            x =>
                                (x.ReconcilationFlag != 1) &&
                                (x.ReconcilationFlag != 3) &&
                                (x.ReconcilationFlag != 2) &&
                                (x.SupplierGstin.ToUpper() == rdCdnrRecordForPartialMatch.SupplierGstin.ToUpper()) &&
                                (x.DocumentType == rdCdnrRecordForPartialMatch.DocumentType) &&
                                (
                                ((x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdCdnrRecordForPartialMatch.TaxableValue) && (x.TotalTax == rdCdnrRecordForPartialMatch.TotalTax) && (x.Igst == rdCdnrRecordForPartialMatch.Igst) && (x.Cess == rdCdnrRecordForPartialMatch.Cess) && (x.Cgst == rdCdnrRecordForPartialMatch.Cgst))
                                ||
                                ((x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdCdnrRecordForPartialMatch.TaxableValue) && (x.TotalTax == rdCdnrRecordForPartialMatch.TotalTax) && (x.Igst == rdCdnrRecordForPartialMatch.Igst) && (x.Cess == rdCdnrRecordForPartialMatch.Cess) && (x.Sgst == rdCdnrRecordForPartialMatch.Sgst))
                                ||

                                ((x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdCdnrRecordForPartialMatch.TaxableValue) && (x.TotalTax == rdCdnrRecordForPartialMatch.TotalTax) && (x.Igst == rdCdnrRecordForPartialMatch.Igst) && (x.Cgst == rdCdnrRecordForPartialMatch.Cgst) && (x.Sgst == rdCdnrRecordForPartialMatch.Sgst))

                                ||
                                ((x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdCdnrRecordForPartialMatch.TaxableValue) && (x.TotalTax == rdCdnrRecordForPartialMatch.TotalTax) && (x.Cess == rdCdnrRecordForPartialMatch.Cess) && (x.Cgst == rdCdnrRecordForPartialMatch.Cgst) && (x.Sgst == rdCdnrRecordForPartialMatch.Sgst))

                                ||
                                ((x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdCdnrRecordForPartialMatch.TaxableValue) && (x.Igst == rdCdnrRecordForPartialMatch.Igst) && (x.Cess == rdCdnrRecordForPartialMatch.Cess) && (x.Cgst == rdCdnrRecordForPartialMatch.Cgst) && (x.Sgst == rdCdnrRecordForPartialMatch.Sgst))
                                ||

                                ((x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == rdCdnrRecordForPartialMatch.DocumentDate) && (x.TotalTax == rdCdnrRecordForPartialMatch.TotalTax) && (x.Igst == rdCdnrRecordForPartialMatch.Igst) && (x.Cess == rdCdnrRecordForPartialMatch.Cess) && (x.Cgst == rdCdnrRecordForPartialMatch.Cgst) && (x.Sgst == rdCdnrRecordForPartialMatch.Sgst))

                                ||
                                ((x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.TaxableValue == rdCdnrRecordForPartialMatch.TaxableValue) && (x.TotalTax == rdCdnrRecordForPartialMatch.TotalTax) && (x.Igst == rdCdnrRecordForPartialMatch.Igst) && (x.Cess == rdCdnrRecordForPartialMatch.Cess) && (x.Cgst == rdCdnrRecordForPartialMatch.Cgst) && (x.Sgst == rdCdnrRecordForPartialMatch.Sgst))
                                ||

                                ((x.DocumentDate == rdCdnrRecordForPartialMatch.DocumentDate) && (x.TaxableValue == rdCdnrRecordForPartialMatch.TaxableValue) && (x.TotalTax == rdCdnrRecordForPartialMatch.TotalTax) && (x.Igst == rdCdnrRecordForPartialMatch.Igst) && (x.Cess == rdCdnrRecordForPartialMatch.Cess) && (x.Cgst == rdCdnrRecordForPartialMatch.Cgst) && (x.Sgst == rdCdnrRecordForPartialMatch.Sgst))
                                )
                           );

                        if (FindAndMatch != null)
                        {

                            // Flag 2 marks a partial pair. A row with two or more differing fields
                            // is left for the mismatch pass.
                            rdCdnrRecordForPartialMatch.ReconcilationFlag = 2;
                            FindAndMatch.ReconcilationFlag = 2;
                            FindAndMatch.FilingPeriodInAnx2 = rdCdnrRecordForPartialMatch.FilingPeriod;
                            FindAndMatch.SupplierFilingDate = rdCdnrRecordForPartialMatch.SupplierFilingDate;
                            FindAndMatch.SupplierFilingPeriod = rdCdnrRecordForPartialMatch.SupplierFilingPeriod;
                            
                            FindAndMatch.ITCAvailability = rdCdnrRecordForPartialMatch.ITCAvailability;
                            FindAndMatch.ReasonItcUnavailability = rdCdnrRecordForPartialMatch.ReasonItcUnavailability;


                            var claimData = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrRecordForPartialMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnrRecordForPartialMatch.DocumentNumber && x.NoteDate == rdCdnrRecordForPartialMatch.DocumentDate).ToList();
                            if (claimData != null)
                            {
                                foreach (DocCdnrData rec in claimData)
                                {
                                    rec.ReconcilationFlag = 2;
                                }
                            }
                        }
                    }
                }
                ///End Partial Matching


                /// Start Mismatch
                ProgressPanel.progressText = "Processing for CDNR Mismatch...";
                await Task.Delay(20);

                // Takes the auto-fill rows still unflagged by the three matching passes. Rows of
                // type "I" can appear here, but the register filter below never pairs them.
                List<AnnualPurchaseRegisterInfo> test = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();


                if (test == null)
                {
                    test = new List<AnnualPurchaseRegisterInfo>();
                }
                if (test != null)
                {
                    count = test.Count();
                    count = 0;
                    count = 0;
                    for (count = 0; count < test.Count(); count++)
                    {
                        var rdCdnrRecordForMismatch = test[count];

                        // Identity only: GSTIN, type, trimmed number and date must agree, and
                        // amounts are ignored. Register rows already flagged 4 are excluded too,
                        // so each register row is consumed by at most one note in this pass.
                        var FindAndMatch = DataSourcePurchaseReg.FirstOrDefault(
                            x =>
                                (x.ReconcilationFlag != 1) &&
                                (x.ReconcilationFlag != 2) &&
                                (x.ReconcilationFlag != 3) &&
                                (x.ReconcilationFlag != 4) &&
                                (x.DocumentType != "I") &&
                                (x.SupplierGstin.ToUpper() == rdCdnrRecordForMismatch.SupplierGstin.ToUpper()) &&
                                (x.DocumentType == rdCdnrRecordForMismatch.DocumentType) &&
                                (x.DocumentNumber.Trim().ToUpper() == rdCdnrRecordForMismatch.DocumentNumber.Trim().ToUpper()) &&
                                (x.DocumentDate == rdCdnrRecordForMismatch.DocumentDate)
                           );

                        if (FindAndMatch != null)
                        {

                            // Flag 4 records that the note exists on both sides with the same
                            // identity but with amounts differing in more than one field.
                            rdCdnrRecordForMismatch.ReconcilationFlag = 4;
                            FindAndMatch.ReconcilationFlag = 4;
                            FindAndMatch.FilingPeriodInAnx2 = rdCdnrRecordForMismatch.FilingPeriod;
                            FindAndMatch.SupplierFilingDate = rdCdnrRecordForMismatch.SupplierFilingDate;
                            FindAndMatch.SupplierFilingPeriod = rdCdnrRecordForMismatch.SupplierFilingPeriod;
                            
                            FindAndMatch.ITCAvailability = rdCdnrRecordForMismatch.ITCAvailability;
                            FindAndMatch.ReasonItcUnavailability = rdCdnrRecordForMismatch.ReasonItcUnavailability;


                            var claimData = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == rdCdnrRecordForMismatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == rdCdnrRecordForMismatch.DocumentNumber && x.NoteDate == rdCdnrRecordForMismatch.DocumentDate).ToList();
                            if (claimData != null)
                            {
                                foreach (DocCdnrData rec in claimData)
                                {
                                    rec.ReconcilationFlag = 4;
                                }
                            }
                        }
                    }
                }
                ///End Mismatch


                /// Start Not in PR
                ProgressPanel.progressText = "Processing for CDNR Not in Purchase Register...";
                await Task.Delay(20);

                // Whatever auto-fill rows remain after flags 1 to 4 found no register counterpart.
                List<AnnualPurchaseRegisterInfo> rec1 = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();


                if (rec1 == null)
                {
                    rec1 = new List<AnnualPurchaseRegisterInfo>();
                }
                if (rec1 != null)
                {
                    count = rec1.Count();
                    count = 0;
                    count = 0;
                    for (count = 0; count < rec1.Count(); count++)
                    {
                        var ItemCdnrNotInPR = rec1[count];

                        // Flag 5 is set on the in-memory row, and the lookup below sets it on the
                        // stored note entities, so both views agree.
                        ItemCdnrNotInPR.ReconcilationFlag = 5;


                        // Same entity lookup as in the matching passes. Here no register row is
                        // involved, so no filing details are copied.
                        var claimData = DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == ItemCdnrNotInPR.SupplierGstin.ToUpper().Trim() && x.NoteNumber == ItemCdnrNotInPR.DocumentNumber && x.NoteDate == ItemCdnrNotInPR.DocumentDate).ToList();
                        if (claimData != null)
                        {
                            foreach (DocCdnrData item in claimData)
                            {
                                item.ReconcilationFlag = 5;
                            }
                        }
                    }

                }
                ///End Not in PR


                /// Start Not in GSTR-2B
                ProgressPanel.progressText = "Processing for CDNR Not in GSTR-2B...";
                await Task.Delay(20);

                // Register rows of non-"I" type that no note claimed in passes 1 to 4 are the ones
                // missing from GSTR-2B.
                List<AnnualPurchaseRegisterInfo> ss = DataSourcePurchaseReg.Where(x => x.DocumentType != "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();


                if (ss == null)
                {
                    ss = new List<AnnualPurchaseRegisterInfo>();
                }
                if (ss != null)
                {
                    count = ss.Count();
                    count = 0;
                    count = 0;
                    for (count = 0; count < ss.Count(); count++)
                    {
                        var itemPr = ss[count];

                        // Flag 6 is set only on the in-memory register row. There is no GSTR-2B
                        // note entity to update for these.
                        itemPr.ReconcilationFlag = 6;

                    }
                }
                ///End Not in GSTR-2B


                ProgressPanel.progressText = "Saving Processing result CDNR...";
                await Task.Delay(20);

                // Saves DatabaseContextSavedData before the auto-fill context. Each save writes
                // only the changes that its own context tracks.
                await DatabaseContextSavedData.SaveChangesAsync();
                // This save writes the flags set on the dbDocCdnr entities during the passes.
                await DatabaseContextAutoFill.SaveChangesAsync();

            }
            catch (Exception ex)
            {
                // An exception in any pass ends the method before the remaining passes and both
                // saves run. Flags already set in memory stay set, while nothing from this run
                // reaches the database.
                Logger.DBError(ex, ProgressPanel);
            }

            #endregion
        }
    }
}
