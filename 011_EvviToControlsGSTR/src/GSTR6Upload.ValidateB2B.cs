/*
 * Checks the GSTR-6 upload grids before they are uploaded, flags bad cells and collects the errors
 * found. ValidateData is the entry point. It refuses to run once the return status shows filing or
 * submission, clears the shared ValidationErrorList and ErrorSNo, and then awaits the schedule
 * validators one after another: B2B, B2BA, CDN, CDNA, ISD, ISDA. ValidateB2B works on the B2B
 * invoice rows in place. Each failing field gets flag 2, the row gets upload flag "V", the message
 * is appended to the row's ErrorMessage, and an entry goes to the error list. If any row failed,
 * the B2B grid is regrouped by upload flag. InProgress, ProgressPanel and selectedTabIndex are
 * shared UI state that both methods update as they go.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
#region GSTR-6 Upload
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        /// <summary>
        /// With the default false every schedule is validated. With true, a schedule runs only if
        /// its name is in lstUploadSchedules. Callers learn the outcome from
        /// blnDataValidationCompleted and the error list, since nothing is returned.
        /// </summary>
        private async Task ValidateData(bool ValidationFromUploadDropdown = false)
        {
            // InProgress is raised before any work and lowered on both exit paths: the early
            // status return and the end of the method.
            InProgress = true;
            ProgressPanel.progressText = "Validating Data...";
            try
            {
                // The flag is cleared first, so a run that stops on the status check or throws
                // leaves it false. Only the assignment after the last schedule sets it true.
                blnDataValidationCompleted = false;
                // Validation is blocked once the return has been filed or submitted. The
                // null-conditional guards cover a status that has not loaded yet.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("This Action not allowed as Return Status is " + ReturnStatus ?? "");
                    // This return skips the reset at the bottom of the method, so InProgress has
                    // to be lowered here as well.
                    InProgress = false;
                    return;
                }

                // Reset the validation error list
                ValidationErrorList.Clear();
                // The serial counter is restarted together with the cleared list, so each
                // validation run builds a fresh error list.
                ErrorSNo = 1;



                    // Validation Condition

                    MessageBox.Show("This will validate data only for those records for which software upload flag is not U i.e. Uploaded. If it is invalid then it will mark the cell with red color. Validation done are standard validation and validation as per schema. GSTIN validation is only for structural validation and not for whether it exist or not.");


                // When called from the upload dropdown, only the schedules picked there are
                // validated. Otherwise all of them run. Each schedule switches to its tab first,
                // then waits 200 ms so the tab and progress text render before the checks start.
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2B") & ValidationFromUploadDropdown == true))
                {
                    // The single & is the non-short-circuit AND; both sides are plain booleans, so
                    // evaluating both has no side effect.
                    ProgressPanel.progressText = "Validating B2B...";
                    selectedTabIndex = 3;
                    await Task.Delay(200);
                    // ValidateB2B catches and logs its own exceptions, so an error inside it does
                    // not stop the later schedules from running.
                    await ValidateB2B();
                }

                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("B2BA") & ValidationFromUploadDropdown == true))
                {
                    ProgressPanel.progressText = "Validating B2B...";
                    // The tab indexes 3 to 8 follow the schedule order B2B, B2BA, CDN, CDNA, ISD,
                    // ISDA, so each schedule's grid is on screen while it is checked.
                    selectedTabIndex = 4;
                    await Task.Delay(200);
                    await ValidateB2BA();
                }

                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("CDN") & ValidationFromUploadDropdown == true))
                {
                    ProgressPanel.progressText = "Validating CDN...";
                    selectedTabIndex = 5;
                    await Task.Delay(200);
                    await ValidateCDN();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("CDNA") & ValidationFromUploadDropdown == true))
                {
                    ProgressPanel.progressText = "Validating CDNA...";
                    selectedTabIndex = 6;
                    await Task.Delay(200);
                    await ValidateCDNA();
                }

                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("ISD") & ValidationFromUploadDropdown == true))
                {
                    ProgressPanel.progressText = "Validating ISD...";
                    selectedTabIndex = 7;
                    await Task.Delay(200);
                    // The ISD pair runs last. A failure in an earlier schedule does not skip
                    // these, because no validator's result is tested here.
                    await ValidateISD();
                }
                if (!ValidationFromUploadDropdown || (lstUploadSchedules.Contains("ISDA") & ValidationFromUploadDropdown == true))
                {
                    ProgressPanel.progressText = "Validating ISDA...";
                    selectedTabIndex = 8;
                    await Task.Delay(200);
                    await ValidateISDA();
                }

                // This tab is shown after every selected schedule has run, whether or not errors
                // were found.
                selectedTabIndex = 12;
                // This is reached after every selected schedule has been awaited. It means the run
                // finished, not that the data passed, since the validators return no result.
                blnDataValidationCompleted = true;

            }
            catch (Exception Ex)
            {
                // The exception is logged and swallowed. blnDataValidationCompleted stays false,
                // and control falls through to the InProgress reset.
                Logger.DBError(Ex, ProgressPanel);

            }
            // This runs even after an exception is logged, so the progress panel is always
            // released.
            InProgress = false;
        }

        /// <summary>
        /// Validates B2B invoice rows in DataSource.B2BInvs and writes the results onto the rows
        /// themselves: per-field flags (0 reset, 1 valid GSTIN, 2 failed), ctlUploadFlag and
        /// ErrorMessage. Each failure is also logged through AddErrorToValidationErrorList. Awaited
        /// by ValidateData after it switches to the B2B tab.
        /// </summary>
        public async Task ValidateB2B()
        {
            try
            {
                // The short delay yields before the row loop starts, letting the tab switch and
                // progress text made by the caller appear first.
                await Task.Delay(100);

                // One flag covers the whole list. Any failing row turns it false, and it decides
                // the grid grouping after the loop.
                bool blnValid = true;
                // With no B2B rows the loop is skipped, and the tab colour and grouping are left
                // as they were.
                int ds = DataSource?.B2BInvs?.Count ?? 0;
                // CurrentRecord counts only the rows actually checked, that is, rows not flagged
                // "U". It drives the progress updates every 100 rows.
                int CurrentRecord = 0;
                // ds counts every B2B row, uploaded ones included. So a list that holds only "U"
                // rows still enters this block, checks nothing, and ends in the valid branch.
                if (ds > 0)
                {
                    // Only rows not already uploaded ("U") are checked; every checked row then has
                    // its flags and message reset, so stale errors from an earlier run never
                    // survive.
                    foreach (var obj in DataSource?.B2BInvs.Where(x => x.ctlUploadFlag != "U"))
                    {
                        {
                            // ErrorMessage is per-row scratch text. Each failing check overwrites
                            // it before appending it to obj.ErrorMessage and logging it.
                            string ErrorMessage = "";
                            CurrentRecord += 1;
                            // These flags are reset to 0 before the checks. CtinValidationFlag is
                            // not reset here, but every path of the GSTIN block below sets it to 1
                            // or 2.
                            obj.CGSTAmtValidationFlag = 0;
                            obj.IGSTAmtValidationFlag = 0;
                            obj.InvCessAmtValidationFlag = 0;
                            obj.InvoiceDateValidationFlag = 0;
                            obj.InvoiceNumValidationFlag = 0;
                            obj.InvoiceValueValidationFlag = 0;
                            obj.POSValidationFlag = 0;
                            obj.RateValidationFlag = 0;
                            obj.SGSTAmtValidationFlag = 0;
                            obj.TaxableValueValidationFlag = 0;
                            obj.ErrorMessage = "";
                            // The row's upload flag is cleared here, and any later failing check
                            // sets it to "V". That makes "V" the marker the grid grouping below
                            // relies on to separate invalid rows.
                            obj.ctlUploadFlag = "";
                            // When ViewMode contains "Save", ActionFlag is cleared along with the
                            // other per-row state. In other modes it keeps its value.
                            if (DataSource.ViewMode.Contains("Save"))
                            {
                                obj.ActionFlag = "";
                            }


                            // GSTIN
                            if (!string.IsNullOrEmpty(obj.CTIN))
                            {
                                // A row whose CTIN equals the company's own GSTIN is flagged here.
                                // The structural check right after overwrites ErrorMessage, so
                                // when that check also fails only "Invalid GSTIN. " is recorded.
                                // When it passes, CtinValidationFlag is reset to 1 even though the
                                // upload flag stays "V".
                                if(obj.CTIN == GSTIN)
                                {
                                    obj.CtinValidationFlag = 2;
                                    obj.ctlUploadFlag = "V";
                                    ErrorMessage = "Receiver GSTIN can not be same as Supplier GSTIN. ";
                                }
                                if (GSTINValidator.validGstinWithCheckDigit(obj.CTIN.ToString().Trim()))
                                {
                                    obj.CtinValidationFlag = 1;
                                }
                                else
                                {
                                    obj.ctlUploadFlag = "V";
                                    obj.CtinValidationFlag = 2;
                                    ErrorMessage = "Invalid GSTIN. ";


                                }

                            }
                            else
                            {
                                // A null or empty CTIN always fails as an invalid GSTIN. The
                                // same-state and other-state tax checks further down then fall
                                // back to POS for this row.
                                obj.ctlUploadFlag = "V";
                                obj.CtinValidationFlag = 2;
                                ErrorMessage = "Invalid GSTIN. ";

                                 

                            }
                            
                            // All the GSTIN checks above share one ErrorMessage. They are appended
                            // to the row and logged together once, unlike the later checks, which
                            // each log their own entry.
                            if(obj.ctlUploadFlag == "V")
                            {
                                // obj.ErrorMessage was reset to empty above, so after this append
                                // it holds only the GSTIN text. Later checks keep appending to it.
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                blnValid = false;
                                // Add to list
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }



                            // Duplicate Validation
                            if ((DataSource?.B2BInvs?.Where(x => x.CTIN == obj.CTIN && x.InvoiceNum == obj.InvoiceNum && x.Rate == obj.Rate && x.InvoiceValue == obj.InvoiceValue)?.Count() ?? 0) > 1)
                            {
                                // The search covers all B2B rows, uploaded ones included. Every
                                // unchecked copy fails: two rows with the same CTIN, invoice 101,
                                // rate 18 and value 1000 give a count of 2 for each row.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.InvoiceNumValidationFlag = 2;
                                ErrorMessage = "Duplicate Invoice No. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }


                            // InvoiceDate
                            if (obj.InvoiceDate == null)
                            {
                                // With no date, both period checks in the else branch are skipped
                                // for this row.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.InvoiceDateValidationFlag = 2;
                                ErrorMessage = "Invoice Date Not Given. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage,  "", "");

                            }
                            else
                            {
                                // FilingPeriod is read as MMYYYY: characters 0-1 are the month and
                                // 2-5 the year. For "032024" this gives 31/03/2024, the last
                                // day of the period, whatever the current culture. An invoice dated
                                // after that day is rejected.
                                DateTime dt = new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), DateTime.DaysInMonth(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2))));
                                // A FilingPeriod that is shorter than six characters or not
                                // numeric throws while building dt. The catch at the end of the
                                // method logs it, and the rows not yet reached keep their earlier
                                // flags.
                                if (obj.InvoiceDate > dt)
                                {
                                    blnValid = false;
                                    obj.ctlUploadFlag = "V";
                                    obj.InvoiceDateValidationFlag = 2;
                                    ErrorMessage = "Invoice Date should not greater than return period. ";
                                    obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                    AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                                }
                                // check if invoice is not 18 month older

                                if (obj.InvoiceDate < new DateTime(Convert.ToInt16(FilingPeriod.Substring(2, 4)), Convert.ToInt16(FilingPeriod.Substring(0, 2)), 1).AddMonths(-18))
                                {
                                    // The cutoff is the first day of the filing month, moved back
                                    // 18 months. For month 03 of year Y that is 1 September of
                                    // year Y-2. An invoice dated the day before fails, and one
                                    // dated on it passes.
                                    blnValid = false;
                                    obj.ctlUploadFlag = "V";
                                    obj.InvoiceDateValidationFlag = 2;
                                    ErrorMessage = "Invoice Date should not be 18 months older. ";
                                    obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                    AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                                }
                            }


                            // Invoice Number
                            if (string.IsNullOrEmpty(obj.InvoiceNum))
                            {
                                // A row with no invoice number still takes part in the duplicate,
                                // value and rate checks. There, rows with equal CTIN and a missing
                                // number compare as the same invoice.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.InvoiceNumValidationFlag = 2;
                                ErrorMessage = "Invoice No. Not Given. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }
                            else if(!Shared.checkPattern(obj.InvoiceNum,"^[a-zA-Z0-9-/]+$") || obj.InvoiceNum.Length>16)
                            {
                                // The pattern admits only letters, digits, '-' and '/', with at
                                // least one character. "INV/24-001" passes at 10 characters, while
                                // "INV 001" fails on the space. Any value longer than 16
                                // characters fails even if its characters are allowed.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.InvoiceNumValidationFlag = 2;
                                ErrorMessage = "Invalid Invoice No. No Special character allowed except - and /. Don't give space. Max length 16. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");


                            }

                            // Invoice Value
                              if(DataSource?.B2BInvs?.Where(x => x.CTIN == obj.CTIN && x.InvoiceNum == obj.InvoiceNum)?.Select(x => x.InvoiceValue)?.Distinct()?.Count()  > 1 )
                            {
                                // Distinct invoice values are counted across every row with this
                                // CTIN and number. For rows valued 1000, 1000 and 1200 the count
                                // is 2, so each checked row of that invoice fails. If DataSource
                                // is null, the comparison is false and the check passes.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.InvoiceValueValidationFlag = 2;
                                ErrorMessage = "Invoice Value should not be different for same Invoice No. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }

                            if (obj?.InvoiceValue < 0)
                            {
                                // Only negative values fail. A null value compares as false here,
                                // and zero also passes.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.InvoiceValueValidationFlag = 2;
                                ErrorMessage = "Invalid Invoice Value. Invoice Value must be greater than 0. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }

                            // Taxable Value 
                            if (obj?.TaxableValue < 0)
                            {
                                // As with the invoice value, only a negative taxable value fails;
                                // null and zero pass.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.TaxableValueValidationFlag = 2;
                                ErrorMessage = "Invalid Taxable Value. It must be greater than 0. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }

                            // Null amounts count as 0 here. A row with a taxable value and no
                            // invoice value therefore fails whenever the taxable value is
                            // positive.
                            if ((obj?.TaxableValue ?? 0) > (obj?.InvoiceValue ?? 0))
                            {
                                // Taxable 1000 with invoice value 1180 passes. Taxable 1000 with a
                                // null invoice value compares 1000 > 0 and fails.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.TaxableValueValidationFlag = 2;
                                ErrorMessage = "Taxable Value can not be greater than Invoice Value. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }

                            // Rate
                           
                            if ((DataSource?.B2BInvs?.Where(x => x.CTIN == obj.CTIN && x.InvoiceNum == obj.InvoiceNum && x.Rate == obj.Rate)?.Count() ?? 0) > 1)
                            {
                                // Every row that fails the duplicate check also fails here, since
                                // that check's match includes these three fields. Two rows of
                                // invoice 101 at rate 18 with values 1000 and 1200 fail only this
                                // check and the invoice value check.
                                blnValid = false;
                                obj.ctlUploadFlag = "V";
                                obj.RateValidationFlag = 2;
                                ErrorMessage = "Do the Rate wise consolidate entry for same Invoice No. ";
                                obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                            }



                            // Amount -- IGST
                            if ((obj?.CTIN?.Trim().Length ?? 0) > 0)
                            {
                                // The IGST check for a row with a CTIN runs only when POS is
                                // empty. The state is then taken from the first two characters of
                                // each GSTIN. A trimmed CTIN of one character makes Substring
                                // throw, which ends the loop through the method's catch.
                                if (string.IsNullOrEmpty(obj.POS))
                                {
                                    // Intrastate condition
                                    if (GSTIN.Trim().Substring(0,2) == (obj?.CTIN?.Trim().Substring(0,2)  ?? "0"))
                                    {
                                        if (obj?.IGSTAmt > 0)
                                        {
                                            // A positive IGST on a same-state supply fails.
                                            // Whether CGST or SGST are filled in is not checked
                                            // here.
                                            blnValid = false;
                                            obj.ctlUploadFlag = "V";
                                            obj.IGSTAmtValidationFlag = 2;
                                            ErrorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                            obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                            AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                                        }

                                    }

                                }
                            }
                            else
                            {
                                // With no CTIN, an explicit POS equal to the company's state code
                                // marks the supply as same-state.
                                if (!string.IsNullOrEmpty(obj.POS) && obj.POS == GSTIN.Substring(0, 2))
                                {
                                    // For example, a company GSTIN beginning "27" with POS "27"
                                    // and IGST 100 fails this check.
                                    if (obj?.IGSTAmt > 0)
                                    {
                                        blnValid = false;
                                        obj.ctlUploadFlag = "V";
                                        obj.IGSTAmtValidationFlag = 2;
                                        ErrorMessage = "Invalid IGST Amount expected CGST and SGST Amount. ";
                                        obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                        AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                                    }
                                }

                            }
                            // This block mirrors the IGST block above, using the opposite state
                            // comparison: a CTIN state prefix, or a POS with no CTIN, that differs
                            // from the company's own.
                            if ((obj?.CTIN?.Trim().Length ?? 0) > 0)
                            {
                                if (string.IsNullOrEmpty(obj.POS))
                                {
                                        
                                        // Interstate condition
                                    if (GSTIN.Trim().Substring(0,2) != (obj?.CTIN?.Trim().Substring(0,2)  ?? ""))
                                    {
                                        // The row fails only if both CGST and SGST are positive.
                                        // With company state "27", CTIN state "29", CGST 90 and
                                        // SGST 90 it fails; with CGST 90 and SGST 0 it passes.
                                        if (obj?.CGSTAmt > 0 && obj.SGSTAmt > 0)
                                        {
                                            blnValid = false;
                                            obj.ctlUploadFlag = "V";
                                            obj.SGSTAmtValidationFlag = 2;
                                            obj.CGSTAmtValidationFlag = 2;

                                            ErrorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                            obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                            AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "" , "");

                                        }

                                    }

                                }
                            }
                            else
                            {
                                // With no CTIN, a given POS that differs from the company's state
                                // code marks the supply as other-state.
                                if (!string.IsNullOrEmpty(obj.POS) && obj.POS != GSTIN.Substring(0, 2))
                                {
                                    if (obj?.CGSTAmt > 0 && obj.SGSTAmt > 0)
                                    {
                                        blnValid = false;
                                        obj.ctlUploadFlag = "V";
                                        obj.SGSTAmtValidationFlag = 2;
                                        obj.CGSTAmtValidationFlag = 2;

                                        ErrorMessage = "Invalid CGST and SGST Amount expected IGST Amount. ";
                                        obj.ErrorMessage = obj.ErrorMessage + ErrorMessage;
                                        AddErrorToValidationErrorList("B2B", obj.CTIN, obj.InvoiceNum, obj.POS, ErrorMessage, "", "");

                                    }
                                }

                            }

                        }


                        // Every 100 rows the progress text is updated and the loop yields for 50
                        // ms, so the UI thread can repaint during a long validation.
                        if (CurrentRecord % 100 == 0)
                        {
                            // The text updates at 100, 200 and so on. With fewer than 100 checked
                            // rows it keeps the caller's "Validating B2B..." text.
                            ProgressPanel.progressText = "Validating B2B... " + CurrentRecord.ToString() + " Done.";
                            await Task.Delay(50);
                        }
                    }

                    // The invalid-row grouping runs only after the whole list has been checked, so
                    // every row gets its flags before the grid is regrouped.
                    if (!blnValid)
                    {
                        // The red header flags the B2B tab when at least one row failed.
                        TabB2B.Foreground = Brushes.Red;
                        // The drop area is shown, automatic expansion is turned off so only the
                        // group expanded below opens, and any old grouping is cleared first so
                        // repeated runs do not stack group levels.
                        sfb2binv.ShowGroupDropArea = true;
                        sfb2binv.AutoExpandGroups = false;
                        sfb2binv.GroupColumnDescriptions.Clear();
                        // Now group 
                        GroupColumnDescription Group1 = new GroupColumnDescription() { ColumnName = "ctlUploadFlag" };
                        sfb2binv.GroupColumnDescriptions.Add(Group1);
                        Group group = null;


                        // The last group is expanded on the assumption that it holds the "V" rows.
                        // With an empty-string flag on valid rows, "V" sorts after "".
                        group = sfb2binv.View.Groups[(sfb2binv.View.Groups.Count - 1) as int? ?? 0] as Group;
                        // Only this one group is expanded. The other groups stay collapsed because
                        // AutoExpandGroups is off.
                        sfb2binv.ExpandGroup(group);


                        // Once B2B is invalid, the method returns and the tab keeps its red
                        // header. ValidateData still goes on to the next schedules.
                        return;


                    }
                    else
                    {
                        // All checked rows passed, or no row needed checking. The tab returns to
                        // black and any grouping left from an earlier failed run is removed.
                        TabB2B.Foreground = Brushes.Black;
                        sfb2binv.GroupColumnDescriptions.Clear();
                    }




                }



            }
            catch (Exception Ex)
            {
                // The error is logged and swallowed. Rows after the failing one keep their earlier
                // flags, and the tab colour and grouping are left unchanged.
                Logger.DBError(Ex, ProgressPanel);
            }
        }
    }
}
#endregion GSTR-6 Upload
