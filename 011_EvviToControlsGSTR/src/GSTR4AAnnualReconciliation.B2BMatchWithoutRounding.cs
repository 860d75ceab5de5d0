/*
 * Reconciles supplier-reported B2B records against the purchase register in passes that run from
 * strictest to loosest, writing a numeric reconciliation flag onto both sides. Each pass selects
 * the B2B records not yet flagged by an earlier pass and looks for purchase-register records that
 * satisfy that pass's field comparison. For each match it copies the supplier's filing details
 * onto the register record, saves through DatabaseContextSavedData, then flags the matching dbB2B
 * rows in DatabaseContextAutoFill. The passes assign 1 (exact), 3 (probable), 2 (partial) and 4
 * (mismatch) in that order. Leftover B2B records become 5, and leftover register records of type
 * "I" become 7. Amounts are compared with plain equality and no rounding tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.Core;
using EvviTo.Controls.GSTR;
using System.Data.SqlClient;
using Syncfusion.XlsIO;
using System.Windows.Threading;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Windows.Controls.Primitives;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr4aAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// The order of the passes matters because each later pass selects by the flags the earlier
        /// ones set. A record matched by a stronger pass is therefore never reclassified by a
        /// weaker one in the same run. The exact pass only skips B2B records already flagged 1, so
        /// flags 2 to 5 left on B2B records from a previous run are worked out again.
        /// </summary>
        private void ReconcilationOfB2BDataWithoutRounding()
        {

            // Saves happen inside the loops one record at a time. If an exception stops the run
            // partway, everything saved before it stays saved and the remaining records keep
            // whatever flags they had.
            try
            {
                // Both counters are shared by every pass; each for statement resets them to zero
                // before use.
                int counter = 0;
                int innerCounter = 0;

                // Exact pass. A B2B record that finds no register match here keeps its flag and is
                // considered again by the probable pass.
                var Exact = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1).ToList();

                if (Exact == null) { Exact = new List<AnnualPurchaseRegisterInfo>(); }

                for (counter = 0; counter < Exact.Count(); counter++)
                {
                    AnnualPurchaseRegisterInfo rdB2bRecordForExactMatch = Exact[counter];

                    // All ten fields must agree: GSTIN is compared case-insensitively, and the
                    // document number is trimmed and compared case-insensitively. Date and every
                    // amount are compared exactly, so taxable 1000.00 against 1000.00 matches but
                    // 1000.00 against 1000.01 does not. The register side is not filtered by flag
                    // in this pass, so a register record can be matched by more than one B2B
                    // record, and the last one's filing details remain on it.
                    var rdPrRecordForExactMatch = DataSourcePurchaseReg.Where(x => ((x.SupplierGstin.ToUpper() == rdB2bRecordForExactMatch.SupplierGstin.ToUpper()
                    && x.DocumentType == rdB2bRecordForExactMatch.DocumentType
                    && x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForExactMatch.DocumentNumber.Trim().ToUpper()
                    && x.DocumentDate == rdB2bRecordForExactMatch.DocumentDate
                    && x.TaxableValue ==rdB2bRecordForExactMatch.TaxableValue
                    && x.TotalTax ==rdB2bRecordForExactMatch.TotalTax                    
                    && x.Igst ==rdB2bRecordForExactMatch.Igst                    
                    && x.Cess ==rdB2bRecordForExactMatch.Cess
                    && x.Cgst ==rdB2bRecordForExactMatch.Cgst
                    && x.Sgst ==rdB2bRecordForExactMatch.Sgst))).ToList();

                    if (rdPrRecordForExactMatch != null)
                    {
                        // Every matching register record is flagged, not only the first. With zero
                        // matches the body never runs and the B2B record stays unflagged.
                        for (innerCounter = 0; innerCounter < rdPrRecordForExactMatch.Count(); innerCounter++)
                        {
                            AnnualPurchaseRegisterInfo rdPr = rdPrRecordForExactMatch[innerCounter];

                            rdB2bRecordForExactMatch.ReconcilationFlag = 1;    //Exact Match
                            rdPr.ReconcilationFlag = 1;    //Exact Match
                            // The supplier-side details travel from the B2B record onto the
                            // register record, with FilingPeriod landing in FilingPeriodInAnx2.
                            rdPr.FilingPeriodInAnx2 = rdB2bRecordForExactMatch.FilingPeriod;
                            rdPr.SupplierFilingDate = rdB2bRecordForExactMatch.SupplierFilingDate;
                            rdPr.SupplierFilingPeriod = rdB2bRecordForExactMatch.SupplierFilingPeriod;
                            rdPr.ITCAvailability = rdB2bRecordForExactMatch.ITCAvailability;
                            rdPr.ReasonItcUnavailability = rdB2bRecordForExactMatch.ReasonItcUnavailability;
                            // Saved once per matched register record rather than once per pass.
                            DatabaseContextSavedData.SaveChanges();

                            // Finds the stored dbB2B rows for the same supplier, invoice number
                            // and date. Ctin is trimmed and upper-cased, but InvoiceNumber is
                            // compared as is. A number that differs only in case or surrounding
                            // spaces therefore flags the register record but leaves these rows
                            // unflagged.
                            var Invoice = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForExactMatch.SupplierGstin.ToUpper().Trim() &&
                                          x.InvoiceNumber == rdB2bRecordForExactMatch.DocumentNumber
                                          && x.InvoiceDate == rdB2bRecordForExactMatch.DocumentDate).ToList();

                            if (Invoice != null)
                            {
                                foreach (var item in Invoice)
                                {
                                    // Each dbB2B row gets the same flag as the pair and is saved
                                    // immediately.
                                    item.ReconcilationFlag = 1;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // Probable pass, over the B2B records the exact pass left unflagged.
                var Probable = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1).ToList();

                if (Probable == null) { Probable = new List<AnnualPurchaseRegisterInfo>(); }

                for (counter = 0; counter < Probable.Count(); counter++)
                {
                    AnnualPurchaseRegisterInfo rdB2bRecordForProbableMatch = Probable[counter];

                    // The number, date and amount tests are the same as in the exact pass, but
                    // only one of GSTIN and document type has to agree, and register records
                    // flagged 1 are skipped. Any pair where both agree was already taken by the
                    // exact pass, so a pair reaching here differs in exactly one of them. For
                    // example, an identical invoice filed under another GSTIN becomes 3.
                    var rdPrRecordForProbableMatch = DataSourcePurchaseReg.Where(x => (x.ReconcilationFlag != 1
                    && (x.SupplierGstin.ToUpper() == rdB2bRecordForProbableMatch.SupplierGstin.ToUpper()
                    || x.DocumentType == rdB2bRecordForProbableMatch.DocumentType)
                    && x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForProbableMatch.DocumentNumber.Trim().ToUpper()
                    && x.DocumentDate == rdB2bRecordForProbableMatch.DocumentDate
                    && x.TaxableValue ==rdB2bRecordForProbableMatch.TaxableValue
                    && x.TotalTax ==rdB2bRecordForProbableMatch.TotalTax                    
                    && x.Igst ==rdB2bRecordForProbableMatch.Igst                    
                    && x.Cess ==rdB2bRecordForProbableMatch.Cess
                    && x.Cgst ==rdB2bRecordForProbableMatch.Cgst
                    && x.Sgst ==rdB2bRecordForProbableMatch.Sgst)).ToList();

                    if (rdPrRecordForProbableMatch != null)
                    {
                        // Only flag 1 is excluded on the register side, so a register record
                        // flagged 3 earlier in this pass can be matched again by a later B2B
                        // record. That later match overwrites the copied filing details.
                        for (innerCounter = 0; innerCounter < rdPrRecordForProbableMatch.Count(); innerCounter++)
                        {
                            AnnualPurchaseRegisterInfo rdPr = rdPrRecordForProbableMatch[innerCounter];

                            rdB2bRecordForProbableMatch.ReconcilationFlag = 3;    // Probable Match
                            rdPr.ReconcilationFlag = 3;    // Probable Match 
                            rdPr.FilingPeriodInAnx2 = rdB2bRecordForProbableMatch.FilingPeriod;
                            rdPr.SupplierFilingDate = rdB2bRecordForProbableMatch.SupplierFilingDate;
                            rdPr.SupplierFilingPeriod = rdB2bRecordForProbableMatch.SupplierFilingPeriod;
                            rdPr.ITCAvailability = rdB2bRecordForProbableMatch.ITCAvailability;
                            rdPr.ReasonItcUnavailability = rdB2bRecordForProbableMatch.ReasonItcUnavailability;
                            // Same save sequence as the exact pass, with flag 3 written to the
                            // register record and the dbB2B rows.
                            DatabaseContextSavedData.SaveChanges();

                            var Invoice = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForProbableMatch.SupplierGstin.ToUpper().Trim() &&
                                          x.InvoiceNumber == rdB2bRecordForProbableMatch.DocumentNumber
                                          && x.InvoiceDate == rdB2bRecordForProbableMatch.DocumentDate).ToList();

                            if (Invoice != null)
                            {
                                foreach (var item in Invoice)
                                {
                                    item.ReconcilationFlag = 3;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // Partial pass, over B2B records with neither an exact nor a probable match.
                var PR = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();

                if (PR == null) { PR = new List<AnnualPurchaseRegisterInfo>(); }

                for (counter = 0; counter < PR.Count(); counter++)
                {
                    AnnualPurchaseRegisterInfo rdB2bRecordForPartialMatch = PR[counter];

                    // GSTIN and document type must both agree. Of the remaining eight fields
                    // (number, date, taxable value, total tax, IGST, cess, CGST and SGST), any
                    // seven must agree, since each OR branch drops exactly one of them. For
                    // example, the same invoice with taxable 1000 against 1010 passes the branch
                    // without taxable value and becomes 2. Two differing fields fail every branch
                    // and leave the pair to the mismatch pass.
                    var rdPrRecordForPartialMatch = DataSourcePurchaseReg.Where(x => (((x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3)
                                                    && x.SupplierGstin.ToUpper() == rdB2bRecordForPartialMatch.SupplierGstin.ToUpper()
                                                    && x.DocumentType == rdB2bRecordForPartialMatch.DocumentType
                                                    && ((x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue && x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst)
                                                    || (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue && x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cess == rdB2bRecordForPartialMatch.Cess && x.Sgst == rdB2bRecordForPartialMatch.Sgst)
                                                    || (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue && x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst)
                                                    || (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue && x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst)
                                                    || (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue && x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst)
                                                    || (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst)
                                                    || (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue && x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst)
                                                    || (x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue && x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst)
                                                    )))).ToList();

                    if (rdPrRecordForPartialMatch != null)
                    {
                        for (innerCounter = 0; innerCounter < rdPrRecordForPartialMatch.Count(); innerCounter++)
                        {
                            AnnualPurchaseRegisterInfo rdPr = rdPrRecordForPartialMatch[innerCounter];

                            rdB2bRecordForPartialMatch.ReconcilationFlag = 2;    // Partial Match
                            // Register records flagged 2 here are excluded from the mismatch pass
                            // and the final type "I" sweep.
                            rdPr.ReconcilationFlag = 2;    // Partial Match
                            rdPr.FilingPeriodInAnx2 = rdB2bRecordForPartialMatch.FilingPeriod;
                            rdPr.SupplierFilingDate = rdB2bRecordForPartialMatch.SupplierFilingDate;
                            rdPr.SupplierFilingPeriod = rdB2bRecordForPartialMatch.SupplierFilingPeriod;
                            rdPr.ITCAvailability = rdB2bRecordForPartialMatch.ITCAvailability;
                            rdPr.ReasonItcUnavailability = rdB2bRecordForPartialMatch.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            // The dbB2B lookup is the same as in the earlier passes, with the same
                            // as-is invoice number comparison.
                            var Invoice = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForPartialMatch.SupplierGstin.ToUpper().Trim() &&
                                          x.InvoiceNumber == rdB2bRecordForPartialMatch.DocumentNumber
                                          && x.InvoiceDate == rdB2bRecordForPartialMatch.DocumentDate).ToList();

                            if (Invoice != null)
                            {
                                foreach (var item in Invoice)
                                {
                                    item.ReconcilationFlag = 2;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                //Mismatch
                var Mismatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2).ToList();

                if (Mismatch == null) { Mismatch = new List<AnnualPurchaseRegisterInfo>(); }

                // Mismatch pass, over B2B records that failed the exact, probable and partial
                // tests.
                for (counter = 0; counter < Mismatch.Count(); counter++)
                {
                    AnnualPurchaseRegisterInfo rdB2bRecordForMismatch = Mismatch[counter];

                    // Only identity is checked: GSTIN, document type, document number and date
                    // must agree, and every amount is ignored. For example, an invoice with
                    // matching number and date but IGST 180 against 190 and a different taxable
                    // value lands here as 4.
                    var rdPrRecordForMismatch = DataSourcePurchaseReg.Where(x => ((x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2) &&
                    x.SupplierGstin.ToUpper() == rdB2bRecordForMismatch.SupplierGstin.ToUpper() &&
                    x.DocumentType == rdB2bRecordForMismatch.DocumentType &&
                    x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForMismatch.DocumentNumber.Trim().ToUpper() &&
                    x.DocumentDate == rdB2bRecordForMismatch.DocumentDate)).ToList();

                    if (rdPrRecordForMismatch != null)
                    {
                        for (innerCounter = 0; innerCounter < rdPrRecordForMismatch.Count(); innerCounter++)
                        {
                            AnnualPurchaseRegisterInfo inv = rdPrRecordForMismatch[innerCounter];

                            // A register record reached here differs from its B2B record in at
                            // least two fields, or in GSTIN plus type-independent amounts, but
                            // still shares its identity.
                            rdB2bRecordForMismatch.ReconcilationFlag = 4;    //Mismatch Match
                            inv.ReconcilationFlag = 4;    //Mismatch Match
                            inv.FilingPeriodInAnx2 = rdB2bRecordForMismatch.FilingPeriod;
                            inv.SupplierFilingDate = rdB2bRecordForMismatch.SupplierFilingDate;
                            inv.SupplierFilingPeriod = rdB2bRecordForMismatch.SupplierFilingPeriod;
                            inv.ITCAvailability = rdB2bRecordForMismatch.ITCAvailability;
                            inv.ReasonItcUnavailability = rdB2bRecordForMismatch.ReasonItcUnavailability;
                            DatabaseContextSavedData.SaveChanges();

                            var Invoice = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForMismatch.SupplierGstin.ToUpper().Trim() &&
                                          x.InvoiceNumber == rdB2bRecordForMismatch.DocumentNumber
                                          && x.InvoiceDate == rdB2bRecordForMismatch.DocumentDate).ToList();

                            if (Invoice != null)
                            {
                                foreach (var item in Invoice)
                                {
                                    item.ReconcilationFlag = 4;
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // B2B records that found no register record under any of the four passes become 5.
                // No register record is touched in this step.
                var B2bNotInPR = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();

                if (B2bNotInPR == null) { B2bNotInPR = new List<AnnualPurchaseRegisterInfo>(); }

                if (B2bNotInPR != null)
                {
                    for (counter = 0; counter < B2bNotInPR.Count(); counter++)
                    {
                        AnnualPurchaseRegisterInfo ItemB2bNotInPR = B2bNotInPR[counter];
                        ItemB2bNotInPR.ReconcilationFlag = 5;

                        // dbB2B rows are located the same way as in the passes above and flagged 5
                        // with a save per row.
                        var B2b = DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == ItemB2bNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == ItemB2bNotInPR.DocumentNumber
                                                && x.InvoiceDate == ItemB2bNotInPR.DocumentDate).ToList();
                        if (B2b != null)
                        {
                            foreach (var item in B2b)
                            {
                                item.ReconcilationFlag = 5;
                                DatabaseContextAutoFill.SaveChanges();
                            }
                        }
                    }
                }

                // Register records of document type "I" that no pass matched become 7. Register
                // records of other types that no pass matched keep their previous flag.
                var CN = DataSourcePurchaseReg.Where(x => x.DocumentType == "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();

                if (CN == null) { CN = new List<AnnualPurchaseRegisterInfo>(); }

                if (CN != null)
                {
                    for (counter = 0; counter < CN.Count(); counter++)
                    {
                        CN[counter].ReconcilationFlag = 7;
                        // Saved after each record, so a failure midway leaves the earlier ones
                        // flagged.
                        DatabaseContextSavedData.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the run at that point. It is passed to Logger.DBError along
                // with ProgressPanel and is not rethrown here.
                Logger.DBError(ex, ProgressPanel);
            }

        }
    }
}
