/*
 * Resets the upload state of the schedule records in DataSource after an upload attempt, one table
 * at a time, for the schedule keys the caller lists. In each selected table it visits only records
 * not yet marked "U". It clears their error text and validation flags, then sets ctlUploadFlag and
 * PayLoadGeneratedFlag from IsSuccess, the shared PayloadGenerationCompleteFlag and the record's
 * own PayLoadGeneratedFlag. Which HSN tables are reset depends on FY, FilingPeriod, Month, the
 * GstSession API setting and a feature flag. The e-commerce tables are reset only when
 * IsCorporateVersion and IsEcomScheduleVisible both hold. Records change in place, nothing is
 * returned, and failures are only logged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload
    {
        #region SetUploadFlag

        /// <summary>
        /// Set the ctlFlag as Blank or "U" Depending on IsSuccess variable and PayloadGeneration() method result.
        /// </summary>
        private async Task SetUploadFlag(List<string> lstSchedule, bool IsSuccess)
        {
            // Any exception is logged in the catch and not rethrown, so the awaiting caller
            // completes normally either way. Sections processed before the failure keep their new
            // flags, and later sections are left exactly as they were. The sections run in a fixed
            // order, with B2B first and the e-commerce tables last, so that order decides which
            // records a failure leaves unchanged.
            try
            {
                // Awaiting here returns control to the caller before any record is touched, so
                // everything below runs as a continuation of this task.
                await Task.Delay(20);
                #region B2B Schedule
                // lstSchedule must not be null, because Contains is called on it directly. Keys
                // are compared by exact, case-sensitive string equality, so a key that differs in
                // case or spacing leaves its section untouched. Duplicate keys do no harm, since
                // each section tests only once.
                if (lstSchedule.Contains("B2B"))
                {
                    // A null collection skips the section, and an empty one changes nothing. Items
                    // already marked "U" are passed over entirely, so their error text, validation
                    // flags and PayLoadGeneratedFlag stay as they are.
                    if (DataSource?.B2BInvs!=null)
                        foreach (EvviTo.Core.Gstr1.B2BInv item in DataSource?.B2BInvs)
                            if (item.ctlUploadFlag != "U")
                            {
                                // Error text and the validation flags are cleared on every pending
                                // item before the upload decision, whether the upload succeeded or
                                // not. This way marks from an earlier attempt do not carry into
                                // the next one.
                                item.ErrorCode = "";
                                // ErrorCode and ErrorMessage are always cleared together for a
                                // pending record, so after this pass no visited record holds a
                                // code without its message, or a message without its code.
                                item.ErrorMessage = "";
                                // Every validation flag is reset by writing 0, whatever the upload
                                // outcome, and no flag is ever set to anything else here. The
                                // assignments in each section run in alphabetical order of
                                // property name. A flag added to a record type but left out of
                                // that section's list keeps its old mark after a retry.
                                item.CGSTAmtValidationFlag = 0;
                                item.CtinValidationFlag = 0;
                                item.EcomCTINValidationFlag = 0;
                                // IGSTAmtValidationFlag is reset in every section that clears tax
                                // amounts, including the export tables, which reset no CGST or
                                // SGST flag at all. Only NIL, HSN and the document table leave it
                                // out.
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                // InvoiceDateValidationFlag is reset wherever the record carries
                                // its own invoice date, including the export, registered-dealer
                                // note and ECOM invoice tables.
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNumValidationFlag = 0;
                                item.InvoiceTypeValidationFlag = 0;
                                item.InvoiceValueValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                // RateValidationFlag is cleared in most tax sections, but not in
                                // EXPA, NIL, HSN, the four SUPECO tables or the document table.
                                // Read each section's list on its own rather than copying it from
                                // a neighbour.
                                item.RateValidationFlag = 0;
                                // ReverseChargeValidationFlag is reset only in the B2B and B2BA
                                // sections. No other table in this pass has it in its list.
                                item.ReverseChargeValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                // None of the flags just reset is read by the upload decision that
                                // follows. That decision depends only on IsSuccess,
                                // PayloadGenerationCompleteFlag and the item's
                                // PayLoadGeneratedFlag, so the order of these assignments among
                                // themselves does not affect the result.
                                item.TaxableValueValidationFlag = 0;
                                // A pending item has three outcomes. On failure it returns to
                                // blank with PayLoadGeneratedFlag 0. On success with
                                // PayloadGenerationCompleteFlag set, it becomes "U" whatever its
                                // own flag says. On success without that flag, only items whose
                                // PayLoadGeneratedFlag is 1 become "U", and the rest stay pending
                                // with their flag unchanged. For example, a successful upload with
                                // the complete flag false and items flagged 1, 0, 1 leaves them as
                                // "U", pending, "U". Every section below repeats this same
                                // decision.
                                if (IsSuccess==false)
                                {
                                    // Blank marks the item as pending. The skip test above
                                    // compares only against "U", so blank, null or any other value
                                    // is treated as pending and processed again on the next pass.
                                    item.ctlUploadFlag = "";
                                    // Zeroing PayLoadGeneratedFlag on failure drops the item from
                                    // the built payload. A later success without
                                    // PayloadGenerationCompleteFlag will not mark it "U" until the
                                    // flag is 1 again.
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region B2BA Schedule
                // Each amendment section has its own key. "B2B" does not touch B2BAInvs, and
                // "B2BA" does not touch B2BInvs.
                if (lstSchedule.Contains("B2BA"))
                {
                    // When DataSource is null, the ?. operator yields null, this test fails and
                    // the section is skipped, so the foreach never enumerates a null collection.
                    // Every section below guards its table the same way, so a missing table or a
                    // missing DataSource is a silent no-op rather than an exception.
                    if (DataSource?.B2BAInvs!=null)
                        foreach (EvviTo.Core.Gstr1.B2BAInv item in DataSource?.B2BAInvs)
                            if (item.ctlUploadFlag != "U")
                            {
                                // Pending amendment records are cleared in the same order as B2B
                                // ones: error text, then flags, then the decision. A record marked
                                // "U" in this pass therefore carries no marks left from an earlier
                                // try.
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                // Every flag that B2B resets is reset here too, with three
                                // additions. An amendment record leaves this pass with at least
                                // the fields a B2B record would have cleared.
                                item.CGSTAmtValidationFlag = 0;
                                item.CtinValidationFlag = 0;
                                item.EcomCTINValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNumValidationFlag = 0;
                                item.InvoiceTypeValidationFlag = 0;
                                // InvoiceTypeValidationFlag is cleared here as in B2B. The B2CL
                                // tables below have no such entry, and among later sections only
                                // the ECOM and ECOMA invoice tables reset it.
                                item.InvoiceValueValidationFlag = 0;
                                // Besides the B2B set, amendment records also reset the line
                                // number flag and the original invoice number and date flags.
                                item.LineNoValidationFlag = 0;
                                item.OriginalInvoiceDateValidationFlag = 0;
                                item.OriginalInvoiceNumValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.ReverseChargeValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                // This if/else chain is written out separately in every section
                                // rather than shared. A change to the outcome rule has to be made
                                // in each copy, or tables selected in the same call will end in
                                // different states for the same inputs.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    // Blanking ctlUploadFlag and zeroing PayLoadGeneratedFlag
                                    // happen together. After a failure, no pending B2BA record is
                                    // left blank with a PayLoadGeneratedFlag of 1 from an earlier
                                    // payload build.
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region B2CL Schedule
                // B2CL records reset the action flag but have no CGST, SGST, CTIN, invoice type or
                // reverse charge flags to clear.
                if (lstSchedule.Contains("B2CL"))
                {
                    // B2CLInvs is guarded and walked like the tables above. A null or empty list
                    // leaves nothing to do, and control moves straight on to the B2CLA test.
                    if (DataSource?.B2CLInvs!=null)
                        foreach (EvviTo.Core.Gstr1.B2CLInv item in DataSource?.B2CLInvs)
                            if (item.ctlUploadFlag != "U")
                            {
                                // If a setter or the enumeration throws partway through a table,
                                // the records already visited in that table keep their new state
                                // and the rest of the same table stay as they were. Nothing is
                                // collected first and applied afterwards.
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                // B2CL is the first section to reset ActionFlagValidationFlag,
                                // since B2B and B2BA above do not touch it. Every later section up
                                // to the document table resets it except NIL, and none of the
                                // e-commerce tables does.
                                item.ActionFlagValidationFlag = 0;
                                item.EcomCTINValidationFlag = 0;
                                // Only IGST and cess are cleared for B2CL records. There are no
                                // CGST or SGST flags in this list, which ends with POS, rate and
                                // taxable value.
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNumValidationFlag = 0;
                                item.InvoiceValueValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                // On a failed upload, every pending B2CL record is blanked and its
                                // PayLoadGeneratedFlag zeroed, even where a payload had been
                                // built. After a failure, no pending record in this table has
                                // PayLoadGeneratedFlag 1.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region B2CLA Schedule
                // Besides the B2CL set, this amendment section also resets the line number and the
                // original invoice flags.
                if (lstSchedule.Contains("B2CLA"))
                {
                    // The foreach declares its loop variable as B2CLAInv, and C# applies an
                    // explicit conversion to each element. An element of another type would throw
                    // InvalidCastException and end the whole pass through the catch, and the same
                    // holds for every typed loop below.
                    if (DataSource?.B2CLAInvs!=null)
                        foreach (EvviTo.Core.Gstr1.B2CLAInv item in DataSource?.B2CLAInvs)
                            if (item.ctlUploadFlag != "U")
                            {
                                // B2CLA resets thirteen validation flags besides the error text:
                                // the ten that B2CL resets, plus the line number and the two
                                // original invoice flags.
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.EcomCTINValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNumValidationFlag = 0;
                                item.InvoiceValueValidationFlag = 0;
                                item.LineNoValidationFlag = 0;
                                item.OriginalInvoiceDateValidationFlag = 0;
                                item.OriginalInvoiceNumValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                // For example, take IsSuccess true and
                                // PayloadGenerationCompleteFlag true. A pending B2CLA record whose
                                // PayLoadGeneratedFlag is 0 is still marked "U", and its
                                // PayLoadGeneratedFlag stays 0, because the success branches never
                                // write that flag.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region B2CS Schedule
                // The B2CS list on DataSource holds B2CSInv items. Unlike B2CL, it resets the
                // CGST, SGST, supply type and e-commerce type flags but has no invoice-level
                // fields.
                if (lstSchedule.Contains("B2CS"))
                {
                    if (DataSource?.B2CS!=null)
                        foreach (EvviTo.Core.Gstr1.B2CSInv item in DataSource?.B2CS)
                            if (item.ctlUploadFlag != "U")
                            {
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.CGSTAmtValidationFlag = 0;
                                item.EcomCTINValidationFlag = 0;
                                // EcomTypeValidationFlag is reset only in the B2CS and B2CSA
                                // sections. No other table in this pass clears it.
                                item.EcomTypeValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                // SupplyTypeValidationFlag appears first here. It is also reset in
                                // the advance and tax-paid sections and in the ECOM and ECOMA
                                // tables other than URP2C and URP2CA. It is never reset in the
                                // SUPECO, B2B or B2CL tables.
                                item.SupplyTypeValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                // Blanking a record that is already blank writes the same values
                                // again. Running a failed pass twice therefore leaves B2CS records
                                // in the same state as running it once.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region B2CSA Schedule
                if (lstSchedule.Contains("B2CSA"))
                {
                    if (DataSource?.B2CSA!=null)
                        foreach (EvviTo.Core.Gstr1.B2CSAInv item in DataSource?.B2CSA)
                            if (item.ctlUploadFlag != "U")
                            {
                                // If the same record object appears twice in B2CSA, the first
                                // visit may mark it "U", and the second visit then skips it. If it
                                // stays pending, both visits write the same values, so duplicates
                                // do not change the end state.
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                // B2CSA resets twelve validation flags: the eleven that B2CS
                                // resets, plus OriginalMonthValidationFlag.
                                item.ActionFlagValidationFlag = 0;
                                item.CGSTAmtValidationFlag = 0;
                                item.EcomCTINValidationFlag = 0;
                                item.EcomTypeValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                // Amendments of this kind are keyed by the original month, not an
                                // original invoice, so only that one extra flag is reset.
                                item.OriginalMonthValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.SupplyTypeValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                // The same PayloadGenerationCompleteFlag member is consulted in
                                // every section. One value of it governs the outcome of all tables
                                // selected in this call, not only this one.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region NIL Schedule
                // NIL records have no per-field validation flags here, so only the error text is
                // cleared before the upload decision.
                if (lstSchedule.Contains("NIL"))
                {
                    // Nil holds NilSupply records, and a null or empty list changes nothing. A
                    // pending record is still reset, even though it has no flags beyond the error
                    // text.
                    if (DataSource?.Nil!=null)
                        foreach (EvviTo.Core.Gstr1.NilSupply item in DataSource?.Nil)
                            if (item.ctlUploadFlag != "U")
                            {
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                if (IsSuccess==false)
                                {
                                    // After a failure, a pending NIL record ends blank with
                                    // PayLoadGeneratedFlag 0. After a success with
                                    // PayloadGenerationCompleteFlag true, it ends "U" with
                                    // PayLoadGeneratedFlag untouched, since neither success branch
                                    // writes that flag.
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region EXP Schedule
                // Export records are tracked by shipping bill number, date and port code, and
                // those flags are reset with the invoice ones.
                if (lstSchedule.Contains("EXP"))
                {
                    if(DataSource?.Export!=null)
                        foreach (EvviTo.Core.Gstr1.ExportInv item in DataSource?.Export)
                            if (item.ctlUploadFlag != "U"){
                                // EXP resets eleven validation flags besides the error text. It
                                // uses InvoiceNoValidationFlag where the B2B and B2CL tables use
                                // InvoiceNumValidationFlag, so each list must use the member name
                                // its own record type declares.
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                // ExportTypeValidationFlag is reset only in the EXP and EXPA
                                // sections.
                                item.ExportTypeValidationFlag = 0;
                                // IGST is the only tax amount cleared for export records. The list
                                // has no CGST, SGST or cess flag.
                                item.IGSTAmtValidationFlag = 0;
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNoValidationFlag = 0;
                                item.InvoiceValueValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.ShippingBillDateValidationFlag = 0;
                                item.ShippingBillNoValidationFlag = 0;
                                item.ShippingBillPortCodeValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                // For example, a successful pass with
                                // PayloadGenerationCompleteFlag false leaves an export record
                                // whose PayLoadGeneratedFlag is 0 pending. Its error text and
                                // flags are cleared, and the next call decides its outcome.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region EXPA Schedule
                if (lstSchedule.Contains("EXPA"))
                {
                    // ExportAmedment is the member read for the "EXPA" key, with the spelling it
                    // has on DataSource. A null list skips the section.
                    if(DataSource?.ExportAmedment!=null)
                        foreach (EvviTo.Core.Gstr1.ExportInvAmedment item in DataSource?.ExportAmedment)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.ExportTypeValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNoValidationFlag = 0;
                                item.InvoiceValueValidationFlag = 0;
                                // The amendment adds the original invoice number and date flags.
                                // This list has no rate flag, unlike the EXP section above.
                                item.OriginalInvoiceDateValidationFlag = 0;
                                // The original invoice number flag here is
                                // OriginalInvoiceNoValidationFlag. It follows the InvoiceNo naming
                                // of the export tables rather than the InvoiceNum naming of B2BA.
                                item.OriginalInvoiceNoValidationFlag = 0;
                                item.ShippingBillDateValidationFlag = 0;
                                item.ShippingBillNoValidationFlag = 0;
                                item.ShippingBillPortCodeValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                if (IsSuccess==false)
                                {
                                    // A pending amended export with PayLoadGeneratedFlag 1 becomes
                                    // "U" on any successful upload. On a failure it returns to
                                    // blank with PayLoadGeneratedFlag 0.
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region AT Schedule
                // The "AT" key resets the TaxLiabilities collection.
                if (lstSchedule.Contains("AT"))
                {
                    // TaxLiabilities holds TaxLiability records. Each one is visited only while
                    // its ctlUploadFlag is anything other than "U".
                    if (DataSource?.TaxLiabilities!=null)
                        foreach (EvviTo.Core.Gstr1.TaxLiability item in DataSource?.TaxLiabilities)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                // Advance records carry an advance-received amount in place of
                                // invoice and taxable values.
                                item.AdvanceReceivedAmtValidationFlag = 0;
                                // Advance records clear the three tax amounts, cess, POS, rate and
                                // supply type. They have no invoice number, date or taxable value
                                // flags.
                                item.CGSTAmtValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.SupplyTypeValidationFlag = 0;
                                if (IsSuccess==false)
                                {
                                    // For example, a successful call with
                                    // PayloadGenerationCompleteFlag false runs over two pending AT
                                    // records flagged 1 and 0. It marks the first "U" and leaves
                                    // the second pending. A later failed call skips the first,
                                    // then blanks the second and zeroes its flag.
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region ATA Schedule
                // The "ATA" key resets TaxLiabilitiesAmedment, and like the other month-based
                // amendments it also resets the original month flag.
                if (lstSchedule.Contains("ATA"))
                {
                    if (DataSource?.TaxLiabilitiesAmedment!=null)
                        foreach (EvviTo.Core.Gstr1.TaxLiabilityAmedment item in DataSource?.TaxLiabilitiesAmedment)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.AdvanceReceivedAmtValidationFlag = 0;
                                item.CGSTAmtValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.OriginalMonthValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.SupplyTypeValidationFlag = 0;
                                // For example, an ATA record that is blank with
                                // PayLoadGeneratedFlag 1 goes through a failed upload. It ends
                                // blank with PayLoadGeneratedFlag 0 and all ten of its validation
                                // flags at 0.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region TPD Schedule
                // The list key is "TXPD", while the region is titled TPD, so a caller passing
                // "TPD" selects nothing.
                if (lstSchedule.Contains("TXPD"))
                {
                    // taxPaid is the member read for the "TXPD" key, in the lower-case spelling it
                    // has on DataSource. A null list skips the section.
                    if (DataSource?.taxPaid!=null)
                        foreach (EvviTo.Core.Gstr1.TaxPaid item in DataSource?.taxPaid)
                            if (item.ctlUploadFlag != "U"){
                                // Tax-paid records clear nine validation flags: action,
                                // advance-adjusted amount, the CGST, IGST and SGST amounts, cess,
                                // POS, rate and supply type.
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                // These records carry an advance-adjusted amount where the AT
                                // records carry an advance-received amount.
                                item.AdvanceAdjustedAmountValidationFlag = 0;
                                item.CGSTAmtValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.SupplyTypeValidationFlag = 0;
                                // Tax-paid records follow the same three-way rule. For example, a
                                // successful call with PayloadGenerationCompleteFlag true marks
                                // every pending tax-paid record "U" at once, whatever its
                                // PayLoadGeneratedFlag.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region TPDA Schedule
                // The key is "TXPDA", and it resets taxPaidAmedment, including the original month
                // flag.
                if (lstSchedule.Contains("TXPDA"))
                {
                    if (DataSource?.taxPaidAmedment!=null)
                        foreach (EvviTo.Core.Gstr1.TaxPaidAmedment item in DataSource?.taxPaidAmedment)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.AdvanceAdjustedAmountValidationFlag = 0;
                                item.CGSTAmtValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.OriginalMonthValidationFlag = 0;
                                item.POSValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.SupplyTypeValidationFlag = 0;
                                // A TXPDA record already marked "U" is skipped by the test above,
                                // so even a failed upload never returns it to blank. Only pending
                                // records are affected by IsSuccess.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region HSN Detail Report Of B2B
                // Chooses the HSN layout before the key is checked. FY.Substring(0, 4) is parsed
                // by Convert.ToInt16, so a null, short or non-numeric FY throws here. The catch
                // then ends the pass, and every later section is skipped even when "HSN" is not
                // listed. For example, FY "2024-2025" gives 2024, so the first clause holds. With
                // no "SANDBOX" in the ASPName the second clause holds too, and the single HsnSac
                // table is used. Because && stops early, the session is read only when the first
                // clause holds.
                if ((Convert.ToInt16(FY.Substring(0, 4)) <= 2024 || FilingPeriod == "042025" || ! IsHSNBifurcationInR1andR1AImplementedInProduction)
                    && (GstSession == null || GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") != true || (!(FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06") && Convert.ToInt16(FY.Substring(0, 4)) <= 2023)))
                {
                    // A null GstSession, ApiSetting or ASPName makes the session clause hold,
                    // since the ?. chain yields null and null != true is true. Only an ASPName
                    // containing "SANDBOX" after ToUpper brings the FY and Month test into play.
                    // FY "2023-2024" with Month "07" fails it and leads to the split layout. The
                    // same FY with Month "04" passes, because the negated test is true and 2023 <=
                    // 2023. With that ASPName, FY "2024-2025" fails, since 2024 > 2023.
                    if (lstSchedule.Contains("HSN"))
                    {
                        // HsnSac is reset only in the single-table layout chosen above. In the
                        // other layout its records keep their flags even when "HSN" is selected.
                        if(DataSource?.HsnSac!=null)
                            foreach (EvviTo.Core.Gstr1.HsnSummary item in DataSource?.HsnSac)
                                if (item.ctlUploadFlag != "U")
                                {
                                    // HsnSac records reset the action, description, HsnSac,
                                    // quantity, serial number, taxable value, total value and unit
                                    // of measure flags. The list has no tax amount, rate or POS
                                    // flags.
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";
                                    item.ActionFlagValidationFlag = 0;
                                    item.DescriptionValidationFlag = 0;
                                    item.HsnSacValidationFlag = 0;
                                    item.QuantityValidationFlag = 0;
                                    item.SNoValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    item.TotalValueValidationFlag = 0;
                                    item.UnitOfMeasureValidationFlag = 0;
                                    if (IsSuccess==false)
                                    {
                                        // In this single-table branch, HsnB2BSummary and
                                        // HsnB2CSummary are never visited. Their records keep
                                        // whatever flags and error text they had, whatever the
                                        // upload outcome.
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag==1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                }
                else
                {
                    // In the split layout, one "HSN" key resets both the B2B and the B2C summary
                    // tables. The two blocks are independent, so a null B2B table does not stop
                    // the B2C one from being reset.
                    if (lstSchedule.Contains("HSN"))
                    {
                        // The else branch runs when either clause fails. For example, FY
                        // "2025-2026" with a FilingPeriod other than "042025" and
                        // IsHSNBifurcationInR1andR1AImplementedInProduction true fails the first
                        // clause, and the session is then never read. FY "2024-2025" with an
                        // ASPName containing "SANDBOX" passes the first clause but fails the
                        // second.
                        if(DataSource?.HsnB2BSummary!=null)
                            foreach (EvviTo.Core.Gstr1.HsnB2BSummaryDetail item in DataSource?.HsnB2BSummary)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";
                                    // The B2B summary resets the same eight flags as HsnSac, so
                                    // the flag sets of the three HSN tables match.
                                    item.ActionFlagValidationFlag = 0;
                                    item.DescriptionValidationFlag = 0;
                                    item.HsnSacValidationFlag = 0;
                                    item.QuantityValidationFlag = 0;
                                    item.SNoValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    item.TotalValueValidationFlag = 0;
                                    item.UnitOfMeasureValidationFlag = 0;
                                    if (IsSuccess==false)
                                    {
                                        item.ctlUploadFlag = "";
                                        // A B2B summary row already marked "U" never reaches this
                                        // decision. A failed upload therefore cannot undo an
                                        // earlier successful HSN upload for that row.
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag==1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    // This is the same key as the block above, so the B2C summary is reset
                    // whenever the B2B summary was selected.
                    if (lstSchedule.Contains("HSN"))
                    {
                        if(DataSource?.HsnB2CSummary!=null)
                            foreach (EvviTo.Core.Gstr1.HsnB2CSummaryDetail item in DataSource?.HsnB2CSummary)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";
                                    item.ActionFlagValidationFlag = 0;
                                    item.DescriptionValidationFlag = 0;
                                    item.HsnSacValidationFlag = 0;
                                    item.QuantityValidationFlag = 0;
                                    item.SNoValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    item.TotalValueValidationFlag = 0;
                                    item.UnitOfMeasureValidationFlag = 0;
                                    // For example, a successful upload with
                                    // PayloadGenerationCompleteFlag false leaves a B2C summary row
                                    // with PayLoadGeneratedFlag 0 blank. Its error text and eight
                                    // validation flags have still been cleared.
                                    if (IsSuccess==false)
                                    {
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag==1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                }
                #endregion
                #region CDNR Schedule
                // The key is "CDNR", and the collection is CreditDebitsRegDealer.
                if (lstSchedule.Contains("CDNR"))
                {
                    if (DataSource?.CreditDebitsRegDealer!=null)
                        foreach (EvviTo.Core.Gstr1.CreditDebitRegistredDealer item in DataSource?.CreditDebitsRegDealer)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.CGSTAmtValidationFlag = 0;
                                // Note records use CGSTINValidationFlag where B2B records use
                                // CtinValidationFlag. Each section writes the member its own
                                // record type declares.
                                item.CGSTINValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNumValidationFlag = 0;
                                item.InvoiceValueValidationFlag = 0;
                                item.NoteDateValidationFlag = 0;
                                item.NoteNumValidationFlag = 0;
                                item.NoteTypeValidationFlag = 0;
                                // The pre-GST regime, note type, note number and note date flags
                                // are reset together with the original invoice fields of the note.
                                item.PreGSTRegimeValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                // ReasonValidationFlag is the CDNR name. The unregistered-dealer
                                // note tables below use ReasonCodeValidationFlag instead.
                                item.ReasonValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region CDNRA Schedule
                // The amendment adds the line number flag and the original note number and date
                // flags to the CDNR set.
                if (lstSchedule.Contains("CDNRA"))
                {
                    if (DataSource?.CreditDebitsRegDealerAmedment!=null)
                        foreach (EvviTo.Core.Gstr1.CreditDebitRegistredDealerAmendment item in DataSource?.CreditDebitsRegDealerAmedment)
                            if (item.ctlUploadFlag != "U"){
                                // CDNRA resets nineteen validation flags besides the error text:
                                // the sixteen of CDNR, plus the line number and the two original
                                // note flags.
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.CGSTAmtValidationFlag = 0;
                                item.CGSTINValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.InvoiceDateValidationFlag = 0;
                                item.InvoiceNumValidationFlag = 0;
                                item.InvoiceValueValidationFlag = 0;
                                item.LineNoValidationFlag = 0;
                                item.NoteDateValidationFlag = 0;
                                item.NoteNumValidationFlag = 0;
                                item.NoteTypeValidationFlag = 0;
                                item.OriginalNoteDateValidationFlag = 0;
                                item.OriginalNoteNumValidationFlag = 0;
                                item.PreGSTRegimeValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.ReasonValidationFlag = 0;
                                item.SGSTAmtValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                // A pending CDNRA record whose PayLoadGeneratedFlag is 1 becomes
                                // "U" after any successful upload, whichever way
                                // PayloadGenerationCompleteFlag is set. Both success branches end
                                // in "U" for it.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region CDNUR Schedule
                // These records have no CGST or SGST flags, only IGST and cess, together with the
                // original invoice and total note value flags.
                if (lstSchedule.Contains("CDNUR"))
                {
                    if (DataSource?.CreditDebitsUnRegDealer!=null)
                        foreach (EvviTo.Core.Gstr1.CreditDebitUnRegistredDealer item in DataSource?.CreditDebitsUnRegDealer)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.NoteDateValidationFlag = 0;
                                item.NoteNumValidationFlag = 0;
                                item.NoteTypeValidationFlag = 0;
                                // The original invoice flags of these records are spelled
                                // OrginalInvoiceDateValidationFlag and
                                // OrginalInvoiceNumValidationFlag, and must be written that way.
                                item.OrginalInvoiceDateValidationFlag = 0;
                                item.OrginalInvoiceNumValidationFlag = 0;
                                item.PreGSTRegimeValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.ReasonCodeValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                item.TotalNoteValueValidationFlag = 0;
                                // TypeValidationFlag and TotalNoteValueValidationFlag appear only
                                // in the two unregistered-dealer note tables, CDNUR and CDNURA.
                                item.TypeValidationFlag = 0;
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region CDNURA Schedule
                // The amendment keeps every CDNUR flag and adds the line number and original note
                // flags.
                if (lstSchedule.Contains("CDNURA"))
                {
                    if (DataSource?.CreditDebitsUnRegDealerAmedment!=null)
                        foreach (EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment item in DataSource?.CreditDebitsUnRegDealerAmedment)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                item.ActionFlagValidationFlag = 0;
                                item.IGSTAmtValidationFlag = 0;
                                item.InvCessAmtValidationFlag = 0;
                                item.LineNoValidationFlag = 0;
                                item.NoteDateValidationFlag = 0;
                                item.NoteNumValidationFlag = 0;
                                item.NoteTypeValidationFlag = 0;
                                item.OrginalInvoiceDateValidationFlag = 0;
                                item.OrginalInvoiceNumValidationFlag = 0;
                                // Both spellings occur in this record type: Orginal for the
                                // invoice flags above and Original for the note flags here.
                                item.OriginalNoteDateValidationFlag = 0;
                                item.OriginalNoteNumValidationFlag = 0;
                                item.PreGSTRegimeValidationFlag = 0;
                                item.RateValidationFlag = 0;
                                item.ReasonCodeValidationFlag = 0;
                                item.TaxableValueValidationFlag = 0;
                                item.TotalNoteValueValidationFlag = 0;
                                item.TypeValidationFlag = 0;
                                if (IsSuccess==false)
                                {
                                    // For example, a successful upload with
                                    // PayloadGenerationCompleteFlag true marks every pending
                                    // CDNURA record "U" in one pass, including those whose
                                    // PayLoadGeneratedFlag is 0. Later calls then skip them all.
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region doc_issue Schedule
                // The key is upper case "DOC_ISSUE". With the exact-match comparison, "doc_issue"
                // would not select this section.
                if (lstSchedule.Contains("DOC_ISSUE"))
                {
                    if (DataSource?.DocIssued!=null)
                        foreach (EvviTo.Core.Gstr1.DocumentIssued item in DataSource?.DocIssued)
                            if (item.ctlUploadFlag != "U"){
                                item.ErrorCode = "";
                                item.ErrorMessage = "";
                                // Document records reset only the action, document number and
                                // serial range flags besides the error text.
                                item.ActionFlagValidationFlag = 0;
                                item.DocumentNoValidationFlag = 0;
                                // The from-serial flag is spelled FromSerailNoValidationFlag and
                                // the to-serial flag is ToSerialNoValidationFlag. Both names are
                                // used as declared.
                                item.FromSerailNoValidationFlag = 0;
                                item.ToSerialNoValidationFlag = 0;
                                // After a failure, every pending document row ends blank with
                                // PayLoadGeneratedFlag 0, with its four validation flags and its
                                // error text cleared.
                                if (IsSuccess==false)
                                {
                                    item.ctlUploadFlag = "";
                                    item.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                    item.ctlUploadFlag = "U";
                                else if (item.PayLoadGeneratedFlag==1)
                                    item.ctlUploadFlag = "U";
                            }
                }
                #endregion
                #region ECOMM Schedule

                // The e-commerce sections are reset only when IsCorporateVersion and
                // IsEcomScheduleVisible are both true. Otherwise their records keep their flags
                // even if their keys are in lstSchedule.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    #region SUPECO
                    // Each e-commerce table answers to two keys: the group key and its own full
                    // label. "SUPECO" resets both the section 52 and the section 9(5) tables,
                    // while a full label resets only its own table. Labels must match character
                    // for character as written here.
                    if (lstSchedule.Contains("SUPECO") || lstSchedule.Contains("SUPECO-Liable to Collect Tax u/s 52"))
                    {
                        // SupEcoSec52Detail is reset when either the group key or its full label
                        // is listed. Listing both still resets it once, because the || test guards
                        // a single pass over the table.
                        if (DataSource?.SupEcoSec52Detail != null)
                            foreach (EvviTo.Core.Gstr1.DBSupEcoSec52Detail item in DataSource?.SupEcoSec52Detail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";
                                    item.CGSTAmtValidationFlag = 0;
                                    // ETINValidationFlag and SupplierValValidationFlag are
                                    // specific to the four SUPECO tables. These tables have no
                                    // invoice, POS or rate flags.
                                    item.ETINValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.SupplierValValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        // A failure blanks pending section 52 rows and zeroes
                                        // their PayLoadGeneratedFlag, the same way as for the
                                        // tables above.
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region SUPECO9
                    // This block shares the "SUPECO" group key with the one above, so one group
                    // key resets both tables.
                    if (lstSchedule.Contains("SUPECO") || lstSchedule.Contains("SUPECO-Liable to Pay Tax u/s 9(5)"))
                    {
                        // SupEcoSec9Of5Detail resets exactly the same six flags as the section 52
                        // table above.
                        if (DataSource?.SupEcoSec9Of5Detail != null)
                            foreach (EvviTo.Core.Gstr1.DBSupEcoSec9Of5Detail item in DataSource?.SupEcoSec9Of5Detail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";
                                    item.CGSTAmtValidationFlag = 0;
                                    item.ETINValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.SupplierValValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    // For example, with only "SUPECO-Liable to Collect Tax u/s 52"
                                    // in lstSchedule, this section is skipped and only the section
                                    // 52 table above is reset.
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region SUPECOA
                    // "SUPECOA" resets both amendment tables, this one and the 9(5) one below.
                    // Each full label resets only its own table.
                    if (lstSchedule.Contains("SUPECOA") || lstSchedule.Contains("SUPECOA-Ammendment Liable to Collect Tax u/s 52"))
                    {
                        // A list holding "SUPECO" alone does not reach the amendment tables.
                        // "SUPECOA" is a separate key, and Contains compares whole strings, so one
                        // key is never matched as a prefix of another.
                        if (DataSource?.SupEcoASec52Detail != null)
                            foreach (EvviTo.Core.Gstr1.DBSupEcoASec52Detail item in DataSource?.SupEcoASec52Detail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";

                                    item.CGSTAmtValidationFlag = 0;
                                    item.ETINValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.SupplierValValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    // The amendment tables also reset the original ETIN flag,
                                    // which the SUPECO tables do not have.
                                    item.OrginalEtinValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        // A key list holding both "SUPECO" and "SUPECOA" resets
                                        // all four SUPECO tables in this one pass, each table
                                        // once.
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region SUPECOA9
                    // The label form for this table spells "Ammendment" and must match character
                    // for character. The group key "SUPECOA" reaches the table either way.
                    if (lstSchedule.Contains("SUPECOA") || lstSchedule.Contains("SUPECOA-Ammendment Liable to Pay Tax u/s 9(5)"))
                    {
                        if (DataSource?.SupEcoASec9Of5Detail != null)
                            foreach (EvviTo.Core.Gstr1.DBSupEcoASec9Of5Detail item in DataSource?.SupEcoASec9Of5Detail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";
                                    item.CGSTAmtValidationFlag = 0;
                                    item.ETINValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.SupplierValValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.OrginalEtinValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        // For example, with only "SUPECOA-Ammendment Liable to Pay
                                        // Tax u/s 9(5)" listed, this is the one SUPECO table
                                        // reset, and the section 52 amendment table above is
                                        // skipped.
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region ECOM B2B
                    // The group key "ECOM" resets all four tables that follow it: B2B, B2C, URP2B
                    // and URP2C. "ECOM-B2B" resets only this one.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-B2B"))
                    {
                        // EcomB2bDetail records clear fourteen validation flags besides their
                        // error text. They carry both RTIN and STIN flags and the full invoice
                        // set, the widest list among the plain ECOM tables.
                        if (DataSource?.EcomB2bDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomB2bDetail item in DataSource?.EcomB2bDetail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";


                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    // This table names its invoice number flag
                                    // InvNoValidationFlag, a third spelling beside InvoiceNum and
                                    // InvoiceNo in the earlier sections.
                                    item.InvNoValidationFlag = 0;
                                    item.InvoiceDateValidationFlag = 0;
                                    item.InvoiceTypeValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    item.RTINValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.STINValidationFlag = 0;
                                    item.SupplierInvoiceValValidationFlag = 0;
                                    item.SupplyTypeValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region ECOM B2C
                    // This table is selected by "ECOM" or "ECOM-B2C". It has no invoice number,
                    // date or RTIN flags.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-B2C"))
                    {
                        if (DataSource?.EcomB2cDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomB2cDetail item in DataSource?.EcomB2cDetail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";


                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    // STINValidationFlag is the only TIN flag cleared for B2C
                                    // rows. This list has no RTIN flag.
                                    item.STINValidationFlag = 0;
                                    item.SupplyTypeValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        // For example, with lstSchedule holding "ECOM-B2B" and
                                        // "ECOM-B2C" but not "ECOM", the URP2B and URP2C tables
                                        // are skipped. A failure then blanks pending records of
                                        // these two tables only.
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region ECOM B2BUR
                    // This table is selected by "ECOM" or "ECOM-URP2B". The region title B2BUR is
                    // not a key.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-URP2B"))
                    {
                        // EcomUrpToBDetail records get their validation flags reset. Unlike the
                        // ECOM B2B and B2C tables, their ErrorCode and ErrorMessage are not
                        // cleared, so earlier error text stays after this pass.
                        if (DataSource?.EcomUrpToBDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomUrpToBDetail item in DataSource?.EcomUrpToBDetail)
                                if (item.ctlUploadFlag != "U")
                                {


                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.InvNoValidationFlag = 0;
                                    item.InvoiceDateValidationFlag = 0;
                                    item.InvoiceTypeValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    // The RTIN flag is reset here, but this list has no STIN flag,
                                    // unlike ECOM B2B.
                                    item.RTINValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.SupplierInvoiceValValidationFlag = 0;
                                    item.SupplyTypeValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        // For example, take a successful call with
                                        // PayloadGenerationCompleteFlag false. A URP2B record
                                        // flagged 0 stays pending, one flagged 1 becomes "U", and
                                        // both keep their old error text.
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region ECOM URP2C
                    // This table is selected by "ECOM" or "ECOM-URP2C", and it resets only the tax
                    // amount, rate, POS and taxable value flags.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-URP2C"))
                    {
                        if (DataSource?.EcomUrpToCDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomUrpToCDetail item in DataSource?.EcomUrpToCDetail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    // For example, a failed upload leaves a pending URP2C record
                                    // blank with PayLoadGeneratedFlag 0 and its seven flags at 0.
                                    // Its ErrorCode and ErrorMessage keep their old values.
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion
                    #region ECOMA B2B
                    // The group key "ECOMA" resets all four amendment tables that follow it. Each
                    // full label resets only its own table.
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-B2BA"))
                    {
                        // EcomB2baDetail clears its error text and sixteen validation flags: the
                        // fourteen of ECOM B2B, plus the two original invoice flags.
                        if (DataSource?.EcomB2baDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomB2baDetail item in DataSource?.EcomB2baDetail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";

                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.InvNoValidationFlag = 0;
                                    item.InvoiceDateValidationFlag = 0;
                                    item.InvoiceTypeValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    item.RTINValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.STINValidationFlag = 0;
                                    item.SupplierInvoiceValValidationFlag = 0;
                                    item.SupplyTypeValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    // Invoice-based amendments also reset the original invoice
                                    // number and date flags.
                                    item.OriginalInvNoValidationFlag = 0;
                                    item.OriginalInvoiceDateValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        // After a failed upload, pending ECOMA B2B rows are
                                        // blanked with PayLoadGeneratedFlag 0. Rows of the plain
                                        // ECOM tables change only if their own keys were listed in
                                        // the same call.
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region ECOMA B2C
                    // Month-based amendments reset the original month flag. This one also resets
                    // the original STIN flag.
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-B2CA"))
                    {
                        // EcomB2caDetail clears its error text and eleven validation flags: the
                        // nine of ECOM B2C, plus the original month and original STIN flags.
                        if (DataSource?.EcomB2caDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomB2caDetail item in DataSource?.EcomB2caDetail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.ErrorCode = "";
                                    item.ErrorMessage = "";


                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.STINValidationFlag = 0;
                                    item.SupplyTypeValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    // This is the original month of the amended B2C entry. It is
                                    // reset together with the original STIN flag below.
                                    item.OriginalMonthValidationFlag = 0;
                                    item.OriginalSTINValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region ECOMA B2BURA
                    // This table is selected by "ECOMA" or "ECOMA-URP2BA", and it also resets the
                    // original RTIN flag.
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-URP2BA"))
                    {
                        // EcomUrpToBaDetail, like the plain URP2B table, has its flags reset but
                        // its ErrorCode and ErrorMessage left as they were.
                        if (DataSource?.EcomUrpToBaDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomUrpToBaDetail item in DataSource?.EcomUrpToBaDetail)
                                if (item.ctlUploadFlag != "U")
                                {


                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.InvNoValidationFlag = 0;
                                    item.InvoiceDateValidationFlag = 0;
                                    item.InvoiceTypeValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    item.RTINValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.SupplierInvoiceValValidationFlag = 0;
                                    item.SupplyTypeValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    item.OriginalInvNoValidationFlag = 0;
                                    item.OriginalInvoiceDateValidationFlag = 0;
                                    // OriginalRTINValidationFlag is the flag this table adds over
                                    // the shared original invoice flags. Unlike ECOMA B2B, this
                                    // list has no STIN flag.
                                    item.OriginalRTINValidationFlag = 0;
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion

                    #region  ECOMA URP2CA
                    // This table is selected by "ECOMA" or "ECOMA-URP2CA", and the original month
                    // is its only extra flag.
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-URP2CA"))
                    {
                        // EcomUrpToCaDetail is the last table visited, and like the other two URP
                        // tables its error text is not cleared.
                        if (DataSource?.EcomUrpToCaDetail != null)
                            foreach (EvviTo.Core.Gstr1.DBEcomUrpToCaDetail item in DataSource?.EcomUrpToCaDetail)
                                if (item.ctlUploadFlag != "U")
                                {
                                    item.CGSTAmtValidationFlag = 0;
                                    item.IGSTAmtValidationFlag = 0;
                                    item.InvCessAmtValidationFlag = 0;
                                    item.POSValidationFlag = 0;
                                    item.RateValidationFlag = 0;
                                    item.SGSTAmtValidationFlag = 0;
                                    item.TaxableValueValidationFlag = 0;
                                    item.OriginalMonthValidationFlag = 0;
                                    // This is the last outcome decision of the pass. Once it
                                    // returns, the awaited task completes with every selected
                                    // table updated and nothing reported to the caller.
                                    if (IsSuccess == false)
                                    {
                                        item.ctlUploadFlag = "";
                                        item.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                        item.ctlUploadFlag = "U";
                                    else if (item.PayLoadGeneratedFlag == 1)
                                        item.ctlUploadFlag = "U";
                                }
                    }
                    #endregion
                }
                #endregion

            }
            catch (Exception ex)
            {
                // The exception is logged against ProgressPanel and not rethrown. The caller
                // cannot tell from the returned task that the pass stopped partway.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion

    }
}
