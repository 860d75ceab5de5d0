/*
 * Settles the upload state of rows held in DataSource after an upload attempt, for each schedule
 * list whose key appears in lstSchedule. Every list goes through the same steps. Rows whose
 * ctlUploadFlag is "U" are left alone. The rest have their validation flags cleared, and in most
 * lists their error text too. Then ctlUploadFlag and PayLoadGeneratedFlag are set from IsSuccess,
 * PayloadGenerationCompleteFlag and the row's own PayLoadGeneratedFlag. Which HSN lists are
 * visited depends on FY, FilingPeriod, Month, the API setting name and
 * IsHSNBifurcationInR1andR1AImplementedInProduction. The e-commerce lists are visited only when
 * IsCorporateVersion and IsEcomScheduleVisible are both true.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Newtonsoft;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using Newtonsoft.Json.Linq;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Bookkeeping after an upload attempt for the chosen schedules. It only touches records
        /// whose ctlUploadFlag is not "U". Records already marked uploaded keep their flag, errors
        /// and payload state even when IsSuccess is false, so a failed attempt never un-marks an
        /// earlier upload. lstSchedule holds schedule keys matched exactly and case-sensitively by
        /// Contains. Keys not listed and lists that are null are skipped, and an empty lstSchedule
        /// changes nothing. A null lstSchedule throws on the first Contains, which the catch logs,
        /// and no record changes. Exceptions raised in the try are logged and not rethrown, so
        /// callers cannot tell a partial update from a full one.
        /// </summary>
        private async Task SetUploadFlag(List<string> lstSchedule, bool IsSuccess)
        {
            // Every class member used below, including DataSource, PayloadGenerationCompleteFlag,
            // FY, Month and the visibility flags, is read only after the delay. So if the caller
            // changes one of them while this method waits, the new value is the one that takes
            // effect.
            try
            {
                // The method always yields here before touching any record, so the caller regains
                // control first. There is no ConfigureAwait(false), so when called on the WPF UI
                // thread, the updates below resume on that thread about 100 ms later.
                await Task.Delay(100);
                // The schedule blocks run in a fixed order inside one try. If one throws, earlier
                // blocks keep their changes and later blocks do not run. Each key is checked on
                // its own, so a list naming several schedules updates each of them once.
                if (lstSchedule.Contains("B2B"))
                {
                    // If DataSource or this list is null, the schedule is skipped without error.
                    // An empty list gives no iterations and changes nothing.
                    if (DataSource?.B2BInvs != null)
                    {
                        // The loop writes properties of each row but never adds or removes rows,
                        // so it does not disturb the enumeration of the list it walks. The same
                        // holds for every loop further down.
                        foreach (B2BInv B2BInvs in DataSource?.B2BInvs)
                        {
                            // Only pending records are processed. A record already marked "U" is
                            // skipped whole, including its error text, so errors shown on uploaded
                            // rows are not cleared here.
                            if (B2BInvs.ctlUploadFlag != "U")
                            {
                                // Error text and every per-field validation flag are cleared for
                                // each pending record whatever the outcome. This includes records
                                // that stay not-uploaded after a failure, which then show no
                                // errors until validated again.
                                B2BInvs.ErrorCode = "";
                                B2BInvs.ErrorMessage = "";
                                // Only the flags named in this run are reset. Any other validation
                                // flag on a B2BInv keeps its value, so this run must name every
                                // flag that should read 0 after the pass.
                                B2BInvs.CGSTAmtValidationFlag = 0;
                                B2BInvs.CtinValidationFlag = 0;
                                B2BInvs.EcomCTINValidationFlag = 0;
                                B2BInvs.IGSTAmtValidationFlag = 0;
                                B2BInvs.InvCessAmtValidationFlag = 0;
                                B2BInvs.InvoiceDateValidationFlag = 0;
                                B2BInvs.InvoiceNumValidationFlag = 0;
                                B2BInvs.InvoiceTypeValidationFlag = 0;
                                B2BInvs.InvoiceValueValidationFlag = 0;
                                B2BInvs.POSValidationFlag = 0;
                                B2BInvs.RateValidationFlag = 0;
                                B2BInvs.ReverseChargeValidationFlag = 0;
                                B2BInvs.SGSTAmtValidationFlag = 0;
                                // All fourteen B2B flags are zeroed before the outcome branch is
                                // reached. So even a row that ends up neither "U" nor reset still
                                // leaves this pass with no flagged fields. For example, a row on a
                                // successful run with incomplete payload and PayLoadGeneratedFlag
                                // 0.
                                B2BInvs.TaxableValueValidationFlag = 0;
                                // The outcome rule, used the same way in every schedule below. A
                                // failed upload (IsSuccess false) takes priority over
                                // PayloadGenerationCompleteFlag and returns the record to
                                // not-uploaded with no payload generated. On success with payload
                                // generation complete, every pending record in the chosen
                                // schedules becomes "U". On success without it, only records with
                                // PayLoadGeneratedFlag 1 become "U". Example: three pending
                                // records have PayLoadGeneratedFlag 1, 0 and 0, IsSuccess is true
                                // and PayloadGenerationCompleteFlag is false. The first becomes
                                // "U". The other two keep their current ctlUploadFlag and
                                // PayLoadGeneratedFlag, but still lose their errors.
                                if (!IsSuccess)
                                {
                                    // PayLoadGeneratedFlag is reset along with the upload flag. If
                                    // it stayed at 1, a later call with IsSuccess true and
                                    // PayloadGenerationCompleteFlag false would mark this record
                                    // "U" based on the payload from this failed attempt.
                                    B2BInvs.ctlUploadFlag = "";
                                    B2BInvs.PayLoadGeneratedFlag=0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    // Payload generation finished for the whole run, so the
                                    // record's own PayLoadGeneratedFlag is not consulted here and
                                    // is left unchanged, whether 0 or 1.
                                    B2BInvs.ctlUploadFlag = "U";
                                }
                                else if (B2BInvs.PayLoadGeneratedFlag == 1)
                                {
                                    // Partial payload: only records whose payload was generated
                                    // are marked. A record with PayLoadGeneratedFlag 0 keeps its
                                    // ctlUploadFlag, which may be "" or any other value except
                                    // "U".
                                    B2BInvs.ctlUploadFlag = "U";
                                }
                              
                            }
                        }
                    }
                }
                // "B2BA" maps to B2BAInvs. Besides the B2B flags, amendment rows clear their
                // line-number and original invoice number and date flags.
                if (lstSchedule.Contains("B2BA"))
                {
                    // A null B2BAInvs, or a null DataSource, skips only this schedule. The B2B
                    // rows already updated keep their changes, and the schedules below still run.
                    if (DataSource?.B2BAInvs != null)
                    {
                        foreach (B2BAInv B2BAInvs in DataSource?.B2BAInvs)
                        {
                            // A row whose ctlUploadFlag is null is treated as pending, because
                            // null != "U" is true. Rows that never had a flag set are therefore
                            // cleared and decided here like any other.
                            if (B2BAInvs.ctlUploadFlag != "U")
                            {
                                B2BAInvs.ErrorCode = "";
                                B2BAInvs.ErrorMessage = "";
                                B2BAInvs.CGSTAmtValidationFlag = 0;
                                B2BAInvs.CtinValidationFlag = 0;
                                B2BAInvs.EcomCTINValidationFlag = 0;
                                B2BAInvs.IGSTAmtValidationFlag = 0;
                                B2BAInvs.InvCessAmtValidationFlag = 0;
                                B2BAInvs.InvoiceDateValidationFlag = 0;
                                B2BAInvs.InvoiceNumValidationFlag = 0;
                                B2BAInvs.InvoiceTypeValidationFlag = 0;
                                B2BAInvs.InvoiceValueValidationFlag = 0;
                                // The line-number flag and the two original-invoice flags after it
                                // are the three B2BA has beyond the B2B set. That makes seventeen
                                // zeroed flags per pending row.
                                B2BAInvs.LineNoValidationFlag = 0;
                                B2BAInvs.OriginalInvoiceDateValidationFlag = 0;
                                B2BAInvs.OriginalInvoiceNumValidationFlag = 0;
                                B2BAInvs.POSValidationFlag = 0;
                                B2BAInvs.RateValidationFlag = 0;
                                B2BAInvs.ReverseChargeValidationFlag = 0;
                                B2BAInvs.SGSTAmtValidationFlag = 0;
                                B2BAInvs.TaxableValueValidationFlag = 0;
                                // Example: IsSuccess false and PayloadGenerationCompleteFlag true,
                                // with a pending row holding PayLoadGeneratedFlag 1. This branch
                                // is tested first, so the row ends with ctlUploadFlag "" and
                                // PayLoadGeneratedFlag 0, and the completion flag is never read
                                // for it.
                                if (!IsSuccess)
                                {
                                    B2BAInvs.ctlUploadFlag = "";
                                    B2BAInvs.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    // After this branch a row can read "U" while its
                                    // PayLoadGeneratedFlag is still 0. PayLoadGeneratedFlag alone
                                    // therefore does not show whether an amendment row was marked
                                    // uploaded.
                                    B2BAInvs.ctlUploadFlag = "U";
                                }
                                else if (B2BAInvs.PayLoadGeneratedFlag == 1)
                                {
                                    // Example: two pending rows with PayLoadGeneratedFlag 1 and 0
                                    // on a successful but incomplete run. The first becomes "U"
                                    // here. The second matches no branch and stays pending for a
                                    // later call.
                                    B2BAInvs.ctlUploadFlag = "U";
                                }
                             
                            }
                        }
                    }
                }

                // "B2CL" maps to B2CLInvs. These rows have no CGST, SGST or CTIN flags to clear.
                if (lstSchedule.Contains("B2CL"))
                {
                    // An empty B2CLInvs passes this check, and the loop simply runs zero times.
                    // Empty and null lists both leave B2CL with nothing changed.
                    if (DataSource?.B2CLInvs != null)
                    {
                        foreach (B2CLInv B2CLInvs in DataSource?.B2CLInvs)
                        {
                            // The comparison is ordinal and case-sensitive. A row holding "u" or
                            // "U " counts as pending and is cleared and re-decided. Only the exact
                            // one-character "U" is skipped.
                            if (B2CLInvs.ctlUploadFlag != "U")
                            {
                                B2CLInvs.ErrorCode = "";
                                B2CLInvs.ErrorMessage = "";
                                // B2CL rows reset ten flags. The first, ActionFlagValidationFlag,
                                // is not part of the B2B and B2BA sets.
                                B2CLInvs.ActionFlagValidationFlag = 0;
                                B2CLInvs.EcomCTINValidationFlag = 0;
                                B2CLInvs.IGSTAmtValidationFlag = 0;
                                B2CLInvs.InvCessAmtValidationFlag = 0;
                                B2CLInvs.InvoiceDateValidationFlag = 0;
                                B2CLInvs.InvoiceNumValidationFlag = 0;
                                B2CLInvs.InvoiceValueValidationFlag = 0;
                                B2CLInvs.POSValidationFlag = 0;
                                B2CLInvs.RateValidationFlag = 0;
                                B2CLInvs.TaxableValueValidationFlag = 0;
                                // On failure, every pending B2CL row ends with ctlUploadFlag "",
                                // whatever non-"U" value it held before, null included.
                                if (!IsSuccess)
                                {
                                    B2CLInvs.ctlUploadFlag = "";
                                    B2CLInvs.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    // When PayloadGenerationCompleteFlag is true, every pending
                                    // row in this list becomes "U" in one pass. With 40 pending
                                    // B2CL rows, all 40 are marked, whether or not each one's
                                    // PayLoadGeneratedFlag was set.
                                    B2CLInvs.ctlUploadFlag = "U";
                                }
                                else if (B2CLInvs.PayLoadGeneratedFlag == 1)
                                {
                                    // The test is for exactly 1. A PayLoadGeneratedFlag of 2 or -1
                                    // is treated like 0, and the row is left pending.
                                    B2CLInvs.ctlUploadFlag = "U";
                                }
                              
                            }
                        }
                    }
                }

                // "B2CLA" maps to B2CLAInvs. The amendment adds line-number and original invoice
                // flags to the B2CL set.
                if (lstSchedule.Contains("B2CLA"))
                {
                    // Selecting "B2CL" does not select this list. "B2CLA" must be in lstSchedule
                    // on its own, because List.Contains compares whole strings and never matches a
                    // prefix.
                    if (DataSource?.B2CLAInvs != null)
                    {
                        foreach (B2CLAInv Inv in DataSource?.B2CLAInvs)
                        {
                            if (Inv.ctlUploadFlag != "U")
                            {
                                Inv.ErrorCode = "";
                                Inv.ErrorMessage = "";
                                Inv.ActionFlagValidationFlag = 0;
                                Inv.EcomCTINValidationFlag = 0;
                                Inv.IGSTAmtValidationFlag = 0;
                                Inv.InvCessAmtValidationFlag = 0;
                                Inv.InvoiceDateValidationFlag = 0;
                                Inv.InvoiceNumValidationFlag = 0;
                                Inv.InvoiceValueValidationFlag = 0;
                                // The line number flag and the original invoice date and number
                                // flags bring the B2CLA set to thirteen, three more than B2CL.
                                Inv.LineNoValidationFlag = 0;
                                Inv.OriginalInvoiceDateValidationFlag = 0;
                                Inv.OriginalInvoiceNumValidationFlag = 0;
                                Inv.POSValidationFlag = 0;
                                Inv.RateValidationFlag = 0;
                                Inv.TaxableValueValidationFlag = 0;
                                // Example: a failed call naming both "B2CL" and "B2CLA" resets
                                // pending rows in both lists to "". A failed call naming only
                                // "B2CLA" leaves pending B2CL rows exactly as they were.
                                if (!IsSuccess)
                                {
                                    Inv.ctlUploadFlag = "";
                                    Inv.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    Inv.ctlUploadFlag = "U";
                                }
                                else if (Inv.PayLoadGeneratedFlag == 1)
                                {
                                    Inv.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // "B2CS" maps to the B2CS list, whose rows carry supply-type and e-commerce-type
                // flags.
                if (lstSchedule.Contains("B2CS"))
                {
                    // The list is read through DataSource.B2CS, and its rows are B2CSInv. A null
                    // or empty list is skipped without touching any other schedule.
                    if (DataSource?.B2CS != null)
                    {
                        foreach (B2CSInv b2cs in DataSource?.B2CS)
                        {
                            if (b2cs.ctlUploadFlag != "U")
                            {
                                // Eleven flags are reset for each pending B2CS row. None of them
                                // is an invoice number, invoice date or invoice value flag.
                                b2cs.ErrorCode = "";
                                b2cs.ErrorMessage = "";
                                b2cs.ActionFlagValidationFlag = 0;
                                b2cs.CGSTAmtValidationFlag = 0;
                                b2cs.EcomCTINValidationFlag = 0;
                                // The e-commerce type flag is cleared here with the rest, so a
                                // pending summary row leaves with no field marked, whatever the
                                // outcome.
                                b2cs.EcomTypeValidationFlag= 0;
                                b2cs.IGSTAmtValidationFlag = 0;
                                b2cs.InvCessAmtValidationFlag = 0;
                                b2cs.POSValidationFlag = 0;
                                b2cs.RateValidationFlag = 0;
                                b2cs.SGSTAmtValidationFlag = 0;
                                b2cs.SupplyTypeValidationFlag = 0;
                                b2cs.TaxableValueValidationFlag = 0;
                                // Example: a pending B2CS row with PayLoadGeneratedFlag 1 and
                                // IsSuccess false ends as "" with PayLoadGeneratedFlag 0.
                                // Repeating the same failed call changes nothing further, because
                                // the row is already in that state.
                                if (!IsSuccess)
                                {
                                    b2cs.ctlUploadFlag = "";
                                    b2cs.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    b2cs.ctlUploadFlag = "U";
                                }
                                else if (b2cs.PayLoadGeneratedFlag == 1)
                                {
                                    b2cs.ctlUploadFlag = "U";
                                }
                             
                            }
                        }
                    }
                }

                // "B2CSA" maps to the B2CSA list. The amendment adds an original-month flag to the
                // B2CS set.
                if (lstSchedule.Contains("B2CSA"))
                {
                    // The B2CSA list has its own key. A lstSchedule of just ["B2CS"] leaves every
                    // B2CSA row, pending or not, untouched.
                    if (DataSource?.B2CSA != null)
                    {
                        foreach (B2CSAInv b2csa in DataSource?.B2CSA)
                        {
                            if (b2csa.ctlUploadFlag != "U")
                            {
                                b2csa.ErrorCode = "";
                                b2csa.ErrorMessage = "";
                                b2csa.ActionFlagValidationFlag = 0;
                                b2csa.CGSTAmtValidationFlag = 0;
                                b2csa.EcomCTINValidationFlag = 0;
                                b2csa.EcomTypeValidationFlag= 0;
                                b2csa.IGSTAmtValidationFlag = 0;
                                b2csa.InvCessAmtValidationFlag = 0;
                                // With the original-month flag, the B2CSA set has twelve flags,
                                // one more than B2CS.
                                b2csa.OriginalMonthValidationFlag = 0;
                                b2csa.POSValidationFlag = 0;
                                b2csa.RateValidationFlag = 0;
                                b2csa.SGSTAmtValidationFlag = 0;
                                b2csa.SupplyTypeValidationFlag = 0;
                                b2csa.TaxableValueValidationFlag = 0;
                                // After a failure, such a row is turned into "U" only by a later
                                // call with IsSuccess true, since rows left at "" are pending for
                                // every future pass.
                                if (!IsSuccess)
                                {
                                    b2csa.ctlUploadFlag = "";
                                    b2csa.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    b2csa.ctlUploadFlag = "U";
                                }
                                else if (b2csa.PayLoadGeneratedFlag == 1)
                                {
                                    b2csa.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }
                }

                // "NIL" maps to the Nil list. These records clear only their error code and
                // message before the outcome rule, as they have no per-field flags here.
                if (lstSchedule.Contains("NIL"))
                {
                    // The Nil list is selected only by the upper-case key "NIL". "Nil" or "nil" in
                    // lstSchedule matches nothing, because the default string equality used by
                    // Contains is case-sensitive.
                    if (DataSource?.Nil != null)
                    {
                        foreach (NilSupply Nill in DataSource?.Nil)
                        {
                            if (Nill.ctlUploadFlag != "U")
                            {
                                Nill.ErrorCode = "";
                                Nill.ErrorMessage = "";
                                // Example: IsSuccess true, PayloadGenerationCompleteFlag false,
                                // and a pending Nil row with PayLoadGeneratedFlag 0 and an error
                                // message set. The row leaves with empty error text and the same
                                // ctlUploadFlag it came in with.
                                if (!IsSuccess)
                                {
                                    Nill.ctlUploadFlag = "";
                                    Nill.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    Nill.ctlUploadFlag = "U";
                                }
                                else if (Nill.PayLoadGeneratedFlag == 1)
                                {
                                    Nill.ctlUploadFlag = "U";
                                }
                              
                            }
                        }
                    }
                }

                // "EXP" maps to the Export list. Its flags include the shipping bill number, date
                // and port code.
                if (lstSchedule.Contains("EXP"))
                {
                    // The key is "EXP" while the list property on DataSource is named Export. The
                    // key string is what callers must pass, not the property name.
                    if (DataSource?.Export != null)
                    {
                        foreach (ExportInv exportt in DataSource?.Export)
                        {
                            if (exportt.ctlUploadFlag != "U")
                            {
                                exportt.ErrorCode = "";
                                exportt.ErrorMessage = "";
                                // Eleven export flags are reset. The set has no CGST, SGST or
                                // place-of-supply flags, and the invoice number flag here is
                                // InvoiceNoValidationFlag.
                                exportt.ActionFlagValidationFlag = 0;
                                exportt.ExportTypeValidationFlag = 0;
                                exportt.IGSTAmtValidationFlag = 0;
                                exportt.InvoiceDateValidationFlag = 0;
                                exportt.InvoiceNoValidationFlag = 0;
                                exportt.InvoiceValueValidationFlag = 0;
                                exportt.RateValidationFlag = 0;
                                exportt.ShippingBillDateValidationFlag = 0;
                                exportt.ShippingBillNoValidationFlag = 0;
                                exportt.ShippingBillPortCodeValidationFlag = 0;
                                exportt.TaxableValueValidationFlag = 0;
                                // Example: IsSuccess true, PayloadGenerationCompleteFlag true, and
                                // an export row with ctlUploadFlag "" and PayLoadGeneratedFlag 0.
                                // The completion branch marks it "U" without checking its own
                                // payload flag.
                                if (!IsSuccess)
                                {
                                    exportt.ctlUploadFlag = "";
                                    exportt.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    exportt.ctlUploadFlag = "U";
                                }
                                else if (exportt.PayLoadGeneratedFlag == 1)
                                {
                                    exportt.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // "EXPA" maps to ExportAmedment. It adds the original invoice number and date
                // flags to the export set.
                if (lstSchedule.Contains("EXPA"))
                {
                    // The amendment list is ExportAmedment, with ExportInvAmedment rows. The key
                    // checked is "EXPA", so "EXP" alone never reaches these rows.
                    if (DataSource?.ExportAmedment != null)
                    {
                        foreach (ExportInvAmedment exportaa in DataSource?.ExportAmedment)
                        {
                            if (exportaa.ctlUploadFlag != "U")
                            {
                                exportaa.ErrorCode = "";
                                exportaa.ErrorMessage = "";
                                exportaa.ActionFlagValidationFlag = 0;
                                exportaa.ExportTypeValidationFlag = 0;
                                exportaa.IGSTAmtValidationFlag = 0;
                                exportaa.InvoiceDateValidationFlag = 0;
                                exportaa.InvoiceNoValidationFlag = 0;
                                exportaa.InvoiceValueValidationFlag = 0;
                                // Twelve flags are reset for export amendment rows, among them the
                                // original invoice date and number flags.
                                exportaa.OriginalInvoiceDateValidationFlag = 0;
                                exportaa.OriginalInvoiceNoValidationFlag = 0;
                                exportaa.ShippingBillDateValidationFlag = 0;
                                exportaa.ShippingBillNoValidationFlag = 0;
                                exportaa.ShippingBillPortCodeValidationFlag = 0;
                                exportaa.TaxableValueValidationFlag = 0;
                                // Example: a failed run naming "EXP" and "EXPA" returns pending
                                // rows in both export lists to "" with PayLoadGeneratedFlag 0.
                                // Rows already at "U" in either list stay "U".
                                if (!IsSuccess)
                                {
                                    exportaa.ctlUploadFlag = "";
                                    exportaa.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    exportaa.ctlUploadFlag = "U";
                                }
                                else if (exportaa.PayLoadGeneratedFlag == 1)
                                {
                                    exportaa.ctlUploadFlag = "U";
                                }
                              
                            }
                        }
                    }
                }

                // "AT" maps to TaxLiabilities. Its rows carry an advance-received amount flag
                // instead of a taxable-value flag.
                if (lstSchedule.Contains("AT"))
                {
                    // TaxLiabilities is the list behind the two-letter key "AT". Keys are matched
                    // whole, so "ATA" in lstSchedule does not select it.
                    if (DataSource?.TaxLiabilities != null)
                    {
                        foreach (TaxLiability tx in DataSource?.TaxLiabilities)
                        {
                            if (tx.ctlUploadFlag != "U")
                            {
                                tx.ErrorCode = "";
                                tx.ErrorMessage = "";
                                tx.ActionFlagValidationFlag = 0;
                                // Nine flags are reset per pending row here. None concerns an
                                // invoice number, invoice date or shipping bill.
                                tx.AdvanceReceivedAmtValidationFlag = 0;
                                tx.CGSTAmtValidationFlag = 0;
                                tx.IGSTAmtValidationFlag = 0;
                                tx.InvCessAmtValidationFlag = 0;
                                tx.POSValidationFlag = 0;
                                tx.RateValidationFlag = 0;
                                tx.SGSTAmtValidationFlag = 0;
                                tx.SupplyTypeValidationFlag = 0;
                                // Example: three pending rows with PayLoadGeneratedFlag 1, 1 and
                                // 0, with IsSuccess true and incomplete payload. Two become "U".
                                // The third stays pending with its flags cleared.
                                if (!IsSuccess)
                                {
                                    tx.ctlUploadFlag = "";
                                    tx.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    tx.ctlUploadFlag = "U";
                                }
                                else if (tx.PayLoadGeneratedFlag == 1)
                                {
                                    tx.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // "ATA" maps to TaxLiabilitiesAmedment. The amendment adds an original-month flag.
                if (lstSchedule.Contains("ATA"))
                {
                    // The list property is TaxLiabilitiesAmedment, with TaxLiabilityAmedment rows.
                    // A null list here does not stop the "TXPD" and later blocks.
                    if (DataSource?.TaxLiabilitiesAmedment != null)
                    {
                        foreach (TaxLiabilityAmedment taxxx in DataSource?.TaxLiabilitiesAmedment)
                        {
                            if (taxxx.ctlUploadFlag != "U")
                            {
                                taxxx.ErrorCode = "";
                                taxxx.ErrorMessage = "";
                                taxxx.ActionFlagValidationFlag = 0;
                                taxxx.AdvanceReceivedAmtValidationFlag = 0;
                                taxxx.CGSTAmtValidationFlag = 0;
                                taxxx.IGSTAmtValidationFlag = 0;
                                taxxx.InvCessAmtValidationFlag = 0;
                                // The original-month flag makes ten flags for these rows, one more
                                // than the "AT" set.
                                taxxx.OriginalMonthValidationFlag = 0;
                                taxxx.POSValidationFlag = 0;
                                taxxx.RateValidationFlag = 0;
                                taxxx.SGSTAmtValidationFlag = 0;
                                taxxx.SupplyTypeValidationFlag = 0;
                                // Failure again takes the first branch. A pending amendment row
                                // with any PayLoadGeneratedFlag ends with 0 and an empty
                                // ctlUploadFlag.
                                if (!IsSuccess)
                                {
                                    taxxx.ctlUploadFlag = "";
                                    taxxx.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    taxxx.ctlUploadFlag = "U";
                                }
                                else if (taxxx.PayLoadGeneratedFlag == 1)
                                {
                                    taxxx.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // "TXPD" maps to taxPaid. Its rows carry an advance-adjusted amount flag.
                if (lstSchedule.Contains("TXPD"))
                {
                    // The taxPaid list is reached by the key "TXPD". Its property name starts in
                    // lower case, unlike most lists on DataSource.
                    if (DataSource?.taxPaid != null)
                    {
                        foreach (TaxPaid taxPaids in DataSource?.taxPaid)
                        {
                            if (taxPaids.ctlUploadFlag != "U")
                            {
                                taxPaids.ErrorCode = "";
                                taxPaids.ErrorMessage = "";
                                taxPaids.ActionFlagValidationFlag = 0;
                                // Nine flags are reset, with the advance-adjusted amount flag in
                                // place of the advance-received one used for "AT" rows.
                                taxPaids.AdvanceAdjustedAmountValidationFlag = 0;
                                taxPaids.CGSTAmtValidationFlag = 0;
                                taxPaids.IGSTAmtValidationFlag = 0;
                                taxPaids.InvCessAmtValidationFlag = 0;
                                taxPaids.POSValidationFlag = 0;
                                taxPaids.RateValidationFlag = 0;
                                taxPaids.SGSTAmtValidationFlag = 0;
                                taxPaids.SupplyTypeValidationFlag = 0;
                                // Example: a successful call with PayloadGenerationCompleteFlag
                                // true and two pending rows with PayLoadGeneratedFlag 0. Both
                                // become "U", and both keep PayLoadGeneratedFlag 0.
                                if (!IsSuccess)
                                {
                                    taxPaids.ctlUploadFlag = "";
                                    taxPaids.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    taxPaids.ctlUploadFlag = "U";
                                }
                                else if (taxPaids.PayLoadGeneratedFlag == 1)
                                {
                                    taxPaids.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // "TXPDA" maps to taxPaidAmedment. The amendment adds an original-month flag.
                if (lstSchedule.Contains("TXPDA"))
                {
                    // The amendment list taxPaidAmedment needs the exact key "TXPDA". Neither
                    // "TXPD" nor "ATA" selects it.
                    if (DataSource?.taxPaidAmedment != null)
                    {
                        foreach (TaxPaidAmedment taxPaidd in DataSource?.taxPaidAmedment)
                        {
                            if (taxPaidd.ctlUploadFlag != "U")
                            {
                                taxPaidd.ErrorCode = "";
                                taxPaidd.ErrorMessage = "";
                                taxPaidd.ActionFlagValidationFlag = 0;
                                taxPaidd.AdvanceAdjustedAmountValidationFlag = 0;
                                taxPaidd.CGSTAmtValidationFlag = 0;
                                taxPaidd.IGSTAmtValidationFlag = 0;
                                taxPaidd.InvCessAmtValidationFlag = 0;
                                // The original-month flag makes ten flags here, matching the "ATA"
                                // amendment set.
                                taxPaidd.OriginalMonthValidationFlag = 0;
                                taxPaidd.POSValidationFlag = 0;
                                taxPaidd.RateValidationFlag = 0;
                                taxPaidd.SGSTAmtValidationFlag = 0;
                                taxPaidd.SupplyTypeValidationFlag = 0;
                                // Once this block finishes, every non-HSN schedule up to here has
                                // been updated. An exception raised by the HSN condition next
                                // leaves these changes in place.
                                if (!IsSuccess)
                                {
                                    taxPaidd.ctlUploadFlag = "";
                                    taxPaidd.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    taxPaidd.ctlUploadFlag = "U";
                                }
                                else if (taxPaidd.PayLoadGeneratedFlag == 1)
                                {
                                    taxPaidd.ctlUploadFlag = "U";
                                }
                              
                            }
                        }
                    }
                }

                // Picks which HSN lists the "HSN" key updates. FY.Substring(0, 4) is parsed with
                // Convert.ToInt16, so an FY shorter than four characters, null, or not starting
                // with digits throws here into the catch before any HSN row is touched. Because &&
                // binds tighter than ||, the second part means: ASPName upper-cased does not
                // contain "SANDBOX" (a null chain counts, since null != true), or both of these
                // hold: FY is not "2023-2024" or Month is "04", "05" or "06"; and FY starts with a
                // number of 2023 or less.
                if ((Convert.ToInt16(FY.Substring(0, 4)) <= 2024 || FilingPeriod == "042025" || !IsHSNBifurcationInR1andR1AImplementedInProduction)
                    && (GstSession?.ApiSetting?.ASPName?.ToUpper().Contains("SANDBOX") != true || (FY != "2023-2024" || Month == "04" || Month == "05" || Month == "06") && Convert.ToInt16(FY.Substring(0, 4)) <= 2023))
                    {
                        // Single-list branch: only HsnSac is updated. HsnB2BSummary and
                        // HsnB2CSummary are left as they are, even when the "HSN" key is present.
                        if (lstSchedule.Contains("HSN"))
                        {
                            // Reached when both parts hold. Example: FY "2023-2024", Month "07",
                            // non-sandbox name: 2023 <= 2024 makes the first part true, and the
                            // missing "SANDBOX" makes the second true. On a sandbox name, FY
                            // "2022-2023" also lands here, since FY differs from "2023-2024" and
                            // 2022 <= 2023.
                            if (DataSource?.HsnSac != null)
                            {
                                foreach (HsnSummary HsnSummarys in DataSource?.HsnSac)
                                {
                                    if (HsnSummarys.ctlUploadFlag != "U")
                                    {
                                        HsnSummarys.ErrorCode = "";
                                        HsnSummarys.ErrorMessage = "";
                                        // HsnSummary rows reset eight flags, from the action flag
                                        // to unit of measure. No tax-amount flags are written for
                                        // HSN rows.
                                        HsnSummarys.ActionFlagValidationFlag = 0;
                                        HsnSummarys.DescriptionValidationFlag = 0;
                                        HsnSummarys.HsnSacValidationFlag = 0;
                                        HsnSummarys.QuantityValidationFlag = 0;
                                        HsnSummarys.SNoValidationFlag = 0;
                                        HsnSummarys.TaxableValueValidationFlag = 0;
                                        HsnSummarys.TotalValueValidationFlag = 0;
                                        HsnSummarys.UnitOfMeasureValidationFlag = 0;
                                        // Example in this branch: IsSuccess true,
                                        // PayloadGenerationCompleteFlag false, and HsnSac with
                                        // rows at PayLoadGeneratedFlag 1 and 0. The first becomes
                                        // "U" and the second keeps its flag. Neither split list is
                                        // read at all.
                                        if (!IsSuccess)
                                        {
                                            HsnSummarys.ctlUploadFlag = "";
                                            HsnSummarys.PayLoadGeneratedFlag = 0;
                                        }
                                        else if (PayloadGenerationCompleteFlag)
                                        {
                                            HsnSummarys.ctlUploadFlag = "U";
                                        }
                                        else if (HsnSummarys.PayLoadGeneratedFlag == 1)
                                        {
                                            HsnSummarys.ctlUploadFlag = "U";
                                        }
                                       
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Split branch: the one "HSN" key updates both HsnB2BSummary here and
                        // HsnB2CSummary below. HsnSac is not touched in this branch.
                        if (lstSchedule.Contains("HSN"))
                        {
                            // Reached when either part fails. Example: FY "2025-2026",
                            // FilingPeriod "052025" and
                            // IsHSNBifurcationInR1andR1AImplementedInProduction true make the
                            // first part false. On a sandbox name, FY "2023-2024" with Month "07"
                            // fails the second part. So does FY "2024-2025" with Month "04",
                            // because 2024 > 2023, even though the first part holds.
                            if (DataSource?.HsnB2BSummary != null)
                            {
                                // Rows of HsnB2BSummary are HsnB2BSummaryDetail. They reset the
                                // same eight flags as HsnSummary rows.
                                foreach (HsnB2BSummaryDetail HsnSummarys in DataSource?.HsnB2BSummary)
                                {
                                    if (HsnSummarys.ctlUploadFlag != "U")
                                    {
                                        HsnSummarys.ErrorCode = "";
                                        HsnSummarys.ErrorMessage = "";
                                        HsnSummarys.ActionFlagValidationFlag = 0;
                                        HsnSummarys.DescriptionValidationFlag = 0;
                                        HsnSummarys.HsnSacValidationFlag = 0;
                                        HsnSummarys.QuantityValidationFlag = 0;
                                        HsnSummarys.SNoValidationFlag = 0;
                                        HsnSummarys.TaxableValueValidationFlag = 0;
                                        HsnSummarys.TotalValueValidationFlag = 0;
                                        HsnSummarys.UnitOfMeasureValidationFlag = 0;
                                        // On failure, both split lists are reset row by row, B2B
                                        // first. An exception part way through the B2B list leaves
                                        // the B2C list unchanged.
                                        if (!IsSuccess)
                                        {
                                            HsnSummarys.ctlUploadFlag = "";
                                            HsnSummarys.PayLoadGeneratedFlag = 0;
                                        }
                                        else if (PayloadGenerationCompleteFlag)
                                        {
                                            HsnSummarys.ctlUploadFlag = "U";
                                        }
                                        else if (HsnSummarys.PayLoadGeneratedFlag == 1)
                                        {
                                            HsnSummarys.ctlUploadFlag = "U";
                                        }
                                      
                                    }
                                }
                            }
                        }


                        // Checked separately from the B2B list, so a null HsnB2BSummary does not
                        // stop HsnB2CSummary from being updated.
                        if (lstSchedule.Contains("HSN"))
                        {
                            if (DataSource?.HsnB2CSummary != null)
                            {
                                foreach (HsnB2CSummaryDetail HsnSummarys in DataSource?.HsnB2CSummary)
                                {
                                    if (HsnSummarys.ctlUploadFlag != "U")
                                    {
                                        HsnSummarys.ErrorCode = "";
                                        HsnSummarys.ErrorMessage = "";
                                        HsnSummarys.ActionFlagValidationFlag = 0;
                                        HsnSummarys.DescriptionValidationFlag = 0;
                                        HsnSummarys.HsnSacValidationFlag = 0;
                                        HsnSummarys.QuantityValidationFlag = 0;
                                        HsnSummarys.SNoValidationFlag = 0;
                                        HsnSummarys.TaxableValueValidationFlag = 0;
                                        HsnSummarys.TotalValueValidationFlag = 0;
                                        HsnSummarys.UnitOfMeasureValidationFlag = 0;
                                        // Example: IsSuccess true, PayloadGenerationCompleteFlag
                                        // true, HsnB2BSummary null and HsnB2CSummary holding three
                                        // pending rows. The B2B check skips, and all three B2C
                                        // rows become "U" here.
                                        if (!IsSuccess)
                                        {
                                            HsnSummarys.ctlUploadFlag = "";
                                            HsnSummarys.PayLoadGeneratedFlag = 0;
                                        }
                                        else if (PayloadGenerationCompleteFlag)
                                        {
                                            HsnSummarys.ctlUploadFlag = "U";
                                        }
                                        else if (HsnSummarys.PayLoadGeneratedFlag == 1)
                                        {
                                            HsnSummarys.ctlUploadFlag = "U";
                                        }
                                     
                                    }
                                }
                            }
                        }
                    }
              

                // "CDNR" maps to CreditDebitsRegDealer. Its note rows clear note and invoice flags
                // together.
                if (lstSchedule.Contains("CDNR"))
                {
                    // The notes schedules run after the HSN step. An FY that fails to parse
                    // therefore leaves every notes, document and e-commerce row as it was.
                    if (DataSource?.CreditDebitsRegDealer != null)
                    {
                        foreach (CreditDebitRegistredDealer creditDebitRegReg in DataSource?.CreditDebitsRegDealer)
                        {
                            if (creditDebitRegReg.ctlUploadFlag != "U")
                            {
                                creditDebitRegReg.ErrorCode = "";
                                creditDebitRegReg.ErrorMessage = "";
                                creditDebitRegReg.ActionFlagValidationFlag = 0;
                                creditDebitRegReg.CGSTAmtValidationFlag = 0;
                                // Sixteen flags are reset for these rows, including the CGSTIN
                                // flag and the note number, date and type flags.
                                creditDebitRegReg.CGSTINValidationFlag = 0;
                                creditDebitRegReg.IGSTAmtValidationFlag = 0;
                                creditDebitRegReg.InvCessAmtValidationFlag = 0;
                                creditDebitRegReg.InvoiceDateValidationFlag = 0;
                                creditDebitRegReg.InvoiceNumValidationFlag = 0;
                                creditDebitRegReg.InvoiceValueValidationFlag = 0;
                                creditDebitRegReg.NoteDateValidationFlag = 0;
                                creditDebitRegReg.NoteNumValidationFlag = 0;
                                creditDebitRegReg.NoteTypeValidationFlag = 0;
                                creditDebitRegReg.PreGSTRegimeValidationFlag = 0;
                                creditDebitRegReg.RateValidationFlag = 0;
                                creditDebitRegReg.ReasonValidationFlag = 0;
                                creditDebitRegReg.SGSTAmtValidationFlag = 0;
                                creditDebitRegReg.TaxableValueValidationFlag = 0;
                                // Example: IsSuccess false with a pending note row at
                                // ctlUploadFlag "" and PayLoadGeneratedFlag 0. The row is
                                // rewritten to the same values, so a failed call is harmless to
                                // rows that never got a payload.
                                if (!IsSuccess)
                                {
                                    creditDebitRegReg.ctlUploadFlag = "";
                                    creditDebitRegReg.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    creditDebitRegReg.ctlUploadFlag = "U";
                                }
                                else if(creditDebitRegReg.PayLoadGeneratedFlag==1)
                                {
                                    // Example: on a successful run with incomplete payload, a
                                    // pending note row whose PayLoadGeneratedFlag is 1 becomes "U"
                                    // here, and its flag stays 1.
                                    creditDebitRegReg.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // "CDNRA" maps to CreditDebitsRegDealerAmedment. The amendment adds line-number
                // and original note flags.
                if (lstSchedule.Contains("CDNRA"))
                {
                    // The list is CreditDebitsRegDealerAmedment, with
                    // CreditDebitRegistredDealerAmendment rows. "CDNRA" and "CDNR" each select
                    // only their own list.
                    if (DataSource?.CreditDebitsRegDealerAmedment != null)
                    {
                        foreach (CreditDebitRegistredDealerAmendment creditDebitRegReg in DataSource?.CreditDebitsRegDealerAmedment)
                        {
                            if (creditDebitRegReg.ctlUploadFlag != "U")
                            {
                                creditDebitRegReg.ErrorCode = "";
                                creditDebitRegReg.ErrorMessage = "";
                                creditDebitRegReg.ActionFlagValidationFlag = 0;
                                creditDebitRegReg.CGSTAmtValidationFlag = 0;
                                creditDebitRegReg.CGSTINValidationFlag = 0;
                                creditDebitRegReg.IGSTAmtValidationFlag = 0;
                                creditDebitRegReg.InvCessAmtValidationFlag = 0;
                                creditDebitRegReg.InvoiceDateValidationFlag = 0;
                                creditDebitRegReg.InvoiceNumValidationFlag = 0;
                                creditDebitRegReg.InvoiceValueValidationFlag = 0;
                                // Nineteen flags are reset: the sixteen of the CDNR set plus the
                                // line number and original note date and number flags.
                                creditDebitRegReg.LineNoValidationFlag = 0;
                                creditDebitRegReg.NoteDateValidationFlag = 0;
                                creditDebitRegReg.NoteNumValidationFlag = 0;
                                creditDebitRegReg.NoteTypeValidationFlag = 0;
                                creditDebitRegReg.OriginalNoteDateValidationFlag = 0;
                                creditDebitRegReg.OriginalNoteNumValidationFlag = 0;
                                creditDebitRegReg.PreGSTRegimeValidationFlag = 0;
                                creditDebitRegReg.RateValidationFlag = 0;
                                creditDebitRegReg.ReasonValidationFlag = 0;
                                creditDebitRegReg.SGSTAmtValidationFlag = 0;
                                creditDebitRegReg.TaxableValueValidationFlag = 0;
                                // Example: a successful call naming "CDNR" and "CDNRA" with
                                // PayloadGenerationCompleteFlag true marks every pending row in
                                // both note lists "U". An amendment row that was "U" already is
                                // not visited.
                                if (!IsSuccess)
                                {
                                    creditDebitRegReg.ctlUploadFlag = "";
                                    creditDebitRegReg.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    creditDebitRegReg.ctlUploadFlag = "U";
                                }
                                else if (creditDebitRegReg.PayLoadGeneratedFlag == 1)
                                {
                                    creditDebitRegReg.ctlUploadFlag = "U";
                                }
                              
                            }
                        }
                    }
                }


                // "CDNUR" maps to CreditDebitsUnRegDealer.
                if (lstSchedule.Contains("CDNUR"))
                {
                    // The unregistered notes list sits under its own key. "CDNR" does not reach
                    // it, and "CDNUR" does not reach the registered-dealer lists.
                    if (DataSource?.CreditDebitsUnRegDealer != null)
                    {
                        foreach (CreditDebitUnRegistredDealer creditDebitUnReg in DataSource?.CreditDebitsUnRegDealer)
                        {
                            if (creditDebitUnReg.ctlUploadFlag != "U")
                            {
                                creditDebitUnReg.ErrorCode = "";
                                creditDebitUnReg.ErrorMessage = "";
                                creditDebitUnReg.ActionFlagValidationFlag = 0;
                                creditDebitUnReg.IGSTAmtValidationFlag = 0;
                                creditDebitUnReg.InvCessAmtValidationFlag = 0;
                                creditDebitUnReg.NoteDateValidationFlag = 0;
                                creditDebitUnReg.NoteNumValidationFlag = 0;
                                creditDebitUnReg.NoteTypeValidationFlag = 0;
                                // Fourteen flags are reset, including the original invoice date
                                // and number flags, the total note value flag and the type flag.
                                creditDebitUnReg.OrginalInvoiceDateValidationFlag = 0;
                                creditDebitUnReg.OrginalInvoiceNumValidationFlag = 0;
                                creditDebitUnReg.PreGSTRegimeValidationFlag = 0;
                                creditDebitUnReg.RateValidationFlag = 0;
                                creditDebitUnReg.ReasonCodeValidationFlag = 0;
                                creditDebitUnReg.TaxableValueValidationFlag = 0;
                                creditDebitUnReg.TotalNoteValueValidationFlag = 0;
                                creditDebitUnReg.TypeValidationFlag = 0;
                                // Example: three pending rows and IsSuccess false. All three end
                                // as "" with PayLoadGeneratedFlag 0, even if an earlier partial
                                // run had given them payloads.
                                if (!IsSuccess)
                                {
                                    creditDebitUnReg.ctlUploadFlag = "";
                                    creditDebitUnReg.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    creditDebitUnReg.ctlUploadFlag = "U";
                                }
                                else if (creditDebitUnReg.PayLoadGeneratedFlag == 1)
                                {
                                    creditDebitUnReg.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }


                // "CDNURA" maps to CreditDebitsUnRegDealerAmedment. The amendment adds line-number
                // and original note flags to the CDNUR set.
                if (lstSchedule.Contains("CDNURA"))
                {
                    // CreditDebitsUnRegDealerAmedment is reached only by the exact key "CDNURA".
                    // "CDNUR" alone leaves it as it was.
                    if (DataSource?.CreditDebitsUnRegDealerAmedment != null)
                    {
                        foreach (CreditDebitUnRegistredDealerAmedment creditDebitUnReg in DataSource?.CreditDebitsUnRegDealerAmedment)
                        {
                            if (creditDebitUnReg.ctlUploadFlag != "U")
                            {
                                creditDebitUnReg.ErrorCode = "";
                                creditDebitUnReg.ErrorMessage = "";
                                creditDebitUnReg.ActionFlagValidationFlag = 0;
                                creditDebitUnReg.IGSTAmtValidationFlag = 0;
                                creditDebitUnReg.InvCessAmtValidationFlag = 0;
                                creditDebitUnReg.LineNoValidationFlag = 0;
                                creditDebitUnReg.NoteDateValidationFlag = 0;
                                creditDebitUnReg.NoteNumValidationFlag = 0;
                                creditDebitUnReg.NoteTypeValidationFlag = 0;
                                creditDebitUnReg.OrginalInvoiceDateValidationFlag = 0;
                                creditDebitUnReg.OrginalInvoiceNumValidationFlag = 0;
                                // These rows carry both original-invoice and original-note flags.
                                // Seventeen flags are reset in all.
                                creditDebitUnReg.OriginalNoteDateValidationFlag = 0;
                                creditDebitUnReg.OriginalNoteNumValidationFlag = 0;
                                creditDebitUnReg.PreGSTRegimeValidationFlag = 0;
                                creditDebitUnReg.RateValidationFlag = 0;
                                creditDebitUnReg.ReasonCodeValidationFlag = 0;
                                creditDebitUnReg.TaxableValueValidationFlag = 0;
                                creditDebitUnReg.TotalNoteValueValidationFlag = 0;
                                creditDebitUnReg.TypeValidationFlag = 0;
                                // The outcome rule is applied after all seventeen resets, so the
                                // flags are zero whichever branch is taken, or if none is.
                                if (!IsSuccess)
                                {
                                    creditDebitUnReg.ctlUploadFlag = "";
                                    creditDebitUnReg.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    creditDebitUnReg.ctlUploadFlag = "U";
                                }
                                else if (creditDebitUnReg.PayLoadGeneratedFlag == 1)
                                {
                                    creditDebitUnReg.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // "DOC_ISSUE" maps to DocIssued. Only the document number and serial range flags
                // are cleared.
                if (lstSchedule.Contains("DOC_ISSUE"))
                {
                    // The key includes its underscore. "DOCISSUE" or "DOC ISSUE" in lstSchedule
                    // matches nothing, and DocIssued is then left as it was.
                    if (DataSource?.DocIssued != null)
                    {
                        foreach (DocumentIssued docIssss in DataSource?.DocIssued)
                        {
                            if (docIssss.ctlUploadFlag != "U")
                            {
                                docIssss.ErrorCode = "";
                                docIssss.ErrorMessage = "";
                                docIssss.ActionFlagValidationFlag = 0;
                                docIssss.DocumentNoValidationFlag = 0;
                                // The action flag is reset along with the document number and
                                // serial range flags, four flags in all.
                                docIssss.FromSerailNoValidationFlag = 0;
                                docIssss.ToSerialNoValidationFlag = 0;

                                // Example: IsSuccess true, PayloadGenerationCompleteFlag false,
                                // and a document row with PayLoadGeneratedFlag 0. It keeps its
                                // ctlUploadFlag but leaves with all four flags at 0 and no error
                                // text.
                                if (!IsSuccess)
                                {
                                    docIssss.ctlUploadFlag = "";
                                    docIssss.PayLoadGeneratedFlag = 0;
                                }
                                else if (PayloadGenerationCompleteFlag)
                                {
                                    docIssss.ctlUploadFlag = "U";
                                }
                                else if (docIssss.PayLoadGeneratedFlag == 1)
                                {
                                    docIssss.ctlUploadFlag = "U";
                                }
                               
                            }
                        }
                    }
                }

                // The e-commerce schedules below are updated only when both IsCorporateVersion and
                // IsEcomScheduleVisible are true. Otherwise their records keep their flags and
                // errors even if their keys are in lstSchedule.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // Either the group key "SUPECO" or the full u/s 52 label selects this list.
                    // "SUPECO" alone selects both this list and the 9(5) list below. The label
                    // must match exactly, including spaces, slash and case.
                    if (lstSchedule.Contains("SUPECO") || lstSchedule.Contains("SUPECO-Liable to Collect Tax u/s 52"))
                    {
                        // Example: lstSchedule ["SUPECO"] with IsCorporateVersion true and
                        // IsEcomScheduleVisible false never reaches this check, so u/s 52 rows
                        // keep their errors and flags.
                        if (DataSource?.SupEcoSec52Detail != null)
                        {
                            foreach (DBSupEcoSec52Detail supEcoSec52Detail in DataSource?.SupEcoSec52Detail)
                            {
                                // Rows are DBSupEcoSec52Detail. A row already "U" is not visited,
                                // so its ETIN and amount flags stay as they are.
                                if (supEcoSec52Detail.ctlUploadFlag != "U")
                                {
                                    supEcoSec52Detail.ErrorCode = "";
                                    supEcoSec52Detail.ErrorMessage = "";
                                    supEcoSec52Detail.CGSTAmtValidationFlag = 0;
                                    supEcoSec52Detail.ETINValidationFlag = 0;
                                    supEcoSec52Detail.IGSTAmtValidationFlag = 0;
                                    supEcoSec52Detail.InvCessAmtValidationFlag = 0;
                                    supEcoSec52Detail.SupplierValValidationFlag = 0;
                                    supEcoSec52Detail.SGSTAmtValidationFlag = 0;
                                    // Six flags are reset for these rows before this branch.
                                    // Example: with ["SUPECO-Liable to Collect Tax u/s 52"] and
                                    // IsSuccess false, pending rows here go back to "", while the
                                    // 9(5) list below is not selected.
                                    if (!IsSuccess)
                                    {
                                        supEcoSec52Detail.ctlUploadFlag = "";
                                        supEcoSec52Detail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        supEcoSec52Detail.ctlUploadFlag = "U";
                                    }
                                    else if (supEcoSec52Detail.PayLoadGeneratedFlag == 1)
                                    {
                                        supEcoSec52Detail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }

                    // Same group key as above. The full label here selects only the 9(5) list, so
                    // a caller sending just that label leaves the u/s 52 list untouched.
                    if (lstSchedule.Contains("SUPECO") || lstSchedule.Contains("SUPECO-Liable to Pay Tax u/s 9(5)"))
                    {
                        // With ["SUPECO"] both this list and the u/s 52 list are updated. With
                        // both full labels present, each list is still updated once.
                        if (DataSource?.SupEcoSec9Of5Detail != null)
                        {
                            // The loop variable carries the u/s 52 name but is typed
                            // DBSupEcoSec9Of5Detail, and every write below goes to 9(5) rows.
                            foreach (DBSupEcoSec9Of5Detail supEcoSec52Detail in DataSource?.SupEcoSec9Of5Detail)
                            {
                                if (supEcoSec52Detail.ctlUploadFlag != "U")
                                {
                                    supEcoSec52Detail.ErrorCode = "";
                                    supEcoSec52Detail.ErrorMessage = "";
                                    supEcoSec52Detail.CGSTAmtValidationFlag = 0;
                                    supEcoSec52Detail.ETINValidationFlag = 0;
                                    supEcoSec52Detail.IGSTAmtValidationFlag = 0;
                                    supEcoSec52Detail.InvCessAmtValidationFlag = 0;
                                    supEcoSec52Detail.SupplierValValidationFlag = 0;
                                    supEcoSec52Detail.SGSTAmtValidationFlag = 0;
                                    // The same six flags are reset as for u/s 52 rows. The outcome
                                    // rule then runs per row, independently of how the u/s 52 list
                                    // fared.
                                    if (!IsSuccess)
                                    {
                                        supEcoSec52Detail.ctlUploadFlag = "";
                                        supEcoSec52Detail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        supEcoSec52Detail.ctlUploadFlag = "U";
                                    }
                                    else if (supEcoSec52Detail.PayLoadGeneratedFlag == 1)
                                    {
                                        supEcoSec52Detail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }
                    // "SUPECOA" selects both amendment lists. The full label is matched exactly,
                    // so its spelling, including "Ammendment", must stay the same as the keys
                    // callers pass.
                    if (lstSchedule.Contains("SUPECOA") || lstSchedule.Contains("SUPECOA-Ammendment Liable to Collect Tax u/s 52"))
                    {
                        // SupEcoASec52Detail holds DBSupEcoASec52Detail rows. "SUPECO" does not
                        // select it, because the amendment group key is the separate string
                        // "SUPECOA".
                        if (DataSource?.SupEcoASec52Detail != null)
                        {
                            foreach (DBSupEcoASec52Detail supEcoAmdSec52Detail in DataSource?.SupEcoASec52Detail)
                            {
                                if (supEcoAmdSec52Detail.ctlUploadFlag != "U")
                                {
                                    // Error text is cleared for amendment rows as well, so pending
                                    // rows show no error after any call that selects them.
                                    supEcoAmdSec52Detail.ErrorCode = "";
                                    supEcoAmdSec52Detail.ErrorMessage = "";
                                    supEcoAmdSec52Detail.CGSTAmtValidationFlag = 0;
                                    supEcoAmdSec52Detail.ETINValidationFlag = 0;
                                    supEcoAmdSec52Detail.IGSTAmtValidationFlag = 0;
                                    supEcoAmdSec52Detail.InvCessAmtValidationFlag = 0;
                                    supEcoAmdSec52Detail.SupplierValValidationFlag = 0;
                                    supEcoAmdSec52Detail.SGSTAmtValidationFlag = 0;
                                    // The amendment record also has a flag for the original
                                    // e-commerce operator field, cleared with the rest.
                                    supEcoAmdSec52Detail.OrginalEtinValidationFlag = 0;
                                    // Seven flags have been reset by this point, the six shared
                                    // ones plus the original ETIN flag.
                                    if (!IsSuccess)
                                    {
                                        supEcoAmdSec52Detail.ctlUploadFlag = "";
                                        supEcoAmdSec52Detail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        supEcoAmdSec52Detail.ctlUploadFlag = "U";
                                    }
                                    else if (supEcoAmdSec52Detail.PayLoadGeneratedFlag == 1)
                                    {
                                        supEcoAmdSec52Detail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }

                    // The 9(5) amendment list, selected by "SUPECOA" or its own full label. Its
                    // loop variable name is reused from the u/s 52 block, but it holds the 9(5)
                    // amendment type.
                    if (lstSchedule.Contains("SUPECOA") || lstSchedule.Contains("SUPECOA-Ammendment Liable to Pay Tax u/s 9(5)"))
                    {
                        // Example: ["SUPECOA-Ammendment Liable to Pay Tax u/s 9(5)"] selects only
                        // this list. ["SUPECOA"] selects this list and the u/s 52 amendment list
                        // above.
                        if (DataSource?.SupEcoASec9Of5Detail != null)
                        {
                            foreach (DBSupEcoASec9Of5Detail supEcoAmdSec52Detail in DataSource?.SupEcoASec9Of5Detail)
                            {
                                if (supEcoAmdSec52Detail.ctlUploadFlag != "U")
                                {
                                    supEcoAmdSec52Detail.ErrorCode = "";
                                    supEcoAmdSec52Detail.ErrorMessage = "";
                                    supEcoAmdSec52Detail.CGSTAmtValidationFlag = 0;
                                    supEcoAmdSec52Detail.ETINValidationFlag = 0;
                                    supEcoAmdSec52Detail.IGSTAmtValidationFlag = 0;
                                    supEcoAmdSec52Detail.InvCessAmtValidationFlag = 0;
                                    supEcoAmdSec52Detail.SupplierValValidationFlag = 0;
                                    supEcoAmdSec52Detail.SGSTAmtValidationFlag = 0;
                                    supEcoAmdSec52Detail.OrginalEtinValidationFlag = 0;
                                    // Example: IsSuccess true, incomplete payload, and two pending
                                    // 9(5) amendment rows with PayLoadGeneratedFlag 0 and 1. Only
                                    // the second becomes "U".
                                    if (!IsSuccess)
                                    {
                                        supEcoAmdSec52Detail.ctlUploadFlag = "";
                                        supEcoAmdSec52Detail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        supEcoAmdSec52Detail.ctlUploadFlag = "U";
                                    }
                                    else if (supEcoAmdSec52Detail.PayLoadGeneratedFlag == 1)
                                    {
                                        supEcoAmdSec52Detail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }
                    // "ECOM" selects all four e-commerce lists (B2B, B2C, URP2B, URP2C), while
                    // each "ECOM-..." sub-key selects only its own list.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-B2B"))
                    {
                        // Example: ["ECOM", "ECOM-B2B"] still updates this list once, because the
                        // || only decides whether the block runs.
                        if (DataSource?.EcomB2bDetail != null)
                        {
                            foreach (DBEcomB2bDetail ecomB2BDetail in DataSource?.EcomB2bDetail)
                            {
                                if (ecomB2BDetail.ctlUploadFlag != "U")
                                {
                                    ecomB2BDetail.ErrorCode = "";
                                    ecomB2BDetail.ErrorMessage = "";
                                    ecomB2BDetail.CGSTAmtValidationFlag = 0;
                                    ecomB2BDetail.IGSTAmtValidationFlag = 0;
                                    ecomB2BDetail.InvCessAmtValidationFlag = 0;
                                    ecomB2BDetail.InvNoValidationFlag = 0;
                                    ecomB2BDetail.InvoiceDateValidationFlag = 0;
                                    ecomB2BDetail.InvoiceTypeValidationFlag = 0;
                                    ecomB2BDetail.POSValidationFlag = 0;
                                    ecomB2BDetail.RateValidationFlag = 0;
                                    ecomB2BDetail.RTINValidationFlag = 0;
                                    ecomB2BDetail.SGSTAmtValidationFlag = 0;
                                    // Fourteen flags are reset for these rows, including both the
                                    // STIN and RTIN flags.
                                    ecomB2BDetail.STINValidationFlag = 0;
                                    ecomB2BDetail.SupplierInvoiceValValidationFlag = 0;
                                    ecomB2BDetail.SupplyTypeValidationFlag = 0;
                                    ecomB2BDetail.TaxableValueValidationFlag = 0;
                                    // Example: IsSuccess false with one pending row at
                                    // PayLoadGeneratedFlag 1. It ends at "" and 0, and its error
                                    // text is already empty.
                                    if (!IsSuccess)
                                    {
                                        ecomB2BDetail.ctlUploadFlag = "";
                                        ecomB2BDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomB2BDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomB2BDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        ecomB2BDetail.ctlUploadFlag = "U";
                                    }
                                  
                                }
                            }
                        }
                    }
                    // B2C e-commerce records, selected by "ECOM" or "ECOM-B2C".
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-B2C"))
                    {
                        // Example: ["ECOM-B2C"] alone updates only this list. The B2B, URP2B and
                        // URP2C lists are left as they were.
                        if (DataSource?.EcomB2cDetail != null)
                        {
                            foreach (DBEcomB2cDetail ecomB2cDetail in DataSource?.EcomB2cDetail)
                            {
                                if (ecomB2cDetail.ctlUploadFlag != "U")
                                {
                                    ecomB2cDetail.ErrorCode = "";
                                    ecomB2cDetail.ErrorMessage = "";
                                    ecomB2cDetail.CGSTAmtValidationFlag = 0;
                                    ecomB2cDetail.IGSTAmtValidationFlag = 0;
                                    ecomB2cDetail.InvCessAmtValidationFlag = 0;
                                    ecomB2cDetail.POSValidationFlag = 0;
                                    ecomB2cDetail.RateValidationFlag = 0;
                                    ecomB2cDetail.SGSTAmtValidationFlag = 0;
                                    // Nine flags are reset for B2C rows. There are no invoice
                                    // number, date or RTIN flags here.
                                    ecomB2cDetail.STINValidationFlag = 0;
                                    ecomB2cDetail.SupplyTypeValidationFlag = 0;
                                    ecomB2cDetail.TaxableValueValidationFlag = 0;
                                    // Example: success with PayloadGenerationCompleteFlag true
                                    // marks every pending B2C row "U", whatever its
                                    // PayLoadGeneratedFlag.
                                    if (!IsSuccess)
                                    {
                                        ecomB2cDetail.ctlUploadFlag = "";
                                        ecomB2cDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomB2cDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomB2cDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        ecomB2cDetail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }
                    // Unregistered-to-business e-commerce records, selected by "ECOM" or
                    // "ECOM-URP2B". Only the validation flags are reset in this block before the
                    // outcome rule is applied.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-URP2B"))
                    {
                        // The list is EcomUrpToBDetail, with DBEcomUrpToBDetail rows, selected by
                        // "ECOM" or "ECOM-URP2B".
                        if (DataSource?.EcomUrpToBDetail != null)
                        {
                            foreach (DBEcomUrpToBDetail ecomUrpToBDetail in DataSource?.EcomUrpToBDetail)
                            {
                                if (ecomUrpToBDetail.ctlUploadFlag != "U")
                                {
                                    // ErrorCode and ErrorMessage are not assigned for these rows.
                                    // A pending row keeps any earlier error text through both
                                    // success and failure, while its thirteen flags are zeroed.
                                    ecomUrpToBDetail.CGSTAmtValidationFlag = 0;
                                    ecomUrpToBDetail.IGSTAmtValidationFlag = 0;
                                    ecomUrpToBDetail.InvCessAmtValidationFlag = 0;
                                    ecomUrpToBDetail.InvNoValidationFlag = 0;
                                    ecomUrpToBDetail.InvoiceDateValidationFlag = 0;
                                    ecomUrpToBDetail.InvoiceTypeValidationFlag = 0;
                                    ecomUrpToBDetail.POSValidationFlag = 0;
                                    ecomUrpToBDetail.RateValidationFlag = 0;
                                    ecomUrpToBDetail.RTINValidationFlag = 0;
                                    ecomUrpToBDetail.SGSTAmtValidationFlag = 0;
                                    ecomUrpToBDetail.SupplierInvoiceValValidationFlag = 0;
                                    ecomUrpToBDetail.SupplyTypeValidationFlag = 0;
                                    ecomUrpToBDetail.TaxableValueValidationFlag = 0;
                                    // Example: a pending row with ErrorMessage set, IsSuccess true
                                    // and PayloadGenerationCompleteFlag true becomes "U" and still
                                    // holds its ErrorMessage.
                                    if (!IsSuccess)
                                    {
                                        ecomUrpToBDetail.ctlUploadFlag = "";
                                        ecomUrpToBDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomUrpToBDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomUrpToBDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        ecomUrpToBDetail.ctlUploadFlag = "U";
                                    }
                                  
                                }
                            }
                        }
                    }
                    // Unregistered-to-consumer e-commerce records, selected by "ECOM" or
                    // "ECOM-URP2C". Only the validation flags are reset in this block before the
                    // outcome rule is applied.
                    if (lstSchedule.Contains("ECOM") || lstSchedule.Contains("ECOM-URP2C"))
                    {
                        // The list is EcomUrpToCDetail, with DBEcomUrpToCDetail rows. As in the
                        // URP2B block, the rows keep their error text.
                        if (DataSource?.EcomUrpToCDetail != null)
                        {
                            foreach (DBEcomUrpToCDetail ecomUrpToCDetail in DataSource?.EcomUrpToCDetail)
                            {
                                if (ecomUrpToCDetail.ctlUploadFlag != "U")
                                {
                                    // Seven flags are reset here, the fewest of the e-commerce
                                    // lists. There is no STIN or supply-type flag.
                                    ecomUrpToCDetail.CGSTAmtValidationFlag = 0;
                                    ecomUrpToCDetail.IGSTAmtValidationFlag = 0;
                                    ecomUrpToCDetail.InvCessAmtValidationFlag = 0;
                                    ecomUrpToCDetail.POSValidationFlag = 0;
                                    ecomUrpToCDetail.RateValidationFlag = 0;
                                    ecomUrpToCDetail.SGSTAmtValidationFlag = 0;
                                    ecomUrpToCDetail.TaxableValueValidationFlag = 0;
                                    // Example: IsSuccess false with two pending rows. Both end at
                                    // "" and PayLoadGeneratedFlag 0, and any earlier error text on
                                    // them stays.
                                    if (!IsSuccess)
                                    {
                                        ecomUrpToCDetail.ctlUploadFlag = "";
                                        ecomUrpToCDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomUrpToCDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomUrpToCDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        ecomUrpToCDetail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }
                    // "ECOMA" selects all four e-commerce amendment lists, while each "ECOMA-..."
                    // sub-key selects only its own list.
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-B2BA"))
                    {
                        // "ECOM" does not select the amendment lists. "ECOMA" or one of its
                        // sub-keys must be present.
                        if (DataSource?.EcomB2baDetail != null)
                        {
                            foreach (DBEcomB2baDetail ecomB2BaDetail in DataSource?.EcomB2baDetail)
                            {
                                if (ecomB2BaDetail.ctlUploadFlag != "U")
                                {
                                    ecomB2BaDetail.ErrorCode = "";
                                    ecomB2BaDetail.ErrorMessage = "";
                                    ecomB2BaDetail.CGSTAmtValidationFlag = 0;
                                    ecomB2BaDetail.IGSTAmtValidationFlag = 0;
                                    ecomB2BaDetail.InvCessAmtValidationFlag = 0;
                                    ecomB2BaDetail.InvNoValidationFlag = 0;
                                    ecomB2BaDetail.InvoiceDateValidationFlag = 0;
                                    ecomB2BaDetail.InvoiceTypeValidationFlag = 0;
                                    ecomB2BaDetail.POSValidationFlag = 0;
                                    ecomB2BaDetail.RateValidationFlag = 0;
                                    ecomB2BaDetail.RTINValidationFlag = 0;
                                    ecomB2BaDetail.SGSTAmtValidationFlag = 0;
                                    ecomB2BaDetail.STINValidationFlag = 0;
                                    ecomB2BaDetail.SupplierInvoiceValValidationFlag = 0;
                                    ecomB2BaDetail.SupplyTypeValidationFlag = 0;
                                    ecomB2BaDetail.TaxableValueValidationFlag = 0;
                                    
                                    // Amendment rows also carry flags for the original invoice
                                    // number and date, and these are cleared with the
                                    // current-value flags.
                                    ecomB2BaDetail.OriginalInvNoValidationFlag = 0;
                                    ecomB2BaDetail.OriginalInvoiceDateValidationFlag = 0;
                                    // Sixteen flags are reset for B2B amendment rows, the fourteen
                                    // of the B2B list plus the two original invoice flags.
                                    if (!IsSuccess)
                                    {
                                        ecomB2BaDetail.ctlUploadFlag = "";
                                        ecomB2BaDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomB2BaDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomB2BaDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        ecomB2BaDetail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }
                    // B2C e-commerce amendment records, selected by "ECOMA" or "ECOMA-B2CA".
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-B2CA"))
                    {
                        // Example: ["ECOMA-B2CA"] alone updates only EcomB2caDetail, and ["ECOMA"]
                        // updates all four amendment lists.
                        if (DataSource?.EcomB2caDetail != null)
                        {
                            foreach (DBEcomB2caDetail ecomB2CaDetail in DataSource?.EcomB2caDetail)
                            {
                                if (ecomB2CaDetail.ctlUploadFlag != "U")
                                {
                                    ecomB2CaDetail.ErrorCode = "";
                                    ecomB2CaDetail.ErrorMessage = "";
                                    ecomB2CaDetail.CGSTAmtValidationFlag = 0;
                                    ecomB2CaDetail.IGSTAmtValidationFlag = 0;
                                    ecomB2CaDetail.InvCessAmtValidationFlag = 0;
                                    ecomB2CaDetail.POSValidationFlag = 0;
                                    ecomB2CaDetail.RateValidationFlag = 0;
                                    ecomB2CaDetail.SGSTAmtValidationFlag = 0;
                                    ecomB2CaDetail.STINValidationFlag = 0;
                                    ecomB2CaDetail.SupplyTypeValidationFlag = 0;
                                    ecomB2CaDetail.TaxableValueValidationFlag = 0;
                                    
                                    // Original month and original STIN flags are specific to this
                                    // amendment schedule and are cleared as well.
                                    ecomB2CaDetail.OriginalMonthValidationFlag = 0;
                                    ecomB2CaDetail.OriginalSTINValidationFlag = 0;
                                    // Eleven flags are reset in all, the nine of the B2C list plus
                                    // original month and original STIN.
                                    if (!IsSuccess)
                                    {
                                        ecomB2CaDetail.ctlUploadFlag = "";
                                        ecomB2CaDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomB2CaDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomB2CaDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        ecomB2CaDetail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }
                    // Unregistered-to-business amendment records, selected by "ECOMA" or
                    // "ECOMA-URP2BA".
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-URP2BA"))
                    {
                        // Like the URP2B list, these rows are not given empty error text. Only
                        // their sixteen flags and upload state change.
                        if (DataSource?.EcomUrpToBaDetail != null)
                        {
                            foreach (DBEcomUrpToBaDetail ecomUrpToBaDetail in DataSource?.EcomUrpToBaDetail)
                            {
                                if (ecomUrpToBaDetail.ctlUploadFlag != "U")
                                {
                                    ecomUrpToBaDetail.CGSTAmtValidationFlag = 0;
                                    ecomUrpToBaDetail.IGSTAmtValidationFlag = 0;
                                    ecomUrpToBaDetail.InvCessAmtValidationFlag = 0;
                                    ecomUrpToBaDetail.InvNoValidationFlag = 0;
                                    ecomUrpToBaDetail.InvoiceDateValidationFlag = 0;
                                    ecomUrpToBaDetail.InvoiceTypeValidationFlag = 0;
                                    ecomUrpToBaDetail.POSValidationFlag = 0;
                                    ecomUrpToBaDetail.RateValidationFlag = 0;
                                    ecomUrpToBaDetail.RTINValidationFlag = 0;
                                    ecomUrpToBaDetail.SGSTAmtValidationFlag = 0;
                                    ecomUrpToBaDetail.SupplierInvoiceValValidationFlag = 0;
                                    ecomUrpToBaDetail.SupplyTypeValidationFlag = 0;
                                    ecomUrpToBaDetail.TaxableValueValidationFlag = 0;
                                    
                                    // The original invoice number, date and RTIN flags of the
                                    // amended row are cleared with the others.
                                    ecomUrpToBaDetail.OriginalInvNoValidationFlag = 0;
                                    ecomUrpToBaDetail.OriginalInvoiceDateValidationFlag = 0;
                                    ecomUrpToBaDetail.OriginalRTINValidationFlag = 0;
                                    // Example: IsSuccess true, incomplete payload, and a pending
                                    // row with PayLoadGeneratedFlag 1. It becomes "U" with its
                                    // three original-value flags already at 0.
                                    if (!IsSuccess)
                                    {
                                        ecomUrpToBaDetail.ctlUploadFlag = "";
                                        ecomUrpToBaDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomUrpToBaDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomUrpToBaDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        ecomUrpToBaDetail.ctlUploadFlag = "U";
                                    }
                                  
                                }
                            }
                        }
                    }
                    // Unregistered-to-consumer amendment records, selected by "ECOMA" or
                    // "ECOMA-URP2CA".
                    if (lstSchedule.Contains("ECOMA") || lstSchedule.Contains("ECOMA-URP2CA"))
                    {
                        // This is the last list visited. When the group gate is open and "ECOMA"
                        // is listed, it is updated after the other three amendment lists.
                        if (DataSource?.EcomUrpToCaDetail != null)
                        {
                            foreach (DBEcomUrpToCaDetail ecomUrpToCaDetail in DataSource?.EcomUrpToCaDetail)
                            {
                                if (ecomUrpToCaDetail.ctlUploadFlag != "U")
                                {
                                    ecomUrpToCaDetail.CGSTAmtValidationFlag = 0;
                                    ecomUrpToCaDetail.IGSTAmtValidationFlag = 0;
                                    ecomUrpToCaDetail.InvCessAmtValidationFlag = 0;
                                    ecomUrpToCaDetail.POSValidationFlag = 0;
                                    ecomUrpToCaDetail.RateValidationFlag = 0;
                                    ecomUrpToCaDetail.SGSTAmtValidationFlag = 0;
                                    ecomUrpToCaDetail.TaxableValueValidationFlag = 0;
                                    
                                    // The original month flag is the only amendment-specific flag
                                    // in this schedule.
                                    ecomUrpToCaDetail.OriginalMonthValidationFlag = 0;
                                    // Eight flags are reset here, and error text is left as it
                                    // was, as in the other unregistered e-commerce lists.
                                    if (!IsSuccess)
                                    {
                                        ecomUrpToCaDetail.ctlUploadFlag = "";
                                        ecomUrpToCaDetail.PayLoadGeneratedFlag = 0;
                                    }
                                    else if (PayloadGenerationCompleteFlag)
                                    {
                                        ecomUrpToCaDetail.ctlUploadFlag = "U";
                                    }
                                    else if (ecomUrpToCaDetail.PayLoadGeneratedFlag == 1)
                                    {
                                        // Example: IsSuccess true, incomplete payload, and three
                                        // pending rows with PayLoadGeneratedFlag 1, 0 and 1. Two
                                        // become "U" and one stays pending, which ends the pass.
                                        ecomUrpToCaDetail.ctlUploadFlag = "U";
                                    }
                                   
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception in the pass ends here, including a bad FY and a null
                // lstSchedule. It is logged with the progress panel and not rethrown. Schedules
                // handled before the failing statement keep their new state and the rest keep
                // their old one, so the grid can show a mix of the two.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }

}
