/*
 * Reconciles supplier credit and debit note records in DataSourceAutoFillCDNR against purchase
 * register entries in DataSourcePurchaseReg, then writes the resulting status back through two
 * database contexts. The passes run in a fixed order: exact, probable, partial and mismatch, then
 * leftovers on each side. Each pass looks only at records not yet flagged by an earlier pass, so
 * moving or reordering passes changes which status a record ends with. A matched register entry
 * gets the supplier's flag and filing details and is saved through DatabaseContextSavedData. The
 * matching rows in DatabaseContextAutoFill.dbCDNR are found by counterparty GSTIN, note number and
 * note date, then flagged and saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.AnnualPurchaseRegisterModel;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        #region Methods:

        #region Matching:

        /// <summary>
        /// Amounts are compared with plain equality and never rounded, so a one-paisa difference in
        /// any tax column moves a pair out of the exact and probable passes. The same difference
        /// can still land the pair in partial or mismatch. Every change is saved as soon as it is
        /// made, so an exception part-way leaves earlier updates saved and skips the later passes.
        /// </summary>
        private void ReconcilationOfCDNRDataWithoutRounding()
        {
            try
            {
                // Shared loop counter for the inner loops of all four matching passes; each inner
                // loop resets it to zero before use.
                int CdnrRecord1;
                // The list is taken with ToList, so flags set during this pass do not remove
                // records from it while it is being walked.
                var getAllNotReconciledB2bData = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch)).ToList();
                if (getAllNotReconciledB2bData == null)
                {
                    getAllNotReconciledB2bData = new List<AnnualPurchaseRegisterInfo>();
                }

                // For each supplier record still open, the register is searched for entries that
                // agree on every identifying field and every amount.
                for (int rdCdnrRecord = 0; rdCdnrRecord < getAllNotReconciledB2bData.Count(); rdCdnrRecord++)
                {
                    AnnualPurchaseRegisterInfo RdCDNRRecordForExactMatch = getAllNotReconciledB2bData[rdCdnrRecord];
                    // GSTIN is compared ignoring case, and document number ignoring case and
                    // surrounding spaces. Date, type, taxable value, total tax, IGST, cess, CGST
                    // and SGST must be exactly equal.
                    var rdCdnr = DataSourcePurchaseReg.Where(x => x.SupplierGstin.ToUpper() == RdCDNRRecordForExactMatch.SupplierGstin.ToUpper() && x.DocumentType == RdCDNRRecordForExactMatch.DocumentType && x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForExactMatch.DocumentNumber.Trim().ToUpper()
                                                    && x.DocumentDate == RdCDNRRecordForExactMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForExactMatch.TaxableValue && x.TotalTax == RdCDNRRecordForExactMatch.TotalTax
                                                    && x.Igst == RdCDNRRecordForExactMatch.Igst && x.Cess == RdCDNRRecordForExactMatch.Cess && x.Cgst == RdCDNRRecordForExactMatch.Cgst && x.Sgst == RdCDNRRecordForExactMatch.Sgst).ToList();
                    if (rdCdnr != null)
                    {
                        // One supplier record can match several register entries; each of them is
                        // flagged and stamped with the same supplier details. The supplier record
                        // is flagged only when at least one match exists.
                        for (CdnrRecord1 = 0; CdnrRecord1 < rdCdnr.Count(); CdnrRecord1++)
                        {
                            AnnualPurchaseRegisterInfo PR = rdCdnr[CdnrRecord1];
                            // Setting this flag is what keeps the record out of the later passes,
                            // which filter on it.
                            RdCDNRRecordForExactMatch.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.ExactMatch);
                            PR.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.ExactMatch);
                            // Supplier-side filing period, filing date, ITC availability and the
                            // reason for unavailability are copied onto the register entry, so the
                            // register shows what the supplier reported.
                            PR.FilingPeriodInAnx2 = RdCDNRRecordForExactMatch.FilingPeriod;
                            PR.SupplierFilingDate = RdCDNRRecordForExactMatch.SupplierFilingDate;
                            PR.SupplierFilingPeriod = RdCDNRRecordForExactMatch.SupplierFilingPeriod;
                            PR.ITCAvailability = RdCDNRRecordForExactMatch.ITCAvailability;
                            PR.ReasonItcUnavailability = RdCDNRRecordForExactMatch.ReasonItcUnavailability;

                            // Called once per matched register entry, so each match is written
                            // before the supplier-side rows are updated.
                            DatabaseContextSavedData.SaveChanges();

                            // The counterparty GSTIN is trimmed and upper-cased, but note number
                            // and date must equal the supplier record's values exactly. A row
                            // whose number differs only in case or spacing is not updated here,
                            // even though the register match above ignored those differences.
                            var cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == RdCDNRRecordForExactMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == RdCDNRRecordForExactMatch.DocumentNumber && x.NoteDate == RdCDNRRecordForExactMatch.DocumentDate).ToList();
                            if (cdnr != null)
                            {
                                foreach (var item in cdnr)
                                {
                                    // Every dbCDNR row found for the note gets the same flag as
                                    // the register entry, so both sides show one status.
                                    item.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.ExactMatch);
                                    // The save runs synchronously and repeats for each row, so
                                    // it never overlaps the next query on the same context.
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // Taken after the exact pass has saved its flags, so records matched exactly are
                // already excluded.
                var getAllNotReconciledB2bData1 = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch)).ToList();
                if (getAllNotReconciledB2bData1 == null)
                {
                    getAllNotReconciledB2bData1 = new List<AnnualPurchaseRegisterInfo>();
                }

                for (int rdCdnrRecord = 0; rdCdnrRecord < getAllNotReconciledB2bData1.Count(); rdCdnrRecord++)
                {
                    AnnualPurchaseRegisterInfo RdCDNRRecordForProbableMatch = getAllNotReconciledB2bData1[rdCdnrRecord];
                    // Register entries already matched exactly are skipped. Either the GSTIN or
                    // the document type is enough, but number, date and all amounts must still
                    // agree. Example: same document type, number, date and amounts, but a
                    // different GSTIN, gives a probable match.
                    var rdCdnr = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch) &&
                                                (x.SupplierGstin.ToUpper() == RdCDNRRecordForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == RdCDNRRecordForProbableMatch.DocumentType) && x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForProbableMatch.DocumentNumber.Trim().ToUpper()
                                                    && x.DocumentDate == RdCDNRRecordForProbableMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForProbableMatch.TaxableValue && x.TotalTax == RdCDNRRecordForProbableMatch.TotalTax
                                                    && x.Igst == RdCDNRRecordForProbableMatch.Igst && x.Cess == RdCDNRRecordForProbableMatch.Cess && x.Cgst == RdCDNRRecordForProbableMatch.Cgst && x.Sgst == RdCDNRRecordForProbableMatch.Sgst).ToList();
                    if (rdCdnr != null)
                    {
                        for (CdnrRecord1 = 0; CdnrRecord1 < rdCdnr.Count(); CdnrRecord1++)
                        {
                            AnnualPurchaseRegisterInfo PR = rdCdnr[CdnrRecord1];
                            // Overwrites any earlier flag on this supplier record and every
                            // matched register entry with ProbableMatch.
                            RdCDNRRecordForProbableMatch.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.ProbableMatch);
                            PR.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.ProbableMatch);
                            PR.FilingPeriodInAnx2 = RdCDNRRecordForProbableMatch.FilingPeriod;
                            PR.SupplierFilingDate = RdCDNRRecordForProbableMatch.SupplierFilingDate;
                            PR.SupplierFilingPeriod = RdCDNRRecordForProbableMatch.SupplierFilingPeriod;
                            PR.ITCAvailability = RdCDNRRecordForProbableMatch.ITCAvailability;
                            PR.ReasonItcUnavailability = RdCDNRRecordForProbableMatch.ReasonItcUnavailability;

                            // Saved before the dbCDNR lookup, in the same order as in the exact
                            // pass.
                            DatabaseContextSavedData.SaveChanges();

                            // Same lookup key as in the exact pass, so rows are found by GSTIN,
                            // note number and date, never by document type.
                            var cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == RdCDNRRecordForProbableMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == RdCDNRRecordForProbableMatch.DocumentNumber && x.NoteDate == RdCDNRRecordForProbableMatch.DocumentDate).ToList();
                            if (cdnr != null)
                            {
                                foreach (var item in cdnr)
                                {
                                    item.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.ProbableMatch);
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // Only supplier records flagged neither exact nor probable are tried for a partial
                // match.
                var getAllNotReconciledCdnData1 = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch) &&
                                                    x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ProbableMatch)).ToList();
                if (getAllNotReconciledCdnData1 == null)
                {
                    getAllNotReconciledCdnData1 = new List<AnnualPurchaseRegisterInfo>();
                }

                for (int rdCdnrRecord = 0; rdCdnrRecord < getAllNotReconciledCdnData1.Count(); rdCdnrRecord++)
                {
                    AnnualPurchaseRegisterInfo RdCDNRRecordForPartialMatch = getAllNotReconciledCdnData1[rdCdnrRecord];
                    // GSTIN and document type must both match. The alternatives then each drop one
                    // field and require all the others. The first seven keep the document number
                    // and drop, in turn, SGST, CGST, cess, IGST, total tax, taxable value or date.
                    // The last drops the number and requires date and every amount. Example: CGST
                    // 90 against 91 with everything else equal meets the second alternative.
                    var rdCdnr = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch) && x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ProbableMatch) && x.SupplierGstin.ToUpper() == RdCDNRRecordForPartialMatch.SupplierGstin.ToUpper() && x.DocumentType == RdCDNRRecordForPartialMatch.DocumentType
                                                        && (((x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == RdCDNRRecordForPartialMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForPartialMatch.TaxableValue && x.TotalTax == RdCDNRRecordForPartialMatch.TotalTax && x.Igst == RdCDNRRecordForPartialMatch.Igst && x.Cess == RdCDNRRecordForPartialMatch.Cess && x.Cgst == RdCDNRRecordForPartialMatch.Cgst))
                                                        || ((x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == RdCDNRRecordForPartialMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForPartialMatch.TaxableValue && x.TotalTax == RdCDNRRecordForPartialMatch.TotalTax && x.Igst == RdCDNRRecordForPartialMatch.Igst && x.Cess == RdCDNRRecordForPartialMatch.Cess && x.Sgst == RdCDNRRecordForPartialMatch.Sgst))
                                                        || ((x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == RdCDNRRecordForPartialMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForPartialMatch.TaxableValue && x.TotalTax == RdCDNRRecordForPartialMatch.TotalTax && x.Igst == RdCDNRRecordForPartialMatch.Igst && x.Cgst == RdCDNRRecordForPartialMatch.Cgst && x.Sgst == RdCDNRRecordForPartialMatch.Sgst))
                                                        || ((x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == RdCDNRRecordForPartialMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForPartialMatch.TaxableValue && x.TotalTax == RdCDNRRecordForPartialMatch.TotalTax && x.Cess == RdCDNRRecordForPartialMatch.Cess && x.Cgst == RdCDNRRecordForPartialMatch.Cgst && x.Sgst == RdCDNRRecordForPartialMatch.Sgst))
                                                        || ((x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == RdCDNRRecordForPartialMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForPartialMatch.TaxableValue && x.Igst == RdCDNRRecordForPartialMatch.Igst && x.Cess == RdCDNRRecordForPartialMatch.Cess && x.Cgst == RdCDNRRecordForPartialMatch.Cgst && x.Sgst == RdCDNRRecordForPartialMatch.Sgst))
                                                        || ((x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.DocumentDate == RdCDNRRecordForPartialMatch.DocumentDate && x.TotalTax == RdCDNRRecordForPartialMatch.TotalTax && x.Igst == RdCDNRRecordForPartialMatch.Igst && x.Cess == RdCDNRRecordForPartialMatch.Cess && x.Cgst == RdCDNRRecordForPartialMatch.Cgst && x.Sgst == RdCDNRRecordForPartialMatch.Sgst))
                                                        || ((x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForPartialMatch.DocumentNumber.Trim().ToUpper()) && (x.TaxableValue == RdCDNRRecordForPartialMatch.TaxableValue && x.TotalTax == RdCDNRRecordForPartialMatch.TotalTax && x.Igst == RdCDNRRecordForPartialMatch.Igst && x.Cess == RdCDNRRecordForPartialMatch.Cess && x.Cgst == RdCDNRRecordForPartialMatch.Cgst && x.Sgst == RdCDNRRecordForPartialMatch.Sgst))
                                                        || ((x.DocumentDate == RdCDNRRecordForPartialMatch.DocumentDate && x.TaxableValue == RdCDNRRecordForPartialMatch.TaxableValue && x.TotalTax == RdCDNRRecordForPartialMatch.TotalTax && x.Igst == RdCDNRRecordForPartialMatch.Igst && x.Cess == RdCDNRRecordForPartialMatch.Cess && x.Cgst == RdCDNRRecordForPartialMatch.Cgst && x.Sgst == RdCDNRRecordForPartialMatch.Sgst)))).ToList();
                    if (rdCdnr != null)
                    {
                        for (CdnrRecord1 = 0; CdnrRecord1 < rdCdnr.Count(); CdnrRecord1++)
                        {
                            AnnualPurchaseRegisterInfo PR = rdCdnr[CdnrRecord1];
                            // Set inside the inner loop, so a supplier record without any partial
                            // candidate keeps its earlier flag and is retried in the mismatch
                            // pass.
                            RdCDNRRecordForPartialMatch.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.PartialMatch);
                            PR.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.PartialMatch);
                            PR.FilingPeriodInAnx2 = RdCDNRRecordForPartialMatch.FilingPeriod;
                            PR.SupplierFilingDate = RdCDNRRecordForPartialMatch.SupplierFilingDate;
                            PR.SupplierFilingPeriod = RdCDNRRecordForPartialMatch.SupplierFilingPeriod;
                            PR.ITCAvailability = RdCDNRRecordForPartialMatch.ITCAvailability;
                            PR.ReasonItcUnavailability = RdCDNRRecordForPartialMatch.ReasonItcUnavailability;

                            // Saves the register-side flag and copied filing details for this
                            // partial match.
                            DatabaseContextSavedData.SaveChanges();

                            // Rows are found by GSTIN, note number and note date, so a register
                            // entry matched through the date-dropping alternative still updates
                            // rows carrying the supplier's own date.
                            var cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == RdCDNRRecordForPartialMatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == RdCDNRRecordForPartialMatch.DocumentNumber && x.NoteDate == RdCDNRRecordForPartialMatch.DocumentDate).ToList();
                            if (cdnr != null)
                            {
                                foreach (var item in cdnr)
                                {
                                    item.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.PartialMatch);
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // Only supplier records flagged by none of the first three passes reach the
                // mismatch pass.
                var getAllNotReconciledCdnData2 = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch)
                                                && x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ProbableMatch) && x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.PartialMatch)).ToList();
                if (getAllNotReconciledCdnData2 == null)
                {
                    getAllNotReconciledCdnData2 = new List<AnnualPurchaseRegisterInfo>();
                }

                for (int rdCdnrRecord = 0; rdCdnrRecord < getAllNotReconciledCdnData2.Count(); rdCdnrRecord++)
                {
                    AnnualPurchaseRegisterInfo RdCDNRRecordForMismatch = getAllNotReconciledCdnData2[rdCdnrRecord];
                    // Only identity fields are compared: GSTIN, document type, trimmed and
                    // case-insensitive number, and date. Amounts are ignored, so any remaining
                    // same-document pair with differing amounts is flagged Mismatch.
                    var rdCdnr = DataSourcePurchaseReg.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch) && x.ReconcilationFlag !=
                    Convert.ToByte(ReconcilationFlag.ProbableMatch) && x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.PartialMatch)
                                                 && x.SupplierGstin.ToUpper() == RdCDNRRecordForMismatch.SupplierGstin.ToUpper() && x.DocumentType == RdCDNRRecordForMismatch.DocumentType && x.DocumentNumber.Trim().ToUpper() == RdCDNRRecordForMismatch.DocumentNumber.Trim().ToUpper()
                                                      && x.DocumentDate == RdCDNRRecordForMismatch.DocumentDate).ToList();
                    if (rdCdnr != null)
                    {
                        for (CdnrRecord1 = 0; CdnrRecord1 < rdCdnr.Count(); CdnrRecord1++)
                        {
                            AnnualPurchaseRegisterInfo PR = rdCdnr[CdnrRecord1];
                            // Mismatch is the last pairing status; a supplier record that still
                            // has no register counterpart falls through to NotInPurchaseRegister
                            // below.
                            RdCDNRRecordForMismatch.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.Mismatch);
                            PR.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.Mismatch);
                            PR.FilingPeriodInAnx2 = RdCDNRRecordForMismatch.FilingPeriod;
                            PR.SupplierFilingDate = RdCDNRRecordForMismatch.SupplierFilingDate;
                            PR.SupplierFilingPeriod = RdCDNRRecordForMismatch.SupplierFilingPeriod;
                            PR.ITCAvailability = RdCDNRRecordForMismatch.ITCAvailability;
                            PR.ReasonItcUnavailability = RdCDNRRecordForMismatch.ReasonItcUnavailability;

                            // Saves the register-side flag and filing details for this mismatch
                            // before the supplier rows are updated.
                            DatabaseContextSavedData.SaveChanges();

                            // Same GSTIN, note number and note date lookup as the earlier passes.
                            var cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == RdCDNRRecordForMismatch.SupplierGstin.ToUpper().Trim() && x.NoteNumber == RdCDNRRecordForMismatch.DocumentNumber && x.NoteDate == RdCDNRRecordForMismatch.DocumentDate).ToList();
                            if (cdnr != null)
                            {
                                foreach (var item in cdnr)
                                {
                                    item.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.Mismatch);
                                    DatabaseContextAutoFill.SaveChanges();
                                }
                            }
                        }
                    }
                }

                // Supplier records left after all four passes have no register counterpart by any
                // of the rules above.
                var getAllNotReconciledCdnData4 = DataSourceAutoFillCDNR.Where(x => x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ExactMatch) && x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.ProbableMatch) && x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.PartialMatch) && x.ReconcilationFlag != Convert.ToByte(ReconcilationFlag.Mismatch)).ToList();
                if (getAllNotReconciledCdnData4 == null)
                {
                    getAllNotReconciledCdnData4 = new List<AnnualPurchaseRegisterInfo>();
                }

                if (getAllNotReconciledCdnData4 != null)
                {
                    for (int rdCdnrRecord = 0; rdCdnrRecord < getAllNotReconciledCdnData4.Count(); rdCdnrRecord++)
                    {
                        AnnualPurchaseRegisterInfo ItemCdnrNotInPR = getAllNotReconciledCdnData4[rdCdnrRecord];
                        // Only the in-memory record and the dbCDNR rows are flagged here. No
                        // register entry is involved, so DatabaseContextSavedData is not saved in
                        // this loop.
                        ItemCdnrNotInPR.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.NotInPurchaseRegister);

                        // Rows are looked up by the same GSTIN, note number and note date key used
                        // in the matching passes.
                        var cdnr = DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == ItemCdnrNotInPR.SupplierGstin.ToUpper().Trim() && x.NoteNumber == ItemCdnrNotInPR.DocumentNumber && x.NoteDate == ItemCdnrNotInPR.DocumentDate).ToList();
                        if (cdnr != null)
                        {
                            foreach (var item in cdnr)
                            {
                                // Each dbCDNR row for the unmatched note is flagged and saved one
                                // at a time.
                                item.ReconcilationFlag = Convert.ToByte(ReconcilationFlag.NotInPurchaseRegister);
                                DatabaseContextAutoFill.SaveChanges();
                            }
                        }
                    }
                }

                // Document type "I" is left out, so only note-type register entries can be flagged
                // as missing from supplier data. Entries that were flagged NotInPurchaseRegister or
                // NotInGstr4A in an earlier run pass this filter and are flagged again.
                var getAllPrNotAviliableInGstr3 = DataSourcePurchaseReg.Where(x => x.DocumentType != "I" && x.ReconcilationFlag != (byte)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (byte)ReconcilationFlag.ProbableMatch &&
                                                  x.ReconcilationFlag != (byte)ReconcilationFlag.PartialMatch && x.ReconcilationFlag != (byte)ReconcilationFlag.Mismatch).ToList();
                if (getAllPrNotAviliableInGstr3 == null)
                {
                    getAllPrNotAviliableInGstr3 = new List<AnnualPurchaseRegisterInfo>();
                }

                if (getAllPrNotAviliableInGstr3 != null)
                {
                    for (int rdCdnrRecord = 0; rdCdnrRecord < getAllPrNotAviliableInGstr3.Count(); rdCdnrRecord++)
                    {
                        // Every remaining note-type register entry gets NotInGstr4A, even if no
                        // supplier data was loaded at all.
                        getAllPrNotAviliableInGstr3[rdCdnrRecord].ReconcilationFlag = Convert.ToByte(ReconcilationFlag.NotInGstr4A);
                        // Saved per entry, so an exception part-way leaves the earlier entries
                        // already flagged.
                        DatabaseContextSavedData.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from a query or save ends the remaining passes. It is logged with
                // the progress panel instead of being rethrown to the caller.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }

        #endregion

        #endregion
    }
}
