/*
 * Reconciles B2B invoice rows from the GSTR-2B auto-fill set against purchase register rows in a
 * fixed series of passes. Each pass tags both sides with a ReconcilationFlag value: 1 exact, 3
 * probable, 2 partial, 4 mismatch, 5 for 2B rows with no register partner and 6 for register
 * invoices with no 2B partner. Each pass takes a snapshot of the 2B rows not flagged by earlier
 * passes and searches the register live, so a register row pairs with at most one 2B row in a
 * pass. A paired register row receives supplier filing details from its 2B row, and the matching
 * dbDocB2b records get the same flag. Both database contexts are saved at the end, and an
 * exception thrown before the saves skips both of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Markup;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.Gstr2B;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {

        /// <summary>
        /// Runs the passes strictly in order, because each later filter excludes the flags set by
        /// earlier ones; reordering would let a looser rule claim pairs that a stricter rule should
        /// get. Amounts are compared with plain equality, so 1000.00 against 1000.01 fails every
        /// amount test. The method returns after the saves, or after logging if anything throws.
        /// </summary>
        private async Task ReconcilationOfB2BDataWithoutRounding()
        {
            try
            {
                // Index shared by every pass loop below; each loop resets it to zero.
                int i;
                await Task.Delay(20);

                /////////////////   For B2B Exact Match  ------------

                ProgressPanel.progressText = "Processing for B2B Exact Match...";
                // Yields briefly so the progress text just set can be shown before the synchronous
                // matching loop below occupies the thread.
                await Task.Delay(20);
                // Snapshot of the 2B rows without flag 1. ToList fixes the membership, so flags
                // set inside the loop do not change which rows are visited.
                List<AnnualPurchaseRegisterInfo> dataStoreB2bExactMatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1).ToList();
                if (dataStoreB2bExactMatch is null) { dataStoreB2bExactMatch = new List<AnnualPurchaseRegisterInfo>(); }
                for (i = 0; i < dataStoreB2bExactMatch.Count(); i++)
                {
                    // The 2B row that every condition below compares against.
                    AnnualPurchaseRegisterInfo rdB2bRecordForExactMatch = dataStoreB2bExactMatch[i];
                    // Exact rule: the register row must not carry flag 1, must have the same GSTIN
                    // ignoring case and document type "I" on both sides, the same trimmed
                    // case-insensitive document number, the same date and every amount field
                    // equal. The search runs live against DataSourcePurchaseReg on each iteration,
                    // so a register row paired earlier in this loop already carries flag 1 and is
                    // not picked again. When several rows qualify, FirstOrDefault takes the first
                    // in register order.
                    AnnualPurchaseRegisterInfo rdInvoiceB2b = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 &&
                                                                                                         x.SupplierGstin.ToUpper() == rdB2bRecordForExactMatch.SupplierGstin.ToUpper() &&
                                                                                                         x.DocumentType == rdB2bRecordForExactMatch.DocumentType && x.DocumentType == "I" &&
                                                                                                         x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForExactMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                         x.DocumentDate == rdB2bRecordForExactMatch.DocumentDate && x.TaxableValue == rdB2bRecordForExactMatch.TaxableValue &&
                                                                                                         x.TotalTax == rdB2bRecordForExactMatch.TotalTax && x.Igst == rdB2bRecordForExactMatch.Igst &&
                                                                                                         x.Cess == rdB2bRecordForExactMatch.Cess && x.Cgst == rdB2bRecordForExactMatch.Cgst &&
                                                                                                         x.Sgst == rdB2bRecordForExactMatch.Sgst);
                    // With no candidate, the 2B row keeps its flag and is offered again to the
                    // probable pass.
                    if (rdInvoiceB2b != null)
                    {
                        // Flag 1 on both sides keeps the pair out of every later pass.
                        rdB2bRecordForExactMatch.ReconcilationFlag = 1;
                        rdInvoiceB2b.ReconcilationFlag = 1;
                        // The 2B row's FilingPeriod goes into FilingPeriodInAnx2; the next four
                        // fields are copied across under the same names.
                        rdInvoiceB2b.FilingPeriodInAnx2 = rdB2bRecordForExactMatch.FilingPeriod;
                        rdInvoiceB2b.SupplierFilingDate = rdB2bRecordForExactMatch.SupplierFilingDate;
                        rdInvoiceB2b.SupplierFilingPeriod = rdB2bRecordForExactMatch.SupplierFilingPeriod;
                        rdInvoiceB2b.ITCAvailability = rdB2bRecordForExactMatch.ITCAvailability;
                        rdInvoiceB2b.ReasonItcUnavailability = rdB2bRecordForExactMatch.ReasonItcUnavailability;

                        // Finds the dbDocB2b records behind this 2B row. Only the GSTIN is trimmed
                        // and upper-cased here; invoice number and date must be equal as stored. A
                        // number that differs only in case or spaces can therefore match in the
                        // register but flag no dbDocB2b record.
                        List<DocB2bData> getAllInvoiceOfGstr2BB2b = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForExactMatch.SupplierGstin.ToUpper().Trim()
                                                                                  && x.InvoiceNumber == rdB2bRecordForExactMatch.DocumentNumber
                                                                                  && x.InvoiceDate == rdB2bRecordForExactMatch.DocumentDate).ToList();
                        if (getAllInvoiceOfGstr2BB2b != null)
                        {
                            foreach (DocB2bData recGstr2bInvoice in getAllInvoiceOfGstr2BB2b)
                            {
                                // Every dbDocB2b record that shares the GSTIN, number and date
                                // gets the flag, so duplicate records in the 2B data are all
                                // marked together.
                                recGstr2bInvoice.ReconcilationFlag = 1;
                            }
                        }
                    }
                }

                /////////////////   For B2B Probable Match  ------------

                ProgressPanel.progressText = "Processing for B2B Probable Match...";
                // Yields so the probable-match progress text can be shown before this loop runs.
                await Task.Delay(20);
                // New snapshot taken after the exact pass, so only 2B rows still without flag 1
                // are visited.
                List<AnnualPurchaseRegisterInfo> dataStoreB2bProbableMatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1).ToList();
                if (dataStoreB2bProbableMatch is null) { dataStoreB2bProbableMatch = new List<AnnualPurchaseRegisterInfo>(); }
                for (i = 0; i < dataStoreB2bProbableMatch.Count(); i++)
                {
                    // The 2B row for this probable-match attempt.
                    AnnualPurchaseRegisterInfo rdB2bRecordForProbableMatch = dataStoreB2bProbableMatch[i];
                    // Differs from the exact rule in two ways: register rows already flagged 3 are
                    // skipped too, and the GSTIN test is ORed with a document type test. Because
                    // the register row must have type "I", a 2B row of type "I" passes that OR
                    // whatever its GSTIN. For example, a 2B row with GSTIN A and number INV-7
                    // pairs with a register row with GSTIN B and INV-7 if the date and all amounts
                    // agree.
                    AnnualPurchaseRegisterInfo rdInvoiceB2b = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.DocumentType == "I" &&
                                                                                                         (x.SupplierGstin.ToUpper() == rdB2bRecordForProbableMatch.SupplierGstin.ToUpper() || x.DocumentType == rdB2bRecordForProbableMatch.DocumentType) &&
                                                                                                         x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForProbableMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                         x.DocumentDate == rdB2bRecordForProbableMatch.DocumentDate && x.TaxableValue == rdB2bRecordForProbableMatch.TaxableValue &&
                                                                                                         x.TotalTax == rdB2bRecordForProbableMatch.TotalTax && x.Igst == rdB2bRecordForProbableMatch.Igst &&
                                                                                                         x.Cess == rdB2bRecordForProbableMatch.Cess && x.Cgst == rdB2bRecordForProbableMatch.Cgst &&
                                                                                                         x.Sgst == rdB2bRecordForProbableMatch.Sgst);

                    // Rows left unpaired go on to the partial pass.
                    if (rdInvoiceB2b != null)
                    {
                        // Flag 3 marks probable pairs on both sides; the partial, mismatch and
                        // not-found passes all exclude it.
                        rdB2bRecordForProbableMatch.ReconcilationFlag = 3;
                        rdInvoiceB2b.ReconcilationFlag = 3;
                        rdInvoiceB2b.FilingPeriodInAnx2 = rdB2bRecordForProbableMatch.FilingPeriod;
                        rdInvoiceB2b.SupplierFilingDate = rdB2bRecordForProbableMatch.SupplierFilingDate;
                        rdInvoiceB2b.SupplierFilingPeriod = rdB2bRecordForProbableMatch.SupplierFilingPeriod;
                        rdInvoiceB2b.ITCAvailability = rdB2bRecordForProbableMatch.ITCAvailability;
                        rdInvoiceB2b.ReasonItcUnavailability = rdB2bRecordForProbableMatch.ReasonItcUnavailability;

                        // The dbDocB2b lookup keys on the 2B row's own GSTIN, not the register
                        // row's. In a pairing across GSTINs, only the 2B supplier's records are
                        // flagged.
                        List<DocB2bData> getAllInvoiceOfGstr2BB2b = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForProbableMatch.SupplierGstin.ToUpper().Trim()
                                                                  && x.InvoiceNumber == rdB2bRecordForProbableMatch.DocumentNumber
                                                                  && x.InvoiceDate == rdB2bRecordForProbableMatch.DocumentDate).ToList();
                        if (getAllInvoiceOfGstr2BB2b != null)
                        {
                            foreach (DocB2bData recGstr2bInvoice in getAllInvoiceOfGstr2BB2b)
                            {
                                recGstr2bInvoice.ReconcilationFlag = 3;
                            }
                        }
                    }
                }



                /////////////////   For B2B Partial Match  ------------

                ProgressPanel.progressText = "Processing for B2B Partial Match...";
                await Task.Delay(20);
                // Leaves out 2B rows already paired as exact or probable.
                List<AnnualPurchaseRegisterInfo> dataStoreB2bPartialMatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3).ToList();
                if (dataStoreB2bPartialMatch is null) { dataStoreB2bPartialMatch = new List<AnnualPurchaseRegisterInfo>(); }


                for (i = 0; i < dataStoreB2bPartialMatch.Count(); i++)
                {
                    // The 2B row for this partial-match attempt.
                    AnnualPurchaseRegisterInfo rdB2bRecordForPartialMatch = dataStoreB2bPartialMatch[i];
                    // Requires GSTIN and type "I" as in the exact rule, and excludes register rows
                    // flagged 1, 2 or 3. Then any one of eight alternatives must hold, each
                    // requiring number, date, taxable value, total tax, IGST, cess, CGST and SGST
                    // except one field. The dropped field is, in order, SGST, CGST, cess, IGST,
                    // total tax, taxable value, date and finally number. So the two rows may
                    // differ in at most one of these fields; for example, the same invoice with
                    // CGST 90 against 91 passes through the second alternative.
                    AnnualPurchaseRegisterInfo rdInvoiceB2b = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 2 &&
                                                                                                 x.SupplierGstin.ToUpper() == rdB2bRecordForPartialMatch.SupplierGstin.ToUpper() &&
                                                                                                 x.DocumentType == rdB2bRecordForPartialMatch.DocumentType && x.DocumentType == "I" &&
                                                                                                 ((x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                   x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue &&
                                                                                                   x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst &&
                                                                                                   x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst) ||
                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                   x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue &&
                                                                                                   x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst &&
                                                                                                   x.Cess == rdB2bRecordForPartialMatch.Cess && x.Sgst == rdB2bRecordForPartialMatch.Sgst) ||
                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                   x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue &&
                                                                                                   x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst &&
                                                                                                   x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst) ||
                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                   x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue &&
                                                                                                   x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Cess == rdB2bRecordForPartialMatch.Cess &&
                                                                                                   x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst) ||
                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                   x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue &&
                                                                                                   x.Igst == rdB2bRecordForPartialMatch.Igst && x.Cess == rdB2bRecordForPartialMatch.Cess &&
                                                                                                   x.Cgst == rdB2bRecordForPartialMatch.Cgst && x.Sgst == rdB2bRecordForPartialMatch.Sgst) ||
                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                   x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate &&
                                                                                                   x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst &&
                                                                                                   x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst &&
                                                                                                   x.Sgst == rdB2bRecordForPartialMatch.Sgst) ||
                                                                                                  (x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForPartialMatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                   x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue &&
                                                                                                   x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst &&
                                                                                                   x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst &&
                                                                                                   x.Sgst == rdB2bRecordForPartialMatch.Sgst) ||
                                                                                                  (x.DocumentDate == rdB2bRecordForPartialMatch.DocumentDate && x.TaxableValue == rdB2bRecordForPartialMatch.TaxableValue &&
                                                                                                   x.TotalTax == rdB2bRecordForPartialMatch.TotalTax && x.Igst == rdB2bRecordForPartialMatch.Igst &&
                                                                                                   x.Cess == rdB2bRecordForPartialMatch.Cess && x.Cgst == rdB2bRecordForPartialMatch.Cgst &&
                                                                                                   x.Sgst == rdB2bRecordForPartialMatch.Sgst)));

                    // Rows that fit none of the eight alternatives fall through to the mismatch
                    // pass.
                    if (rdInvoiceB2b != null)
                    {
                        // Flag 2 marks partial pairs; the mismatch and not-found passes exclude
                        // it.
                        rdB2bRecordForPartialMatch.ReconcilationFlag = 2;
                        rdInvoiceB2b.ReconcilationFlag = 2;
                        rdInvoiceB2b.FilingPeriodInAnx2 = rdB2bRecordForPartialMatch.FilingPeriod;
                        rdInvoiceB2b.SupplierFilingDate = rdB2bRecordForPartialMatch.SupplierFilingDate;
                        rdInvoiceB2b.SupplierFilingPeriod = rdB2bRecordForPartialMatch.SupplierFilingPeriod;
                        rdInvoiceB2b.ITCAvailability = rdB2bRecordForPartialMatch.ITCAvailability;
                        rdInvoiceB2b.ReasonItcUnavailability = rdB2bRecordForPartialMatch.ReasonItcUnavailability;

                        // Same dbDocB2b lookup as in the earlier passes, keyed on the 2B row.
                        List<DocB2bData> getAllInvoiceOfGstr2BB2b = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForPartialMatch.SupplierGstin.ToUpper().Trim()
                                                                  && x.InvoiceNumber == rdB2bRecordForPartialMatch.DocumentNumber
                                                                  && x.InvoiceDate == rdB2bRecordForPartialMatch.DocumentDate).ToList();
                        if (getAllInvoiceOfGstr2BB2b != null)
                        {
                            foreach (DocB2bData recGstr2bInvoice in getAllInvoiceOfGstr2BB2b)
                            {
                                recGstr2bInvoice.ReconcilationFlag = 2;
                            }
                        }
                    }
                }
                /////////////////   For B2B Mismatch Match  ------------

                ProgressPanel.progressText = "Processing for B2B Mismatch...";
                // Yields so the mismatch progress text can be shown before this loop runs.
                await Task.Delay(20);
                // 2B rows left after the exact, probable and partial passes.
                List<AnnualPurchaseRegisterInfo> dataStoreB2bMismatch = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3).ToList();
                if (dataStoreB2bMismatch is null) { dataStoreB2bMismatch = new List<AnnualPurchaseRegisterInfo>(); }
                for (i = 0; i < dataStoreB2bMismatch.Count(); i++)
                {
                    AnnualPurchaseRegisterInfo rdB2bRecordForMismatch = dataStoreB2bMismatch[i];
                    // Keeps only identity: same GSTIN, type "I" on both sides, same trimmed
                    // case-insensitive number and same date, with all amounts ignored. A pair
                    // whose number and date agree but whose amounts differ in two or more fields
                    // lands here. For example, taxable 1000 against 1100 together with total tax
                    // 180 against 198 fails every partial alternative and gets flag 4.
                    AnnualPurchaseRegisterInfo rdInvoiceB2b = DataSourcePurchaseReg.FirstOrDefault(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 && x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4 &&
                                                                                                         x.SupplierGstin.ToUpper() == rdB2bRecordForMismatch.SupplierGstin.ToUpper() &&
                                                                                                         x.DocumentType == rdB2bRecordForMismatch.DocumentType && x.DocumentType == "I" &&
                                                                                                         x.DocumentNumber.Trim().ToUpper() == rdB2bRecordForMismatch.DocumentNumber.Trim().ToUpper() &&
                                                                                                         x.DocumentDate == rdB2bRecordForMismatch.DocumentDate);
                    // Rows still unpaired are marked as not in the register by the next pass.
                    if (rdInvoiceB2b != null)
                    {
                        // Flag 4 completes the set of paired flags that both not-found passes
                        // below exclude.
                        rdB2bRecordForMismatch.ReconcilationFlag = 4;
                        rdInvoiceB2b.ReconcilationFlag = 4;
                        rdInvoiceB2b.FilingPeriodInAnx2 = rdB2bRecordForMismatch.FilingPeriod;
                        rdInvoiceB2b.SupplierFilingDate = rdB2bRecordForMismatch.SupplierFilingDate;
                        rdInvoiceB2b.SupplierFilingPeriod = rdB2bRecordForMismatch.SupplierFilingPeriod;
                        rdInvoiceB2b.ITCAvailability = rdB2bRecordForMismatch.ITCAvailability;
                        rdInvoiceB2b.ReasonItcUnavailability = rdB2bRecordForMismatch.ReasonItcUnavailability;

                        List<DocB2bData> getAllInvoiceOfGstr2BB2b = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == rdB2bRecordForMismatch.SupplierGstin.ToUpper().Trim()
                                                                  && x.InvoiceNumber == rdB2bRecordForMismatch.DocumentNumber
                                                                  && x.InvoiceDate == rdB2bRecordForMismatch.DocumentDate).ToList();
                        if (getAllInvoiceOfGstr2BB2b != null)
                        {
                            foreach (DocB2bData recGstr2bInvoice in getAllInvoiceOfGstr2BB2b)
                            {
                                recGstr2bInvoice.ReconcilationFlag = 4;
                            }
                        }
                    }
                }

                /////////////////   For B2B Not in Purchase Register  ------------

                ProgressPanel.progressText = "Processing for B2B Not in Purchase Register...";
                await Task.Delay(20);
                // A 2B row with none of flags 1 to 4 found no register partner under any rule.
                List<AnnualPurchaseRegisterInfo> dataStoreB2bNotInPR = DataSourceAutoFillB2B.Where(x => x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 &&
                                                                                                         x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();
                if (dataStoreB2bNotInPR is null) { dataStoreB2bNotInPR = new List<AnnualPurchaseRegisterInfo>(); }
                if (dataStoreB2bNotInPR != null)
                {
                    for (i = 0; i < dataStoreB2bNotInPR.Count(); i++)
                    {
                        AnnualPurchaseRegisterInfo ItemB2bNotInPR = dataStoreB2bNotInPR[i];
                        // Flag 5 is set only on 2B-side rows and their dbDocB2b records; no
                        // register row receives it in this method.
                        ItemB2bNotInPR.ReconcilationFlag = 5;

                        // The same dbDocB2b key, so every stored record behind an unpaired 2B row
                        // is flagged 5 too.
                        List<DocB2bData> getAllInvoiceOfGstr2BB2b = DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == ItemB2bNotInPR.SupplierGstin.ToUpper().Trim()
                                                                  && x.InvoiceNumber == ItemB2bNotInPR.DocumentNumber
                                                                  && x.InvoiceDate == ItemB2bNotInPR.DocumentDate).ToList();
                        if (getAllInvoiceOfGstr2BB2b != null)
                        {
                            foreach (DocB2bData recGstr2bInvoice in getAllInvoiceOfGstr2BB2b)
                            {
                                recGstr2bInvoice.ReconcilationFlag = 5;
                            }
                        }
                    }
                }

                /////////////////   For B2B Not in GSTR2B  ------------

                ProgressPanel.progressText = "Processing for B2B Not in GSTR2B...";
                await Task.Delay(20);
                // Register side: rows of type "I" with none of flags 1 to 4 never paired with a 2B
                // row. Rows of any other document type are matched by no pass and are left
                // untouched by this method.
                List<AnnualPurchaseRegisterInfo> dataStoreB2bNotInGstr2B = DataSourcePurchaseReg.Where(x => x.DocumentType == "I" && x.ReconcilationFlag != 1 && x.ReconcilationFlag != 2 &&
                                                                                                             x.ReconcilationFlag != 3 && x.ReconcilationFlag != 4).ToList();
                if (dataStoreB2bNotInGstr2B is null) { dataStoreB2bNotInGstr2B = new List<AnnualPurchaseRegisterInfo>(); }
                if (dataStoreB2bNotInGstr2B != null)
                {
                    for (i = 0; i < dataStoreB2bNotInGstr2B.Count(); i++)
                    {
                        // Flag 6 marks register invoices with no 2B counterpart. Unlike the paired
                        // flags, no filing details are copied and no dbDocB2b record is touched.
                        dataStoreB2bNotInGstr2B[i].ReconcilationFlag = 6;
                    }
                }

                ProgressPanel.progressText = "Saving B2B Reconciliation Result...";
                await Task.Delay(20);
                // Writes through both contexts in this order. If the second save throws, whatever
                // the first one saved stays in place and the catch below logs the error.
                DatabaseContextSavedData.SaveChanges();
                DatabaseContextAutoFill.SaveChanges();
            }
            catch (Exception ex)
            {
                // Logs any failure through the progress panel and does not rethrow, so the
                // awaiting caller sees no exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
