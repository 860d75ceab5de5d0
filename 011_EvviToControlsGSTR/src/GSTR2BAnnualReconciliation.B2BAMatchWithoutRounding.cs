/*
 * Reconciles amended B2B invoice rows from the auto-filled return data (DataSourceAutoFillB2BA)
 * against the purchase register (DataSourcePurchaseReg) in five passes of falling strictness:
 * exact, probable, partial, mismatch, then not in register. Each pass only considers auto-fill
 * rows that the earlier passes of this run left unflagged, and pairs each one with the first
 * register invoice row not already holding that pass's flag or a stronger one. A paired register
 * row gets the same flag and a copy of the supplier filing and ITC fields. Every matching
 * dbDocB2ba row in the auto-fill context gets the flag too. Amounts are compared with plain
 * equality, with no rounding tolerance, and both database contexts are saved only after all five
 * passes finish.
 */
using System.Linq;
using System.Threading.Tasks;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        private async Task ReconcilationOfB2BADataWithoutRounding()
        {
            try
            {
                // One loop counter is reused by every pass; each loop resets it to zero before
                // starting.
                int i = 0;

                /*
                * STEP - 1 B2BA Exact Match
                */
                ProgressPanel.progressText = "Processing for B2BA Exact Match...";
                // The short await gives the UI a chance to show the new progress text before the
                // matching loop runs.
                await Task.Delay(20);
                // ToList takes a fixed snapshot, so flags set inside the loop do not shrink the
                // collection while it is being indexed and counted. Rows already ExactMatch from
                // an earlier run are skipped, and every other auto-fill row is tried again.
                var O2bRecordForExactMatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch)?.ToList() ?? new System.Collections.Generic.List<AnnualPurchaseRegisterInfo>();
                // Count() is called on a materialised list, so the bound stays the same even
                // though rows inside it get reflagged.
                for (i = 0; i < O2bRecordForExactMatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo o2bB2baRecordForExactMatch = O2bRecordForExactMatch[i];
                    // The exact pass requires the same supplier GSTIN (case-insensitive), the same
                    // document type (which must be "I"), the same trimmed, case-insensitive
                    // document number, the same date and identical taxable value, total tax, IGST,
                    // CESS, CGST and SGST. Register rows already ExactMatch are excluded, so each
                    // register row pairs with at most one auto-fill row. A null GSTIN or document
                    // number on either side throws inside ToUpper/Trim, which ends the whole run
                    // in the catch block with nothing saved.
                    var POwnRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch
                    && x.SupplierGstin.ToUpper() == o2bB2baRecordForExactMatch.SupplierGstin.ToUpper()
                    && x.DocumentType == o2bB2baRecordForExactMatch.DocumentType
                    && x.DocumentType == "I"
                    && x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForExactMatch.DocumentNumber.Trim().ToUpper()
                    && x.DocumentDate == o2bB2baRecordForExactMatch.DocumentDate
                    && x.TaxableValue == o2bB2baRecordForExactMatch.TaxableValue
                    && x.TotalTax == o2bB2baRecordForExactMatch.TotalTax
                    && x.Igst == o2bB2baRecordForExactMatch.Igst && x.Cess == o2bB2baRecordForExactMatch.Cess
                    && x.Cgst == o2bB2baRecordForExactMatch.Cgst && x.Sgst == o2bB2baRecordForExactMatch.Sgst);
                    // No register row qualifies, so the auto-fill row stays unflagged and is
                    // offered to the probable pass.
                    if (POwnRecord != null)
                    {
                        o2bB2baRecordForExactMatch.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                        POwnRecord.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                        // The register row takes over the supplier's filing period, filing date,
                        // ITC availability and unavailability reason from the paired auto-fill
                        // row, so these show on the register side after saving.
                        POwnRecord.FilingPeriodInAnx2 = o2bB2baRecordForExactMatch.FilingPeriod;
                        POwnRecord.SupplierFilingDate = o2bB2baRecordForExactMatch.SupplierFilingDate;
                        POwnRecord.SupplierFilingPeriod = o2bB2baRecordForExactMatch.SupplierFilingPeriod;
                        POwnRecord.ITCAvailability = o2bB2baRecordForExactMatch.ITCAvailability;
                        POwnRecord.ReasonItcUnavailability = o2bB2baRecordForExactMatch.ReasonItcUnavailability;

                        // The database rows are found by trimmed, case-insensitive Ctin, but
                        // InvoiceNumber and InvoiceDate must equal the auto-fill values exactly as
                        // stored. Every row that satisfies this receives the flag, not just the
                        // first one.
                        var UpdatingOwnRecountForB2baflag = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == o2bB2baRecordForExactMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == o2bB2baRecordForExactMatch.DocumentNumber && x.InvoiceDate == o2bB2baRecordForExactMatch.DocumentDate).ToList();
                        if (UpdatingOwnRecountForB2baflag != null)
                        {
                            foreach (var item in UpdatingOwnRecountForB2baflag)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            }
                        }
                    }
                }
                /*
                * STEP - 2 B2BA Probable Match
                */
                ProgressPanel.progressText = "Processing for B2BA Probable Match...";
                await Task.Delay(20);
                // This snapshot is taken after the exact pass, so it holds only the auto-fill rows
                // the exact pass could not pair.
                var O2bRecordForProbableMatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch)?.ToList() ?? new System.Collections.Generic.List<AnnualPurchaseRegisterInfo>();
                for (i = 0; i < O2bRecordForProbableMatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo o2bB2baRecordForProbableMatch = O2bRecordForProbableMatch[i];
                    // The probable criteria match the exact ones except that supplier GSTIN and
                    // document type are joined by OR. A register invoice therefore qualifies when
                    // either the GSTIN or the document type agrees, provided number, date and all
                    // six amounts are equal. Register rows already Exact or Probable are excluded.
                    var POwnRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch
                        && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch && x.DocumentType == "I" && (x.SupplierGstin.ToUpper() == o2bB2baRecordForProbableMatch.SupplierGstin.ToUpper() ||

                        x.DocumentType == o2bB2baRecordForProbableMatch.DocumentType) && x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForProbableMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == o2bB2baRecordForProbableMatch.DocumentDate && x.TaxableValue == o2bB2baRecordForProbableMatch.TaxableValue && x.TotalTax == o2bB2baRecordForProbableMatch.TotalTax && x.Igst == o2bB2baRecordForProbableMatch.Igst && x.Cess == o2bB2baRecordForProbableMatch.Cess && x.Cgst == o2bB2baRecordForProbableMatch.Cgst && x.Sgst == o2bB2baRecordForProbableMatch.Sgst);

                    if (POwnRecord != null)
                    {
                        // Probable-matched rows are excluded from both pools of the later passes.
                        o2bB2baRecordForProbableMatch.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                        POwnRecord.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;

                        POwnRecord.FilingPeriodInAnx2 = o2bB2baRecordForProbableMatch.FilingPeriod;
                        POwnRecord.SupplierFilingDate = o2bB2baRecordForProbableMatch.SupplierFilingDate;
                        POwnRecord.SupplierFilingPeriod = o2bB2baRecordForProbableMatch.SupplierFilingPeriod;
                        POwnRecord.ITCAvailability = o2bB2baRecordForProbableMatch.ITCAvailability;
                        POwnRecord.ReasonItcUnavailability = o2bB2baRecordForProbableMatch.ReasonItcUnavailability;

                        var UpdatingOwnRecountForB2baflag = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == o2bB2baRecordForProbableMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == o2bB2baRecordForProbableMatch.DocumentNumber && x.InvoiceDate == o2bB2baRecordForProbableMatch.DocumentDate).ToList();
                        if (UpdatingOwnRecountForB2baflag != null)
                        {
                            foreach (var item in UpdatingOwnRecountForB2baflag)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.ProbableMatch;
                            }
                        }
                    }
                }
                /*
                * STEP - 3 B2BA Partial Match
                */
                ProgressPanel.progressText = "Processing for B2BA Partial Match...";
                await Task.Delay(20);
                // The partial pass starts from auto-fill rows that still carry neither the Exact
                // nor the Probable flag.
                var O2bRecordForPartialMatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch)?.ToList() ?? new System.Collections.Generic.List<AnnualPurchaseRegisterInfo>();
                for (i = 0; i < O2bRecordForPartialMatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo o2bB2baRecordForPartialMatch = O2bRecordForPartialMatch[i];
                    // The GSTIN and document type must agree, and then any one of eight
                    // alternatives is enough. Each alternative relaxes exactly one of SGST, CGST,
                    // CESS, IGST, total tax, taxable value, document date or document number. For
                    // example, a register row with taxable value 1000 against an auto-fill value
                    // of 1001, where every other field is equal, fails the exact pass. It is
                    // caught by the alternative that omits taxable value. A row that differs in
                    // two of these fields fails all eight and falls through to the mismatch pass.
                    var POwnRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch
                            && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch
                            && x.ReconcilationFlag != (int)ReconcilationFlag.PartialMatch
                            && x.DocumentType == "I"
                            && x.SupplierGstin.ToUpper() == o2bB2baRecordForPartialMatch.SupplierGstin.ToUpper()
                            && x.DocumentType == o2bB2baRecordForPartialMatch.DocumentType
                            && (
                                (x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == o2bB2baRecordForPartialMatch.DocumentDate && x.TaxableValue == o2bB2baRecordForPartialMatch.TaxableValue && x.TotalTax == o2bB2baRecordForPartialMatch.TotalTax && x.Igst == o2bB2baRecordForPartialMatch.Igst && x.Cess == o2bB2baRecordForPartialMatch.Cess && x.Cgst == o2bB2baRecordForPartialMatch.Cgst)
                            || (x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == o2bB2baRecordForPartialMatch.DocumentDate && x.TaxableValue == o2bB2baRecordForPartialMatch.TaxableValue && x.TotalTax == o2bB2baRecordForPartialMatch.TotalTax && x.Igst == o2bB2baRecordForPartialMatch.Igst && x.Cess == o2bB2baRecordForPartialMatch.Cess && x.Sgst == o2bB2baRecordForPartialMatch.Sgst)

                            || (x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == o2bB2baRecordForPartialMatch.DocumentDate
                            && x.TaxableValue == o2bB2baRecordForPartialMatch.TaxableValue && x.TotalTax == o2bB2baRecordForPartialMatch.TotalTax && x.Igst == o2bB2baRecordForPartialMatch.Igst && x.Cgst == o2bB2baRecordForPartialMatch.Cgst && x.Sgst == o2bB2baRecordForPartialMatch.Sgst)

                            || (x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == o2bB2baRecordForPartialMatch.DocumentDate && x.TaxableValue == o2bB2baRecordForPartialMatch.TaxableValue && x.TotalTax == o2bB2baRecordForPartialMatch.TotalTax && x.Cess == o2bB2baRecordForPartialMatch.Cess && x.Cgst == o2bB2baRecordForPartialMatch.Cgst && x.Sgst == o2bB2baRecordForPartialMatch.Sgst)

                            || (x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == o2bB2baRecordForPartialMatch.DocumentDate && x.TaxableValue == o2bB2baRecordForPartialMatch.TaxableValue && x.Igst == o2bB2baRecordForPartialMatch.Igst && x.Cess == o2bB2baRecordForPartialMatch.Cess && x.Cgst == o2bB2baRecordForPartialMatch.Cgst && x.Sgst == o2bB2baRecordForPartialMatch.Sgst)

                            || (x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.DocumentDate == o2bB2baRecordForPartialMatch.DocumentDate && x.TotalTax == o2bB2baRecordForPartialMatch.TotalTax && x.Igst == o2bB2baRecordForPartialMatch.Igst && x.Cess == o2bB2baRecordForPartialMatch.Cess && x.Cgst == o2bB2baRecordForPartialMatch.Cgst && x.Sgst == o2bB2baRecordForPartialMatch.Sgst)
                            || (x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForPartialMatch.DocumentNumber.Trim().ToUpper() && x.TaxableValue == o2bB2baRecordForPartialMatch.TaxableValue && x.TotalTax == o2bB2baRecordForPartialMatch.TotalTax && x.Igst == o2bB2baRecordForPartialMatch.Igst && x.Cess == o2bB2baRecordForPartialMatch.Cess && x.Cgst == o2bB2baRecordForPartialMatch.Cgst && x.Sgst == o2bB2baRecordForPartialMatch.Sgst)
                            || (x.DocumentDate == o2bB2baRecordForPartialMatch.DocumentDate && x.TaxableValue == o2bB2baRecordForPartialMatch.TaxableValue && x.TotalTax == o2bB2baRecordForPartialMatch.TotalTax && x.Igst == o2bB2baRecordForPartialMatch.Igst && x.Cess == o2bB2baRecordForPartialMatch.Cess && x.Cgst == o2bB2baRecordForPartialMatch.Cgst && x.Sgst == o2bB2baRecordForPartialMatch.Sgst)));

                    if (POwnRecord != null)
                    {
                        // The auto-fill row and the register row get the same PartialMatch flag,
                        // which keeps both out of the mismatch and not-in-register passes.
                        o2bB2baRecordForPartialMatch.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                        POwnRecord.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;

                        POwnRecord.FilingPeriodInAnx2 = o2bB2baRecordForPartialMatch.FilingPeriod;
                        POwnRecord.SupplierFilingDate = o2bB2baRecordForPartialMatch.SupplierFilingDate;
                        POwnRecord.SupplierFilingPeriod = o2bB2baRecordForPartialMatch.SupplierFilingPeriod;
                        POwnRecord.ITCAvailability = o2bB2baRecordForPartialMatch.ITCAvailability;
                        POwnRecord.ReasonItcUnavailability = o2bB2baRecordForPartialMatch.ReasonItcUnavailability;

                        var UpdatingOwnRecountForB2baflag = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == o2bB2baRecordForPartialMatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == o2bB2baRecordForPartialMatch.DocumentNumber && x.InvoiceDate == o2bB2baRecordForPartialMatch.DocumentDate).ToList();
                        if (UpdatingOwnRecountForB2baflag != null)
                        {
                            foreach (var item in UpdatingOwnRecountForB2baflag)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.PartialMatch;
                            }
                        }
                    }
                }

                /*
                * STEP - 4 B2BA Mismatch
                */
                ProgressPanel.progressText = "Processing for B2BA Mismatch...";
                await Task.Delay(20);
                // The mismatch pass considers only auto-fill rows that the exact, probable and
                // partial passes all left unflagged.
                var O2bRecordForMismatch = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch && x.ReconcilationFlag != (int)ReconcilationFlag.PartialMatch && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch)?.ToList() ?? new System.Collections.Generic.List<AnnualPurchaseRegisterInfo>();
                for (i = 0; i < O2bRecordForMismatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo o2bB2baRecordForMismatch = O2bRecordForMismatch[i];
                    // Here only the identity fields count: GSTIN, document type "I", trimmed
                    // document number and date. All amounts are ignored, so an invoice with the
                    // same identity but any mix of different values is paired here.
                    var POwnRecord = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch
                                && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch
                                && x.ReconcilationFlag != (int)ReconcilationFlag.PartialMatch
                                && x.ReconcilationFlag != (int)ReconcilationFlag.Mismatch && x.DocumentType == "I"
                                && x.SupplierGstin.ToUpper() == o2bB2baRecordForMismatch.SupplierGstin.ToUpper()
                                && x.DocumentType == o2bB2baRecordForMismatch.DocumentType
                                && x.DocumentNumber.Trim().ToUpper() == o2bB2baRecordForMismatch.DocumentNumber.Trim().ToUpper()
                                && x.DocumentDate == o2bB2baRecordForMismatch.DocumentDate);
                    if (POwnRecord != null)
                    {
                        // The pair is flagged Mismatch while the filing and ITC details are still
                        // copied across, in the same way as the stronger passes.
                        o2bB2baRecordForMismatch.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                        POwnRecord.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;

                        POwnRecord.FilingPeriodInAnx2 = o2bB2baRecordForMismatch.FilingPeriod;
                        POwnRecord.SupplierFilingDate = o2bB2baRecordForMismatch.SupplierFilingDate;
                        POwnRecord.SupplierFilingPeriod = o2bB2baRecordForMismatch.SupplierFilingPeriod;
                        POwnRecord.ITCAvailability = o2bB2baRecordForMismatch.ITCAvailability;
                        POwnRecord.ReasonItcUnavailability = o2bB2baRecordForMismatch.ReasonItcUnavailability;

                        var UpdatingOwnRecountForB2baflag = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == o2bB2baRecordForMismatch.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == o2bB2baRecordForMismatch.DocumentNumber && x.InvoiceDate == o2bB2baRecordForMismatch.DocumentDate).ToList();
                        if (UpdatingOwnRecountForB2baflag != null)
                        {
                            foreach (var item in UpdatingOwnRecountForB2baflag)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.Mismatch;
                            }
                        }
                    }
                }

                /*
                 * STEP - 5 B2BA Not in Purchase Register
                 */
                ProgressPanel.progressText = "Processing for B2BA Not in Purchase Register...";
                await Task.Delay(20);
                // Anything still without one of the four match flags has no register counterpart
                // under any criterion. No register row is touched for these rows.
                var ItemB2BARecordNotInPR = DataSourceAutoFillB2BA.Where(x => x.ReconcilationFlag != (int)ReconcilationFlag.ExactMatch
                                            && x.ReconcilationFlag != (int)ReconcilationFlag.PartialMatch
                                            && x.ReconcilationFlag != (int)ReconcilationFlag.ProbableMatch && x.ReconcilationFlag != (int)ReconcilationFlag.Mismatch)?.ToList() ?? new System.Collections.Generic.List<AnnualPurchaseRegisterInfo>();
                if (ItemB2BARecordNotInPR != null)
                {
                    for (i = 0; i < ItemB2BARecordNotInPR.Count(); i++)
                    {
                        AnnualPurchaseRegisterInfo ItemB2baNotInPR = ItemB2BARecordNotInPR[i];
                        // Only the auto-fill side and its database rows receive
                        // NotInPurchaseRegister. Register rows left unpaired keep whatever flag
                        // they already had.
                        ItemB2baNotInPR.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;

                        // The same Ctin, invoice number and date lookup as in the earlier passes
                        // pushes the flag onto every matching dbDocB2ba row.
                        var UpdatingOwnRecountForB2baflag = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == ItemB2baNotInPR.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == ItemB2baNotInPR.DocumentNumber && x.InvoiceDate == ItemB2baNotInPR.DocumentDate).ToList();
                        if (UpdatingOwnRecountForB2baflag != null)
                        {
                            foreach (var item in UpdatingOwnRecountForB2baflag)
                            {
                                item.ReconcilationFlag = (byte)ReconcilationFlag.NotInPurchaseRegister;
                            }
                        }
                    }
                }

                ProgressPanel.progressText = "Saving Processed for B2BA records...";
                await Task.Delay(20);
                // The saved-data context is written first and the auto-fill context second. If the
                // second save throws, the first has already been committed when control reaches
                // the catch block.
                await DatabaseContextSavedData.SaveChangesAsync();
                await DatabaseContextAutoFill.SaveChangesAsync();

            }
            catch (System.Exception ex)
            {
                // Any exception from matching or saving is passed to the logger together with the
                // progress panel and is not rethrown. The caller's await completes normally even
                // when nothing was saved.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
